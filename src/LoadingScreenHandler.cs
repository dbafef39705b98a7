/*
 * Shows a timed loading screen before gameplay. Start resets the GUI camera and reactivates the
 * game objects. Update then advances a load factor on a timer and changes the dot count on the two
 * labels. When the factor reaches 1, it plays the door sound, starts the truck-creation coroutine
 * and slides the panels apart. The bottom panel's move ends by loading the "GamePlayGUIScreen"
 * screen.
 */
using UnityEngine;

public class LoadingScreenHandler : GUIItemsHandler {
	
	public Transform _top;
	public Transform _bottom;
	public TextMesh _topText;
	public TextMesh _bottomText;
	
	float mfLoadFactor = 0;
	bool Animate = false;
	SoundHandler  shInstance;
	
	void Start()
	{
		GarbageCollectManager.Collector();
		shInstance = SoundHandler.Instance;
		Init();
		_ScreenHandler._GUICamera.transform.position = new Vector3(0,0,-10);
		_ScreenHandler._GUICamera.transform.eulerAngles = Vector3.zero;
		// Deactivates and then reactivates the game objects, putting them back in an active state
		// for the new run.
		GameManager.Instance.DeActivateObjects();
		GameManager.Instance.ActivateObjects();
		_topText.text = "Loading";
		_bottomText.text = "Loading";
		
	}
	
	void Update()
	{
		
		// The factor tracks no real load: at 0.5 per second it reaches 1 after 2 seconds.
		mfLoadFactor = Mathf.MoveTowards(mfLoadFactor,1,0.5f*Time.deltaTime);
		// Ranges use strict bounds, so at exactly 0.3 or 0.6 the labels keep their previous text.
		if(mfLoadFactor > 0.2f && mfLoadFactor < 0.3f)
		{
			_topText.text = "Loading.";
			_bottomText.text = "Loading.";
		}
		if(mfLoadFactor > 0.3f && mfLoadFactor < 0.6f)
		{
			_topText.text = "Loading.";
			_bottomText.text = "Loading..";
		}
		if(mfLoadFactor > 0.6f && mfLoadFactor < 1)
		{
			_topText.text = "Loading...";
			_bottomText.text = "Loading.";
		}
		// Animate makes the sound, truck creation and panel moves happen only once.
		if(mfLoadFactor >= 1 && !Animate)
		{
			shInstance.PlayAudio(shInstance.tranDoor,true);
			Animate = true;
			StartCoroutine(GameManager.Instance.CreateTruck());
			Animations.Move(_top.gameObject,new Vector3(0,0,_top.transform.localPosition.z),new Vector3(0,3.84f * Screen.height/768.0f,_top.transform.localPosition.z),0.2f,0.3f,true,EaseEffect.linear,0,false,false,null);
			Animations.Move(_bottom.gameObject,new Vector3(0,0,_bottom.transform.localPosition.z),new Vector3(0,-3.84f * Screen.height/768.0f,_bottom.transform.localPosition.z),0.2f,0.3f,true,EaseEffect.linear,0,false,false,LoadGameplay);
		}
	}
	
	void LoadGameplay()
	{
		// Runs as the completion callback of the bottom panel's move.
		GetComponent<LoadingScreenHandler>()._ScreenHandler.LoadScreen("GamePlayGUIScreen",false,0.0f);
	}
}
