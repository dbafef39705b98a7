/*
 * Daily bonus screen plus the static bookkeeping for the bonus reward. Awake shows a countdown
 * while the stored flag is "false", or a pull-the-truck prompt when it is "true"; when the
 * countdown ends, OnTimeComplete sets the flag to "true" and switches to the prompt.
 * ReturnBonusAmount pays a five-step rising reward and keeps the step and last claim time in
 * PlayerPrefs.
 */
using UnityEngine;
using System;

public class DailyBonus : GUIItemsHandler {
	
	public TextMesh _displayTopMsg, _diplayDownMsg;
	public GameObject _timeText, _randomCreate, _disableCrate;
	SoundHandler shInstance;
	void Awake(){
		DataHadler.SendToGAScreen("DailyBonus");
		// A flag that was never set is treated as locked, so the countdown branch below runs.
		if(DataHadler.EnableDailyBonus == string.Empty){
			DataHadler.EnableDailyBonus = "false";
		}
		shInstance = SoundHandler.Instance;
		if (DataHadler.EnableDailyBonus == "false") {
			_displayTopMsg.text = "NO CRATES TO BREAK";
			_diplayDownMsg.text = "COME BACK IN ";
			Animations.CountDownTimer(_timeText, DataHadler.Delay, false, new CountDownTimer.CallBack(OnTimeComplete));
		} else {
			_displayTopMsg.text = "PULL THE TRUCK BACK AND LEAVE";
			_displayTopMsg.transform.localPosition = new Vector3(_displayTopMsg.transform.localPosition.x,-2.5f,_displayTopMsg.transform.localPosition.z);
			_diplayDownMsg.text = string.Empty;
			_timeText.GetComponent<TextMesh>().text = string.Empty;
		}		
		
	}
	
	void Start () {
		Init();
		transform.position = CirclePoint.DefaultPosition(14.5f, 0);
		transform.eulerAngles = new Vector3(0,CirclePoint.DefaultRotation(0),0);
	}
	
	
	
	public override void OnSelectedEvent(GameObject item)
	{
		if(meState == ObjectAnimationState.Settled)
		{
			switch(item.name)
			{
			case "BtnTap":
				shInstance.PlayAudio(shInstance.bcNormal,true);
				BlinkAnimation.Instance.BlinkText("Main Menu");
				BlinkAnimation.Instance.SetPosition(0);
				BlinkAnimation.Instance.PlayAnimation(0.3f);
				_ScreenHandler.LoadScreen("MainMenu",false,0.0f);
				break;
			}
		}		
	}
	
	void OnTimeComplete()
	{
		DataHadler.EnableDailyBonus = "true";
		_displayTopMsg.text = "PULL THE TRUCK BACK AND LEAVE";
		_displayTopMsg.transform.localPosition = new Vector3(_displayTopMsg.transform.localPosition.x,-2.5f,_displayTopMsg.transform.localPosition.z);
		_diplayDownMsg.text = string.Empty;
		_timeText.GetComponent<TextMesh>().text = string.Empty;
	}
	
	public static DateTime LastBonusCollectedTime
	{
		get
		{
			// Parse throws if no date is stored; CheckForLastBonuCollectedDelay reads this only
			// when the count is above zero, and steps 0 to 3 write the time whenever they raise
			// the count.
			return DateTime.Parse(PlayerPrefs.GetString("LastBonusCollectedTime"));
		}
		set
		{
			// The time is written with DateTime's default string form and read back with Parse, so
			// both sides use the current culture.
			PlayerPrefs.SetString("LastBonusCollectedTime",string.Empty + value);
		}
	}
	
	public static int BonusCollectedCount
	{
		get
		{
			return PlayerPrefs.GetInt("BonusCollectedCount");
		}
		set
		{
			PlayerPrefs.SetInt("BonusCollectedCount",value);
		}
	}	
	
	private static void CheckForLastBonuCollectedDelay()
	{
		if (BonusCollectedCount > 0) {			
			// The streak restarts when at least twice the unlock delay has passed since the last
			// claim; with a 24-hour delay, a claim 48 hours later pays the day-1 amount again.
			double secondsSinceLastBonus = (DateTime.Now - LastBonusCollectedTime).TotalSeconds;
			if (secondsSinceLastBonus>= (DataHadler.Delay.TotalSeconds * 2)) {
				BonusCollectedCount = 0;
			}
		}
	}
	
	/// <summary>
	/// Returns the coins for the current step and advances it: 150, 300, 600, 1500, then 3000,
	/// after which the step wraps to 0. The lapse check runs first, so a late claim pays 150, and
	/// any stored count outside 0 to 4 matches no case and returns 0.
	/// </summary>
	public static int ReturnBonusAmount()
	{
		CheckForLastBonuCollectedDelay();
		int Coins = 0;
		NotificationHandler.Notification("Hey there, Your daily Bonus is ready to claim. Break the crate!!!!", 0, 0, 28);
		switch (BonusCollectedCount) {
			case 0:
				Coins = 150;
				DataHadler.SendToGA("DailyBonus", "Day 1", string.Empty, "150");
				BonusCollectedCount++;
				LastBonusCollectedTime = DateTime.Now;
			break;
			case 1: 
				Coins = 300;
				DataHadler.SendToGA("DailyBonus", "Day 2", string.Empty, "300");
				BonusCollectedCount++;
				LastBonusCollectedTime = DateTime.Now;
			break;
			case 2: 
				Coins = 600;
				DataHadler.SendToGA("DailyBonus", "Day 3", string.Empty, "600");				
				BonusCollectedCount++;
				LastBonusCollectedTime = DateTime.Now;
			break;
			case 3:
				Coins = 1500;
				DataHadler.SendToGA("DailyBonus", "Day 4", string.Empty, "1500");				
				BonusCollectedCount++;
				LastBonusCollectedTime = DateTime.Now;
			break;
			case 4:
				Coins = 3000;
				DataHadler.SendToGA("DailyBonus", "Day 5", string.Empty, "3000");				
				// The fifth step resets the count without updating the last claim time, and
				// records the five-day mission value.
				BonusCollectedCount =  0;
				MissionData.DailyBonus5day = 5;
			break;			
		}
		return Coins;
	}

	public override void OnEntryAnimationComplete ()
	{
		DataHadler.AnimationSettled = true;
	}
}
