/*
 * Holds the counters and flags that the mission checks read. Each property goes to PlayerPrefs on
 * every get and set, with no cached copy, under a key spelled exactly like the property. A
 * compound update such as BeatBestScore2++ therefore reads the stored value and writes it back.
 * ResetMissionValues touches only the static fields, so a restart never clears a stored total. The
 * index constants turn a one-based mission number into a position in Missions.MissionName.
 */
using UnityEngine;

/// <summary>
/// Mission counters and flags. Progress that spans runs is kept in PlayerPrefs; the values of one
/// run are statics that ResetMissionValues clears when a run restarts (MissionHandler reads them
/// at game over, before that).
/// </summary>
public class MissionData
{
	#region Mission indices
	// Index in Missions.MissionName: MissionN is mission N, counted from 1.
	public const int Mission6 = 6 - 1;
	/// <summary>
	/// For example, Mission33 is 33 - 1 = 32, so Missions.MissionName[Mission33] is the 33rd entry;
	/// Mission6 gives 5 in the same way.
	/// </summary>
	public const int Mission15 = 15 - 1;
	public const int Mission18 = 18 - 1;
	public const int Mission21 = 21 - 1;
	public const int Mission33 = 33 - 1;
	#endregion

	#region Values of one run
	/// <summary>
	/// These are plain static fields: they keep their values between runs in the same session until
	/// ResetMissionValues runs, and are gone when the app closes.
	/// </summary>
	public static int RightRotationCount = 0;
	public static int LeftRotationCount = 0;
	public static int BachFlip3 = 0;// back flips in a row
	public static int PerfectLandingCount = 0;
	public static int TruckDamageCount = 0;
	public static int ReviveCountValue = 0;

	/// <summary>
	/// Each field's start value here equals what ResetMissionValues writes back, 0 or false, so a
	/// fresh session and a restarted run begin alike.
	/// </summary>
	public static bool HeadStartUsed = false;
	public static bool MagnetUsed = false;
	public static bool CoinDoublerUsed = false;
	public static bool RefuelFirstTime = false;
	public static bool FuelEndDie = false;

	// Set from the run's stats at game over.
	public static int Collect30Coins = 0;
	public static int Collect3000Coins = 0;
	public static int Collect5000Coins = 0;
	public static int Collect7000Coins = 0;
	public static int FrontFlip2Count = 0;
	public static int FrontFlip10Count = 0;
	public static int BackFlip2Count = 0;
	public static int TruckHit10Count = 0;
	/// <summary>
	/// Both distance values are float, so a run's distance keeps its fractional metres;
	/// ResetMissionValues writes 0f to each.
	/// </summary>
	public static float DieDistance = 0f;
	public static int Die45 = 0;
	public static int Die32 = 0;
	public static int Die72 = 0;
	public static float DistanceTravel10000 = 0f;

	/// <summary>
	/// Clears the values of one run; called by DataHadler.OnGameRestart.
	/// </summary>
	public static void ResetMissionValues()
	{
		// This must list every field of the run region. A field added above but not here would
		// carry its value into the next run. Today all 24 (six counters, five flags, thirteen
		// game-over values) appear. The order of assignments does not matter, and no PlayerPrefs
		// key is written.
		RightRotationCount = 0;
		LeftRotationCount = 0;
		BachFlip3 = 0;
		PerfectLandingCount = 0;
		TruckDamageCount = 0;
		ReviveCountValue = 0;
		HeadStartUsed = false;
		MagnetUsed = false;
		CoinDoublerUsed = false;
		RefuelFirstTime = false;
		FuelEndDie = false;
		Collect30Coins = 0;
		Collect3000Coins = 0;
		Collect5000Coins = 0;
		Collect7000Coins = 0;
		FrontFlip2Count = 0;
		FrontFlip10Count = 0;
		BackFlip2Count = 0;
		TruckHit10Count = 0;
		DieDistance = 0f;
		Die45 = 0;
		Die32 = 0;
		Die72 = 0;
		DistanceTravel10000 = 0f;
	}
	#endregion

	#region Progress kept across runs
	/// <summary>
	/// GetInt returns 0 for a key that was never written, so every count here starts at 0 on a new
	/// install without any setup. Renaming a key makes the stored count read 0 again.
	/// </summary>
	public static int GamePlayCount5
	{
		get { return PlayerPrefs.GetInt("GamePlayCount5"); }
		set { PlayerPrefs.SetInt("GamePlayCount5", value); }
	}

	public static int GamePlayCount15
	{
		get { return PlayerPrefs.GetInt("GamePlayCount15"); }
		set { PlayerPrefs.SetInt("GamePlayCount15", value); }
	}

	public static int Continuos7Gameplay
	{
		get { return PlayerPrefs.GetInt("Continuos7Gameplay"); }
		set { PlayerPrefs.SetInt("Continuos7Gameplay", value); }
	}

