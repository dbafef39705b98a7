/*
 * Runs starts a run from the garage and reads the truck, and RunTests plays runs in real time and
 * checks what the player sees and what the game stores. Runs.Play marks the chosen truck as on,
 * steps the garage until it is on screen and taps BtnPlay. The tests then wait on times, screens
 * or stored values through the Player and read DataHadler, ScoreHandler, MissionData and the GUI
 * handler. Many assertions rest on the timings of the default course, such as when the intro ends
 * or when a jump, obstacle, coin or fuel can is met.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Starting runs as a player does: the truck shown in the garage, then BtnPlay.</summary>
	static class Runs
	{
		/// <summary>Shows the truck (bought, as on a device that has it) and taps BtnPlay.</summary>
		public static Player Play(this Player player, CarType truck = CarType.FreeTruck)
		{
			// Gives the truck the "On" status first, as a device that owns it would have.
			InitialCarProperties.SetCurCarStatus(truck, "On");
			// Steps the garage at most 7 times: up for HammerSlam and every later enum value, down
			// for earlier ones. It waits 1.5 s each time before CarOnScreen is read again. If the
			// truck is not reached in 7 steps, BtnPlay is tapped anyway.
			for (int i = 0; i < 7 && InitialCarProperties.CarOnScreen != truck; i++)
				player.Do(truck >= CarType.HammerSlam ? "tap BtnUp" : "tap BtnDown", "wait 1.5");
			player.Tap("BtnPlay");
			return player;
		}

		/// <summary>Stores a truck's stat levels (1 to 5) as the garage does: level + 2 x the truck's index.</summary>
		public static void Levels(CarType truck, int fuel, int damage, int score = 1)
		{
			// Each stat is stored as level plus twice the enum index. For example, a truck at
			// index 2 with fuel level 3 stores 3 + 4 = 7.
			int offset = 2 * (int)truck;
			InitialCarProperties.SetCurFuelCapacity(truck, fuel + offset);
			InitialCarProperties.SetCurDamageResistance(truck, damage + offset);
			InitialCarProperties.SetCurScoreMultiplier(truck, score + offset);
		}

		/// <summary>
		/// Counts a name as shown when the Player can find a screen point for it.
		/// </summary>
		public static bool Shown(string name) { return Player.ScreenPointOf(name) != null; }

		public static Transform Truck { get { return CarController.Inctance.transform; } }

		/// <summary>
		/// The pickup radius of the SphereCollider on BodyCollider/CarCollectable. The magnet
		/// power-up and HammerSlam both bring it to 4.5.
		/// </summary>
		public static float Pickup { get { return Truck.FindChild("BodyCollider").FindChild("CarCollectable").GetComponent<SphereCollider>().radius; } }
	}

	public class RunTests
	{
		[Fact]
		public void PlayShowsTheLoadingScreenThenTheGameScreenWithTheTruck()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			// One second after BtnPlay the loading screen is up and no truck exists yet. Within 3
			// more seconds the play screen shows and the garage is gone.
			player.Wait(1);
			Assert.Equal("LoadingScreen", Game.Screen);
			Assert.Null(CarController.Inctance);
			Assert.True(player.Until(() => Game.Screen == "GamePlayGUIScreen", 3));
			// The truck is cloned from the prefab named after its type, and GameManager and
			// CarController refer to the same object.
			Assert.Equal("TruckFreeTruck(Clone)", GameManager.Instance.Truck.name);
			Assert.Same(CarController.Inctance.gameObject, GameManager.Instance.Truck);
			Assert.Null(GameObject.Find("Garage"));
		}

		[Fact]
		public void TheTruckDrivesAndTheScoreAndDistanceGrow()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			player.Wait(6);
			float x = Runs.Truck.position.x;
			// Score and distance are parsed from the on-screen texts. Two seconds later both must
			// have grown by over 30, and the truck must be over 30 further along x.
			int score = int.Parse(Game.Text("Score")), distance = int.Parse(Game.Text("Distance"));
			Assert.True(score > 0 && distance > 0);
			player.Wait(2);
			Assert.True(Runs.Truck.position.x > x + 30);
			Assert.True(int.Parse(Game.Text("Score")) > score + 30);
			Assert.True(int.Parse(Game.Text("Distance")) > distance + 30);
		}

		[Fact]
		public void AHigherScoreMultiplierScoresMoreThanTheDistanceOnceItsRampHasRun()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// BluePet at level 5: its multiplier ramps from 1 to 7 over 40 s, reaching 2 about 9.5 s after the tap.
			Runs.Levels(CarType.BluePet, 1, 1, 5);
			player.Play(CarType.BluePet).Wait(6);
			// At 6 s the multiplier is still 1, so score and distance agree within 1. Six seconds
			// later it has passed 2, and the score leads by more than 30.
			Assert.InRange(ScoreHandler.Instance.Score - ScoreHandler.Instance.DistanceTravel, -1, 1);
			player.Wait(6);
			Assert.True(ScoreHandler.Instance.Score > ScoreHandler.Instance.DistanceTravel + 30);
			Assert.Equal("" + ScoreHandler.Instance.Score, Game.Text("Score"));
		}

		[Fact]
		public void ALeftTouchInTheAirTurnsTheTruckIntoABackFlip()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			// At 19 s the truck is in the air. Holding the left side for 0.2 s turns it far enough
			// that the landing counts one flip, as a left rotation.
			player.Do("wait 19", "hold left 0.2");
			Assert.False(CarController.Inctance.IsGrounded);
			Assert.True(player.Until(() => CarController.Inctance.IsGrounded, 4));
			Assert.Equal(1, DataHadler.OneGameFlipCount);
			Assert.Equal(1, MissionData.LeftRotationCount);
			Assert.Equal(0, MissionData.RightRotationCount);
		}

		[Fact]
		public void ALevelLandingAfterABigJumpIsPerfectAndTheTenthPays500AndClearsTheCircle()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// With 9 perfect landings stored, the circle starts with 9 fillers lit, and the jump
			// timed below makes the tenth.
			DataHadler.PerfectLandingCount = 9;
			player.Play().Do("wait 8");
			GameObject[] circle = GameSceneGUIHandler._ScrGameSceneGUIHanderInstance._CicleFillerObjects;
			Assert.Equal(9, System.Array.FindAll(circle, f => f.renderer.enabled).Length);
			int coins = DataHadler.TotalCoinCollected, runCoins = DataHadler.OneGameCoinCollected;
			player.Do("wait 11.1", "hold left 0.2");
			// The tenth landing resets the stored count to 0 and unlights every filler. The bonus
			// text reads +200, while both the wallet and the run count must rise by at least 500.
			Assert.True(player.Until(() => MissionData.PerfectLandingCount == 1, 4));
			Assert.Equal(0, DataHadler.PerfectLandingCount);
			Assert.Equal("Perfect Landing  \n  Bonus  +200", Game.Text("BonusText"));
			Assert.True(DataHadler.TotalCoinCollected >= coins + 500);
			Assert.True(DataHadler.OneGameCoinCollected >= runCoins + 500);
			Assert.All(circle, f => Assert.False(f.renderer.enabled));
		}

		[Fact]
		public void CoinsCountForTheRunAndTheWalletTwiceWithTheDoublerAndRepairTheTruck()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// With MisssionBonusCount at 4 the doubler is offered, and buying it takes all 400
			// coins.
			DataHadler.MisssionBonusCount = 4;
			DataHadler.TotalCoinCollected = 400;
			player.Play().Do("wait 4", "tap BtnMultipler");
			Assert.Equal(0, DataHadler.TotalCoinCollected);
			// 99 coins already collected towards the next repair, and a damaged truck.
			CarDamageHandler.Instance.CoinCollectedForHealth = 99;
			DataHadler.TruckHealth = 0.5f;
			Assert.True(player.Until(() => DataHadler.OneGameCoinCollected > 0, 5));
			// The doubler makes the first coin count 2 for both the run and the wallet. With 99
			// already counted towards repair, it also lifts health by 0.01, from 0.5 to 0.51.
			Assert.Equal(2, DataHadler.OneGameCoinCollected);
			Assert.Equal(2, DataHadler.TotalCoinCollected);
			Assert.Equal(0.51f, DataHadler.TruckHealth, 4);
			// The run coin text is read one step later.
			player.Step();
			Assert.Equal("2", Game.Text("RunCoins"));
		}

		[Fact]
		public void AFuelCanRaisesTheFuel()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			player.Wait(10.5f);
			float fuel = DataHadler.RemainingFuel, rise = 0;
			// Samples the fuel each frame; the first frame in which it rises ends the wait, and
			// that frame's rise stays in rise.
			Assert.True(player.Until(() => { rise = DataHadler.RemainingFuel - fuel; fuel = DataHadler.RemainingFuel; return rise > 0; }, 4));
			// A big can (+0.18) less one frame of drain.
			Assert.Equal(0.18f - 0.075f / 60, rise, 3);
		}

		[Fact]
		public void FuelStaysFullThroughTheIntroThenFallsWhileDriving()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			// Fuel is still full at 9.5 s, during the intro, and must start falling within the
			// next 2 s.
			player.Wait(9.5f);
			Assert.Equal(1f, DataHadler.RemainingFuel);
			Assert.True(player.Until(() => DataHadler.RemainingFuel < 1, 2));
			float fuel = DataHadler.RemainingFuel;
			player.Wait(1);
			// Mileage 1: 0.075 a second.
			Assert.Equal(0.075f, fuel - DataHadler.RemainingFuel, 3);
			// The fuel bar's hider scales with the fuel spent: at fuel 0.925 its x scale is 0.075.
			Assert.Equal(1 - DataHadler.RemainingFuel, GameSceneGUIHandler._ScrGameSceneGUIHanderInstance._FuelHider.localScale.x, 4);
		}

		[Fact]
		public void LowFuelShowsBtnFuelWhichRefillsForCoinsAndRaisesThePrice()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			DataHadler.TotalCoinCollected = 500;
			// Starting at fuel 0.15 brings BtnFuel up within 5 s. 500 coins pay the 200 refill,
			// leaving 300, the next price is 400, and the button hides once the tank is full.
			DataHadler.RemainingFuel = 0.15f;
			player.Play();
			Assert.True(player.Until(() => Runs.Shown("BtnFuel"), 5));
			Assert.Equal("200", Game.Text("RefillPrice"));
			player.Tap("BtnFuel");
			Assert.Equal(1f, DataHadler.RemainingFuel);
			Assert.Equal(300, DataHadler.TotalCoinCollected);
			Assert.Equal("400", Game.Text("RefillPrice"));
			Assert.False(Runs.Shown("BtnFuel"));
		}

		[Fact]
		public void WhenTheFuelIsOutAndTheTruckStopsTheFuelOverEffectShowsThenGameOver()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// Fuel starts at 0.01, so the tank is soon empty. The effect may take up to 35 s, by
			// which time the truck has slowed below 0.05 in x while the play screen still shows.
			Runs.Levels(CarType.FreeTruck, 1, 5);
			DataHadler.RemainingFuel = 0.01f;
			player.Play();
			Renderer effect = GameManager.Instance._FuelDownCondition.renderer;
			Assert.True(player.Until(() => effect.enabled, 35));
			Assert.True(DataHadler.FuelOver);
			Assert.True(CarController.Inctance.rigidbody.velocity.x < 0.05f);
			Assert.Equal("GamePlayGUIScreen", Game.Screen);
			Assert.True(player.Until(() => Game.Screen == "GameOver", 4));
		}

		[Fact]
		public void ObstacleHitsTakeHealthAndTheLastWrecksTheTruckForTheReviveScreen()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			// The first hit takes health from 1 to exactly 0.5, and the damage text is filled in
			// on the next step.
			Assert.True(player.Until(() => DataHadler.TruckHealth < 1, 16));
			Assert.Equal(0.5f, DataHadler.TruckHealth);
			player.Step();
			Assert.NotEqual("", Game.Text("DamageText"));
			Assert.True(player.Until(() => DataHadler.TruckHealth == 0, 10));
			player.Step();
			// On the wrecking step an explosion is spawned, the truck is deactivated and the cause
			// is Damaged. The revive screen follows within 1 s.
			Assert.NotNull(GameObject.Find("CarExplosion(Clone)"));
			Assert.False(GameManager.Instance.Truck.activeSelf);
			Assert.Equal(DieCause.Damaged, DataHadler.DeathCause);
			Assert.True(player.Until(() => Game.Screen == "ReviveScreen", 1));
		}

		[Fact]
		public void LandingOnTheRoofEndsTheRunUpsideDown()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play();
			// Holding left for 0.3 s at 9.6 s lands the truck on its roof. Its up vector points
			// down (up.y below 0), health is 0, and the cause is UpSideDown.
			player.Do("wait 9.6", "hold left 0.3");
			Assert.True(player.Until(() => Game.Screen == "ReviveScreen", 5));
			Assert.Equal(DieCause.UpSideDown, DataHadler.DeathCause);
			Assert.True(Runs.Truck.up.y < 0);
			Assert.Equal(0f, DataHadler.TruckHealth);
		}

		[Fact]
		public void PowerUpsBoughtWithCoinsTake50And200And400AndActivate()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			DataHadler.MisssionBonusCount = 4;
			// 650 coins buy all three in turn: boost 50 (600 left), magnet 200 (400 left), doubler
			// 400 (0 left).
			DataHadler.TotalCoinCollected = 650;
			player.Play().Wait(4);
			Assert.True(Runs.Shown("BtnBoost") && Runs.Shown("BtnMagnet") && Runs.Shown("BtnMultipler"));
			player.Tap("BtnBoost");
			Assert.Equal(600, DataHadler.TotalCoinCollected);
			// Boost raises the top speed to 170, the magnet sets the pickup radius to 4.5, and the
			// doubler sets the coin multiplier to 2.
			Assert.Equal(170f, CarController.Inctance._MaxForwardSpeed);
			player.Tap("BtnMagnet");
			Assert.Equal(400, DataHadler.TotalCoinCollected);
			Assert.Equal(4.5f, Runs.Pickup);
			player.Tap("BtnMultipler");
			Assert.Equal(0, DataHadler.TotalCoinCollected);
			Assert.Equal(2, DataHadler.CoinDoublerMul);
			foreach (string text in new[] { "BtnBoostText", "BtnMagnetText", "BtnMultiplerText" })
				Assert.Equal("Activated", Game.Text(text));
		}

		[Fact]
		public void APowerUpWithTooFewCoinsGoesToTheShop()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			DataHadler.MisssionBonusCount = 4;
			// 199 is one short of the magnet's 200. The tap opens the shop without charging and
			// pauses the run.
			DataHadler.TotalCoinCollected = 199;
			player.Play().Wait(4);
			player.Tap("BtnMagnet");
			Assert.True(player.Until(() => Game.Screen == "ShopScreen", 2));
			Assert.Equal(199, DataHadler.TotalCoinCollected);
			Assert.True(DataHadler.GamePause);
			// On to free coins; the back key there goes back to the run, which goes on.
			player.Do("wait 1.5", "tap BtnFreecoins", "wait 1.5", "key escape", "wait 1");
			Assert.Equal("GamePlayGUIScreen", Game.Screen);
			Assert.False(DataHadler.GamePause);
		}

		[Fact]
		public void BluePetDoublesStunts()
		{
			if (Game.Isolated(this)) return;
			// The truck's perk is read 4 s into the run.
			Game.Start().Play(CarType.BluePet).Wait(4);
			Assert.Equal(2, DataHadler.StuntBonusDoubler);
		}

		[Fact]
		public void HammerSlamHasTheMagnetFree()
		{
			if (Game.Isolated(this)) return;
			Game.Start().Play(CarType.HammerSlam).Wait(4);
			Assert.Equal(4.5f, Runs.Pickup);
		}

		[Fact]
		public void WhiteRhinoCountsEachCoinTwice()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play(CarType.WhiteRhino);
			Assert.True(player.Until(() => DataHadler.OneGameCoinCollected > 0, 8));
			// With no doubler bought, the first coin still counts 2 for both the run and the
			// wallet.
			Assert.Equal(2, DataHadler.OneGameCoinCollected);
			Assert.Equal(2, DataHadler.TotalCoinCollected);
		}

		[Fact]
		public void GreenNinjaStartsWithAHeadStart()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start().Play(CarType.GreenNinja);
			player.Wait(5);
			// The 170 top speed here matches the boost power-up's, without the boost being bought.
			Assert.Equal(170f, CarController.Inctance._MaxForwardSpeed);
			// A FreeTruck is at x 13 by now.
			Assert.True(Runs.Truck.position.x > 17);
		}

		[Fact]
		public void At1000MetresTheCountdownEndsInAFlashAndTheForest()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// Fuel and damage at level 5, so the run can reach 910 m within 45 s.
			Runs.Levels(CarType.FreeTruck, 5, 5);
			player.Play();
			Assert.True(player.Until(() => ScoreHandler.Instance != null && ScoreHandler.Instance.DistanceTravel > 910, 45));
			player.Step();
			Assert.True(GameSceneGUIHandler._ScrGameSceneGUIHanderInstance._nextDestinationText.renderer.enabled);
			// Past 910 m the next-destination text shows the metres left, between 1 and 90. At the
			// end of the countdown the environment switches from City to Forest.
			Assert.InRange(int.Parse(Game.Text("NextDestination")), 1, 90);
			Assert.Equal(Environment.City, DataHadler.selectedEnvironment);
			Assert.True(player.Until(() => DataHadler.selectedEnvironment == Environment.Forest, 5));
			Assert.True(GameObject.Find("FlashBg").renderer.enabled);
			// During the flash the truck is held kinematic and released within 0.5 s. It then
			// covers more than 5 along x in the next 0.5 s.
			Assert.True(CarController.Inctance.rigidbody.isKinematic);
			Assert.True(player.Until(() => !CarController.Inctance.rigidbody.isKinematic, 0.5f));
			float x = Runs.Truck.position.x;
			player.Wait(0.5f);
			Assert.True(Runs.Truck.position.x > x + 5);
		}
	}
}
