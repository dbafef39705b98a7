/*
 * Runs the coin shop screen. Eight buy buttons send purchase requests whose callback credits
 * coins, a free-coins button opens another screen, and back returns to whichever screen
 * LastSelectedScreen names. Input is acted on only when the inherited state is Settled and
 * DataHadler.AnimationSettled is true. Camera rotations clear that flag, and CameraSettled sets it
 * again when they finish.
 */
using UnityEngine;

public class ShopHandler : GUIItemsHandler
{
	public Transform _Camera;		// for Rotate back Animation.
	public TextMesh _coinCollected;	// Total coin Collected.
	public NormalGUIButton _ShopButton;
	public NormalGUIButton _backBtn;
	
	private SoundHandler shInstance;
	private bool AnimationSettled;
		
	void Awake()
	{
		DataHadler.SendToGAScreen("Shop");
	}
	
	void Start () 
	{
		shInstance=SoundHandler.Instance;
		// Init, inherited from GUIItemsHandler, is called before _ScreenHandler is read below.
		Init();
		_coinCollected.text =string.Empty+DataHadler.TotalCoinCollected;
		// Overwrites the inspector value with the GUI camera, so the rotations below turn the
		// camera that renders this screen.
		_Camera = _ScreenHandler._GUICamera.transform;		
		// When arriving from the main menu or mission screen, the shop is placed at a fixed
		// CirclePoint position; from other screens it keeps its position.
		if(DataHadler.LastSelectedScreen == PrevScreen.MainMenu || DataHadler.LastSelectedScreen == PrevScreen.Mission)
		{
			transform.position = CirclePoint.DefaultPosition(14.5f,1);
			transform.eulerAngles = new Vector3(0,CirclePoint.DefaultRotation(1),0);
		}
	}
	
