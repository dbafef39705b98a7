/*
 * Boots a fresh install and checks what the first launch stores: truck stats and statuses, the
 * three starting missions and the daily bonus flag.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FirstLaunchTests
	{
		[Fact]
		public void FirstLaunchStoresStatsStatusesMissionsAndReadiesTheDailyBonus()
		{
			if (Game.Isolated(this)) return;
			Player player = Game.Start();
			Assert.Equal("MainMenu", Game.Screen);
			// 13 is level 1 of the FreeTruck, index 6: 1 + 2 × 6.
			Assert.Equal(13, InitialCarProperties.GetCurFuelCapacity(CarType.FreeTruck));
			Assert.Equal("On", InitialCarProperties.GetCurCarStatus(CarType.AirborneRazer));
			Assert.Equal("Off", InitialCarProperties.GetCurCarStatus(CarType.GreenNinja));
			Assert.Equal(new[] { 0, 1, 2 }, new[] { Missions.GetActiveMission(1), Missions.GetActiveMission(2), Missions.GetActiveMission(3) });
			Assert.Equal("true", DataHadler.EnableDailyBonus);
		}
	}
}
