/*
 * Builds bare placeholder objects for the scenes. Obj makes a positioned child that takes its
 * parent's layer, and Quad, Text, Button and Camera add a mesh, renderer, collider, text or camera
 * on top of it. Meshes are cached by name, so every request for one name returns one instance,
 * while each Material call makes a new material. Repeat fills arrays by index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	/// <summary>The project's layers, as the game's scenes use them.</summary>
	static class Layer
	{
		/// <summary>
		/// Each value is a layer index that other code turns into a mask bit with 1 &lt;&lt; value,
		/// so every value must stay between 0 and 31.
		/// </summary>
		public const int Truck = 9, Path = 10, Collector = 11, Obstacle = 12, Pickup = 13, Hidden = 14,
			Collected = 15, Damage = 16, Gui = 17, Roof = 18, Backdrop = 19, Crate = 20, BonusTruck = 21;
	}

	/// <summary>Placeholder objects: names, components, places; no art.</summary>
	static class Build
	{
		static Dictionary<string, Mesh> sMeshes = new Dictionary<string, Mesh>();

		/// <summary>One placeholder mesh per name, shared as an asset is.</summary>
		public static Mesh Mesh(string name)
		{
			Mesh mesh;
			// A destroyed mesh compares equal to null under Unity's rules, so it is rebuilt here
			// instead of being handed back.
			if (!sMeshes.TryGetValue(name, out mesh) || mesh == null) sMeshes[name] = mesh = new Mesh { name = name };
			return mesh;
		}

		public static Material Material(string name) { return new Material { name = name }; }

		public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				// Setting the parent keeps the world position, so the local position, rotation and
				// scale below come after it, which makes x, y and z count from the parent.
				go.transform.parent = parent;
				// Each child takes its parent's layer, so a root's whole subtree lands on the
				// layer that root's camera renders.
				go.layer = parent.gameObject.layer;
			}
			go.transform.localPosition = new Vector3(x, y, z);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			return go;
		}

		public static GameObject Quad(string name, Transform parent, float x, float y, float w = 1, float h = 1, float z = 0)
		{
			GameObject go = Obj(name, parent, x, y, z);
			go.AddComponent<MeshFilter>().sharedMesh = Mesh(name);
			go.AddComponent<MeshRenderer>().sharedMaterial = Material(name);
			go.transform.localScale = new Vector3(w, h, 1);
			return go;
		}

		public static TextMesh Text(string name, Transform parent, float x, float y, string text = "")
		{
			GameObject go = Obj(name, parent, x, y, -0.05f);
			go.AddComponent<MeshRenderer>().sharedMaterial = Material(name);
			TextMesh mesh = go.AddComponent<TextMesh>();
			mesh.text = text;
			mesh.characterSize = 0.3f;
			return mesh;
		}

		public static NormalGUIButton Button(string name, Transform parent, float x, float y, float w = 1.4f, float h = 0.6f)
		{
			GameObject go = Obj(name, parent, x, y, -0.1f);
			// The filter starts with the same cached mesh that is stored as the normal state
			// below, so both point at one instance.
			go.AddComponent<MeshFilter>().sharedMesh = Mesh(name + " Normal");
			go.AddComponent<MeshRenderer>().sharedMaterial = Material(name);
			// The object's scale stays 1, so the box is w by h units; Player.Tap finds a button by
			// the collider's name.
			go.AddComponent<BoxCollider>().size = new Vector3(w, h, 0.2f);
			NormalGUIButton button = go.AddComponent<NormalGUIButton>();
			button._NormalStateMesh = Mesh(name + " Normal");
			button._HoverStateMesh = Mesh(name + " Hover");
			button._SelectedStateMesh = Mesh(name + " Selected");
			button._DisableStateMesh = Mesh(name + " Disabled");
			return button;
		}

		/// <summary>An item that moves in from below when its screen enters.</summary>
		public static void Enter(GameObject item, float delay, float duration = 0.3f)
		{
			MenuItemEntryAnimation entry = item.AddComponent<MenuItemEntryAnimation>();
			entry._EndPosition = item.transform.localPosition;
			// Example: an item at local (2, 1, 0) starts at (2, -7, 0).
			entry._StartPosition = item.transform.localPosition - new Vector3(0, 8, 0);
			entry._Spawn._Delay = delay;
			entry._Spawn._Duration = duration;
		}

		public static Camera Camera(string name, Transform parent, bool orthographic, int cullingMask, float depth)
		{
			GameObject go = Obj(name, parent);
			Camera camera = go.AddComponent<Camera>();
			camera.orthographic = orthographic;
			// At 768 pixels high this gives 3.84, a half-height that maps 100 pixels to one unit.
			camera.orthographicSize = Screen.height / 200f;
			camera.cullingMask = cullingMask;
			camera.depth = depth;
			return camera;
		}

		public static T[] Repeat<T>(int count, System.Func<int, T> make)
		{
			T[] items = new T[count];
			// make runs in index order from 0 to count - 1; a count of 0 yields an empty array.
			for (int i = 0; i < count; i++) items[i] = make(i);
			return items;
		}
	}
}
