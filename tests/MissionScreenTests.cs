/*
 * Each test boots a fresh install, sets the coin total or an active mission directly, opens the
 * mission screen and taps its skip buttons, then checks the coins, the active missions and the
 * texts on show; the theory walks the edges of the price bands.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The mission screen: view, skip, too few coins; and the skip price bands.</summary>
	public class MissionScreenTests
	{
		/// <summary>
		/// Coins are set before the screen opens, so its texts and buttons start from that total.
		/// </summary>
		static Player OpenMissions(int coins)
		{
			Player player = Game.Start();
			DataHadler.TotalCoinCollected = coins;
			player.Do("tap BtnMission", "wait 1.5");
			Assert.Equal("MissionScreen", Game.Screen);
			return player;
		}

		[Fact]
		public void ViewShowsTheThreeActiveMissionsAndTheirSkipPrices()
		{
			if (Game.Isolated(this)) return;
			OpenMissions(0);
			Assert.Equal("THE VERY FIRST DRIVE", Game.Text("MissionText1"));
			Assert.Equal("COLLECT 30 COINS IN ONE GAME", Game.Text("MissionText2"));
			Assert.Equal("DO 2 FRONT FLIPS IN A SINGLE DRIVE", Game.Text("MissionText3"));
			// The three active missions are 0, 1 and 2, all within the 2500 band.
			Assert.Equal(new[] { "2500 Coins", "2500 Coins", "2500 Coins" },
				new[] { Game.Text("SkipAmount1"), Game.Text("SkipAmount2"), Game.Text("SkipAmount3") });
		}

		[Fact]
		public void SkipChargesThePriceAndBringsTheMissionAfterTheHighestActiveOne()
		{
			if (Game.Isolated(this)) return;
			// 3000 − 2500 leaves the 500 asserted below.
			Player player = OpenMissions(3000);
			player.Do("tap BtnSkip1", "wait 0.2");
			Assert.Equal(500, DataHadler.TotalCoinCollected);
			Assert.Equal("500", Game.Text("Coins"));
			// The highest active mission is 2, so row 1 takes mission 3.
			Assert.Equal(3, Missions.GetActiveMission(1));
			// The skipped mission 0 is stored as completed, and the skip counter becomes 1.
			Assert.Equal((int)Status.Completed, Missions.MissionStaus(0));
			Assert.Equal(1, Missions.SkipedMission);
			Assert.Equal("PLAY 5 TIMES", Game.Text("MissionText1"));
			Assert.Equal("MissionScreen", Game.Screen);
		}

		[Fact]
		public void SkipWithTooFewCoinsGoesToTheShop()
		{
			if (Game.Isolated(this)) return;
			Player player = OpenMissions(2499);
			// Yaw the GUI camera should reach at the shop: 216 degrees below the current one.
			float shop = Player.Screens._GUICamera.transform.eulerAngles.y - 216;
			// The back key during the camera's turn is ignored.
			player.Do("tap BtnSkip1", "key escape", "wait 1.5");
			Assert.Equal("ShopScreen", Game.Screen);
			// Adding 720.5 keeps the value positive before the modulo, so the range 0 to 1 accepts
			// any yaw within half a degree of the shop's, either side.
			Assert.InRange((Player.Screens._GUICamera.transform.eulerAngles.y - shop + 720.5f) % 360, 0, 1);
			Assert.Equal(2499, DataHadler.TotalCoinCollected);
			// Nothing is charged and row 1 still holds mission 0.
			Assert.Equal(0, Missions.GetActiveMission(1));
		}

		/// <summary>The price a row shows and charges by its active mission: 2500 up to 20, 3500 for 21-40,
		/// 5000 for 41-61, above 61 no price and no skip.</summary>
		[Theory]
		[InlineData(20, 2500)]
		[InlineData(21, 3500)]
		[InlineData(40, 3500)]
		[InlineData(41, 5000)]
		[InlineData(61, 5000)]
		[InlineData(62, 0)]
		public void SkipPriceBands(int mission, int price)
		{
			// The theory's arguments go to Isolated so the fresh context reruns it with the same
			// case.
			if (Game.Isolated(this, new object[] { mission, price })) return;
			Player player = Game.Start();
			Missions.SetActiveMission(2, (MissionsText)mission);
			// 6000 covers the top band, so every priced skip goes through; for example, mission 20
			// costs 2500, leaves 3500 and puts mission 21 in the row.
			DataHadler.TotalCoinCollected = 6000;
			player.Do("tap BtnMission", "wait 1.5");
			Assert.Equal(price == 0 ? string.Empty : price + " Coins", Game.Text("SkipAmount2"));
			player.Do("tap BtnSkip2", "wait 0.2");
			Assert.Equal(6000 - price, DataHadler.TotalCoinCollected);
			// Above 61 nothing is charged and the row keeps its mission.
			Assert.Equal(price == 0 ? mission : mission + 1, Missions.GetActiveMission(2));
		}
	}
}
