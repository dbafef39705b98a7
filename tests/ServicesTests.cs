/*
 * Taps the main menu's service buttons and checks the requests recorded by
 * ExternalInterfaceHandler and CashPlayHandler, and the stored values that follow. The
 * PurchasesPaid flag on ExternalInterfaceHandler.Instance decides whether a purchase request is
 * treated as paid. Cash runs are opened through CashPlayHandler.Instance.OpenPaidSession. Menu
 * casts the current screen to MainMenuHandler, so it is only valid while the main menu shows.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The main menu's service buttons: remove ads, leaderboard, giftiz, quit, cash play.</summary>
	public class ServicesTests
	{
		static MainMenuHandler Menu { get { return (MainMenuHandler)Player.Screens.CurrentScreen; } }

		[Fact]
		public void RemoveAdsIsRefusedUnpaidAndHidesTheButtonWhenPaid()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// Unpaid, the request is recorded but the button stays and RemoveAds stays 0. Once
			// paid, the button hides and RemoveAds becomes 1.
			player.Tap("BtnRemoveAds");
			Assert.Contains("InAppNonConsumable 1", ExternalInterfaceHandler.Instance.Requests);
			Assert.True(Menu._removeAdsBtn.activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
			ExternalInterfaceHandler.Instance.PurchasesPaid = true;
			player.Tap("BtnRemoveAds");
			Assert.False(Menu._removeAdsBtn.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		}

		[Fact]
		public void LeaderboardIsRequested()
		{
			if (Game.Isolated(this)) return;
			Game.Start().Tap("BtnGC");
			Assert.Contains("Show_Score 1", ExternalInterfaceHandler.Instance.Requests);
		}

		[Fact]
		public void GiftizIsRequested()
		{
			if (Game.Isolated(this)) return;
			Game.Start().Tap("Btngiftiz");
			Assert.Contains("showGiftiz", ExternalInterfaceHandler.Instance.Requests);
		}

		[Fact]
		public void EscapeOnTheMainMenuQuits()
		{
			if (Game.Isolated(this)) return;
			Game.Start().Key("escape");
			Assert.Contains("ApplicationQuit", ExternalInterfaceHandler.Instance.Requests);
			// Escape both records the quit request and sets the loop's quit flag.
			Assert.True(EngineLoop.QuitRequested);
		}

		[Fact]
		public void CashPlayIsRefusedUnpaid()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// Unpaid, the session is refused: the cash flag stays off, no truck is made and the
			// menu stays.
			player.Do("tap BtnCashPlay", "wait 3");
			Assert.Contains("StartSession refused: unpaid", CashPlayHandler.Instance.Requests);
			Assert.False(DataHadler.isCashplay);
			Assert.Equal("MainMenu", Game.Screen);
			Assert.Null(CarController.Inctance);
		}

		[Fact]
		public void APaidCashSessionPlaysARunAndSubmitsItsScoreWithoutTheReviveScreen()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			CashPlayHandler.Instance.OpenPaidSession();
			Assert.True(player.Until(() => Game.Screen == "GamePlayGUIScreen", 5));
			Assert.True(DataHadler.isCashplay);
			// Back from the background during a cash run, the session is stopped.
			EngineLoop.SendMessageToAll("OnApplicationPause", false);
			Assert.Contains("StopSession", CashPlayHandler.Instance.Requests);
			// The obstacles wreck the truck; the run's score plus 100 a flip and a perfect landing goes to the service.
			Assert.True(player.Until(() => CashPlayHandler.Instance.SubmittedScores.Count == 1, 40));
			// For example, a score of 300 with one flip and no perfect landing submits 400. The
			// play screen is still showing afterwards, so the run went on past the wreck without
			// the revive screen.
			Assert.Equal(ScoreHandler.Instance.Score + 100 * (DataHadler.OneGameFlipCount + DataHadler.PerfectLandingCount), CashPlayHandler.Instance.SubmittedScores[0]);
			Assert.Equal("GamePlayGUIScreen", Game.Screen);
		}
	}
}
