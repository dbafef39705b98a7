/*
 * Free-coins screen: shows the coin total, hides share and tweet buttons already rewarded, and
 * handles the three reward buttons plus back, shop and the Escape key. Where it goes back to
 * depends on DataHadler.LastSelectedScreen: from the main menu or missions the GUI camera turns to
 * the target screen and CameraSettled re-enables input when it lands, while other origins load
 * their screen directly. Input is accepted only while the shared AnimationSettled flag is set, and
 * each navigation clears it first so repeated taps are dropped during the transition.
 */
using UnityEngine;

public class FreeCoinScreenHandler : GUIItemsHandler {
	public Transform _Camera;
	public TextMesh _coinCollected;
	public NormalGUIButton _FreeCoin;
	public GameObject _shareBtn,tweetBtn;
	SoundHandler shInstance;
	void Awake(){
		DataHadler.SendToGAScreen("FreeCoins");
		// A stored 1 means that reward was already granted, so its button stays hidden in later
		// sessions.
		if(PlayerPrefs.GetInt("share")==1){
			_shareBtn.SetActive(false);
		}
		if(PlayerPrefs.GetInt("tweet")==1){
			tweetBtn.SetActive(false);
		}
	}
	// Use this for initialization
	void Start () {
		shInstance = SoundHandler.Instance;
		_Camera = _ScreenHandler._GUICamera.transform;
		Init();
		_coinCollected.text = string.Empty + DataHadler.TotalCoinCollected;
		// Only when arriving from the main menu or missions is the screen placed at circle slot 2;
		// from other origins it keeps its scene position.
		if(DataHadler.LastSelectedScreen == PrevScreen.MainMenu || DataHadler.LastSelectedScreen == PrevScreen.Mission){
			transform.position = CirclePoint.DefaultPosition(14.5f, 2);
			transform.eulerAngles = new Vector3(0,CirclePoint.DefaultRotation(2),0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape mirrors the back button, except that every other origin resumes gameplay
			// without changing LastSelectedScreen.
			if(DataHadler.AnimationSettled)
			{
				DataHadler.AnimationSettled = false;
				shInstance.PlayAudio(shInstance.bcNormal,true);
				if(DataHadler.LastSelectedScreen == PrevScreen.MainMenu)
				{						
					// The camera turns -144 degrees about y while the main menu loads; the
					// missions branch turns +144 instead.
					Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles + new Vector3(0,-144,0),0.8f,0,EaseEffect.easeOutBack,0, false, false, CameraSettled);
					_ScreenHandler.LoadScreen("MainMenu",true,0.1f);
				}
				else if(DataHadler.LastSelectedScreen == PrevScreen.Revive)
				{
					DataHadler.LastSelectedScreen = PrevScreen.ShopScreen;
					BlinkAnimation.Instance.BlinkText("Revive");
					BlinkAnimation.Instance.PlayAnimation(0.3f);
					_ScreenHandler.LoadScreen("ReviveScreen",false,0f);
				}
				else if(DataHadler.LastSelectedScreen == PrevScreen.Mission)
				{
					Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles + new Vector3(0,144,0),0.8f,0,EaseEffect.easeOutBack,0, false, false, CameraSettled);
					_ScreenHandler.LoadScreen("MissionScreen",true,0.1f);
				}
				else if(DataHadler.LastSelectedScreen == PrevScreen.GameOver)
				{
					DataHadler.LastSelectedScreen = PrevScreen.ShopScreen;
					_ScreenHandler.LoadScreen("GameOver",true,0f);
				}
				else
				{
					StartCoroutine(CarController.Inctance.Resume(0.4f));
					_ScreenHandler.LoadScreen("GamePlayGUIScreen",true,0f);
				}
			}			
		}		
	}
	
	public override void OnSelectedEvent(GameObject item)
	{
		if(meState == ObjectAnimationState.Settled)
		{
			if(DataHadler.AnimationSettled)
			{			
				switch(item.name)
				{
				case "BtnCoin1":
							DataHadler.SendToGA("Free Coins","Like Page",	" Free Coins Tab","200" );
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Facebook,string.Empty, null);
						// The request is sent with no callback, so the 50-coin reward is granted
						// at once with a "true" status and the button is hidden for good.
						OnEventCompleted(eEXTERNAL_REQ_TYPE.Facebook,string.Empty,"true");
						shInstance.PlayAudio(shInstance.bcNormal,true);
						break;
				case "BtnCoin2":
						DataHadler.SendToGA("Free Coins","Fill Survey"," Free Coins Tab","200" );
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Twitter,string.Empty, null);
						OnEventCompleted(eEXTERNAL_REQ_TYPE.Twitter,string.Empty,"true");
						shInstance.PlayAudio(shInstance.bcNormal,true);

						break;
				case "BtnCoin3":
						DataHadler.SendToGA("Free Coins","Watch Videos",	" Free Coins Tab","200" );
						// The video reward arrives only through this callback.
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads,string.Empty, OnEventCompleted);
						shInstance.PlayAudio(shInstance.bcNormal,true);

						break;
				case "BtnBack":
					DataHadler.AnimationSettled = false;
					shInstance.PlayAudio(shInstance.bcNormal,true);
					if(DataHadler.LastSelectedScreen == PrevScreen.MainMenu)
					{						
						Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles + new Vector3(0,-144,0),0.8f,0,EaseEffect.easeOutBack,0, false, false, CameraSettled);
						_ScreenHandler.LoadScreen("MainMenu",true,0.1f);
					}
					else if(DataHadler.LastSelectedScreen == PrevScreen.Revive)
					{
						DataHadler.LastSelectedScreen = PrevScreen.ShopScreen;
						BlinkAnimation.Instance.BlinkText("Revive");
						BlinkAnimation.Instance.PlayAnimation(0.3f);
						_ScreenHandler.LoadScreen("ReviveScreen",false,0f);
					}
					else if(DataHadler.LastSelectedScreen == PrevScreen.Mission)
					{
						Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles + new Vector3(0,144,0),0.8f,0,EaseEffect.easeOutBack,0, false, false, CameraSettled);
						_ScreenHandler.LoadScreen("MissionScreen",true,0.1f);
					}
					else if(DataHadler.LastSelectedScreen == PrevScreen.GameOver)
					{						
						DataHadler.LastSelectedScreen = PrevScreen.ShopScreen;
						_ScreenHandler.LoadScreen("GameOver",true,0f);
					}
					else if(DataHadler.LastSelectedScreen == PrevScreen.GamePlay)
					{						
						DataHadler.LastSelectedScreen = PrevScreen.GamePlay;
						_ScreenHandler.LoadScreen("GamePlayGUIScreen",false,0);
						StartCoroutine(CarController.Inctance.Resume(0.4f));
					}
					else
					{
						DataHadler.LastSelectedScreen = PrevScreen.ShopScreen;
						_ScreenHandler.LoadScreen("GamePlayGUIScreen",false,0f);
						StartCoroutine(CarController.Inctance.Resume(0.4f));
					}					
				break;
				case "BtnShop":
					DataHadler.AnimationSettled = false;
					shInstance.PlayAudio(shInstance.bcNormal,true);
					if(DataHadler.LastSelectedScreen == PrevScreen.MainMenu || DataHadler.LastSelectedScreen == PrevScreen.Mission)
					{
						// From the main menu or missions, the shop is reached by a -72 degree
						// camera turn that ends in CameraSettled.
						Animations.Rotate(_Camera.gameObject,_Camera.eulerAngles,_Camera.eulerAngles + new Vector3(0,-72,0),0.8f,0,EaseEffect.easeOutBack,0, false, false, CameraSettled);
						_ScreenHandler.LoadScreen("ShopScreen",true,0.1f);
					}
					else
					{		
						// No rotation runs on this path, so the flag is set again at once or input
						// would stay blocked.
						DataHadler.AnimationSettled = true;
						_ScreenHandler.LoadScreen("ShopScreen",true,0f);
					}					
				break;
				}				
			}			
		}
	}
	
	private void CameraSettled()
	{
		DataHadler.AnimationSettled = true;
	}

	/// <summary>
	/// Dispatches results from the external request handler by type; only a status of exactly
	/// "true" pays out, 200 coins for a video and 50 for each social reward, and each social reward
	/// also stores its flag so the button stays hidden.
	/// </summary>
	void OnEventCompleted(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		switch(reqType)
		{
			case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
		
			if( receivedStatus == "true")
			{			
				OnFreeCoinsSuccess(200);			
			}
			else
			{
			}
		break;
		
		case eEXTERNAL_REQ_TYPE.Facebook:
			if(receivedStatus == "true"){
				OnFreeCoinsSuccess(50);
				PlayerPrefs.SetInt("share",1);
				_shareBtn.SetActive(false);
			}
		break;
		case eEXTERNAL_REQ_TYPE.Twitter:
			if(receivedStatus == "true"){
				OnFreeCoinsSuccess(50);
				PlayerPrefs.SetInt("tweet",1);
				tweetBtn.SetActive(false);
			}
		break;
			
		}
	}
	/// <summary>
	/// Adds to DataHadler's coin total, refreshes the on-screen count and marks the free-coin
	/// mission as done.
	/// </summary>
	void OnFreeCoinsSuccess(int value){
		DataHadler.TotalCoinCollected += value;
		_coinCollected.text = string.Empty + DataHadler.TotalCoinCollected;
		MissionData.FreeCoinCollected = "true";
	}
}
