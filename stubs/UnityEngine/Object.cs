// Stand-in for the Unity engine (objects): only the members the game and the example call,
// behaving as the Unity 4 manual describes them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Object
	{
		static int sNextId;

		[NonSerialized] internal bool mDestroyed;
		[NonSerialized] internal bool mDestroyPending;
		[NonSerialized] readonly int mId = ++sNextId;
		[NonSerialized] string mName = string.Empty;

		public virtual string name { get { return mName; } set { mName = value; } }

		public int GetInstanceID() { return mId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && mDestroyed; }
		public override int GetHashCode() { return mId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) EngineLoop.ScheduleDestroy(obj, t); }

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Vector3?)position, (Quaternion?)rotation);
		}
		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			// A null original throws NullReferenceException in this stub, unlike Unity, which
			// throws ArgumentException. An original that is neither a GameObject nor a Component
			// throws InvalidCastException here, whereas Unity also clones other objects such as
			// materials.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = EngineLoop.Clone(source, position, rotation);
			if (original is GameObject) return clone;
			return clone.GetComponent(original.GetType());
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.mPersistent = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			// Only components on live objects are searched in this stub, so asking for GameObject
			// or for an asset type gives an empty array, whereas Unity returns those objects as
			// well.
			return EngineLoop.LiveObjects().SelectMany(g => g.mComponents).Where(c => type.IsInstanceOfType(c)).Cast<Object>().ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> mComponents = new List<Component>();
		[NonSerialized] internal Transform mTransform;
		[NonSerialized] internal bool mActiveSelf = true;
		[NonSerialized] internal bool mIsAsset;
		[NonSerialized] internal bool mPersistent;
		[NonSerialized] string mTag = "Untagged";
		[NonSerialized] int mLayer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			Attach(mTransform);
			EngineLoop.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag { get { return mTag; } set { mTag = value; } }
		public int layer { get { return mLayer; } set { mLayer = value; } }
		public bool CompareTag(string tag) { return mTag == tag; }

		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = mTransform; t != null; t = t.mParent)
					if (!t.gameObject.mActiveSelf) return false;
				return true;
			}
		}
		/// <summary>Active, not destroyed and in the running scene (not a prefab).</summary>
		internal bool IsLive { get { return !mDestroyed && activeInHierarchy && !mTransform.root.gameObject.mIsAsset; } }

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			EngineLoop.ChangeActive(this, value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			EngineLoop.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents)
				if (!c.mDestroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			return mComponents.Where(c => !c.mDestroyed && c is T).Cast<T>().ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(mTransform, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !t.gameObject.mActiveSelf) return;
			foreach (Component c in t.gameObject.mComponents)
				if (!c.mDestroyed && c is T) found.Add((T)c);
			foreach (Transform child in t.mChildren.ToArray()) Collect(child, includeInactive, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name)
		{
			// The whole string is compared only with object names in this stub, whereas Unity also
			// reads a name containing slashes as a path through the hierarchy.
			return EngineLoop.LiveObjects().FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return EngineLoop.LiveObjects().FirstOrDefault(g => g.mTag == tag);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.mTransform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public bool CompareTag(string tag) { return mGameObject.CompareTag(tag); }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Camera camera { get { return mGameObject.camera; } }
		public Light light { get { return mGameObject.light; } }
		public AudioSource audio { get { return mGameObject.audio; } }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				EngineLoop.EnabledChanged(this);
			}
		}
	}
}