	public static int Continuos15Gameplay
	{
		get { return PlayerPrefs.GetInt("Continuos15Gameplay"); }
		set { PlayerPrefs.SetInt("Continuos15Gameplay", value); }
	}

	public static int PlayerDieCount6
	{
		get { return PlayerPrefs.GetInt("PlayerDieCount6"); }
		set { PlayerPrefs.SetInt("PlayerDieCount6", value); }
	}

	public static int PlayerDieCount12
	{
		get { return PlayerPrefs.GetInt("PlayerDieCount12"); }
		set { PlayerPrefs.SetInt("PlayerDieCount12", value); }
	}

	public static int PlayerDieCount25
	{
		get { return PlayerPrefs.GetInt("PlayerDieCount25"); }
		set { PlayerPrefs.SetInt("PlayerDieCount25", value); }
	}

	public static int PlayerDieCount40
	{
		get { return PlayerPrefs.GetInt("PlayerDieCount40"); }
		set { PlayerPrefs.SetInt("PlayerDieCount40", value); }
	}

	public static int PlayerTopDownDieCount
	{
		get { return PlayerPrefs.GetInt("PlayerTopDownDieCount"); }
		set { PlayerPrefs.SetInt("PlayerTopDownDieCount", value); }
	}

	public static int DieBeforCount2000
	{
		get { return PlayerPrefs.GetInt("DieBeforCount2000"); }
		set { PlayerPrefs.SetInt("DieBeforCount2000", value); }
	}

	public static int DieBeforCount5000
	{
		get { return PlayerPrefs.GetInt("DieBeforCount5000"); }
		set { PlayerPrefs.SetInt("DieBeforCount5000", value); }
	}

	public static int GamePlayBluePet
	{
		get { return PlayerPrefs.GetInt("GamePlayBluePet"); }
		set { PlayerPrefs.SetInt("GamePlayBluePet", value); }
	}

	public static int GamePlayBigRedBeast
	{
		get { return PlayerPrefs.GetInt("GamePlayBigRedBeast"); }
		set { PlayerPrefs.SetInt("GamePlayBigRedBeast", value); }
	}

	public static int GamePlayCountHammer
	{
		get { return PlayerPrefs.GetInt("GamePlayCountHammer"); }
		set { PlayerPrefs.SetInt("GamePlayCountHammer", value); }
	}

	public static int GamePlayCountRihno
	{
		get { return PlayerPrefs.GetInt("GamePlayCountRihno"); }
		set { PlayerPrefs.SetInt("GamePlayCountRihno", value); }
	}

	public static int GamePlayCountNinja
	{
		get { return PlayerPrefs.GetInt("GamePlayCountNinja"); }
		set { PlayerPrefs.SetInt("GamePlayCountNinja", value); }
	}

	/// <summary>
	/// Flip and landing totals are stored under separate keys for each target, such as
	/// FrontFlipCount15Total and FrontFlipCount50Total, so each key keeps its own count.
	/// </summary>
	public static int FrontFlipCount15Total
	{
		get { return PlayerPrefs.GetInt("FrontFlipCount15Total"); }
		set { PlayerPrefs.SetInt("FrontFlipCount15Total", value); }
	}

	public static int FrontFlipCount50Total
	{
		get { return PlayerPrefs.GetInt("FrontFlipCount50Total"); }
		set { PlayerPrefs.SetInt("FrontFlipCount50Total", value); }
	}

	public static int BackFlipCount25Total
	{
		get { return PlayerPrefs.GetInt("BackFlipCount25Total"); }
		set { PlayerPrefs.SetInt("BackFlipCount25Total", value); }
	}

	public static int BackFlipCount50Total
	{
		get { return PlayerPrefs.GetInt("BackFlipCount50Total"); }
		set { PlayerPrefs.SetInt("BackFlipCount50Total", value); }
	}

	public static int PerfectLandingCount5Total
	{
		get { return PlayerPrefs.GetInt("PerfectLandingCount5Total"); }
		set { PlayerPrefs.SetInt("PerfectLandingCount5Total", value); }
	}

	public static int PerfectLandingCount35Total
	{
		get { return PlayerPrefs.GetInt("PerfectLandingCount35Total"); }
		set { PlayerPrefs.SetInt("PerfectLandingCount35Total", value); }
	}

	/// <summary>
	/// GameOverScreenHandler.RecordRun raises both BeatBestScore counters together on each new best
	/// score, yet each is kept under its own key.
	/// </summary>
	public static int BeatBestScore2
	{
		get { return PlayerPrefs.GetInt("BeatBestScore2"); }
		set { PlayerPrefs.SetInt("BeatBestScore2", value); }
	}

	public static int BeatBestScore3
	{
		get { return PlayerPrefs.GetInt("BeatBestScore3"); }
		set { PlayerPrefs.SetInt("BeatBestScore3", value); }
	}

