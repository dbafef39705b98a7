// Stand-in for the Unity engine (time, screen, input, stored preferences, application): only the
// members the game and the example call, behaving as the Unity 4 manual describes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float mTime;
		public static float time { get { return mTime; } }
		public static float deltaTime { get { return EngineLoop.FrameTime; } }
		public static float fixedDeltaTime { get { return EngineLoop.FrameTime; } }
	}

	public static class Screen
	{
		internal static int mWidth = 1024, mHeight = 768;
		public static int width { get { return mWidth; } }
		public static int height { get { return mHeight; } }
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	public static class Input
	{
		internal static Vector3 mMousePosition;
		internal static bool mButton, mButtonLastFrame;
		internal static HashSet<KeyCode> mKeysDown = new HashSet<KeyCode>();
		static Collider sHovered, sPressed;

		public static Vector3 mousePosition { get { return mMousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && mButton; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mButton && !mButtonLastFrame; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mButton && mButtonLastFrame; }
		public static bool GetKeyDown(KeyCode key) { return mKeysDown.Contains(key); }

		/// <summary>The collider under the pointer: rays from the enabled cameras, highest depth first.</summary>
		internal static Collider Pick(Vector3 screenPoint)
		{
			foreach (Camera cam in Camera.Enabled().OrderByDescending(c => c.depth))
			{
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(screenPoint), out hit, cam.farClipPlane, cam.cullingMask & ~(1 << 2)))
					return hit.collider;
			}
			return null;
		}

		/// <summary>OnMouseEnter/Exit/Down/Up/UpAsButton to the scripts of the collider under the pointer.</summary>
		internal static void DispatchMouse()
		{
			Collider over = Pick(mMousePosition);
			if (over != sHovered)
			{
				if (sHovered) EngineLoop.Send(sHovered.gameObject, "OnMouseExit", null, true);
				sHovered = over;
				if (over) EngineLoop.Send(over.gameObject, "OnMouseEnter", null, true);
			}
			if (GetMouseButtonDown(0))
			{
				sPressed = over;
				if (over) EngineLoop.Send(over.gameObject, "OnMouseDown", null, true);
			}
			if (GetMouseButtonUp(0) && sPressed)
			{
				Collider pressed = sPressed;
				sPressed = null;
				EngineLoop.Send(pressed.gameObject, "OnMouseUp", null, true);
				if (pressed == over) EngineLoop.Send(pressed.gameObject, "OnMouseUpAsButton", null, true);
			}
		}

		internal static void EndFrame()
		{
			mButtonLastFrame = mButton;
			mKeysDown.Clear();
		}
	}

	/// <summary>The device the game runs on: a fixed four-core phone, so runs repeat on any machine.</summary>
	public static class SystemInfo
	{
		public static int processorCount { get { return 4; } }
	}

	public static class Debug
	{
		/// <summary>The device's log is not kept.</summary>
		public static void Log(object message) { }
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return sValues.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return sValues.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return sValues.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { sValues[key] = value; }
		public static void SetFloat(string key, float value) { sValues[key] = value; }
		public static void SetString(string key, string value) { sValues[key] = value; }
		public static void DeleteKey(string key) { sValues.Remove(key); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int mScene, mFrames;
		internal float mProgress;
		public float progress { get { return mProgress; } }
	}

	public static class Application
	{
		/// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
		public static void LoadLevel(int index) { EngineLoop.LoadLevel(index); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineLoop.LoadLevelAdditiveAsync(name); }
		public static void Quit() { EngineLoop.QuitRequested = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
