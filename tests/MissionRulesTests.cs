/*
 * Checks the mission rules without playing a run to its end, each test in a fresh game. A test
 * starts a run from the main menu, then EndRun fakes that run's end by writing its distance and
 * coins and calling CheckForMissionComplete, so the counters see exactly the arranged numbers.
 * Done reads the "Done" mark a completed mission leaves in PlayerPrefs.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The mission rules the game over screen rests on, called directly.</summary>
	public class MissionRulesTests
	{
		static bool Done(int mission) { return PlayerPrefs.GetString("Mission" + mission) == "Done"; }

		/// <summary>A run under way (its ScoreHandler), arranged to have ended at that distance with those coins, then counted.</summary>
		static void EndRun(float distance, int coins)
		{
			// GetField returns null if this private field is renamed, and SetValue then throws, so
			// every test here depends on the name "mfDistanceTravel".
			typeof(ScoreHandler).GetField("mfDistanceTravel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ScoreHandler.Instance, distance);
			DataHadler.OneGameCoinCollected = coins;
			MissionHandler.CheckForMissionComplete();
		}

		static void StartRun()
		{
			EndOfRun.Play(Game.Start());
		}

		[Fact]
		public void RunsCountOnlyAfterReviveOrStage()
		{
			if (Game.Isolated(this)) return;
			StartRun();
			// One run serves all screens; each pass compares the counters against their values
			// from just before it, so the passes do not disturb one another.
			foreach (PrevScreen screen in Enum.GetValues(typeof(PrevScreen)))
			{
				int plays = MissionData.GamePlayCount5, deaths = MissionData.PlayerDieCount6;
				float total = MissionData.DistanceTravel1000Total;
				DataHadler.LastSelectedScreen = screen;
				EndRun(100, 10);
				// For example, with Revive a 100 m run adds one play, one death and 100 to the
				// distance total; with any other screen nothing changes.
				int counted = screen == PrevScreen.Revive || screen == PrevScreen.Stage ? 1 : 0;
				Assert.True(plays + counted == MissionData.GamePlayCount5, screen + ": plays");
				Assert.True(deaths + counted == MissionData.PlayerDieCount6, screen + ": deaths");
				Assert.True(total + 100 * counted == MissionData.DistanceTravel1000Total, screen + ": distance");
			}
		}

		[Fact]
		public void PerRunGoalsNeedOneRunWhileTotalsAddUpOverRuns()
		{
			if (Game.Isolated(this)) return;
			StartRun();
			Missions.SetActiveMission(1, (MissionsText)6);	// 1000 m in total; slot 2 holds mission 1, 30 coins in one run
			DataHadler.LastSelectedScreen = PrevScreen.Stage;
			// Mission 1 needs 30 coins in one run, so only the third run completes it; mission 6
			// sums distance, 600 then 1200, so it completes from the second run.
			int[] coins = { 20, 20, 30 };
			bool[] mission1 = { false, false, true }, mission6 = { false, true, true };
			for (int run = 0; run < 3; run++)
			{
				EndRun(600, coins[run]);
				MissionHandler.CheckForCurMission(1);
				MissionHandler.CheckForCurMission(6);
				Assert.True(mission1[run] == Done(1), "run " + run + ": mission 1");
				Assert.True(mission6[run] == Done(6), "run " + run + ": mission 6");
			}
		}

		[Fact]
		public void DistanceWindowsAreInclusiveOnTheTruncatedDistance()
		{
			if (Game.Isolated(this)) return;
			StartRun();
			DataHadler.LastSelectedScreen = PrevScreen.Stage;
			// 4550.9 truncates to 4550 and falls inside mission 19's window, while 4551 falls
			// outside; mission 59 is only tested at its lower bound.
			var cases = new[]
			{
				(19, 4499.9f, false), (19, 4500f, true), (19, 4550.9f, true), (19, 4551f, false),
				(39, 2999.9f, false), (39, 3000f, true), (39, 3200.9f, true), (39, 3201f, false),
				(49, 7199.9f, false), (49, 7200f, true), (49, 7220.9f, true), (49, 7221f, false),
				(59, 9999.9f, false), (59, 10000f, true),
			};
			foreach (var (mission, distance, done) in cases)
			{
				// A mission appears in several cases, so its earlier Done mark is cleared first.
				PlayerPrefs.DeleteKey("Mission" + mission);
				Missions.SetActiveMission(1, (MissionsText)mission);
				EndRun(distance, 0);
				MissionHandler.CheckForCurMission(mission);
				Assert.True(done == Done(mission), "mission " + mission + " at " + distance);
			}
		}

		[Fact]
		public void OnlyActiveMissionsNotYetDoneAreChecked()
		{
			if (Game.Isolated(this)) return;
			Game.Start();
			// Mission 0 completes whenever it is checked; out of the slots it is not checked.
			Missions.SetActiveMission(1, (MissionsText)38);
			MissionHandler.CheckForCurMission(0);
			Assert.False(Done(0));

			// Mission 38 (die before 2000 m five times) clears its counter when it completes.
			MissionData.DieBeforCount2000 = 5;
			MissionHandler.CheckForCurMission(38);
			Assert.True(Done(38));
			Assert.Equal(DroneStatus.Collected, Missions.MissionStaus(38));
			Assert.Equal(0, MissionData.DieBeforCount2000);

			// Done, it is never checked again.
			MissionData.DieBeforCount2000 = 5;
			Missions.SetMissionStatus(38, 1);
			MissionHandler.CheckForCurMission(38);
			Assert.Equal(5, MissionData.DieBeforCount2000);
			Assert.Equal(1, Missions.MissionStaus(38));
		}
	}
}