	void Update()
	{
		// The Escape key takes the same back route as the on-screen button, but only once the
		// animation flag is set.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(DataHadler.AnimationSettled)
			OnClickBackButton();
		}
	}
	
	#region For Shop Purchase
	public override void OnSelectedEvent(GameObject item)
	{
		if(meState == ObjectAnimationState.Settled)
		{
			if(DataHadler.AnimationSettled)
			{
				switch(item.name)
				{
					
						// Each buy button sends its id, "1" to "8", with InAppPurchase as the
						// callback. Coins are credited only in that callback, while the analytics
						// event and sound fire as soon as the request is sent.
						case "BtnBuy1":
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable,"1",InAppPurchase);
							DataHadler.SendToGA("BuyCoins","GetCoins","0.99$","5000");
							shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
						break;
						
						case "BtnBuy2":
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable,"2",InAppPurchase);
							DataHadler.SendToGA("BuyCoins","GetCoins","1.99$","17500");
							shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
						break;

						case "BtnBuy3":
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable,"3",InAppPurchase);
							DataHadler.SendToGA("BuyCoins","GetCoins","2.99$","40000");
							shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
						break;
						
						case "BtnBuy4":
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable,"4",InAppPurchase);
							DataHadler.SendToGA("BuyCoins","GetCoins","3.99$","92000");
							shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
						break;
						
						case "BtnBuy5":
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable,"5",InAppPurchase);
							DataHadler.SendToGA("BuyCoins","GetCoins","4.99$","145500");
							shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
						break;
						
						case "BtnBuy6":
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable,"6",InAppPurchase);
							DataHadler.SendToGA("BuyCoins","GetCoins","5.99$","333300");
							shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
						break;
						
						case "BtnBuy7":
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable,"7",InAppPurchase);
							DataHadler.SendToGA("BuyCoins","GetCoins","6.99$","766050");
							shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
						break;
						
						case "BtnBuy8":
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable,"8",InAppPurchase);
							DataHadler.SendToGA("BuyCoins","GetCoins","7.99$","1500000");
							shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
						break;
					#region For FreeCoins
						case "BtnFreecoins":
							DataHadler.AnimationSettled=false;
							shInstance.PlayAudio(shInstance.bcNormal,true);
							
							// Only entries from the main menu or mission screen rotate the camera
							// 72 degrees. The 0.8 s load delay equals the rotation time, and
							// CameraSettled re-enables input at the end.
							if( DataHadler.LastSelectedScreen == PrevScreen.MainMenu || DataHadler.LastSelectedScreen == PrevScreen.Mission)
							{
								Animations.Rotate(_Camera.gameObject,
									_Camera.eulerAngles,
									_Camera.eulerAngles+new Vector3(0,72,0),
									0.8f,0,EaseEffect.easeOutBack,0,false,false,CameraSettled);
								_ScreenHandler.LoadScreen("FreeCoins",true,0.8f);
							}
							else
							{
								DataHadler.AnimationSettled = true;
								_ScreenHandler.LoadScreen("FreeCoins",true,0);
							}
								
						break;
					#endregion
					
					#region For BackButton
						case "BtnBack":
							OnClickBackButton();
						break;
					#endregion
				}
			}
		}
	}
	
	/// <summary>
	/// Chooses the destination from LastSelectedScreen. The Revive, GameOver and fallback branches
	/// record ShopScreen as the previous screen before leaving.
	/// </summary>
	void OnClickBackButton()
	{
		DataHadler.AnimationSettled=false;
		shInstance.PlayAudio(shInstance.bcNormal,true);
		_backBtn.SetDisable(true);
		if( DataHadler.LastSelectedScreen == PrevScreen.MainMenu)
		{
			// Going back to the main menu also requests the bottom banner ad.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads,string.Empty,null);
			Animations.Rotate(_Camera.gameObject,
				_Camera.eulerAngles,
				_Camera.eulerAngles+new Vector3(0,-72,0),
				0.8f,0,EaseEffect.easeOutBack,0,false,false,CameraSettled);
			_ScreenHandler.LoadScreen("MainMenu",true,0.8f);
		}
		
		else if( DataHadler.LastSelectedScreen == PrevScreen.Revive)
		{
			DataHadler.LastSelectedScreen = PrevScreen.ShopScreen;
			BlinkAnimation.Instance.BlinkText("Revive");
			BlinkAnimation.Instance.PlayAnimation(0.3f);
			_ScreenHandler.LoadScreen("ReviveScreen",false,0);
		}
		
		else if(DataHadler.LastSelectedScreen == PrevScreen.Mission)
		{
			// Returning to the mission screen turns the camera 216 degrees, over the same 0.8 s
			// used as the screen load delay.
			Animations.Rotate(_Camera.gameObject,
				_Camera.eulerAngles,
				_Camera.eulerAngles+new Vector3(0,216,0),
				0.8f,0,EaseEffect.easeOutBack,0,false,false,CameraSettled);
			_ScreenHandler.LoadScreen("MissionScreen",true,0.8f);
		
		}
		
		else if( DataHadler.LastSelectedScreen == PrevScreen.GameOver)
		{
			DataHadler.LastSelectedScreen = PrevScreen.ShopScreen;
			_ScreenHandler.LoadScreen("GameOver",true,0);
		}
		
		else if( DataHadler.LastSelectedScreen == PrevScreen.GamePlay)
		{
			DataHadler.LastSelectedScreen = PrevScreen.GamePlay;
			_ScreenHandler.LoadScreen("GamePlayGUIScreen",false,0);
			// From gameplay, the GUI screen loads without animation, and the car resumes through a
			// coroutine after 0.4 s.
			StartCoroutine(CarController.Inctance.Resume(0.4f));
		}
		else
		{
			DataHadler.LastSelectedScreen = PrevScreen.ShopScreen;
			_ScreenHandler.LoadScreen("GamePlayGUIScreen",false,0);
			StartCoroutine(CarController.Inctance.Resume(0.4f));
		}
	}
	
	/// <summary>
	/// Writes through to PlayerPrefs and refreshes the label from the stored value.
	/// </summary>
	void AdddAmountAfterBuy(int pCoin)
	{
		DataHadler.TotalCoinCollected += pCoin;
		_coinCollected.text = string.Empty+DataHadler.TotalCoinCollected;
	}
	
	/// <summary>
	/// Completion callback of the camera rotations; it reopens input by setting the shared flag.
	/// </summary>
	void CameraSettled()
	{
		DataHadler.AnimationSettled = true;
	}
	#endregion
	
	#region IAP CALLBACK
	void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		switch(reqType)
		{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
				
				// Only the exact string "true" credits coins; any other status, or an id outside
				// "1" to "8", leaves the total unchanged. For example, id "3" adds 40000.
				if(receivedStatus == "true")
				{
					switch(requestedId)
					{
						case "1" : AdddAmountAfterBuy(5000);
												
						break;
						
						case "2" : AdddAmountAfterBuy(17500);
						break;

						case "3" : AdddAmountAfterBuy(40000);
						break;

						case "4" : AdddAmountAfterBuy(92000);
						break;
						
						case "5" : AdddAmountAfterBuy(145500);
						break;
						
						case "6" : AdddAmountAfterBuy(333300);
						break;
						
						case "7" : AdddAmountAfterBuy(766050);
						break;
						
						case "8" : AdddAmountAfterBuy(1500000);
						break;
					}
				}
				break;
			
		}
	}
	#endregion
}
