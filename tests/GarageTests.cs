/*
 * Each test boots a fresh install, sets coins or stored truck stats directly, taps the garage
 * buttons on the main menu and then reads the stored stats, the coin total and the menu's own text
 * and lock arrays; the theory checks the UpgradeCast price tables and the fully-upgraded check
 * without booting.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The garage on the main menu: browse, buy, upgrade, play a locked truck; and the upgrade rules.</summary>
	public class GarageTests
	{
		/// <summary>
		/// Valid only while the main menu is on show; the cast fails on any other screen.
		/// </summary>
		static MainMenuHandler Menu { get { return (MainMenuHandler)Player.Screens.CurrentScreen; } }

		static string[] CostTexts(CarType car)
		{
			// The menu's per-truck arrays are indexed by the truck's CarType value.
			int i = (int)car;
			return new[] { Menu._FuelCostText[i].text, Menu._boostTimingCostText[i].text, Menu._damageCostText[i].text, Menu._scoreMultiplierCostText[i].text };
		}

		[Fact]
		public void BrowsingChangesTheTruckOnShowAndItsCosts()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// A fresh FreeTruck is at level 1 of each stat, so these are the first entries of its
			// rows in the price table below: fuel 500, boost 500, damage 500, score 2000.
			Assert.Equal(new[] { "500", "500", "500", "2000" }, CostTexts(CarType.FreeTruck));
			player.Do("tap BtnUp", "wait 1.2");
			Assert.Equal(CarType.GreenNinja, InitialCarProperties.CarOnScreen);
			// GreenNinja's level 1 prices, again the first entries of its table rows.
			Assert.Equal(new[] { "120000", "5500", "120000", "12000" }, CostTexts(CarType.GreenNinja));
			Assert.True(Menu._lockObject[(int)CarType.GreenNinja].activeSelf);
			player.Do("tap BtnDown", "wait 1.2", "tap BtnDown", "wait 1.2");
			Assert.Equal(CarType.AirborneRazer, InitialCarProperties.CarOnScreen);
			Assert.Equal(new[] { "500", "500", "500", "2000" }, CostTexts(CarType.AirborneRazer));
			Assert.False(Menu._lockObject[(int)CarType.AirborneRazer].activeSelf);
		}

		[Fact]
		public void BuyingATruckUnlocksItForItsPriceAndTooFewCoinsGoToTheShop()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			DataHadler.TotalCoinCollected = 150000;
			player.Do("tap BtnUp", "wait 1.2", "tap BtnCarBuy", "wait 0.5");
			Assert.Equal("On", InitialCarProperties.GetCurCarStatus(CarType.GreenNinja));
			Assert.False(Menu._lockObject[(int)CarType.GreenNinja].activeSelf);
			Assert.Null(Player.ScreenPointOf("BtnCarBuy"));
			// Starting from 150000, the purchase leaves 0, so GreenNinja costs exactly 150000.
			Assert.Equal(0, DataHadler.TotalCoinCollected);
			Assert.Equal("0", Game.Text("Coins"));

			// The back key is ignored during the camera's turn to the shop.
			player.Do("tap BtnUp", "wait 1.2", "tap BtnCarBuy", "key escape", "wait 1.5");
			Assert.Equal("ShopScreen", Game.Screen);
			Assert.False(EngineLoop.QuitRequested);
			// With no coins left, WhiteRhino's buy goes to the shop and leaves it locked and the
			// total untouched.
			Assert.Equal("Off", InitialCarProperties.GetCurCarStatus(CarType.WhiteRhino));
			Assert.Equal(0, DataHadler.TotalCoinCollected);
		}

		[Fact]
		public void UpgradingRaisesTheStatsForTheirPriceUpToLevelFiveAndTooFewCoinsGoToTheShop()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			DataHadler.TotalCoinCollected = 10000;
			// FreeTruck is index 6, so stored 16 is level 4 (16 − 12); the other three stats stay
			// at 13, level 1.
			InitialCarProperties.SetCurFuelCapacity(CarType.FreeTruck, 4 + 12);	// level 4 of truck 6
			player.Do("tap BtnFuelCast", "tap BtnBoostCast", "tap BtnDamageCast", "tap BtnScoreCast", "wait 0.2");
			// Fuel goes 16 to 17 (level 5); boost, damage and score go 13 to 14 (level 2).
			Assert.Equal(new[] { 17, 14, 14, 14 }, new[]
			{
				InitialCarProperties.GetCurFuelCapacity(CarType.FreeTruck), InitialCarProperties.GetCurStuntMultiplier(CarType.FreeTruck),
				InitialCarProperties.GetCurDamageResistance(CarType.FreeTruck), InitialCarProperties.GetCurScoreMultiplier(CarType.FreeTruck)
			});
			// Fuel's level 4 price is 6000, the others their level 1 prices: 10000 − 9000 = 1000
			// left.
			Assert.Equal(10000 - 6000 - 500 - 500 - 2000, DataHadler.TotalCoinCollected);
			Assert.Equal("1000", Game.Text("Coins"));
			// The next prices are the level 2 entries: boost 1000, damage 1500, score 3000.
			Assert.Equal(new[] { "1000", "1500", "3000" }, CostTexts(CarType.FreeTruck).Skip(1).ToArray());
			// At level 5 the fuel button's collider is off, so later taps on it find nothing under
			// the pointer.
			Assert.False(Menu._FuelBtn[(int)CarType.FreeTruck].collider.enabled);

			// The fuel tap hits nothing and the score upgrade costs 3000 against 1000 coins, so
			// only the shop opens and nothing is bought.
			player.Do("tap BtnFuelCast", "tap BtnScoreCast", "wait 1.5");
			Assert.Equal("ShopScreen", Game.Screen);
			Assert.Equal(17, InitialCarProperties.GetCurFuelCapacity(CarType.FreeTruck));
			Assert.Equal(14, InitialCarProperties.GetCurScoreMultiplier(CarType.FreeTruck));
			Assert.Equal(1000, DataHadler.TotalCoinCollected);
		}

		[Fact]
		public void PlayingALockedTruckShowsThePopupAndStaysOnTheMenu()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// The BluePet unlocks through missions: no buy button.
			player.Do("tap BtnDown", "wait 1.2", "tap BtnDown", "wait 1.2");
			Assert.Null(Player.ScreenPointOf("BtnCarBuy"));
			player.Do("tap BtnPlay", "wait 0.5");
			// Within half a second the popup has grown past half size; after three more seconds it
			// is back at zero scale, and no CarController exists because no run started.
			Assert.True(Menu._popUpObj.transform.localScale.x > 0.5f);
			player.Wait(3);
			Assert.Equal("MainMenu", Game.Screen);
			Assert.Equal(Vector3.zero, Menu._popUpObj.transform.localScale);
			Assert.Null(CarController.Inctance);
		}

		/// <summary>Price tables by truck and level (the level is the stored stat less 2 x the truck index).</summary>
		[Theory]
		[InlineData(CarType.AirborneRazer, "500 1500 3000 6000", "500 1000 1500 2000", "2000 3000 4000 5000")]
		[InlineData(CarType.BluePet, "2000 4000 8000 16000", "1500 2000 2500 3000", "4000 5000 6000 7000")]
		[InlineData(CarType.BigRedBeast, "6000 12000 24000 48000", "2500 3000 3500 4000", "6000 7000 8000 9000")]
		[InlineData(CarType.HammerSlam, "18000 36000 72000 144000", "3500 4000 4500 5000", "8000 9000 10000 11000")]
		[InlineData(CarType.WhiteRhino, "52000 104000 208000 516000", "4500 5000 5500 6000", "10000 11000 12000 13000")]
		[InlineData(CarType.GreenNinja, "120000 240000 480000 960000", "5500 6000 6500 7000", "12000 13000 14000 15000")]
		[InlineData(CarType.FreeTruck, "500 1500 3000 6000", "500 1000 1500 2000", "2000 3000 4000 5000")]
		public void UpgradePricesByTruckAndLevelAndTheFullyUpgradedCheck(CarType car, string fuelAndDamage, string boost, string score)
		{
			// Asks the table for levels 1 to 5 of the truck under test.
			int[] Prices(System.Func<CarType, int, int> table) { return Enumerable.Range(1, 5).Select(level => table(car, level)).ToArray(); }
			// The four listed prices, then 10000000 expected for level 5, the top level.
			int[] Expected(string list) { return list.Split(' ').Select(int.Parse).Append(10000000).ToArray(); }
			Assert.Equal(Expected(fuelAndDamage), Prices(UpgradeCast.CarUpgradeFuelCost));
			Assert.Equal(Expected(fuelAndDamage), Prices(UpgradeCast.CarUpgradeDamageResistanceCost));
			Assert.Equal(Expected(boost), Prices(UpgradeCast.CarUpgradeStuntMuntiplerCost));
			Assert.Equal(Expected(score), Prices(UpgradeCast.CarUpgradeScoreMultplierCost));
			// The full-upgrade cost is the sum of the four listed prices of each stat's row,
			// without the level 5 entry; fuel and damage share one row, so it counts twice.
			int sum = new[] { fuelAndDamage, fuelAndDamage, boost, score }.Sum(list => list.Split(' ').Sum(int.Parse));
			Assert.Equal(sum, UpgradeCast.TruckFullyUpgradeCost(car));

			// Stored value of level 5: for FreeTruck, 5 + 12 = 17.
			int top = 5 + 2 * (int)car;
			InitialCarProperties.SetCurFuelCapacity(car, top);
			InitialCarProperties.SetCurStuntMultiplier(car, top);
			InitialCarProperties.SetCurDamageResistance(car, top);
			InitialCarProperties.SetCurScoreMultiplier(car, top);
			Assert.True(Upgrades.CheckForTruckFullyUpgrade(car));
			// One stat a level short makes the truck no longer fully upgraded.
			InitialCarProperties.SetCurDamageResistance(car, top - 1);
			Assert.False(Upgrades.CheckForTruckFullyUpgrade(car));
		}
	}
}
