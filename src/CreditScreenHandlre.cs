/*
 * Credit screen that, once its entry animation has settled, answers a tap by recording the visit
 * for missions and moving to the settings screen under a blinking label.
 */
using UnityEngine;

public class CreditScreenHandlre : GUIItemsHandler {
	void Awake(){
		DataHadler.SendToGAScreen("Credit");
	}
	// Use this for initialization
	void Start () {
		Init();
		transform.position = CirclePoint.DefaultPosition(14.5f, 3);
		transform.eulerAngles = new Vector3(0,CirclePoint.DefaultRotation(3),0);
	}
	
	public override void OnSelectedEvent(GameObject item)
	{
		// Taps that arrive before the entry animation settles are ignored.
		if(meState == ObjectAnimationState.Settled)
		{
			switch(item.name)
			{
			case "BtnTap":
				MissionData.CreditVisit = "true";
				BlinkAnimation.Instance.BlinkText("Settings");
				BlinkAnimation.Instance.SetPosition(3);
				BlinkAnimation.Instance.PlayAnimation(0.3f);
				_ScreenHandler.LoadScreen("SettingsScreen",true,0.4f);
				break;
			}
		}		
	}
}
