/*
 * Drives the mission screen, which shows the three active missions as scrolling marquee text, a
 * skip price for each, and the player's coin total. Back or Escape turns the GUI camera toward the
 * main menu. Add, or a skip without enough coins, turns it toward the shop. A paid skip deducts
 * the coins, marks the mission completed, gives that slot the next mission id after the highest
 * active one, and restarts its marquee. DataHadler.AnimationSettled is cleared when a camera turn
 * starts and set again by CameraSettled, which blocks input until the turn ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionScreenHandler : GUIItemsHandler {
	
	public Transform _Camera;
	public TextMesh _coinCollected;
	
	public NormalGUIButton[] _skipButton;
	public TextMesh[] _skipAmount;
	
	public TextMesh MissionText1;
	public TextMesh MissionText2;
	public TextMesh MissionText3;
	
	public TextMesh MissionTextDummy1;
	public TextMesh MissionTextDummy2;
	public TextMesh MissionTextDummy3;
	
	Vector3 Dummy1Pos;
	Vector3 Dummy2Pos;
	Vector3 Dummy3Pos;
	
	Vector3 startPos1;
	Vector3 startPos2;
	Vector3 startPos3;
	
	/// <summary>
	/// offset and mfgap are passed to MarqueeHandler for every marquee on this screen.
	/// </summary>
	float offset = 5;	
	float mfgap = 3.0f;
	
	SoundHandler shInstance;
	static  Dictionary<string,int> cd;
	void Awake ()
	{
		DataHadler.SendToGAScreen("Mission");
		shInstance = SoundHandler.Instance;
	}
	
	void Start ()
	{
		
		Init();
		// Buttons are disabled only for slots whose mission id is past 61, the last real entry in
		// Missions.MissionName.
		DisableSkipButton(1);
		DisableSkipButton(2);
		DisableSkipButton(3);
		
		SetSkipAmountText(1);
		SetSkipAmountText(2);
		SetSkipAmountText(3);
		
		_coinCollected.text = "" + DataHadler.TotalCoinCollected;
		
	 	// Places and turns the screen at index 4 through CirclePoint; the 72 and -216 degree
	 	// camera turns below are measured from here.
	 	transform.position = CirclePoint.DefaultPosition(14.5f,4);
		transform.eulerAngles = new Vector3(0,CirclePoint.DefaultRotation(4),0);
		UpdateMissionString();
		// Start positions are saved after the text is set, so a skip can move each label back to
		// them.
		startPos1 = MissionText1.transform.localPosition;
		startPos2 = MissionText2.transform.localPosition;
		startPos3 = MissionText3.transform.localPosition;
		
		// Each dummy copy is placed mfgap behind its label so the marquee can loop the text.
		MarqueeHandler.SetDummuyMissionPosition(MissionTextDummy1.transform,MissionText1.transform,mfgap);
		MarqueeHandler.SetDummuyMissionPosition(MissionTextDummy2.transform,MissionText2.transform,mfgap);
		MarqueeHandler.SetDummuyMissionPosition(MissionTextDummy3.transform,MissionText3.transform,mfgap);

		// The first run scrolls at speed 35; restarts after a skip use 25.
		StartCoroutine(MarqueeHandler.TextMovement(MissionText1.gameObject,MissionTextDummy1.gameObject,MissionTextDummy1.transform.localPosition,MissionText1.text,35,offset));
		StartCoroutine(MarqueeHandler.TextMovement(MissionText2.gameObject,MissionTextDummy2.gameObject,MissionTextDummy2.transform.localPosition,MissionText2.text,35,offset));
		StartCoroutine(MarqueeHandler.TextMovement(MissionText3.gameObject,MissionTextDummy3.gameObject,MissionTextDummy3.transform.localPosition,MissionText3.text,35,offset));
		
		// Update and OnSelectedEvent rotate this camera, so it must be assigned before any input
		// arrives.
		_Camera = _ScreenHandler._GUICamera.transform;
	}
	
	void UpdateMissionString ()
	{
		MissionText1.text	= DataHadler.strMission1;
		MissionText2.text	= DataHadler.strMission2;
		MissionText3.text	= DataHadler.strMission3;
		
		MissionTextDummy1.text	= DataHadler.strMission1;
		MissionTextDummy2.text	= DataHadler.strMission2;
		MissionTextDummy3.text	= DataHadler.strMission3;
	}
	
	void Update()
	{	
			// Clearing the flag blocks more input until CameraSettled runs at the end of the
			// rotation.
			if(Input.GetKeyDown(KeyCode.Escape) && DataHadler.AnimationSettled) 
			{
				DataHadler.AnimationSettled = false;
				shInstance.PlayAudio(shInstance.bcNormal,true);
				// A turn of +72 degrees faces the main menu.
				Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles+new Vector3(0,72f,0),0.8f,0,EaseEffect.easeOutBack,0,false,false,CameraSettled);
				_ScreenHandler.LoadScreen("MainMenu",true,0.2f);
			}
	}
	
	public override void OnSelectedEvent(GameObject item)
	{
		// Input is ignored while this screen is still animating or the camera is turning.
		if(meState == ObjectAnimationState.Settled && DataHadler.AnimationSettled)
		{
			switch(item.name)
			{
				case "BtnAdd":
					DataHadler.AnimationSettled = false;
					shInstance.PlayAudio(shInstance.bcNormal,true);
					DataHadler.LastSelectedScreen = PrevScreen.Mission;
					// A turn of -216 degrees faces the shop; Mission is recorded as the last
					// screen before the switch.
					Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles+new Vector3(0,-216f,0),0.8f,0,EaseEffect.easeOutBack,0,false,false,CameraSettled);
					_ScreenHandler.LoadScreen("ShopScreen",true,0.2f);
				break;
				
				case "BtnBack":
					DataHadler.AnimationSettled = false;
					shInstance.PlayAudio(shInstance.bcNormal,true);
					Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles+new Vector3(0,72f,0),0.8f,0,EaseEffect.easeOutBack,0,false,false,CameraSettled);
					_ScreenHandler.LoadScreen("MainMenu",true,0.2f);
				break;
				
				case "BtnSkip1":
					DataHadler.LastSelectedScreen = PrevScreen.Mission;
					// The skip runs first, so the button state and price are then worked out for
					// the slot's new mission.
					OnSkipButtonClick(1,MissionText1.gameObject,MissionTextDummy1.gameObject,startPos1);
					DisableSkipButton(1);
					SetSkipAmountText(1);
				break;
				
				case "BtnSkip2":
					DataHadler.LastSelectedScreen = PrevScreen.Mission;
					OnSkipButtonClick(2,MissionText2.gameObject,MissionTextDummy2.gameObject,startPos2);
					DisableSkipButton(2);
					SetSkipAmountText(2);
				break;
				
				case "BtnSkip3":
					DataHadler.LastSelectedScreen = PrevScreen.Mission;
					OnSkipButtonClick(3,MissionText3.gameObject,MissionTextDummy3.gameObject,startPos3);
					DisableSkipButton(3);
					SetSkipAmountText(3);
				break;
				
			}
		}
	}
	
	void OnSkipButtonClick(int rank,GameObject mission,GameObject dummyMission,Vector3 pos)
	{
		// SkipAmount also sends an analytics event. It returns 0 for ids past 61, but those
		// buttons have their colliders disabled.
		int pSkipAmount = SkipAmount(rank);
		if(DataHadler.TotalCoinCollected >= pSkipAmount)
		{
			shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
			DataHadler.TotalCoinCollected -= pSkipAmount;
			_coinCollected.text = "" + DataHadler.TotalCoinCollected;
			
			// The current mission is marked completed before the slot moves to the next id.
			Missions.SetMissionStatus(Missions.GetActiveMission(rank),(int)Status.Completed);
			
			// The new id is one past the highest active id: with slots on 5, 9 and 12, the skipped
			// slot gets 13.
			int maxNo = Missions.MaxNumber();
			
			Missions.SetActiveMission(rank,(MissionsText)(maxNo+1));
			Missions.SkipedMission++;
			
			SkipMission(rank,Missions.GetActiveMission(rank));
			
			// The marquee stops, the text is refreshed, and the label goes back to its start on
			// the next frame. The restart waits two frames, so the reset has already happened when
			// the dummy is positioned from the label.
			StopAnimation(mission,dummyMission);
			
			UpdateMissionString();
			
			StartCoroutine(ResetPosition(mission.transform,pos));
			StartCoroutine(StarTextMovement(rank));
			
		}
		else
		{
			// Without enough coins, the camera turns to the shop just as the Add button does.
			DataHadler.AnimationSettled = false;
			shInstance.PlayAudio(shInstance.bcInsufficientCoins,true);
			Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles+new Vector3(0,-216f,0),0.8f,0,EaseEffect.easeOutBack,0,false,false,CameraSettled);
			_ScreenHandler.LoadScreen("ShopScreen",true,0.2f);
		}
	}
	
	
	/// <summary>
	/// Positions the dummy for the given slot from the label's reset position and starts its
	/// marquee again; slots outside 1 to 3 do nothing.
	/// </summary>
	IEnumerator StarTextMovement (int rank)
	{
		yield return null;
		yield return null;
		switch(rank)
		{
			case 1:	
			MarqueeHandler.SetDummuyMissionPosition(MissionTextDummy1.transform,MissionText1.transform,mfgap);
			StartCoroutine(MarqueeHandler.TextMovement(MissionText1.gameObject,MissionTextDummy1.gameObject,MissionTextDummy1.transform.localPosition,MissionText1.text,25,offset));
			break;
			
			case 2:
			MarqueeHandler.SetDummuyMissionPosition(MissionTextDummy2.transform,MissionText2.transform,mfgap);
			StartCoroutine(MarqueeHandler.TextMovement(MissionText2.gameObject,MissionTextDummy2.gameObject,MissionTextDummy2.transform.localPosition,MissionText2.text,25,offset));
			break;
			
			case 3:
			MarqueeHandler.SetDummuyMissionPosition(MissionTextDummy3.transform,MissionText3.transform,mfgap);
			StartCoroutine(MarqueeHandler.TextMovement(MissionText3.gameObject,MissionTextDummy3.gameObject,MissionTextDummy3.transform.localPosition,MissionText3.text,25,offset));
			break;
			
		}
	}
	
	/// <summary>
	/// Both parameters are ignored; all three mission strings are rebuilt from the persisted slot
	/// ids and upper-cased.
	/// </summary>
	void SkipMission (int rank,int pMission)
	{
		DataHadler.strMission1 = Missions.MissionName[Missions.GetActiveMission(1)].ToUpper();
		DataHadler.strMission2 = Missions.MissionName[Missions.GetActiveMission(2)].ToUpper();
		DataHadler.strMission3 = Missions.MissionName[Missions.GetActiveMission(3)].ToUpper();
	}
	void StopAnimation (GameObject obj,GameObject dummyObj)
	{
		Animations.StopAnimation(obj);
		Animations.StopAnimation(dummyObj);
	}	
	IEnumerator ResetPosition (Transform obj,Vector3 pos)
	{
		yield return null;
		obj.localPosition = pos;
	}
	
	void DisableSkipButton(int rank)
	{
		// Ids 62 and 63 hold only the "coming soon" entries.
		if(Missions.GetActiveMission(rank) > 61)
		{
			_skipButton[rank-1].SetDisable(true);
			_skipButton[rank-1].gameObject.collider.enabled = false;
		}
	}
	
	void SetSkipAmountText(int rank)
	{
		// The tiers are 20 and under for 2500, 21 to 40 for 3500, and 41 to 61 for 5000;
		// SkipAmount must use the same bounds.
		if(Missions.GetActiveMission(rank) <= 20)
		{
			_skipAmount[rank-1].text = "2500 Coins";
		}
		else if(Missions.GetActiveMission(rank) >= 21 && Missions.GetActiveMission(rank) <= 40)
		{
			_skipAmount[rank-1].text = "3500 Coins";
		}
		else if(Missions.GetActiveMission(rank) >= 41 && Missions.GetActiveMission(rank) <= 61)
		{
			_skipAmount[rank-1].text = "5000 Coins";
		}
		else
		{
			// The text is blank past 61, matching the disabled button.
			_skipAmount[rank-1].text = "";
		}
	}
	
	/// <summary>
	/// Returns the coin price for the slot's current mission and reports the tier to analytics; ids
	/// past 61 cost 0 and send nothing.
	/// </summary>
	int SkipAmount(int rank)
	{
		int amt = 0;
		if(Missions.GetActiveMission(rank) <= 20)
		{
			amt = 2500;
			DataHadler.SendToGA("Skip Missions","1 to 20","MissionPage",""+amt);
		}
		else if(Missions.GetActiveMission(rank) >= 21 && Missions.GetActiveMission(rank) <= 40)
		{
			amt = 3500;
			DataHadler.SendToGA("Skip Missions","21 to 40","MissionPage",""+amt);
		}
		else if(Missions.GetActiveMission(rank) >= 41 && Missions.GetActiveMission(rank) <= 61)
		{
			amt = 5000;
			DataHadler.SendToGA("Skip Missions","41 to Onwords","MissionPage",""+amt);
		}
		return amt;
	}
	
	/// <summary>
	/// Passed as the completion callback of every camera rotation on this screen.
	/// </summary>
	void CameraSettled()
	{
		DataHadler.AnimationSettled = true;
	}
}
