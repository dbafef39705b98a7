/*
 * Each test first re-runs itself in a fresh load context through Game.Isolated, boots to the main
 * menu, drives the daily bonus screen with player commands and then checks the stored prefs, the
 * DataHadler values and the texts on show.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The daily bonus screen: countdown, pull and break; and the streak amounts.</summary>
	public class DailyBonusTests
	{
		[Fact]
		public void CountdownShowsTheTimeLeftUntilTheNextCrate()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			// A first launch: the first crate is ready, so nothing is left to wait.
			Assert.Equal("00:00:00", Game.Text("Timer"));
			// StartTime one hour back with the bonus spent: the asserted range implies the
			// countdown runs 24 hours from StartTime, and the ten seconds of slack cover the 1.5 s
			// wait.
			PlayerPrefs.SetString("StartTime", string.Empty + DateTime.Now.AddHours(-1));
			DataHadler.EnableDailyBonus = "false";
			player.Do("tap BtnDailyBonus", "wait 1.5");
			Assert.Equal("DailyBonus", Game.Screen);
			Assert.Equal("NO CRATES TO BREAK", Game.Text("TopMessage"));
			TimeSpan left = TimeSpan.Parse(Game.Text("TimeText"));
			Assert.InRange(left, new TimeSpan(22, 59, 50), new TimeSpan(23, 0, 0));
		}

		[Fact]
		public void PullingTheTruckBackBreaksTheCrateAndPaysTheDay()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			player.Do("tap BtnDailyBonus", "wait 1.5", "drag truck -200");
			DailyBonus screen = (DailyBonus)Player.Screens.CurrentScreen;
			Assert.True(player.Until(() => screen._disableCrate.activeSelf, 3));
			Assert.Equal(150, DataHadler.TotalCoinCollected);
			Assert.Equal("+150 COINS", Game.Text("TopMessage"));
			Assert.Equal("false", DataHadler.EnableDailyBonus);
			Assert.InRange(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("StartTime")), TimeSpan.Zero, TimeSpan.FromSeconds(5));
			player.Do("tap BtnTap", "wait 1.5");
			Assert.Equal("MainMenu", Game.Screen);
		}

		[Fact]
		public void StreakPaysByDayAndRestartsAfterTwiceTheDelay()
		{
			if (Game.Isolated(this)) return;
			// Six calls in a row step the streak: the fifth pays 3000 and the sixth wraps back to
			// 150.
			Assert.Equal(new[] { 150, 300, 600, 1500, 3000, 150 }, Enumerable.Range(0, 6).Select(i => DailyBonus.ReturnBonusAmount()).ToArray());
			DailyBonus.BonusCollectedCount = 2;
			// Two days collected and one minute short of twice the delay keeps the streak, so the
			// third amount, 600, is paid; at exactly twice the delay it restarts at 150.
			DailyBonus.LastBonusCollectedTime = DateTime.Now - DataHadler.Delay - DataHadler.Delay + TimeSpan.FromMinutes(1);
			Assert.Equal(600, DailyBonus.ReturnBonusAmount());
			DailyBonus.LastBonusCollectedTime = DateTime.Now - DataHadler.Delay - DataHadler.Delay;
			Assert.Equal(150, DailyBonus.ReturnBonusAmount());
		}
	}
}
