/*
 * Checks the game's numeric rules: refill and revive prices, stored stat levels turned into fuel
 * drain and hit damage, flip counting, perfect landings, score banking and combined scenery
 * meshes. Several tests take hold of the truck by making its Rigidbody kinematic and moving
 * Runs.Truck by hand. They then advance frames with player.Step so the game's own code reacts to
 * the placed pose. Turn and Jump set the truck's rotation and height, and Body reads the truck's
 * Rigidbody from CarController.Inctance afresh on each use.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules the run rests on, some driven directly: the truck held (kinematic) and placed by the test.</summary>
	public class RunRulesTests
	{
		static Rigidbody Body { get { return CarController.Inctance.rigidbody; } }

		[Fact]
		public void RefillsCost200MoreEachAndRevivesCost500TimesTheReviveCount()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			DataHadler.TotalCoinCollected = 2000;
			player.Play().Wait(4);
			GameSceneGUIHandler gui = GameSceneGUIHandler._ScrGameSceneGUIHanderInstance;
			// Two refills, priced 200 then 400, take the wallet from 2000 to 1800 to 1400. The
			// shown price afterwards is 400, then 600.
			for (int price = 200; price <= 400; price += 200)
			{
				int coins = DataHadler.TotalCoinCollected;
				DataHadler.RemainingFuel = 0.1f;
				// Calls the handler's selection event directly with the fuel button's object,
				// instead of tapping it.
				gui.OnSelectedEvent(gui._fuelIndicatorBtn.gameObject);
				Assert.Equal(coins - price, DataHadler.TotalCoinCollected);
				Assert.Equal(1f, DataHadler.RemainingFuel);
				Assert.Equal("" + (price + 200), Game.Text("RefillPrice"));
			}
			// The two refills show up as 2 in the refuel mission counter.
			Assert.Equal(2, MissionData.RefuelCountTotal10);
			Assert.True(player.Until(() => Game.Screen == "ReviveScreen", 25));
			Assert.Equal("500", Game.Text("RevivePrice"));
			int wallet = DataHadler.TotalCoinCollected;
			// With 1400 left, the first revive takes 500, leaving 900.
			player.Do("wait 1.5", "tap BtnCoin");
			Assert.Equal(wallet - 500, DataHadler.TotalCoinCollected);
			Assert.True(player.Until(() => Game.Screen == "GamePlayGUIScreen", 2));
			// Wrecked again.
			DataHadler.TruckHealth = 0;
			Assert.True(player.Until(() => Game.Screen == "ReviveScreen", 3));
			Assert.Equal("1000", Game.Text("RevivePrice"));
		}

		[Fact]
		public void StoredStatsSetTheFuelDrainAndTheDamageOfAHit()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// Stores fuel and damage levels of 3 for FreeTruck, so SetCarProperty reads 3 for both
			// Mileage and DamageResistance.
			Runs.Levels(CarType.FreeTruck, 3, 3);
			CarProperty stats = new CarProperty();
			stats.SetCarProperty(CarType.FreeTruck);
			Assert.Equal(new[] { 3f, 3f }, new[] { stats.Mileage, stats.DamageResistance });
			stats.SetCarProperty(CarType.GreenNinja);
			// For GreenNinja, whose levels are not set here, both stats read 11.
			Assert.Equal(new[] { 11f, 11f }, new[] { stats.Mileage, stats.DamageResistance });
			// With cash play on, FreeTruck's stored levels give way and both stats read 1. The
			// flag is cleared again before the run, so the run uses the stored 3s.
			DataHadler.isCashplay = true;
			stats.SetCarProperty(CarType.FreeTruck);
			Assert.Equal(new[] { 1f, 1f }, new[] { stats.Mileage, stats.DamageResistance });
			DataHadler.isCashplay = false;

			player.Play();
			Assert.True(player.Until(() => DataHadler.RemainingFuel < 1, 12));
			float fuel = DataHadler.RemainingFuel;
			player.Wait(1);
			// At mileage 3 the drain is 0.075 / 3 = 0.025 a second, checked to 4 decimals.
			Assert.Equal(0.075f / 3, fuel - DataHadler.RemainingFuel, 4);
			Assert.True(player.Until(() => DataHadler.TruckHealth < 1, 8));
			// One hit at damage resistance 3 takes 1 / (2 x 3) ≈ 0.1667, leaving about 0.8333.
			Assert.Equal(1 - 1 / (2 * 3f), DataHadler.TruckHealth, 4);
		}

		/// <summary>
		/// Rotates the truck about z in 10 degree steps, one frame each, so the rotation counter
		/// sees every small change. The step count is degrees / 10 rounded toward zero: 350 gives
		/// 35 steps and 1090 gives 109.
		/// </summary>
		static void Turn(Player player, int degrees)
		{
			for (int i = 0; i < System.Math.Abs(degrees) / 10; i++)
			{
				Runs.Truck.Rotate(0, 0, System.Math.Sign(degrees) * 10);
				player.Step();
			}
		}

		[Fact]
		public void AFullTurnInTheAirCountsAFlipEitherWayAndThreeBackFlipsStay()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			// Waits for the truck's first moment in the air, then holds it 5 units higher and
			// level so a landing cannot cut the turns short.
			Assert.True(player.Until(() => CarController.Inctance != null && !CarController.Inctance.IsGrounded, 12));
			Body.isKinematic = true;
			Runs.Truck.position += Vector3.up * 5;
			Runs.Truck.eulerAngles = Vector3.zero;
			CountRotation.Instance.SetInitialValue();
			// 350 degrees is not yet a flip. The 20 degrees that follow pass 360 and count one
			// flip, as a left rotation.
			Turn(player, 350);
			Assert.Equal(0, DataHadler.OneGameFlipCount);
			Turn(player, 20);
			Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { DataHadler.OneGameFlipCount, MissionData.LeftRotationCount, MissionData.RightRotationCount, MissionData.BachFlip3 });
			// After a series of one flip, SetInitialValue brings BachFlip3 back to 0. After the
			// three-flip series below, it stays at 3.
			CountRotation.Instance.SetInitialValue();
			Assert.Equal(0, MissionData.BachFlip3);
			// Turning -370 goes the other way and adds one right rotation, making 2 flips in all.
			Turn(player, -370);
			Assert.Equal(new[] { 2, 1, 1 }, new[] { DataHadler.OneGameFlipCount, MissionData.LeftRotationCount, MissionData.RightRotationCount });
			CountRotation.Instance.SetInitialValue();
			// 1090 degrees left adds three flips: 5 in all, 4 of them left, and BachFlip3 at 3.
			Turn(player, 3 * 360 + 10);
			Assert.Equal(new[] { 5, 4, 3 }, new[] { DataHadler.OneGameFlipCount, MissionData.LeftRotationCount, MissionData.BachFlip3 });
			CountRotation.Instance.SetInitialValue();
			Assert.Equal(3, MissionData.BachFlip3);
		}

		/// <summary>Takes the truck off, lifts it by the rise, tilts it and lets it fall to the road.</summary>
		static void Jump(Player player, float rise, float tilt)
		{
			Transform truck = Runs.Truck;
			// Clears all motion, puts the truck level at height 2, and one step must then see it
			// off the ground.
			Body.velocity = Body.angularVelocity = Vector3.zero;
			truck.position = new Vector3(truck.position.x, 2, 0);
			truck.eulerAngles = Vector3.zero;
			player.Step();
			Assert.False(CarController.Inctance.IsGrounded);
			// Kinematic while it is tilted and raised, so physics cannot move it during the
			// placing step. Released with zero velocity, it falls straight down.
			Body.isKinematic = true;
			truck.eulerAngles = new Vector3(0, 0, tilt);
			truck.position += Vector3.up * rise;
			player.Step();
			Body.isKinematic = false;
			Body.velocity = Body.angularVelocity = Vector3.zero;
			Assert.True(player.Until(() => CarController.Inctance.IsGrounded, 3));
			// Waiting 0.3 s after touchdown gives the landing time to be counted before the next
			// check.
			player.Wait(0.3f);
		}

		[Fact]
		public void ALandingIsPerfectWithin18DegreesOfLevelAfterARiseOfTen()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			player.Wait(4);
			// A rise of 10.5 counts as a perfect landing; 9.5 does not, even when level.
			Jump(player, 10.5f, 0);
			Assert.Equal(1, DataHadler.PerfectLandingCount);
			Jump(player, 12, 15);
			Jump(player, 12, -15);
			Assert.Equal(3, DataHadler.PerfectLandingCount);
			// Tilts of ±15 degrees still count; ±25 do not, either side of the 18 degree limit.
			Jump(player, 12, 25);
			Jump(player, 12, -25);
			Jump(player, 9.5f, 0);
			Assert.Equal(3, DataHadler.PerfectLandingCount);
		}

		[Fact]
		public void TheScoreIsBankedWhenTheWholeMultiplierChanges()
		{
			if (Game.Isolated(this)) return;
			// GreenNinja: multiplier 1 to 11 over 20 s, so a whole step every 2 s.
			Player player = Game.Start().Play(CarType.GreenNinja);
			Assert.True(player.Until(() => !DataHadler.GameOver, 4));
			// Kinematic, the truck moves only when the test moves it, so the distance grows
			// exactly 10 per move.
			Body.isKinematic = true;
			player.Wait(1);
			// Each move of 10 is scored at the current whole multiplier and added to the banked
			// total: 1 x 10 = 10, then 10 + 2 x 10 = 30, then 30 + 3 x 10 = 60. A 2 s wait between
			// moves gives one whole step of the multiplier.
			foreach (int score in new[] { 10, 30, 60 })
			{
				Runs.Truck.position += Vector3.right * 10;
				player.Step();
				Assert.Equal(score, ScoreHandler.Instance.Score);
				player.Wait(2);
			}
			// The last 2 s wait, with no movement, leaves the score at 60.
			Assert.Equal(60, ScoreHandler.Instance.Score);
		}

		/// <summary>A road piece's scenery is drawn as one mesh on its own object, made of its hidden parts where they
		/// stand, wherever the piece is laid; a copy of combined scenery combines again.</summary>
		[Fact]
		public void SceneryIsDrawnAsOneMeshOfItsPartsWhereTheyStand()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			player.Wait(4);
			// Takes the first combined scenery in the scene, and a copy of it placed elsewhere at
			// double scale, to show the combining follows each object's own transform.
			GameObject laid = Object.FindObjectsOfType<MeshCombination>()[0].gameObject;
			GameObject copy = (GameObject)Object.Instantiate(laid, new Vector3(100, 3, 4), Quaternion.identity);
			copy.transform.localScale = Vector3.one * 2;
			player.Step();
			foreach (GameObject scenery in new[] { laid, copy })
			{
				// The parts are every renderer under the scenery except its own. Their bounds
				// together must match the combined renderer's bounds within 0.01 in centre and
				// size, and every part must be disabled.
				Renderer[] parts = scenery.GetComponentsInChildren<Renderer>().Where(r => r.gameObject != scenery).ToArray();
				Bounds expected = parts[0].bounds;
				foreach (Renderer part in parts) { expected.Encapsulate(part.bounds); Assert.False(part.enabled); }
				Assert.True(scenery.renderer.enabled);
				Assert.True((expected.center - scenery.renderer.bounds.center).magnitude < 0.01f);
				Assert.True((expected.size - scenery.renderer.bounds.size).magnitude < 0.01f);
			}
		}
	}
}