	public static int HeadStartCount15
	{
		get { return PlayerPrefs.GetInt("HeadStartCount15"); }
		set { PlayerPrefs.SetInt("HeadStartCount15", value); }
	}

	public static int MagnetUseCount15
	{
		get { return PlayerPrefs.GetInt("MagnetUseCount15"); }
		set { PlayerPrefs.SetInt("MagnetUseCount15", value); }
	}

	public static int MagnetUseCount30
	{
		get { return PlayerPrefs.GetInt("MagnetUseCount30"); }
		set { PlayerPrefs.SetInt("MagnetUseCount30", value); }
	}

	public static int CoinDublerCount15
	{
		get { return PlayerPrefs.GetInt("CoinDublerCount15"); }
		set { PlayerPrefs.SetInt("CoinDublerCount15", value); }
	}

	public static int CoinDublerCount25
	{
		get { return PlayerPrefs.GetInt("CoinDublerCount25"); }
		set { PlayerPrefs.SetInt("CoinDublerCount25", value); }
	}

	public static int RefuelCountTotal10
	{
		get { return PlayerPrefs.GetInt("RefuelCountTotal10"); }
		set { PlayerPrefs.SetInt("RefuelCountTotal10", value); }
	}

	public static int RefuelCountTotal30
	{
		get { return PlayerPrefs.GetInt("RefuelCountTotal30"); }
		set { PlayerPrefs.SetInt("RefuelCountTotal30", value); }
	}

	public static int ReviveCountValue3Total
	{
		get { return PlayerPrefs.GetInt("ReviveCountValue3Total"); }
		set { PlayerPrefs.SetInt("ReviveCountValue3Total", value); }
	}

	public static int Coins5000ForUpgradingTruck
	{
		get { return PlayerPrefs.GetInt("Coins5000ForUpgradingTruck"); }
		set { PlayerPrefs.SetInt("Coins5000ForUpgradingTruck", value); }
	}

	public static int Coins15000ForUpgradingTruck
	{
		get { return PlayerPrefs.GetInt("Coins15000ForUpgradingTruck"); }
		set { PlayerPrefs.SetInt("Coins15000ForUpgradingTruck", value); }
	}

	public static int Coins25000ForUpgradingTruck
	{
		get { return PlayerPrefs.GetInt("Coins25000ForUpgradingTruck"); }
		set { PlayerPrefs.SetInt("Coins25000ForUpgradingTruck", value); }
	}

	public static int DailyBonus5day
	{
		get { return PlayerPrefs.GetInt("DailyBonus5day"); }
		set { PlayerPrefs.SetInt("DailyBonus5day", value); }
	}

	/// <summary>
	/// Distance totals use GetFloat and SetFloat. A float holds whole metres exactly only up to
	/// 16,777,216 (2^24); beyond that, small added distances are rounded away.
	/// </summary>
	public static float DistanceTravel1000Total
	{
		get { return PlayerPrefs.GetFloat("DistanceTravel1000Total"); }
		set { PlayerPrefs.SetFloat("DistanceTravel1000Total", value); }
	}

	public static float DistanceTravel10000Total
	{
		get { return PlayerPrefs.GetFloat("DistanceTravel10000Total"); }
		set { PlayerPrefs.SetFloat("DistanceTravel10000Total", value); }
	}

	public static float DistanceTravel100000Total
	{
		get { return PlayerPrefs.GetFloat("DistanceTravel100000Total"); }
		set { PlayerPrefs.SetFloat("DistanceTravel100000Total", value); }
	}

	/// <summary>
	/// These string flags read back as PlayerPrefs' default string until first written, so a check
	/// must compare against the exact value its writer stores.
	/// </summary>
	public static string FreeCoinCollected
	{
		get { return PlayerPrefs.GetString("FreeCoinCollected"); }
		set { PlayerPrefs.SetString("FreeCoinCollected", value); }
	}

	public static string CreditVisit
	{
		get { return PlayerPrefs.GetString("CreditVisit"); }
		set { PlayerPrefs.SetString("CreditVisit", value); }
	}

	public static string AllPowerUpAtOnce
	{
		get { return PlayerPrefs.GetString("AllPowerUpAtOnce"); }
		set { PlayerPrefs.SetString("AllPowerUpAtOnce", value); }
	}

	public static string BackFlip3Count
	{
		get { return PlayerPrefs.GetString("BackFlip3Count"); }
		set { PlayerPrefs.SetString("BackFlip3Count", value); }
	}

	/// <summary>
	/// This is stored as the int 1 or 0 and reads true only for exactly 1; a missing key reads 0,
	/// which means false. DailyBonusCrate sets it true when the crate breaks.
	/// </summary>
	public static bool CollectDailyBonus
	{
		get { return PlayerPrefs.GetInt("CollectDailyBonus") == 1; }
		set { PlayerPrefs.SetInt("CollectDailyBonus", value ? 1 : 0); }
	}
	#endregion
}
