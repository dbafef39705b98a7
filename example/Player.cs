using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Plays the phone's part: starts the game, turns commands into touches and keys, runs frames, and
	/// prints what a player would see.
	/// </summary>
	public class Player
	{
		readonly TextWriter mOut;
		string mShownScreen;

		public Player(TextWriter output) { mOut = output; }

		/// <summary>Starts at scene 0 and runs until the main menu is up.</summary>
		public void Boot()
		{
			Scenes.Register();
			Application.LoadLevel(0);
			Wait(3);
		}

		public static ScreenHandler Screens
		{
			get
			{
				GameObject manager = GameObject.Find("ScreenManager");
				return manager == null ? null : manager.GetComponent<ScreenHandler>();
			}
		}

		/// <summary>The prefab name of the screen on show.</summary>
		public static string CurrentScreen
		{
			get
			{
				ScreenHandler screens = Screens;
				if (screens == null || screens.CurrentScreen == null) return null;
				Type type = screens.CurrentScreen.GetType();
				return screens._Screens.First(s => s.GetComponent<GUIItemsHandler>().GetType() == type).name;
			}
		}

		public void Step()
		{
			EngineLoop.Frame();
			string screen = CurrentScreen;
			if (screen != null && screen != mShownScreen)
			{
				mShownScreen = screen;
				mOut.WriteLine("-> " + screen);
			}
		}

		public void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / EngineLoop.FrameTime);
			for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++) Step();
		}

		/// <summary>Runs one command line; false when the game has quit.</summary>
		public bool Execute(string line)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return true;
			switch (words[0])
			{
				case "tap": Tap(words[1]); break;
				case "hold": Hold(words[1] == "left", Number(words[2])); break;
				case "drag": Drag(words[1], Number(words[2])); break;
				case "key": Key(words[1]); break;
				case "wait": Wait(Number(words[1])); break;
				case "show": Show(); break;
				default: mOut.WriteLine("unknown command: " + words[0]); break;
			}
			if (EngineLoop.QuitRequested) mOut.WriteLine("(the game has quit)");
			return !EngineLoop.QuitRequested;
		}

		static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

		/// <summary>The screen point of an enabled collider of that name that a camera shows.</summary>
		public static Vector3? ScreenPointOf(string name)
		{
			Camera[] cameras = UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderByDescending(c => c.depth).ToArray();
			foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || c.name != name) continue;
				foreach (Camera cam in cameras)
				{
					if ((cam.cullingMask & (1 << c.gameObject.layer)) == 0) continue;
					Vector3 p = cam.WorldToScreenPoint(c.bounds.center);
					if (p.z > 0 && p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height)
						return new Vector3(p.x, p.y, 0);
				}
			}
			return null;
		}

		/// <summary>Press and release on the named collider's screen point.</summary>
		public void Tap(string name)
		{
			Vector3? point = ScreenPointOf(name);
			if (point == null) { mOut.WriteLine("nothing named " + name + " on screen"); return; }
			EngineLoop.SetMouse(point.Value, true);
			Step();
			EngineLoop.SetMouse(point.Value, false);
			Step();
		}

		/// <summary>Touch a steering pad: the left or right half of the screen's lower part.</summary>
		public void Hold(bool left, float seconds)
		{
			Vector2 point = new Vector2(UnityEngine.Screen.width * (left ? 0.25f : 0.75f), UnityEngine.Screen.height * 0.3f);
			EngineLoop.SetMouse(point, true);
			Wait(seconds);
			EngineLoop.SetMouse(point, false);
			Step();
		}

		/// <summary>Press on the named collider, move sideways by the pixels over a few frames, release.</summary>
		public void Drag(string name, float pixels)
		{
			Vector3? point = ScreenPointOf(name);
			if (point == null) { mOut.WriteLine("nothing named " + name + " on screen"); return; }
			Vector3 p = point.Value;
			EngineLoop.SetMouse(p, true);
			Step();
			for (int i = 1; i <= 10; i++)
			{
				EngineLoop.SetMouse(p + new Vector3(pixels * i / 10f, 0, 0), true);
				Step();
			}
			EngineLoop.SetMouse(p + new Vector3(pixels, 0, 0), false);
			Step();
		}

		public void Key(string key)
		{
			if (key != "escape") { mOut.WriteLine("unknown key: " + key); return; }
			EngineLoop.PressKey(KeyCode.Escape);
			Step();
		}

		/// <summary>The screen on show and its texts; coins; the run's figures; the missions.</summary>
		public void Show()
		{
			ScreenHandler screens = Screens;
			mOut.WriteLine("screen: " + (CurrentScreen ?? "(none)"));
			if (screens != null && screens.CurrentScreen != null)
			{
				string texts = string.Join(" | ", screens.CurrentScreen.GetComponentsInChildren<TextMesh>()
					.Where(m => m.GetComponent<Renderer>().isVisible && m.text.Length > 0)
					.Select(m => m.name + ": " + m.text.Replace("\n", " ")));
				mOut.WriteLine("texts: " + texts);
			}
			mOut.WriteLine("coins: " + DataHadler.TotalCoinCollected);
			if (CarController.Inctance != null && ScoreHandler.Instance != null)
			{
				mOut.WriteLine(string.Format(CultureInfo.InvariantCulture,
					"run: score {0}, distance {1}m, run coins {2}, fuel {3:F0}%, health {4:F0}%, flips {5}, perfect landings {6}, {7}, {8}",
					ScoreHandler.Instance.Score, (int)ScoreHandler.Instance.DistanceTravel, DataHadler.OneGameCoinCollected,
					DataHadler.RemainingFuel * 100, DataHadler.TruckHealth * 100, DataHadler.OneGameFlipCount, DataHadler.PerfectLandingCount,
					CarController.Inctance.IsGrounded ? "on the road" : "in the air", DataHadler.selectedEnvironment));
			}
			for (int i = 1; i <= 3; i++)
				mOut.WriteLine("mission " + i + ": " + Missions.MissionName[Missions.GetActiveMission(i)]);
		}
	}
}
