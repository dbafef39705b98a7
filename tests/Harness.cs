using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A fresh install of the game for each test: the test runs in its own load context, so every
	/// static of the engine, the game and the host starts as in a new process.
	/// </summary>
	static class Game
	{
		static readonly string[] sOwn = { "UnityEngine", "Assembly-CSharp", "Example", "Tests" };

		sealed class Fresh : AssemblyLoadContext
		{
			public Fresh() : base("fresh game", true) { }
			protected override Assembly Load(AssemblyName name)
			{
				return sOwn.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
			}
		}

		/// <summary>
		/// Called first in a test: in the test runner's context it runs the same test (with a theory's
		/// arguments) in a fresh context and answers true (the caller returns); in the fresh context it
		/// answers false (the test goes on).
		/// </summary>
		public static bool Isolated(object test, [CallerMemberName] string name = null) { return Isolated(test, null, name); }

		public static bool Isolated(object test, object[] arguments, [CallerMemberName] string name = null)
		{
			if (AssemblyLoadContext.GetLoadContext(typeof(Game).Assembly).Name == "fresh game") return false;
			Fresh context = new Fresh();
			try
			{
				Type type = context.LoadFromAssemblyName(typeof(Game).Assembly.GetName()).GetType(test.GetType().FullName);
				type.GetMethod(name).Invoke(Activator.CreateInstance(type), arguments);
			}
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			finally { context.Unload(); }
			return true;
		}

		/// <summary>The host boots the game to the main menu.</summary>
		public static Player Start()
		{
			Player player = new Player(TextWriter.Null);
			player.Boot();
			return player;
		}

		/// <summary>Runs frames until the condition holds; false if it did not within the time.</summary>
		public static bool Until(this Player player, Func<bool> condition, float seconds)
		{
			for (int i = 0; i < seconds / EngineLoop.FrameTime; i++)
			{
				if (condition()) return true;
				player.Step();
			}
			return condition();
		}

		public static void Do(this Player player, params string[] commands)
		{
			foreach (string command in commands) player.Execute(command);
		}

		public static string Screen { get { return Player.CurrentScreen; } }

		/// <summary>The text of the named TextMesh on the screen on show.</summary>
		public static string Text(string name)
		{
			return Player.Screens.CurrentScreen.GetComponentsInChildren<TextMesh>().First(t => t.name == name).text;
		}
	}
}
