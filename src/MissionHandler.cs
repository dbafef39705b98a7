/*
 * Tracks mission progress across runs and marks missions finished. CheckForMissionComplete folds
 * the ending run's results into MissionData: it overwrites per-run fields, adds to running totals
 * and increments counters. CheckForCurMission takes a mission index and skips it if PlayerPrefs
 * already holds a value under "Mission" plus that index. Otherwise it asks Missions for a rank,
 * and a nonzero rank lets Mission test that index's condition. A passed test stores "Done" under
 * the key and sets the mission's status to Collected, so a finished mission is never tested again.
 * Missions that depend on the last run see it only if CheckForMissionComplete runs first.
 */
using UnityEngine;

public class MissionHandler
{
    public static void CheckForMissionComplete()
    {
        // Only runs that end on the Revive or Stage screen are recorded; from any other screen
        // this method changes nothing. Each call counts the run again, so it must be called once
        // per finished run.
        if (DataHadler.LastSelectedScreen == PrevScreen.Revive || DataHadler.LastSelectedScreen ==PrevScreen.Stage)
        {

            // These four receive this run's coin count, not a total, so each coin mission must be
            // met within a single run; two runs of 1500 coins do not meet 3000.
            MissionData.Collect30Coins = DataHadler.OneGameCoinCollected;
            MissionData.Collect3000Coins = DataHadler.OneGameCoinCollected;
            MissionData.Collect5000Coins = DataHadler.OneGameCoinCollected;
            MissionData.Collect7000Coins = DataHadler.OneGameCoinCollected;
            // Flip counts are also per run: the front-flip targets take this run's right rotations
            // and the back-flip target this run's left rotations.
            MissionData.FrontFlip2Count = MissionData.RightRotationCount;
            MissionData.FrontFlip10Count = MissionData.RightRotationCount;
            MissionData.BackFlip2Count = MissionData.LeftRotationCount;
            // Plain increments: every recorded run adds one to each of these counters.
            MissionData.Continuos7Gameplay++;
            MissionData.Continuos15Gameplay++;
            // The run's distance is stored first; the int casts below truncate it, so 4550.9
            // becomes 4550.
            MissionData.DieDistance = ScoreHandler.Instance.DistanceTravel;
            // All three receive the same whole distance; they differ only in which window their
            // mission checks.
            MissionData.Die45 = (int)MissionData.DieDistance;
            MissionData.Die32 = (int)MissionData.DieDistance;
            MissionData.Die72 = (int)MissionData.DieDistance;
            MissionData.DistanceTravel10000 = MissionData.DieDistance;
            MissionData.GamePlayCount5++;
            MissionData.GamePlayCount15++;
            // These totals add this run's distance to all earlier ones, unlike DistanceTravel10000
            // just above, which holds one run only.
            MissionData.DistanceTravel1000Total += ScoreHandler.Instance.DistanceTravel;
            MissionData.DistanceTravel10000Total += ScoreHandler.Instance.DistanceTravel;
            MissionData.DistanceTravel100000Total += ScoreHandler.Instance.DistanceTravel;
            // The flip totals accumulate the same per-run rotation counts that were copied above.
            MissionData.FrontFlipCount15Total += MissionData.RightRotationCount;
            MissionData.FrontFlipCount50Total += MissionData.RightRotationCount;
            MissionData.BackFlipCount25Total += MissionData.LeftRotationCount;
            MissionData.BackFlipCount50Total += MissionData.LeftRotationCount;
            // All four grow on every recorded run whatever the cause of death, so they count
            // recorded runs.
            MissionData.PlayerDieCount6++;
            MissionData.PlayerDieCount12++;
            MissionData.PlayerDieCount25++;
            MissionData.PlayerDieCount40++;
            // PerfectLandingCount is read as this run's landings, and both totals grow by it.
            MissionData.PerfectLandingCount5Total += MissionData.PerfectLandingCount;
            MissionData.PerfectLandingCount35Total += MissionData.PerfectLandingCount;
            // One run can meet both checks: dying at 1500 increments both counters, while dying at
            // 3000 increments only the 5000 counter.
            if (MissionData.DieDistance < 2000)
            {
                MissionData.DieBeforCount2000++;
            }
            if (MissionData.DieDistance < 5000)
            {
                MissionData.DieBeforCount5000++;
            }
            
            // CarOnScreen holds one car, so at most one of these counters grows per run, and any
            // other car type adds to none.
            if(InitialCarProperties.CarOnScreen==CarType.BluePet)
            {
                MissionData.GamePlayBluePet++;
            }
            if(InitialCarProperties.CarOnScreen==CarType.BigRedBeast)
            {
                MissionData.GamePlayBigRedBeast++;
            }
            if(InitialCarProperties.CarOnScreen==CarType.HammerSlam)
            {
                MissionData.GamePlayCountHammer++;
            }
            if(InitialCarProperties.CarOnScreen==CarType.GreenNinja)
            {
                MissionData.GamePlayCountNinja++;
            }
            if(InitialCarProperties.CarOnScreen==CarType.WhiteRhino)
            {
                MissionData.GamePlayCountRihno++;
            }

            // Only an upside-down death counts toward PlayerTopDownDieCount.
            if (DataHadler.DeathCause == DieCause.UpSideDown)
            {
                MissionData.PlayerTopDownDieCount++;
            }

            // All three power-ups must have been used in this run, as read from
            // GameSceneGUIHandler. The flag is stored as the string "true", and nothing here sets
            // it back.
            if (GameSceneGUIHandler.BoostUsed && GameSceneGUIHandler.MagnetUsed && GameSceneGUIHandler.CoinDoublerUsed)
            {
                MissionData.AllPowerUpAtOnce = "true";
            }
            // The count is read from BachFlip3, but the completion flag is BackFlip3Count, which
            // case 41 compares as a string.
            if (MissionData.BachFlip3 >= 3)
            {
                MissionData.BackFlip3Count = "true";
            }
            // Truck hits are copied as a per-run value, so mission 48 needs 10 hits in one run.
            MissionData.TruckHit10Count = MissionData.TruckDamageCount;
        }

    }

