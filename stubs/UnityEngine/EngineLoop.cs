// Stand-in for the Unity engine (the player loop): what Unity's runtime does between the scripts'
// calls, driven by the host one frame at a time. It holds no game logic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the engine: scenes to register, frames to run, input to give. Unity
	/// has no such class; it plays the part of the Unity player.
	/// </summary>
	public static class EngineLoop
	{
		/// <summary>The fixed frame time, also the physics step.</summary>
		public static float FrameTime = 1f / 60f;
		public static bool QuitRequested;

		internal static int FrameCount;
		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static List<Renderer> sRenderers = new List<Renderer>();
		internal static List<Collider> sColliders = new List<Collider>();
		internal static List<Camera> sCameras = new List<Camera>();
		internal static List<Rigidbody> sBodies = new List<Rigidbody>();
		static List<MonoBehaviour> sPendingStart = new List<MonoBehaviour>();
		static List<Coroutine> sCoroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static int sDeferDepth;
		static List<Component> sDeferred = new List<Component>();
		static List<KeyValuePair<string, Action>> sScenes = new List<KeyValuePair<string, Action>>();
		static int sLevelToLoad = -1;
		static List<AsyncOperation> sAsyncLoads = new List<AsyncOperation>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> sMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		#region Host API
		/// <summary>Registers a scene: index = order of registration, built by the given builder.</summary>
		public static void RegisterScene(string name, Action build)
		{
			sScenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>Builds a prefab: an object outside the running scene, only ever cloned.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			sDeferDepth++;
			GameObject go;
			try { go = build(); }
			finally { sDeferDepth--; }
			go.mIsAsset = true;
			FlushDeferred();
			return go;
		}

		public static void SetMouse(Vector2 position, bool pressed) { Input.mMousePosition = position; Input.mButton = pressed; }
		public static void PressKey(KeyCode key) { Input.mKeysDown.Add(key); }

		/// <summary>Sends a message to every script of every running object, e.g. OnApplicationPause.</summary>
		public static void SendMessageToAll(string message, object argument)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
				if (mb.gameObject.IsLive) Call(mb, message, argument, true);
		}

		public static void Frame()
		{
			FrameCount++;
			// Time moves on by the same FrameTime every frame in this stub, unlike Unity, where
			// the time between frames follows real time.
			Time.mTime += FrameTime;
			RunStarts();
			// FixedUpdate and the physics step run exactly once per frame here, unlike Unity,
			// which runs them zero or more times a frame to keep pace with its fixed timestep.
			ForEach("FixedUpdate");
			Physics.Step(FrameTime);
			RunStarts();
			Input.DispatchMouse();
			ForEach("Update");
			RunInvokes();
			RunCoroutines();
			RunStarts();
			ForEach("LateUpdate");
			Renderer.UpdateVisibility();
			RunDestroys();
			RunLevelLoads();
			Input.EndFrame();
		}
		#endregion

		#region Objects
		internal static IEnumerable<GameObject> LiveObjects()
		{
			return sObjects.Where(g => g.IsLive);
		}

		internal static void Register(GameObject go) { sObjects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			Track(c);
			if (sDeferDepth > 0) { sDeferred.Add(c); return; }
			if (c is MonoBehaviour && c.gameObject.IsLive) Activate((MonoBehaviour)c);
		}

		static void Track(Component c)
		{
			if (c is MonoBehaviour) sBehaviours.Add((MonoBehaviour)c);
			if (c is Renderer) sRenderers.Add((Renderer)c);
			if (c is Collider) sColliders.Add((Collider)c);
			if (c is Camera) sCameras.Add((Camera)c);
			if (c is Rigidbody) sBodies.Add((Rigidbody)c);
		}

		static void FlushDeferred()
		{
			if (sDeferDepth > 0) return;
			Component[] pending = sDeferred.ToArray();
			sDeferred.Clear();
			foreach (Component c in pending)
				if (c is MonoBehaviour && !c.mDestroyed && c.gameObject.IsLive) Activate((MonoBehaviour)c);
		}

		/// <summary>Awake once, then OnEnable while enabled; Start waits for the next update.</summary>
		static void Activate(MonoBehaviour mb)
		{
			if (!mb.mAwoken)
			{
				mb.mAwoken = true;
				Call(mb, "Awake");
				if (mb.mDestroyed || !mb.gameObject.IsLive) return;
			}
			if (mb.enabled && !mb.mOnEnableCalled)
			{
				mb.mOnEnableCalled = true;
				Call(mb, "OnEnable");
			}
			if (!mb.mStarted && !sPendingStart.Contains(mb)) sPendingStart.Add(mb);
		}

		static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
		{
			if (mb.mOnEnableCalled)
			{
				mb.mOnEnableCalled = false;
				Call(mb, "OnDisable");
			}
			if (stopCoroutines) mb.StopAllCoroutines();
		}

		internal static void ChangeActive(GameObject go, bool value)
		{
			bool wasLive = go.IsLive;
			go.mActiveSelf = value;
			LivenessChanged(go, wasLive);
		}

		/// <summary>Awakes or disables the scripts below an object whose running state changed.</summary>
		internal static void LivenessChanged(GameObject go, bool wasLive)
		{
			if (sDeferDepth > 0 || go.IsLive == wasLive) return;
			bool live = go.IsLive;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (mb.gameObject.IsLive != live) continue;
				if (live) Activate(mb);
				else Deactivate(mb, true);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || sDeferDepth > 0 || !mb.mAwoken || !mb.gameObject.IsLive) return;
			if (mb.enabled) Activate(mb);
			else Deactivate(mb, false);
		}
		#endregion

		#region Messages
		static MethodInfo Find(Type type, string message)
		{
			Dictionary<string, MethodInfo> table;
			if (!sMethods.TryGetValue(type, out table)) sMethods[type] = table = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (table.TryGetValue(message, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == message && m.GetParameters().Length <= 1).ToArray();
				found = candidates.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			}
			table[message] = found;
			return found;
		}

		internal static bool Has(MonoBehaviour mb, string message) { return Find(mb.GetType(), message) != null; }

		/// <summary>Calls a script's message method by name, with or without its argument.</summary>
		internal static void Call(MonoBehaviour mb, string message, object argument = null, bool hasArgument = false)
		{
			MethodInfo m = Find(mb.GetType(), message);
			if (m == null) return;
			object result;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { hasArgument ? argument : null } : null);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); return; }
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
		}

		/// <summary>Sends a message to every script on an object, enabled or not, as Unity does for physics and visibility.</summary>
		internal static void Send(GameObject go, string message, object argument, bool enabledOnly = false)
		{
			if (!go || !go.IsLive) return;
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.mDestroyed && mb.mAwoken && (!enabledOnly || mb.enabled)) Call(mb, message, argument, true);
			}
		}

		/// <summary>An exception in a script is printed and the frame goes on, as in Unity.</summary>
		internal static void Report(Exception e)
		{
			Console.Error.WriteLine("Exception: " + e);
		}

		static void ForEach(string message)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
				if (mb.mStarted && mb.enabled && !mb.mDestroyed && Has(mb, message) && mb.gameObject.IsLive) Call(mb, message);
		}

		static void RunStarts()
		{
			while (true)
			{
				MonoBehaviour next = sPendingStart.FirstOrDefault(mb => mb.mDestroyed || (mb.enabled && mb.gameObject.IsLive));
				if (ReferenceEquals(next, null)) return;
				sPendingStart.Remove(next);
				if (next.mDestroyed || next.mStarted) continue;
				next.mStarted = true;
				Call(next, "Start");
			}
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.mInvokes.Count == 0 || mb.mDestroyed || !mb.gameObject.IsLive) continue;
				foreach (MonoBehaviour.Invocation inv in mb.mInvokes.ToArray())
				{
					if (inv.Due > Time.time + 1e-4f) continue;
					inv.Due += inv.Rate;
					Call(mb, inv.Method);
				}
			}
		}

		internal static void AddCoroutine(Coroutine c) { sCoroutines.Add(c); }

		static void RunCoroutines()
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				MonoBehaviour owner = c.mOwner;
				if (c.mDone || owner.mDestroyed || !owner.gameObject.IsLive)
				{
					c.mDone = true;
					sCoroutines.Remove(c);
					owner.mCoroutines.Remove(c);
					continue;
				}
				if (c.mLastStepFrame == FrameCount) continue;
				if (c.mWaitFor != null && !c.mWaitFor.mDone) continue;
				if (c.mResumeTime > Time.time + 1e-4f) continue;
				c.Step();
			}
		}
		#endregion

		#region Destroy
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (obj.mDestroyPending) return;
			if (delay <= 0) obj.mDestroyPending = true;
			sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in sDestroys.ToArray())
			{
				if (d.Value > Time.time + 1e-4f) continue;
				sDestroys.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool live = go.IsLive;
				foreach (Transform child in go.mTransform.mChildren.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c, live);
				if (go.mTransform.mParent != null) go.mTransform.mParent.mChildren.Remove(go.mTransform);
				go.mDestroyed = true;
				sObjects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				DestroyComponent(comp, comp.gameObject.IsLive);
				comp.gameObject.mComponents.Remove(comp);
			}
		}

		static void DestroyComponent(Component c, bool live)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.mAwoken && live)
			{
				Deactivate(mb, true);
				Call(mb, "OnDestroy");
			}
			if (mb != null) { mb.StopAllCoroutines(); sBehaviours.Remove(mb); sPendingStart.Remove(mb); }
			if (c is Renderer) sRenderers.Remove((Renderer)c);
			if (c is Collider) sColliders.Remove((Collider)c);
			if (c is Camera) sCameras.Remove((Camera)c);
			if (c is Rigidbody) sBodies.Remove((Rigidbody)c);
			c.mDestroyed = true;
		}
		#endregion

		#region Instantiate
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			sDeferDepth++;
			GameObject root;
			try
			{
				root = CloneObject(original, null, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
				root.name = original.name + "(Clone)";
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
			}
			finally { sDeferDepth--; }
			FlushDeferred();
			return root;
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.mActiveSelf = source.mActiveSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			pairs.Add(new KeyValuePair<Component, Component>(source.transform, go.transform));
			if (parent != null) { go.mTransform.mParent = parent; parent.mChildren.Add(go.mTransform); }
			foreach (Component c in source.mComponents)
			{
				if (c is Transform || c.mDestroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Component c in go.mComponents) if (!(c is Transform)) ComponentAdded(c);
			foreach (Transform child in source.mTransform.mChildren)
				if (!child.mDestroyed) CloneObject(child.gameObject, go.mTransform, map, pairs);
			return go;
		}

		static readonly Assembly sEngine = typeof(EngineLoop).Assembly;

		/// <summary>Copies what Unity serializes: public and [SerializeField] fields of scripts, the engine's own data.</summary>
		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					bool engine = t.Assembly == sEngine;
					if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (!engine && !Serializable(f.FieldType)) continue;
					f.SetValue(target, CloneValue(f.GetValue(source), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Assembly == sEngine || t.IsSerializable;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType;
		}

		static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			Object o = value as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(CloneValue(item, map));
				return list;
			}
			if (type.IsValueType || type.Assembly == sEngine) return value;
			object instance = Activator.CreateInstance(type, true);
			CopyFields(value, instance, map);
			return instance;
		}
		#endregion

		#region Scenes
		internal static void LoadLevel(int index) { sLevelToLoad = index; }
		internal static int SceneIndex(string name) { return sScenes.FindIndex(s => s.Key == name); }

		internal static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { mScene = SceneIndex(name) };
			sAsyncLoads.Add(op);
			return op;
		}

		static void BuildScene(int index)
		{
			sDeferDepth++;
			try { sScenes[index].Value(); }
			finally { sDeferDepth--; }
			FlushDeferred();
		}

		static void RunLevelLoads()
		{
			foreach (AsyncOperation op in sAsyncLoads.ToArray())
			{
				op.mProgress = Math.Min(op.mProgress + 0.3f, 0.9f);
				// An additive load finishes on its fourth frame here, whatever the scene. Its
				// progress rises by 0.3 a frame, is held at 0.9, and becomes 1 once the scene is
				// built. In Unity, the time a load takes depends on the scene.
				if (++op.mFrames < 4) continue;
				sAsyncLoads.Remove(op);
				BuildScene(op.mScene);
				op.mProgress = 1f;
			}
			if (sLevelToLoad < 0) return;
			int level = sLevelToLoad;
			sLevelToLoad = -1;
			foreach (GameObject go in sObjects.ToArray())
				if (go.mTransform.mParent == null && !go.mPersistent && !go.mDestroyed) DestroyNow(go);
			sAsyncLoads.Clear();
			BuildScene(level);
		}
		#endregion
	}
}
