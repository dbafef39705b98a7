/*
 * Builds a drivable truck entirely in code. Make creates the root with its rigidbody, audio and
 * run scripts, then adds child objects for the solid body, the pickup sphere, the roof and damage
 * triggers, four wheels and the effect emitters. Each piece is stored into the script fields that
 * need it. Wheel is its helper, called once per corner.
 */
using UnityEngine;
using static Example.Build;

namespace Example
{
	/// <summary>A truck prefab: the body, its colliders, four wheels and the effects its scripts reach.</summary>
	static class Truck
	{
		/// <summary>Wheel radius plus half the suspension: the height of the truck's origin over the road.</summary>
		public const float RestHeight = 0.6f;

		public static GameObject Make(CarType type)
		{
			// RestHeight is the 0.5 wheel radius set in Wheel plus half of its 0.2 suspension
			// distance: 0.5 + 0.1 = 0.6.
			GameObject root = Obj("Truck" + type, null, 0, RestHeight, 0);
			root.tag = "Car";
			root.layer = Layer.Truck;
			root.AddComponent<Rigidbody>().mass = 40;
			root.AddComponent<AudioSource>();
			CarController car = root.AddComponent<CarController>();
			root.AddComponent<ScoreHandler>();
			root.AddComponent<FuelHandler>();
			CountRotation rotation = root.AddComponent<CountRotation>();
			root.AddComponent<BoostHandler>();
			TraiHandler trail = root.AddComponent<TraiHandler>();
			Transform t = root.transform;

			Quad("Body", t, 0, 0.8f, 3.2f, 1);
			// This 3.2 by 0.8 by 1.6 box is the only solid collider added here apart from the four
			// wheel colliders; the pickup sphere, roof and damage boxes are all triggers.
			GameObject body = Obj("BodyCollider", t, 0, 0.7f);
			body.tag = "CarBody";
			body.AddComponent<BoxCollider>().size = new Vector3(3.2f, 0.8f, 1.6f);
			GameObject collectable = Obj("CarCollectable", body.transform);
			// The pickup sphere (radius 1.05) goes under the body collider object, so it follows
			// that object rather than the root directly.
			collectable.layer = Layer.Collector;
			SphereCollider pickup = collectable.AddComponent<SphereCollider>();
			pickup.isTrigger = true;
			pickup.radius = 1.05f;

			GameObject top = Obj("Top", t, 0, 1.3f);
			top.layer = Layer.Roof;
			BoxCollider roof = top.AddComponent<BoxCollider>();
			roof.isTrigger = true;
			roof.size = new Vector3(2.4f, 0.3f, 1.2f);
			top.AddComponent<TruckTopCollision>();

			car._CenterOfMass = new Vector3(0, 0.3f, 0);
			// The front pair sits at x 1.2 and the rear pair at -1.2; the left of each pair is at
			// z 0.6. Swapping a sign hands CarController the wrong corner for that field.
			car._FLWheelCollider = Wheel("FL", t, 1.2f, 0.6f);
			car._FRWheelCollider = Wheel("FR", t, 1.2f, -0.6f);
			car._RLWheelCollider = Wheel("RL", t, -1.2f, 0.6f);
			car._RRWheelCollider = Wheel("RR", t, -1.2f, -0.6f);

			// The magnet zone is built hidden, with its OffSetManager disabled, so the finished
			// truck carries both switched off.
			car.Magnet = Quad("Magnet", t, 0, 0.8f, 4, 4, 0.5f);
			car.Magnet.renderer.enabled = false;
			car._OffsetManger = car.Magnet.AddComponent<OffSetManager>();
			car._OffsetManger.enabled = false;
			GameObject dust = Obj("Dust", t, -1.6f, 0.1f);
			car.DustParticle = dust.AddComponent<ParticleEmitter>();
			dust.AddComponent<ParticleRenderer>();
			trail.Dust = dust;
			trail.Smoke = Obj("Smoke", t, -1.6f, 1);
			trail.Smoke.AddComponent<ParticleSystem>();
			car.BoostRender = Obj("Boost", t, -1.6f, 0.6f).AddComponent<TrailRenderer>();

			// This box is 3.4 by 1.2 by 1.6 at the body's height of 0.7, so it reaches past the
			// 3.2 by 0.8 solid body at both ends and above and below, with the same width.
			GameObject damage = Obj("DamageTrigger", t, 0, 0.7f);
			damage.layer = Layer.Damage;
			BoxCollider hit = damage.AddComponent<BoxCollider>();
			hit.isTrigger = true;
			hit.size = new Vector3(3.4f, 1.2f, 1.6f);
			CarDamageHandler damageHandler = damage.AddComponent<CarDamageHandler>();
			damageHandler._truck = t;
			// triggerCollider gets the pickup sphere's transform, not this damage box.
			damageHandler.triggerCollider = collectable.transform;
			damageHandler.GroundEffectParticle = Obj("GroundEffect", t, 0, 0).AddComponent<ParticleSystem>();
			car.Instance = damageHandler;

			GameObject flip = Text("FlipScore", t, 0, 2, "+2").gameObject;
			flip.layer = Layer.Gui;
			rotation._flipScorText = flip;
			return root;
		}

		/// <summary>
		/// Adds one wheel collider at the given x and z, turned 90 degrees about y, plus a separate
		/// shown wheel whose WheelController reads that collider. Returns the collider for
		/// CarController's corner field.
		/// </summary>
		static WheelCollider Wheel(string name, Transform truck, float x, float z)
		{
			GameObject go = Obj(name, truck, x, 0, z);
			go.transform.localEulerAngles = new Vector3(0, 90, 0);
			WheelCollider wheel = go.AddComponent<WheelCollider>();
			wheel.radius = 0.5f;
			wheel.suspensionDistance = 0.2f;
			GameObject shown = Quad("Wheel" + name, truck, x, 0, 1, 1, z);
			shown.AddComponent<WheelController>()._WheelCollider = wheel;
			return wheel;
		}
	}
}
