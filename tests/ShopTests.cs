/*
 * Checks the coin pack in the shop, the three free coin offers, and the way back from the shop and
 * the free coins screen to whichever screen opened them. Purchases and shares go through
 * ExternalInterfaceHandler.Instance, whose recorded requests are asserted. The balance is read
 * both from DataHadler and from the Coins text. OpenFreeCoins starts the game and opens the free
 * coins screen from the main menu.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The shop and the free coins screen; and the routes back to the screen they came from.</summary>
	public class ShopTests
	{
		[Fact]
		public void CoinPackUnpaidLeavesTheCoinsAndPaidAddsFiveThousand()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			DataHadler.TotalCoinCollected = 100;
			// Unpaid, the pack request is recorded but the 100 coins stay. Once paid, the pack
			// adds 5000, making 5100 both stored and shown.
			player.Do("tap BtnAdd", "wait 1.5", "tap BtnBuy1");
			Assert.Equal("ShopScreen", Game.Screen);
			Assert.Contains("InAppConsumable 1", ExternalInterfaceHandler.Instance.Requests);
			Assert.Equal(100, DataHadler.TotalCoinCollected);
			Assert.Equal("100", Game.Text("Coins"));
			ExternalInterfaceHandler.Instance.PurchasesPaid = true;
			player.Tap("BtnBuy1");
			Assert.Equal(5100, DataHadler.TotalCoinCollected);
			Assert.Equal("5100", Game.Text("Coins"));
		}

		static Player OpenFreeCoins()
		{
			Player player = Game.Start();
			player.Do("tap BtnFreeCoins", "wait 1.5");
			Assert.Equal("FreeCoins", Game.Screen);
			return player;
		}

		[Fact]
		public void LikePaysFiftyOnceAndHidesTheButton()
		{
			if (Game.Isolated(this)) return;
			Player player = OpenFreeCoins();
			player.Tap("BtnCoin1");
			Assert.Contains("Facebook", ExternalInterfaceHandler.Instance.Requests);
			Assert.Equal(50, DataHadler.TotalCoinCollected);
			Assert.Equal("50", Game.Text("Coins"));
			// The button is gone at once and still gone after leaving and reopening the screen, so
			// the one-time reward is not offered again.
			Assert.Null(Player.ScreenPointOf("BtnCoin1"));
			player.Do("tap BtnBack", "wait 1.5", "tap BtnFreeCoins", "wait 1.5");
			Assert.Equal("FreeCoins", Game.Screen);
			Assert.Null(Player.ScreenPointOf("BtnCoin1"));
		}

		[Fact]
		public void TweetPaysFiftyOnceAndHidesTheButton()
		{
			if (Game.Isolated(this)) return;
			Player player = OpenFreeCoins();
			player.Tap("BtnCoin2");
			Assert.Contains("Twitter", ExternalInterfaceHandler.Instance.Requests);
			Assert.Equal(50, DataHadler.TotalCoinCollected);
			Assert.Null(Player.ScreenPointOf("BtnCoin2"));
			// The tweet reward is also stored as 1 under "tweet".
			Assert.Equal(1, PlayerPrefs.GetInt("tweet"));
		}

		[Fact]
		public void VideoPaysTwoHundredEachTime()
		{
			if (Game.Isolated(this)) return;
			Player player = OpenFreeCoins();
			player.Do("tap BtnCoin3", "tap BtnCoin3");
			// The video offer is not hidden: two taps record two video requests and pay 2 x 200 =
			// 400.
			Assert.Equal(2, ExternalInterfaceHandler.Instance.Requests.FindAll(r => r == "Show_Video_Ads").Count);
			Assert.Equal(400, DataHadler.TotalCoinCollected);
			Assert.Equal("400", Game.Text("Coins"));
			Assert.Equal("true", MissionData.FreeCoinCollected);
		}

		/// <summary>From each screen that opens the shop: the shop's back, and its free coins button then free coins' back,
		/// return to that screen.</summary>
		[Theory]
		[InlineData("MainMenu")]
		[InlineData("MissionScreen")]
		[InlineData("ReviveScreen")]
		[InlineData("GameOver")]
		public void ShopAndFreeCoinsGoBackToTheScreenTheyCameFrom(string origin)
		{
			if (Game.Isolated(this, new object[] { origin })) return;
			Player player = Game.Start();
			// Each origin is reached differently. MissionScreen comes through BtnMission,
			// ReviveScreen by playing until the truck is wrecked (up to 40 s), and GameOver by
			// tapping BtnTap on the revive screen after that.
			if (origin == "MissionScreen") player.Do("tap BtnMission", "wait 1.5");
			if (origin == "ReviveScreen" || origin == "GameOver")
			{
				player.Tap("BtnPlay");
				Assert.True(player.Until(() => Game.Screen == "ReviveScreen", 40));
				player.Wait(1.5f);
			}
			if (origin == "GameOver") player.Do("tap BtnTap", "wait 1.5");
			Assert.Equal(origin, Game.Screen);
			// From GameOver the shop opens through BtnShop; every other origin uses BtnAdd.
			string shop = origin == "GameOver" ? "BtnShop" : "BtnAdd";

			player.Do("tap " + shop, "wait 1.5");
			Assert.Equal("ShopScreen", Game.Screen);
			player.Do("tap BtnBack", "wait 1.5");
			Assert.Equal(origin, Game.Screen);

			// Shop, then free coins, is two screens deep, yet one back from free coins returns
			// straight to the origin and skips the shop.
			player.Do("tap " + shop, "wait 1.5", "tap BtnFreecoins", "wait 1.5");
			Assert.Equal("FreeCoins", Game.Screen);
			player.Do("tap BtnBack", "wait 1.5");
			Assert.Equal(origin, Game.Screen);
		}
	}
}