    /// <summary>
    /// The index also builds the PlayerPrefs key; 12 gives "Mission12".
    /// </summary>
    public static void CheckForCurMission(int pMission)
    {
        // GetString returns an empty string for a missing key, so only missions with no stored
        // value are tested, and a stored "Done" stops all later checks.
        if (PlayerPrefs.GetString("Mission" + pMission) == string.Empty)
        {
            int rank = Missions.CheckForMissionActive(pMission);
            // A rank of 0 from Missions leaves the mission untested this time.
            if (rank != 0)
            {
                Mission(rank, pMission);
            }

        }
    }

    /// <summary>
    /// When a case's condition holds, it writes the same two results: "Done" under the mission key
    /// and Collected status. An index with no case, or a condition that fails, changes nothing.
    /// </summary>
    public static void Mission(int rank, int pMission)
    {
        switch (pMission)
        {
            // Mission 0 has no condition and completes the first time it is checked while active.
            case 0:
               PlayerPrefs.SetString("Mission" + pMission, "Done");
                Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                break;
            
            // Most cases compare one MissionData value with a threshold using >=, so overshooting
            // still passes; 35 coins meets this one.
            case 1:
                if (MissionData.Collect30Coins >= 30)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 2:
                if (MissionData.FrontFlip2Count >= 2)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 3:
                if (MissionData.GamePlayCount5 >= 5)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 4:
                if (MissionData.BackFlip2Count >= 2)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 5:
                // Boolean flags complete on any true value, with no count involved.
                if (MissionData.HeadStartUsed)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 6:
                // This total grows across runs, so 1000 can be reached over several short runs.
                if (MissionData.DistanceTravel1000Total >= 1000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 7:
                // BeatBestScore2 is not updated by CheckForMissionComplete, so its value comes
                // from elsewhere in the game.
                if (MissionData.BeatBestScore2 >= 2)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 8:
                // Like the other upgrade-coin counters in cases 21 and 26, this value is not set
                // in this class.
                if (MissionData.Coins5000ForUpgradingTruck >= 5000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 9:
                if (MissionData.FrontFlipCount15Total >= 15)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 10:
                if (MissionData.PerfectLandingCount5Total >= 5)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 11:
                if (MissionData.BackFlipCount25Total >= 25)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 12:
                if (MissionData.GamePlayCount15 >= 15)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 13:
                // PlayerDieCount6 grows on every recorded run, so any six recorded runs pass.
                if (MissionData.PlayerDieCount6 >= 6)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 14:
                if (MissionData.MagnetUsed)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 15:
                if (MissionData.FrontFlipCount50Total >= 50)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;

            case 16:
                // String flags must equal "true" exactly; any other text, including "True", fails.
                if (MissionData.FreeCoinCollected == "true")
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 17:
                if (MissionData.RefuelFirstTime)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 18:
                if (MissionData.Collect3000Coins >= 3000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 19:
                // This is a narrow window on the truncated whole distance, inclusive at both ends:
                // 4500 to 4550 here, 3000 to 3200 in case 39, and 7200 to 7220 in case 49. Dying
                // at 4550.9 passes, and dying at 4551 fails.
                if (MissionData.Die45 >= 4500 && MissionData.Die45 <= 4550)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 20:
                if (MissionData.CoinDoublerUsed)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 21:
                if (MissionData.Coins25000ForUpgradingTruck >= 25000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 22:
                if (MissionData.PerfectLandingCount35Total >= 35)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 23:
                if (MissionData.PlayerDieCount25 >= 25)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 24:
                // Car-specific run counts: 4 runs of BluePet here, and 5, 8, 10 and 15 runs for
                // the cars checked in cases 42, 52, 53 and 56.
                if (MissionData.GamePlayBluePet >= 4)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 25:
                if (MissionData.ReviveCountValue3Total >= 3)
                {
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                }
                break;
            case 26:
                if (MissionData.Coins15000ForUpgradingTruck >= 15000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 27:
                if (MissionData.DistanceTravel10000Total >= 10000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 28:
                // Both this counter and the one in case 43 only grow in CheckForMissionComplete;
                // nothing in this class resets them.
                if (MissionData.Continuos7Gameplay >= 7)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 29:
                if (MissionData.MagnetUseCount15 >= 15)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 30:
                if (MissionData.CollectDailyBonus)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 31:
                if (MissionData.AllPowerUpAtOnce == "true")
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 32:
                if (MissionData.FuelEndDie)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 33:
                if (MissionData.FrontFlip10Count >= 10)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 34:
                if (MissionData.RefuelCountTotal10 >= 10)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 35:
                if (MissionData.CoinDublerCount15 >= 15)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 36:
                if (MissionData.DistanceTravel100000Total >= 100000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 37:
                if (MissionData.HeadStartCount15 >= 15)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 38:
                // After completion this counter is reset to 0; DieBeforCount5000 in case 54 is not
                // reset.
                if (MissionData.DieBeforCount2000 >= 5)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    MissionData.DieBeforCount2000 = 0;
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 39:
                if (MissionData.Die32 >= 3000 && MissionData.Die32 <= 3200)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 40:
                if (MissionData.PlayerDieCount12 >= 12)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 41:
                if (MissionData.BackFlip3Count == "true")
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 42:
                if (MissionData.GamePlayBigRedBeast >= 5)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 43:
                if (MissionData.Continuos15Gameplay >= 15)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 44:
                // This uses exact equality, so a value of 6 does not pass, unlike the >= tests in
                // the other cases.
                if (MissionData.DailyBonus5day == 5)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 45:
                if (MissionData.MagnetUseCount30 >= 30)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 46:
                if (MissionData.Collect5000Coins >= 5000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 47:
                if (MissionData.PlayerDieCount40 >= 40)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 48:
                if (MissionData.TruckHit10Count >= 10)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 49:
                if (MissionData.Die72 >= 7200 && MissionData.Die72 <= 7220)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 50:
                if (MissionData.Collect7000Coins >= 7000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 51:
                // PlayerTopDownDieCount grows only on upside-down deaths, so 20 such deaths are
                // needed.
                if (MissionData.PlayerTopDownDieCount >= 20)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 52:
                if (MissionData.GamePlayCountHammer >= 8)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 53:
                if (MissionData.GamePlayCountNinja >= 10)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 54:
                if (MissionData.DieBeforCount5000 >= 2)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 55:
                if (MissionData.CoinDublerCount25 >= 25)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 56:
                if (MissionData.GamePlayCountRihno >= 15)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 57:
                if (MissionData.CreditVisit == "true")
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 58:
                if (MissionData.RefuelCountTotal30 >= 30)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    // Like case 38, the counter is cleared once the mission completes.
                    MissionData.RefuelCountTotal30 = 0;
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 59:
                // DistanceTravel10000 holds a single run's distance, so 10000 must be reached in
                // one run; case 27 tests the running total instead.
                if (MissionData.DistanceTravel10000 >= 10000)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 60:
                if (MissionData.ReviveCountValue >= 3)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;
            case 61:
                if (MissionData.BeatBestScore3 >= 3)
                {
                   PlayerPrefs.SetString("Mission" + pMission, "Done");
                    Missions.SetMissionStatus(pMission, DroneStatus.Collected);
                }
                break;

        }
    }
}
