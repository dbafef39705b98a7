// Stand-in for the Unity engine (renderers, cameras, sound, effects): data holders only, no
// drawing and no sound; cameras work out what they see and where a screen point lies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		int mMask;
		public int value { get { return mMask; } set { mMask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.mMask; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { mMask = mask }; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
		public float mipMapBias;
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped in this stub; Unity's Texture2D is created at that size and
		/// reports it as its width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	/// <summary>A placeholder mesh: only its bounds, a unit cube unless combined from others.</summary>
	public class Mesh : Object
	{
		/// <summary>
		/// A new mesh has a unit-cube box here, while in Unity a new empty mesh has bounds of zero
		/// size.
		/// </summary>
		Bounds mBounds = new Bounds(Vector3.zero, Vector3.one);

		public Bounds bounds { get { return mBounds; } set { mBounds = value; } }

		public void CombineMeshes(CombineInstance[] combine)
		{
			bool any = false;
			foreach (CombineInstance c in combine)
			{
				if (c.mesh == null) continue;
				Bounds part = c.mesh.bounds.Transformed(c.transform);
				if (any) mBounds.Encapsulate(part); else mBounds = part;
				any = true;
			}
		}

		/// <summary>
		/// Does nothing here; in Unity it reorders the mesh data for faster drawing.
		/// </summary>
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool mOwnsMesh;

		/// <summary>The filter's own copy of its mesh, made on first use as in Unity.</summary>
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null) { sharedMesh = new Mesh(); mOwnsMesh = true; }
				else if (!mOwnsMesh)
				{
					Mesh copy = new Mesh { name = sharedMesh.name + " Instance", bounds = sharedMesh.bounds };
					sharedMesh = copy;
					mOwnsMesh = true;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; mOwnsMesh = true; }
		}
	}

	public class Renderer : Component
	{
		bool mEnabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool mOwnsMaterial;
		[NonSerialized] internal bool mVisible;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isVisible { get { return mVisible; } }

		/// <summary>The renderer's own copy of its material, made on first use as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!mOwnsMaterial)
				{
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					mOwnsMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; mOwnsMaterial = true; }
		}

		/// <summary>World box of the mesh, of the text, or of a unit cube under the transform.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local;
				TextMesh text = GetComponent<TextMesh>();
				MeshFilter filter = GetComponent<MeshFilter>();
				if (text != null) local = text.LocalBounds();
				else if (filter != null && filter.sharedMesh != null) local = filter.sharedMesh.bounds;
				else local = new Bounds(Vector3.zero, Vector3.one);
				return local.Transformed(transform.localToWorldMatrix);
			}
		}

		/// <summary>OnBecameVisible/OnBecameInvisible when a renderer enters or leaves the view of a camera.</summary>
		internal static void UpdateVisibility()
		{
			Camera[] cameras = Camera.Enabled().ToArray();
			foreach (Renderer r in EngineLoop.sRenderers.ToArray())
			{
				if (r.mDestroyed) continue;
				bool live = r.gameObject.IsLive;
				bool visible = false;
				if (live && r.mEnabled)
				{
					int bit = 1 << r.gameObject.layer;
					Bounds b = r.bounds;
					// A renderer scaled to nothing draws nothing.
					foreach (Camera c in cameras)
						if (b.extents != Vector3.zero && (c.cullingMask & bit) != 0 && c.Sees(b)) { visible = true; break; }
				}
				if (visible == r.mVisible) continue;
				r.mVisible = visible;
				if (live) EngineLoop.Send(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public int fontSize;
		public float characterSize = 1f;
		public Color color = Color.white;

		/// <summary>About half a unit a character and one unit a line, at character size 1.</summary>
		internal Bounds LocalBounds()
		{
			string[] lines = (text ?? string.Empty).Split('\n');
			float width = lines.Max(l => l.Length) * 0.5f * characterSize;
			return new Bounds(Vector3.zero, new Vector3(width, lines.Length * characterSize, 0.01f));
		}
	}

	public class Light : Behaviour
	{
		public int cullingMask = -1;
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main { get { return Enabled().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

		internal static IEnumerable<Camera> Enabled()
		{
			return EngineLoop.sCameras.Where(c => !c.mDestroyed && c.enabled && c.gameObject.IsLive);
		}

		float TanV { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		Vector3 ToLocal(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = ToLocal(position);
			float sx, sy;
			if (orthographic) { sx = l.x / (orthographicSize * aspect); sy = l.y / orthographicSize; }
			else
			{
				float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
				sx = l.x / (z * TanV * aspect); sy = l.y / (z * TanV);
			}
			return new Vector3((sx + 1) * 0.5f * Screen.width, (sy + 1) * 0.5f * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			Vector3 l = orthographic
				? new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, position.z)
				: new Vector3(nx * position.z * TanV * aspect, ny * position.z * TanV, position.z);
			return transform.position + transform.rotation * l;
		}

		/// <summary>A ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			Vector3 dir = (transform.rotation * new Vector3(nx * TanV * aspect, ny * TanV, 1)).normalized;
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		/// <summary>False only when the whole box lies outside one side of the view.</summary>
		internal bool Sees(Bounds b)
		{
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
				corners[i] = ToLocal(b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
			float h = orthographic ? orthographicSize : TanV, w = h * aspect;
			Func<Vector3, float> scale = p => orthographic ? 1f : p.z;
			if (corners.All(p => p.z < nearClipPlane) || corners.All(p => p.z > farClipPlane)) return false;
			if (corners.All(p => p.x > w * scale(p)) || corners.All(p => p.x < -w * scale(p))) return false;
			if (corners.All(p => p.y > h * scale(p)) || corners.All(p => p.y < -h * scale(p))) return false;
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Both do nothing in this stub, where Unity starts and stops emitting particles.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public void Play() { }
	}
}
