// Stand-in for the Unity engine (physics), kept simple: boxes and spheres, bodies that fall and turn,
// wheels that hold a body up and drive it, and the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A collider's shape in world space: an oriented box, or a sphere when Radius > 0.</summary>
	internal struct Shape
	{
		public Vector3 Center;
		public Quaternion Rotation;
		public Vector3 Half;
		public float Radius;
		public bool IsSphere { get { return Radius > 0; } }

		public Bounds Aabb()
		{
			if (IsSphere) return new Bounds(Center, Vector3.one * Radius * 2);
			Vector3 ax = Rotation * Vector3.right, ay = Rotation * Vector3.up, az = Rotation * Vector3.forward;
			Vector3 e = Vector3.zero;
			for (int i = 0; i < 3; i++) e[i] = Math.Abs(ax[i]) * Half.x + Math.Abs(ay[i]) * Half.y + Math.Abs(az[i]) * Half.z;
			return new Bounds(Center, e * 2);
		}

		public Vector3 Axis(int i) { return Rotation * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward); }

		public Vector3 Closest(Vector3 p)
		{
			if (IsSphere) return Center + (p - Center).normalized * Math.Min(Radius, (p - Center).magnitude);
			Vector3 d = p - Center, r = Center;
			for (int i = 0; i < 3; i++) r += Axis(i) * Mathf.Clamp(Vector3.Dot(d, Axis(i)), -Half[i], Half[i]);
			return r;
		}
	}

	public class Collider : Component
	{
		bool mEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.mParent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public Bounds bounds { get { return WorldShape().Aabb(); } }

		internal bool Participates { get { return mEnabled && !mDestroyed && gameObject.IsLive && !(this is WheelCollider); } }

		internal virtual Shape WorldShape()
		{
			return new Shape { Center = transform.position, Rotation = transform.rotation, Half = Abs(transform.lossyScale) * 0.5f };
		}

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Shape WorldShape()
		{
			return new Shape { Center = transform.TransformPoint(center), Rotation = transform.rotation, Half = Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f };
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Shape WorldShape()
		{
			Vector3 s = Abs(transform.lossyScale);
			return new Shape { Center = transform.TransformPoint(center), Rotation = transform.rotation, Radius = Math.Max(radius * Math.Max(s.x, Math.Max(s.y, s.z)), 1e-4f) };
		}
	}

	/// <summary>Its shape is the box of its transform.</summary>
	public class MeshCollider : Collider { }

	/// <summary>
	/// Empty in this stub, unlike Unity's WheelHit, which carries the contact point, normal, force,
	/// slips and the collider hit.
	/// </summary>
	public struct WheelHit { }

	/// <summary>Casts down for radius + suspension each step; see Physics.DriveWheels.</summary>
	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		[NonSerialized] internal float mRpm;
		[NonSerialized] internal bool mGrounded;

		public float rpm { get { return mRpm; } }
		public bool isGrounded { get { return mGrounded; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		/// <summary>
		/// Stored but never read by this stub's physics, which turns a body about its transform's
		/// position, unlike Unity, which simulates the body about this point.
		/// </summary>
		public Vector3 centerOfMass;
		/// <summary>The ground under the wheels last step; zero while in the air.</summary>
		[NonSerialized] internal Vector3 mGroundNormal;

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			if (isKinematic) return;
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = transform.position - from;
			float distance = d.magnitude;
			if (distance > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
			velocity += d.normalized * explosionForce * falloff * Time.fixedDeltaTime / mass;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~(1 << 2);
		/// <summary>Degrees a second at which a grounded body turns level.</summary>
		const float SettleRate = 180f;
		/// <summary>Slowing of a grounded body rolling without drive, in units per second squared.</summary>
		const float RollingResistance = 0.5f;
		const float Slack = 0.01f;

		static bool[,] sIgnored = new bool[32, 32];
		static HashSet<long> sContacts = new HashSet<long>();

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			sIgnored[layer1, layer2] = ignore;
			sIgnored[layer2, layer1] = ignore;
		}

		#region Queries
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hit, distance, layerMask); }

		/// <summary>The nearest collider on the ray; a ray that starts inside a collider does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			return Cast(origin, direction, distance, c => (layerMask & (1 << c.gameObject.layer)) != 0, out hit);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return EngineLoop.sColliders.Where(c => c.Participates && (c.WorldShape().Closest(position) - position).magnitude <= radius).ToArray();
		}

		static bool Cast(Vector3 origin, Vector3 direction, float distance, Func<Collider, bool> accept, out RaycastHit hit)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			bool found = false;
			foreach (Collider c in EngineLoop.sColliders)
			{
				if (!c.Participates || !accept(c)) continue;
				float t;
				Vector3 normal;
				if (!Intersect(c.WorldShape(), origin, direction, out t, out normal) || t > distance || (found && t >= hit.distance)) continue;
				found = true;
				hit = new RaycastHit { collider = c, distance = t, point = origin + direction * t, normal = normal };
			}
			return found;
		}

		static bool Intersect(Shape s, Vector3 o, Vector3 d, out float t, out Vector3 normal)
		{
			t = 0; normal = Vector3.up;
			if (s.IsSphere)
			{
				Vector3 m = o - s.Center;
				float b = Vector3.Dot(m, d), c = m.sqrMagnitude - s.Radius * s.Radius;
				if (c <= 0) return false;
				float disc = b * b - c;
				if (b > 0 || disc < 0) return false;
				t = -b - Mathf.Sqrt(disc);
				normal = (o + d * t - s.Center).normalized;
				return true;
			}
			Quaternion inv = Quaternion.Inverse(s.Rotation);
			Vector3 lo = inv * (o - s.Center), ld = inv * d;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			float sign = 1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ld[i]) < 1e-9f)
				{
					if (lo[i] < -s.Half[i] || lo[i] > s.Half[i]) return false;
					continue;
				}
				float t1 = (-s.Half[i] - lo[i]) / ld[i], t2 = (s.Half[i] - lo[i]) / ld[i];
				float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
				if (near > tmin) { tmin = near; axis = i; sign = ld[i] > 0 ? -1 : 1; }
				tmax = Math.Min(tmax, far);
				if (tmin > tmax) return false;
			}
			if (tmin < 0 || axis < 0) return false;
			t = tmin;
			normal = s.Axis(axis) * sign;
			return true;
		}
		#endregion

		#region Overlaps
		/// <summary>Whether two shapes overlap, and the normal (from a to b) and depth to part them.</summary>
		static bool Overlap(Shape a, Shape b, float slack, out Vector3 normal, out float depth)
		{
			normal = Vector3.up; depth = 0;
			if (a.IsSphere && b.IsSphere)
			{
				Vector3 d = b.Center - a.Center;
				depth = a.Radius + b.Radius - d.magnitude;
				normal = d.magnitude > 1e-6f ? d.normalized : Vector3.up;
				return depth > -slack;
			}
			if (a.IsSphere || b.IsSphere)
			{
				Shape sphere = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
				Vector3 p = box.Closest(sphere.Center), d = sphere.Center - p;
				if (d.magnitude > 1e-6f) { depth = sphere.Radius - d.magnitude; normal = d.normalized; }
				else { depth = sphere.Radius; normal = (sphere.Center - box.Center).normalized; }
				if (a.IsSphere) normal = -normal;
				return depth > -slack;
			}
			depth = float.PositiveInfinity;
			Vector3 between = b.Center - a.Center;
			List<Vector3> axes = new List<Vector3>();
			for (int i = 0; i < 3; i++) { axes.Add(a.Axis(i)); axes.Add(b.Axis(i)); }
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
				{
					Vector3 c = Vector3.Cross(a.Axis(i), b.Axis(j));
					if (c.sqrMagnitude > 1e-6f) axes.Add(c.normalized);
				}
			foreach (Vector3 axis in axes)
			{
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++)
				{
					ra += Math.Abs(Vector3.Dot(a.Axis(i), axis)) * a.Half[i];
					rb += Math.Abs(Vector3.Dot(b.Axis(i), axis)) * b.Half[i];
				}
				float dist = Vector3.Dot(between, axis);
				float overlap = ra + rb - Math.Abs(dist);
				if (overlap <= -slack) return false;
				if (overlap < depth) { depth = overlap; normal = dist < 0 ? -axis : axis; }
			}
			return true;
		}

		static bool IsStaticSolid(Collider c)
		{
			if (c.isTrigger) return false;
			Rigidbody rb = c.attachedRigidbody;
			return rb == null || rb.isKinematic;
		}
		#endregion

		#region Step
		/// <summary>One fixed step: bodies move, wheels hold and drive them, bodies are kept out of static solids, then messages.</summary>
		internal static void Step(float dt)
		{
			Rigidbody[] bodies = EngineLoop.sBodies.Where(b => !b.mDestroyed && b.gameObject.IsLive).ToArray();
			foreach (Rigidbody rb in bodies)
				if (!rb.isKinematic) Move(rb, dt);

			Collider[] colliders = EngineLoop.sColliders.Where(c => c.Participates).ToArray();
			Dictionary<Collider, Shape> shapes = colliders.ToDictionary(c => c, c => c.WorldShape());
			Dictionary<Collider, Rigidbody> owners = colliders.ToDictionary(c => c, c => c.attachedRigidbody);

			foreach (Rigidbody rb in bodies)
				if (!rb.isKinematic) KeepOut(rb, colliders, shapes, owners);

			// Only enter messages are made in this stub; Unity also sends OnCollisionStay,
			// OnCollisionExit, OnTriggerStay and OnTriggerExit.
			HashSet<long> now = new HashSet<long>();
			List<Action> messages = new List<Action>();
			foreach (Collider a in colliders)
			{
				// A kinematic body counts as a body here, so it gets collision messages against
				// static colliders and other kinematic bodies, which Unity does not send.
				if (owners[a] == null) continue;
				Bounds ab = shapes[a].Aabb();
				ab.extents += Vector3.one * Slack;
				foreach (Collider b in colliders)
				{
					if (a == b || (owners[b] != null && b.GetInstanceID() < a.GetInstanceID())) continue;
					if (owners[a] == owners[b] || sIgnored[a.gameObject.layer, b.gameObject.layer]) continue;
					if (!ab.Intersects(shapes[b].Aabb())) continue;
					Vector3 normal;
					float depth;
					if (!Overlap(shapes[a], shapes[b], Slack, out normal, out depth)) continue;
					long key = Key(a, b);
					now.Add(key);
					if (sContacts.Contains(key)) continue;
					Collider ca = a, cb = b;
					Vector3 point = shapes[b].Closest(shapes[a].Center);
					if (a.isTrigger || b.isTrigger)
						messages.Add(() => { Notify(ca, "OnTriggerEnter", cb); Notify(cb, "OnTriggerEnter", ca); });
					else
						messages.Add(() =>
						{
							Notify(ca, "OnCollisionEnter", Contact(ca, cb, point, -normal));
							Notify(cb, "OnCollisionEnter", Contact(cb, ca, point, normal));
						});
				}
			}
			sContacts = now;
			foreach (Action m in messages) m();
		}

		static long Key(Collider a, Collider b)
		{
			int x = Math.Min(a.GetInstanceID(), b.GetInstanceID()), y = Math.Max(a.GetInstanceID(), b.GetInstanceID());
			return ((long)x << 32) | (uint)y;
		}

		static Collision Contact(Collider self, Collider other, Vector3 point, Vector3 normal)
		{
			return new Collision
			{
				collider = other,
				contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } }
			};
		}

		/// <summary>To the collider's object and, when different, to its body's object.</summary>
		static void Notify(Collider self, string message, object argument)
		{
			EngineLoop.Send(self.gameObject, message, argument);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) EngineLoop.Send(rb.gameObject, message, argument);
		}

		/// <summary>Gravity, wheels, then velocity and angular velocity carry the body.</summary>
		static void Move(Rigidbody rb, float dt)
		{
			Transform t = rb.transform;
			rb.velocity += gravity * dt;
			DriveWheels(rb, dt);
			t.position += rb.velocity * dt;
			float w = rb.angularVelocity.magnitude;
			if (w > 1e-6f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity / w) * t.rotation;
		}

		/// <summary>
		/// Each wheel casts down for radius + suspension against solid colliders of other bodies. Grounded
		/// wheels hold the body up: on landing its speed into the ground is taken away, while rolling its
		/// speed turns with the ground, so a ramp's rise becomes upward speed that launches it. They push it
		/// along their forward by motor torque less brake torque over radius, report rpm from the ground
		/// speed, and the body stops turning and settles level.
		/// </summary>
		static void DriveWheels(Rigidbody rb, float dt)
		{
			WheelCollider[] wheels = rb.GetComponentsInChildren<WheelCollider>()
				.Where(w => w.enabled && w.gameObject.IsLive && w.attachedRigidbody == rb).ToArray();
			if (wheels.Length == 0) return;
			Vector3 normalSum = Vector3.zero, forwardSum = Vector3.zero, contactSum = Vector3.zero;
			float push = 0, drive = 0, brake = 0;
			int grounded = 0;
			foreach (WheelCollider w in wheels)
			{
				Vector3 origin = w.transform.position, down = -w.transform.up;
				float reach = w.radius + w.suspensionDistance;
				RaycastHit hit;
				w.mGrounded = Cast(origin, down, reach, c => IsStaticSolid(c) && c.attachedRigidbody != rb && !sIgnored[w.gameObject.layer, c.gameObject.layer], out hit);
				if (!w.mGrounded) continue;
				grounded++;
				normalSum += hit.normal;
				contactSum += hit.point;
				forwardSum += w.transform.forward;
				push = Math.Max(push, w.radius + w.suspensionDistance * 0.5f - hit.distance);
				drive += w.motorTorque / w.radius;
				brake += w.brakeTorque / w.radius;
			}
			if (grounded == 0) { rb.mGroundNormal = Vector3.zero; return; }

			Vector3 n = normalSum.normalized;
			Vector3 f = (forwardSum - n * Vector3.Dot(forwardSum, n)).normalized;
			Vector3 v = rb.velocity;
			if (rb.mGroundNormal != Vector3.zero) v = Quaternion.FromToRotation(rb.mGroundNormal, n) * v;
			rb.mGroundNormal = n;
			float into = Vector3.Dot(v, n);
			if (into < 0) v -= n * into;
			if (push > 0) rb.transform.position += n * push;

			float along = Vector3.Dot(v, f);
			float speed = along + drive / rb.mass * dt;
			float slowing = (brake / rb.mass + (drive == 0 ? RollingResistance : 0)) * dt;
			speed = Math.Abs(speed) <= slowing ? 0 : speed - Math.Sign(speed) * slowing;
			v += f * (speed - along);
			Vector3 side = Vector3.Cross(n, f).normalized;
			v -= side * Vector3.Dot(v, side);
			rb.velocity = v;
			foreach (WheelCollider w in wheels)
				if (w.mGrounded) w.mRpm = Vector3.Dot(v, w.transform.forward) / (2 * Mathf.PI * w.radius) * 60f;

			rb.angularVelocity = Vector3.zero;
			Settle(rb.transform, n, contactSum / grounded, dt);
		}

		/// <summary>Turns the body toward the given up, about a point that stays in place (where it touches).</summary>
		static void Settle(Transform t, Vector3 up, Vector3 pivot, float dt)
		{
			Quaternion turn = Quaternion.FromToRotation(t.up, up);
			float angle = Quaternion.Angle(Quaternion.identity, turn);
			if (angle < 1e-3f) return;
			turn = Quaternion.Slerp(Quaternion.identity, turn, Math.Min(1f, SettleRate * dt / angle));
			t.position = pivot + turn * (t.position - pivot);
			t.rotation = turn * t.rotation;
		}

		/// <summary>A body does not sink into a static solid: it is pushed out and loses its speed into it.</summary>
		static void KeepOut(Rigidbody rb, Collider[] colliders, Dictionary<Collider, Shape> shapes, Dictionary<Collider, Rigidbody> owners)
		{
			foreach (Collider a in colliders)
			{
				if (owners[a] != rb || a.isTrigger) continue;
				foreach (Collider b in colliders)
				{
					// Only static solids push a body out here, so two moving bodies pass through
					// each other, where Unity would keep them apart.
					if (owners[b] == rb || !IsStaticSolid(b) || sIgnored[a.gameObject.layer, b.gameObject.layer]) continue;
					Vector3 normal;
					float depth;
					Shape sa = a.WorldShape();
					if (!sa.Aabb().Intersects(shapes[b].Aabb()) || !Overlap(sa, shapes[b], 0, out normal, out depth) || depth <= 0) continue;
					rb.transform.position -= normal * depth;
					float into = Vector3.Dot(rb.velocity, normal);
					if (into > 0) rb.velocity -= normal * into;
					rb.angularVelocity = Vector3.zero;
					Vector3 up = Vector3.Dot(rb.transform.up, -normal) >= 0 ? -normal : normal;
					Settle(rb.transform, up, shapes[b].Closest(sa.Center), EngineLoop.FrameTime);
				}
			}
			foreach (Collider c in colliders) if (owners[c] == rb) shapes[c] = c.WorldShape();
		}
		#endregion
	}
}
