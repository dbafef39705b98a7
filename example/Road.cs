/*
 * Builds one environment's road pieces and groups them by difficulty into an EnvironmentContainer.
 * Each piece is an inactive root at the origin holding a road slab with a mesh collider, scenery,
 * five coins and, as its arguments ask, a ramp, a fuel can and a crate with a barrier.
 */
using UnityEngine;
using static Example.Build;

namespace Example
{
	/// <summary>
	/// Road pieces, 40 units long, centred on their position with the road's top at its y: flat
	/// stretches with coins and fuel cans, ramps that launch the truck, and obstacles.
	/// </summary>
	static class Road
	{
		/// <summary>
		/// Quad scales the slab to this length, so it spans x -20 to 20 of its piece.
		/// </summary>
		const float Length = 40f;

		public static EnvironmentContainer Environment(string name)
		{
			// Each call yields 20 pieces. Easy gives ramps of 20 on piece 1 and 35 on piece 4, an
			// obstacle on piece 2, Fuel2 cans on 0 and 5 and Fuel1 on 3. Medium puts ramps on even
			// pieces, obstacles on odd ones and cans on 0 and 3. Hard gives every piece a ramp and
			// an obstacle, with cans on 0 and 3.
			return new EnvironmentContainer
			{
				_startPathBG = Piece(name + "Start", 0, null, false),
				_revivePathBG = Piece(name + "Revive", 0, null, false),
				// Easy: cans, a small and a big ramp, one obstacle; medium and hard: more ramps and obstacles.
				_easyLevelPathBG = Repeat(6, i => Piece(name + "Easy" + i, i == 1 ? 20 : i == 4 ? 35 : 0,
					i % 5 == 0 ? "Fuel2" : i == 3 ? "Fuel1" : null, i == 2)),
				_mediumLevelPathBG = Repeat(6, i => Piece(name + "Medium" + i, i % 2 == 0 ? 35 : 0, i % 3 == 0 ? "Fuel2" : null, i % 2 == 1)),
				_hardLevelPathBG = Repeat(6, i => Piece(name + "Hard" + i, 35, i % 3 == 0 ? "Fuel2" : null, true))
			};
		}

		static Transform Piece(string name, float ramp, string fuel, bool obstacle)
		{
			GameObject piece = Obj(name, null);
			Transform t = piece.transform;

			// Centred at -0.5 with height 1, the slab's top lies at y 0; the depth of 6 set next
			// gives the mesh collider its width across the road.
			GameObject road = Quad("Road", t, 0, -0.5f, Length, 1);
			road.transform.localScale = new Vector3(Length, 1, 6);
			road.tag = "Path";
			road.layer = Layer.Path;
			road.AddComponent<MeshCollider>();
			road.AddComponent<PathColliderHandler>();

			GameObject scenery = Obj("Scenery", t, 0, 0, 4);
			scenery.AddComponent<MeshCombination>();
			Quad("House", scenery.transform, -10, 3, 6, 6);
			Quad("Tree", scenery.transform, 12, 2, 2, 4);
			GameObject windmill = Quad("Windmill", t, 5, 6, 3, 3, 6);
			windmill.tag = "WheelType1";
			windmill.AddComponent<WheelRotaion>();

			if (ramp > 0) Ramp(t, -12, ramp);
			for (int i = 0; i < 5; i++)
				Pickup("Coin" + i, t, (ramp > 0 ? 4 : -16) + 2.5f * i, ramp > 0 ? 6 : 1).AddComponent<CoinCollectionHandler>();
			if (fuel != null)
			{
				GameObject can = Pickup("Fuel", t, 12, 1);
				can.tag = fuel;
				can.AddComponent<FuelCollectionHandler>();
			}
			if (obstacle)
			{
				GameObject obstacles = Obj("Obstacles", t, 14, 0);
				obstacles.AddComponent<Obstacles_Handler>();
				GameObject crate = Quad("Crate", obstacles.transform, 0, 0.6f, 1.2f, 1.2f);
				crate.layer = Layer.Obstacle;
				crate.AddComponent<BoxCollider>();
				// Kinematic, so the crate stays put instead of falling under gravity.
				crate.AddComponent<Rigidbody>().isKinematic = true;
				crate.AddComponent<CrateHandler>();
				GameObject barrier = Obj("Barrier", obstacles.transform, 4, 0.5f);
				barrier.layer = Layer.Obstacle;
				barrier.AddComponent<BoxCollider>();
			}
			piece.SetActive(false);
			return t;
		}

		/// <summary>A ramp 10 units long whose top starts at road level at x and rises at the angle.</summary>
		static void Ramp(Transform piece, float x, float angle)
		{
			const float length = 10f, thickness = 0.5f;
			GameObject ramp = Quad("Ramp", piece, 0, 0, length, thickness);
			ramp.tag = "Path";
			ramp.layer = Layer.Path;
			ramp.transform.localEulerAngles = new Vector3(0, 0, angle);
			ramp.transform.localScale = new Vector3(length, thickness, 6);
			Vector3 along = ramp.transform.right, up = ramp.transform.up;
			// Worked example: for x -12 and angle 35 the centre lands near (-7.76, 2.61), so the
			// top face runs from (-12, -0.05) up to about (-3.81, 5.69).
			ramp.transform.localPosition = new Vector3(x, -0.05f, 0) + along * (length / 2) - up * (thickness / 2);
			ramp.AddComponent<BoxCollider>();
		}

		static GameObject Pickup(string name, Transform piece, float x, float y)
		{
			GameObject pickup = Obj(name, piece, x, y);
			pickup.layer = Layer.Pickup;
			pickup.AddComponent<MeshRenderer>().sharedMaterial = Material(name);
			// A trigger sphere on the Pickup layer, which Register's matrix lets collide only with
			// the Collector layer.
			pickup.AddComponent<SphereCollider>().isTrigger = true;
			pickup.AddComponent<TrailRenderer>();
			return pickup;
		}
	}
}
