/*
 * Seeds per-car upgrade values, unlock flags and the first three missions into PlayerPrefs on
 * first launch. It also offers static getters and setters for those per-car keys. Each key is a
 * fixed prefix joined to the CarType name, so a setter and its getter must use the same prefix.
 * The on-screen car is kept only in a static field, while the selected car is stored in
 * PlayerPrefs.
 */
using UnityEngine;

public class InitialCarProperties : MonoBehaviour {
	
	public static GameObject TimerObject;
	/// <summary>
	/// Inspector-filled defaults indexed by CarType value; Awake reads entries 0 to 6, so the array
	/// needs at least seven items in enum order.
	/// </summary>
	public CarProperties[] _CarProperties;
	static CarType eCarOnScreen=CarType.FreeTruck;
	
	void Awake(){		
		DataHadler.MachineProcessorCount=SystemInfo.processorCount;
		int iVersion=0;
		iVersion=PlayerPrefs.GetInt("Version");
		// GetString returns an empty string for a missing key, so this branch runs only until the
		// flag set below has been saved.
		if(PlayerPrefs.GetString("NFL")==string.Empty){
			TimerObject=new GameObject("Timer",typeof(TextMesh));
			Animations.CountDownTimer(TimerObject,new System.TimeSpan(00,0,0),false,EnableDailyBonus);
			NotificationHandler.Notification("Hey there, Your daily Bonus is ready to claim. Break the crate!!!!",0,0,0);
			PlayerPrefs.SetString("NFL","LAUNCHED");
			// Copies the four default values of each of the seven car types into their keys,
			// pairing array element i with CarType i.
			for(int i=0;i<7;i++){					
				SetCurFuelCapacity((CarType)i,_CarProperties[i]._CurFuelCapacity);
				SetCurDamageResistance((CarType)i,_CarProperties[i]._CurDamageResistance);
				SetCurStuntMultiplier((CarType)i,_CarProperties[i]._CurBoost);
				SetCurScoreMultiplier((CarType)i,_CarProperties[i]._CurScoreMultiplier);				
			}			
			// Only AirborneRazer and FreeTruck start unlocked.
			SetCurCarStatus(CarType.AirborneRazer,"On");
			SetCurCarStatus(CarType.BluePet,"Off");
			SetCurCarStatus(CarType.BigRedBeast,"Off");
			SetCurCarStatus(CarType.HammerSlam,"Off");
			SetCurCarStatus(CarType.WhiteRhino,"Off");
			SetCurCarStatus(CarType.GreenNinja,"Off");
			SetCurCarStatus(CarType.FreeTruck,"On");
			Missions.SetActiveMission(1,MissionsText.Mission1);
			Missions.SetActiveMission(2,MissionsText.Mission2);
			Missions.SetActiveMission(3,MissionsText.Mission3);
		}
		else if(iVersion==0){
		}
	}
	void EnableDailyBonus(){
		DataHadler.EnableDailyBonus="true";
	}	
	public static void SetCurFuelCapacity(CarType pecarType,int pfval){
		// Concatenating the enum appends its name, so the key is, for example,
		// CurFuelCapacityFreeTruck.
		PlayerPrefs.SetInt("CurFuelCapacity"+pecarType,pfval);
	}
	public static int GetCurFuelCapacity(CarType pecarType){
		return PlayerPrefs.GetInt("CurFuelCapacity"+pecarType);
	}
	public static void SetCurDamageResistance(CarType pecarType,int pfval){
		PlayerPrefs.SetInt("CurDamageResistance"+pecarType,pfval);
	}
	public static int GetCurDamageResistance(CarType pecarType){
		return PlayerPrefs.GetInt("CurDamageResistance"+pecarType);
	}
	public static void SetCurStuntMultiplier(CarType pecarType,int pfval){
		PlayerPrefs.SetInt("CurStuntMultiplier"+pecarType,pfval);
	}
	public static int GetCurStuntMultiplier(CarType pecarType){
		return PlayerPrefs.GetInt("CurStuntMultiplier"+pecarType);
	}
	public static void SetCurScoreMultiplier(CarType pecarType,int pfval){
		PlayerPrefs.SetInt("CurScoreMultiplier"+pecarType,pfval);
	}
	public static int GetCurScoreMultiplier(CarType pecarType){
		return PlayerPrefs.GetInt("CurScoreMultiplier"+pecarType);
	}
	public static void SetCurCarStatus(CarType pecarType,string pstrStatus){
		PlayerPrefs.SetString("CurCarStatus"+pecarType,pstrStatus);
	}
	public static string GetCurCarStatus(CarType pecarType){
		return PlayerPrefs.GetString("CurCarStatus"+pecarType);
	}	
	public static void SetCarEquipStatus(CarType pecarType,string pstrStatus){
		PlayerPrefs.SetString("CarEquipStatus"+pecarType,pstrStatus);
	}
	public static string GetCarEquipStatus(CarType pecarType){
		return PlayerPrefs.GetString("CarEquipStatus"+pecarType);
	}
	/// <summary>
	/// Kept only in memory, starting as FreeTruck.
	/// </summary>
	public static CarType CarOnScreen {
		get { return eCarOnScreen;}
		set{eCarOnScreen=value;}
	}
	public static CarType SelectedCar{
		// A missing key reads as 0, which gives the CarType whose value is 0.
		get{return (CarType)PlayerPrefs.GetInt("SelectedCar");}
		set{PlayerPrefs.SetInt("SelectedCar",(int)value);}
	}
}
