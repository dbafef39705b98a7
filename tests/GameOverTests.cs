using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The game over screen: the run recorded once, missions replaced, restart, home, shop.</summary>
	public class GameOverTests
	{
		[Fact]
		public void GivingUpRecordsTheRunOnce()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			EndOfRun.PlayToGameOver(player);
			int score = ScoreHandler.Instance.Score;
			Assert.True(score > 400);
			Assert.Equal(score, DataHadler.BestScore);
			Assert.Equal(ScoreHandler.Instance.DistanceTravel, DataHadler.BestDistance);
			Assert.Equal("BEST: " + score, Game.Text("Best"));
			Assert.Equal(score.ToString(), Game.Text("Score"));
			player.Wait(2);
			Assert.Equal(1, MissionData.GamePlayCount5);
			Assert.Equal(1, MissionData.PlayerDieCount6);
			Assert.Equal(1, MissionData.BeatBestScore2);
		}

		[Fact]
		public void AFirstRunOf30CoinsCompletesAndReplacesMissions0And1()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			int bonus = DataHadler.MisssionBonusCount;
			EndOfRun.PlayToGameOver(player);
			Assert.True(DataHadler.OneGameCoinCollected >= 30);
			Assert.Equal("Done", PlayerPrefs.GetString("Mission0"));
			Assert.Equal("Done", PlayerPrefs.GetString("Mission1"));
			Assert.Equal(string.Empty, PlayerPrefs.GetString("Mission2"));
			Assert.Equal(new[] { 3, 4, 2 }, new[] { Missions.GetActiveMission(1), Missions.GetActiveMission(2), Missions.GetActiveMission(3) });
			Assert.Equal(bonus + 2, DataHadler.MisssionBonusCount);
			Assert.Equal("PLAY 5 TIMES", Game.Text("Mission1"));
			Assert.Equal("DO 2 BACK FLIPS IN A SINGLE DRIVE", Game.Text("Mission2"));
			Assert.Equal("DO 2 FRONT FLIPS IN A SINGLE DRIVE", Game.Text("Mission3"));
		}

		[Fact]
		public void RestartStartsACleanRunWhereAMissionBroughtInCounts()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// With mission 4 in the third row, the run's missions 0 and 1 give way to 5 (the head start) and 6.
			Missions.SetActiveMission(3, (MissionsText)4);
			DataHadler.TotalCoinCollected = 500;
			Vector3 start = EndOfRun.PlayToGameOver(player);
			Assert.Equal("USE THE HEAD START", Game.Text("Mission1"));
			player.Tap("BtnRestart");
			EndOfRun.AssertCleanRun(player, start);
			player.Tap("BtnBoost");
			Assert.True(MissionData.HeadStartUsed);
		}

		[Fact]
		public void HomeGoesBackToTheMainMenuAndTheNextRunStartsClean()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			EndOfRun.PlayToGameOver(player);
			int coins = DataHadler.TotalCoinCollected;
			player.Tap("BtnHome");
			Assert.True(player.Until(() => Game.Screen == "MainMenu", 8));
			player.Wait(1);
			Assert.Equal(coins.ToString(), Game.Text("Coins"));
			EndOfRun.AssertCleanRun(player, EndOfRun.Play(player));
		}

		[Fact]
		public void ShopAndBackReturnsToGameOverWithoutRecordingAgain()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			EndOfRun.PlayToGameOver(player);
			string score = Game.Text("Score");
			player.Tap("BtnShop");
			Assert.True(player.Until(() => Game.Screen == "ShopScreen", 1));
			player.Wait(1.5f);
			player.Tap("BtnBack");
			Assert.True(player.Until(() => Game.Screen == "GameOver", 2));
			player.Wait(1.5f);
			Assert.Equal(score, Game.Text("Score"));
			Assert.Equal(1, MissionData.GamePlayCount5);
			Assert.Equal(1, MissionData.PlayerDieCount6);
			Assert.Equal(2, DataHadler.MisssionBonusCount);
			Assert.Equal(new[] { 3, 4, 2 }, new[] { Missions.GetActiveMission(1), Missions.GetActiveMission(2), Missions.GetActiveMission(3) });
		}
	}

	/// <summary>Plays a first launch's run to the pause, revive and game over screens.</summary>
	static class EndOfRun
	{
		/// <summary>Taps BtnPlay; answers where the truck stands when the game screen appears.</summary>
		public static Vector3 Play(Player player)
		{
			player.Tap("BtnPlay");
			Assert.True(player.Until(() => Game.Screen == "GamePlayGUIScreen", 5));
			return CarController.Inctance.transform.position;
		}

		/// <summary>Plays until the intro has ended and pause works (~11 s after the tap, before the first obstacle).</summary>
		public static Vector3 PlayPastIntro(Player player)
		{
			Vector3 start = Play(player);
			player.Wait(8.5f);
			return start;
		}

		/// <summary>The second obstacle wrecks the truck ~22.5 s after the tap.</summary>
		public static Vector3 PlayToRevive(Player player)
		{
			Vector3 start = Play(player);
			Assert.True(player.Until(() => Game.Screen == "ReviveScreen", 25));
			player.Wait(1.5f);
			return start;
		}

		public static Vector3 PlayToGameOver(Player player)
		{
			Vector3 start = PlayToRevive(player);
			player.Tap("BtnTap");
			Assert.True(player.Until(() => Game.Screen == "GameOver", 1));
			player.Wait(1.5f);
			return start;
		}

		/// <summary>After a restart: the game screen, score 0, full fuel and health, the truck at its start, and driving again.</summary>
		public static void AssertCleanRun(Player player, Vector3 start)
		{
			Assert.True(player.Until(() => Game.Screen == "GamePlayGUIScreen", 2));
			player.Step();
			Assert.Equal(0, ScoreHandler.Instance.Score);
			Assert.Equal("0", Game.Text("Score"));
			Assert.Equal(0, DataHadler.OneGameCoinCollected);
			Assert.Equal(1f, DataHadler.RemainingFuel);
			Assert.Equal(1f, DataHadler.TruckHealth);
			Assert.True(Vector3.Distance(start, CarController.Inctance.transform.position) < 0.5f, "truck at " + CarController.Inctance.transform.position);
			player.Wait(3);
			Assert.True(ScoreHandler.Instance.DistanceTravel > 10, "distance " + ScoreHandler.Instance.DistanceTravel);
		}
	}
}
