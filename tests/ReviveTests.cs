/*
 * Plays runs until the truck is wrecked and the revive screen appears, then checks its countdown,
 * the coin revive, the round trip through the shop and giving up. PlayToRevive brings a run
 * straight to that screen. The tests then tap its buttons and read the stored coins, fuel, health
 * and distance.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using Xunit;

namespace Tests
{
	/// <summary>The revive screen after the truck is wrecked: countdown, revive with coins, shop, give up.</summary>
	public class ReviveTests
	{
		[Fact]
		public void TheRingCountsDownFrom9AndGameOverLoadsAtTheEnd()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			EndOfRun.Play(player);
			Assert.True(player.Until(() => Game.Screen == "ReviveScreen", 25));
			player.Step();
			// The first value is read one step after the screen appears. Later values are added
			// only when the text changes, so each number is recorded once however many frames it
			// stays.
			List<string> shown = new List<string> { Game.Text("CountDown") };
			Assert.True(player.Until(() =>
			{
				// Leaving the revive screen ends the wait, and it counts as a pass only when the
				// screen left to is GameOver.
				if (Game.Screen != "ReviveScreen") return Game.Screen == "GameOver";
				if (Game.Text("CountDown") != shown.Last()) shown.Add(Game.Text("CountDown"));
				return false;
			}, 12));
			// Ten values from 9 down to 0, in order, with none skipped or repeated.
			Assert.Equal(new[] { "9", "8", "7", "6", "5", "4", "3", "2", "1", "0" }, shown);
		}

		[Fact]
		public void ReviveWithCoinsChargesThemAndPutsTheTruckBackOnTheRoad()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// 1000 coins cover the 500 revive price with 500 to spare.
			DataHadler.TotalCoinCollected = 1000;
			EndOfRun.PlayToRevive(player);
			int coins = DataHadler.TotalCoinCollected;
			float distance = ScoreHandler.Instance.DistanceTravel;
			Assert.Equal("500", Game.Text("RevivePrice"));
			player.Tap("BtnCoin");
			// The charge is checked straight after the tap, before the screen changes back.
			Assert.Equal(coins - 500, DataHadler.TotalCoinCollected);
			Assert.True(player.Until(() => Game.Screen == "GamePlayGUIScreen", 2));
			Assert.Equal(1f, DataHadler.TruckHealth);
			Assert.Equal(1f, DataHadler.RemainingFuel);
			player.Wait(3);
			Assert.Equal("GamePlayGUIScreen", Game.Screen);
			Assert.True(CarController.Inctance.IsGrounded);
			// Three seconds after reviving, the truck must be grounded and more than 20 further
			// on, so it was put back driving rather than left standing.
			Assert.True(ScoreHandler.Instance.DistanceTravel > distance + 20, "distance " + ScoreHandler.Instance.DistanceTravel);
		}

		[Fact]
		public void ShopAndBackReturnsToReviveAtTheSamePrice()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			EndOfRun.PlayToRevive(player);
			player.Tap("BtnAdd");
			Assert.True(player.Until(() => Game.Screen == "ShopScreen", 1));
			player.Wait(1.5f);
			player.Tap("BtnBack");
			Assert.True(player.Until(() => Game.Screen == "ReviveScreen", 2));
			player.Step();
			Assert.Equal("500", Game.Text("RevivePrice"));
		}

		[Fact]
		public void TapGivesUpToGameOver()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			EndOfRun.PlayToRevive(player);
			player.Tap("BtnTap");
			Assert.True(player.Until(() => Game.Screen == "GameOver", 1));
		}
	}
}
