/*
 * Plays a run through the pause screen and checks three things: a paused run keeps the truck's
 * position and fuel, resume carries on the distance, and restart or home lead to a clean run. Each
 * test starts the game and plays through the EndOfRun helpers. It then waits on Game.Screen with
 * player.Until before the next tap or key.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The pause screen of a run: resume, restart, home.</summary>
	public class PauseTests
	{
		[Fact]
		public void PauseStopsTheRunAndResumeGoesOnFromWhereItStood()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			EndOfRun.Play(player);
			player.Wait(3);
			// Three seconds in, escape does not pause yet: half a second later the play screen is
			// still showing.
			player.Key("escape");
			player.Wait(0.5f);
			Assert.Equal("GamePlayGUIScreen", Game.Screen);

			player.Wait(5.5f);
			player.Key("escape");
			Assert.True(player.Until(() => Game.Screen == "GamePause", 1));
			player.Wait(1);
			// Position, distance and fuel are sampled once the pause has settled. Two seconds
			// later, position and fuel must not have moved.
			float x = CarController.Inctance.transform.position.x;
			float distance = ScoreHandler.Instance.DistanceTravel;
			float fuel = DataHadler.RemainingFuel;
			player.Wait(2);
			Assert.Equal(x, CarController.Inctance.transform.position.x);
			Assert.Equal(fuel, DataHadler.RemainingFuel);

			player.Tap("BtnResume");
			Assert.True(player.Until(() => Game.Screen == "GamePlayGUIScreen", 1));
			player.Wait(1.5f);
			// After resume, 1.5 s of driving must add between 10 and 50 to the distance, so it
			// neither reset nor stood still.
			Assert.InRange(ScoreHandler.Instance.DistanceTravel, distance + 10, distance + 50);

			player.Tap("BtnPause");
			Assert.True(player.Until(() => Game.Screen == "GamePause", 1));
		}

		[Fact]
		public void RestartStartsACleanRun()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			Vector3 start = EndOfRun.PlayPastIntro(player);
			player.Tap("BtnPause");
			Assert.True(player.Until(() => Game.Screen == "GamePause", 1));
			player.Wait(1.5f);
			player.Tap("BtnRestart");
			EndOfRun.AssertCleanRun(player, start);
		}

		[Fact]
		public void HomeReloadsToTheMainMenuKeepsTheCoinsAndTheNextRunStartsClean()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			EndOfRun.PlayPastIntro(player);
			player.Tap("BtnPause");
			Assert.True(player.Until(() => Game.Screen == "GamePause", 1));
			player.Wait(1.5f);
			// The wallet is read before BtnHome so the main menu can be checked against the same
			// total, both stored and shown.
			int coins = DataHadler.TotalCoinCollected;
			Assert.True(coins > 0);
			player.Tap("BtnHome");
			Assert.True(player.Until(() => Game.Screen == "MainMenu", 8));
			player.Wait(1);
			Assert.Equal(coins, DataHadler.TotalCoinCollected);
			Assert.Equal(coins.ToString(), Game.Text("Coins"));
			EndOfRun.AssertCleanRun(player, EndOfRun.Play(player));
		}
	}
}
