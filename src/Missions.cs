/*
 * Keeps mission progress in PlayerPrefs: the mission id held by each of three slots, a status per
 * mission id, and running counts of completed and skipped missions. Mission ids index MissionName
 * directly, and MaxNumber plus one gives the id a slot moves to when its mission is skipped. Unset
 * keys read as 0, so on first run every slot holds mission 0.
 */
using UnityEngine;

public class Missions
{
	public static MissionsText _Mission1;
	public static MissionsText _Mission2;
	public static MissionsText _Mission3;

	public static int ActiveMission1;
	public static int ActiveMission2;
	public static int ActiveMission3;
	
	public static int MissionComplete = 0;
	
	public static Status[]  MissionActiveStatus = new Status[62];
	
	/// <summary>
	/// Indices start at 0, so each trailing number comment is one more than the id used to look up
	/// that entry.
	/// </summary>
	public static string[] MissionName = new string[]{
														"The Very First Drive",
														"Collect 30 coins in one game",
														"Do 2 Front Flips in a single drive",
														"Play 5 times",
														"Do 2 Back Flips in a single drive",
														"Use the Head Start",
														"Cover 1000 Meters through out the game",
														"Beat your own score twice",
														"Spend 5000 Coins upgrading the Truck",
														"Do 15 front flips",
														"Hit 5 Perfect Landings",
														"Do 25 back flips through out the game",
														"Play 15 times",
														"Die 6 times",
														"Use the Magnet",
														"Do front flip 50 times through out the game",
														"Collect your first batch of FREE Coins!!!",
														"Refuel the truck the first time",
														"Collect 3000 coins in one game",
														"Die in between  4500 and 4550 meters",
														"Use the Coin Doubler",
														"Spend 25000 coins in upgrading a Truck",//22
														"Do 35 perfect landing through out the game",//23
														"Die 25 times through out the game",
														"Use 2nd truck and play 4 times",
														"Revive a total of 3 times",
														"Spend 15000 coins in upgrading a Truck",//27
														"Cover 10000 Meters through out the game",//28
														"Play the game 7 times continuously",
														"Use magnet 15 times",
														"Collect your daily bonus.",
														"Use the Head Start, Magnet and Coin Doubler All at once.",
														"Finish a session with an empty fuel tank.",
														"Complete 10 Front Flips in 1 Session.",//34
														"Refuel a total of 10 Times through out the game",
														"Use Coin Doubler 15 Times",
														"Cover a total of 100,000 Meters",//37
														"Start game with boost for 15 times",
														"Die before 2000 meters 5 times",//39
														"Die in between  3000 and 3200 meters",
														"Die 12 times",//41
														"Do 3 Back Flips in a row",
														"Use 3rd truck and play 5 times",//43
														"Play the game 15 times continuously",//44
														"Collect daily bonus continuously for 5 Days",
														"Use magnet 30 times",
														"Collect 5000 coins in a game",
														"Die 40 times",
														"Damage the truck 10 times while landing",
														"Die in between  7200 and 7220 meters",//49
														"Collect 7000 coins in a game",//50
														"Die landing the truck upside down for 20 times",//51
														"Use 4th truck and play 8 times",//52
														"Equip with 6th truck for 10 times",//53
														"Die within 5000 meters 2 times",//54
														"Use coin multiplier 25 times",//55
														"Equip the 5th truck and play 15 times",//56
														"Check out the Credit :)",//57
														"Refuel the truck 30 Times",//58
														"Cover a total of 10,000 Mts in one session",//59
														"Revive three times in a single game",//60
														"Beat your own score 3 times",//61
														"More MISSIONS coming soon",//62
														"More MISSIONS coming soon",
														"More MISSIONS coming soon"
	};
	
	/// <summary>
	/// The value is persisted under its key on every set, with no local cache.
	/// </summary>
	public static int CompleteMission
	{
		get
		{
			return PlayerPrefs.GetInt("CompleteMisssionCount");
		}
		set
		{
			PlayerPrefs.SetInt("CompleteMisssionCount",value);
		}
	}
	public static int SkipedMission
	{
		get
		{
			return PlayerPrefs.GetInt("SkipedMission");
		}
		set
		{
			PlayerPrefs.SetInt("SkipedMission",value);
		}
	}
	
	/// <summary>
	/// Every call counts one completed mission as well as storing the slot's id, even when the
	/// mission was skipped.
	/// </summary>
	public static void SetActiveMission(int pMissionNo, MissionsText pMission)
	{
		CompleteMission++;
		PlayerPrefs.SetInt("ActiveMission"+pMissionNo,(int)pMission);
	}
	
	/// <summary>
	/// Keys are "ActiveMission" plus the slot number 1 to 3; a slot never set reads as 0.
	/// </summary>
	public static int GetActiveMission(int pMissionNo)
	{
		return PlayerPrefs.GetInt("ActiveMission"+pMissionNo);
	}
	
	/// <summary>
	/// Per-mission status is stored under "Missions" plus the mission id.
	/// </summary>
	public static int MissionStaus(int pMission)
	{
		return PlayerPrefs.GetInt("Missions"+pMission);
	}
	
	public static void SetMissionStatus(int pMission,int val)
	{
		PlayerPrefs.SetInt("Missions"+pMission,val);
	}
	
	/// <summary>
	/// Returns the highest id among the three slots; for slots 5, 9 and 12 it returns 12.
	/// </summary>
	public static int MaxNumber()
	{
		int mission1 = GetActiveMission(1);
		int mission2 = GetActiveMission(2);
		int mission3 = GetActiveMission(3);
		
		int larger = (mission1 > mission2)?mission1:mission2;
		int max = (larger > mission3)?larger:mission3;
		
		return max;
	}
	
	/// <summary>
	/// Returns the first slot, 1 to 3, that holds the given id, or 0 when no slot holds it.
	/// </summary>
	public static int CheckForMissionActive(int piMission)
	{
		int active = 0;
		for(int i = 1 ;i <= 3 ; i++)
		{
			if(piMission == GetActiveMission(i))
			{
				active = i;
				break;
			}
		}
		return active;
	}
}
