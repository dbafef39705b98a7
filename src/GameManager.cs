/*
 * Sets up the gameplay scene: it spawns the selected truck, wires it to the path, background,
 * pickups and camera, and turns on scene objects and music. It also plays a camera flash and
 * handles restart and return home. Awake records the static Instance, forces a garbage collection
 * and schedules a fullscreen ad two seconds later. The truck lives in a static field, so
 * ActivateCar and Truck only work after CreateTruck has run.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
	public GameObject _directionlight;
	public LayerMask layer;
	public AudioClip _GamePlayTune;
	public GameObject _Camera;
	private static GameObject mGoSelectedTruck = null;
	
	public GameObject _blinkObject;
	
	public GameObject _flashBg;
	
	public GameObject[] _SceneObjects,_uiObjects,_Trucks;
	
	private static GameManager _gameManagerInstance;
	private Renderer _flashRender;
	private Collider _flashCollider;
	private AudioSource maudio;
	private SoundHandler shInstance;
	
	public TextEffectManager _FuelDownCondition;	
	public TextEffectManager _PerfectLandingExtraEffect;	
	#region DO First initialization
	void Awake()
	{
		StartCoroutine(LoadAds(2f));
		GarbageCollectManager.Collector();
		shInstance = SoundHandler.Instance;
		maudio = GetComponent<AudioSource>();
		_flashRender = _flashBg.GetComponent<Renderer>();
		_flashCollider = _flashBg.GetComponent<Collider>();
		_gameManagerInstance = this;
	}
	#endregion
	
	#region Do On awake
	void Start()
	{
	}
	#endregion
	
	#region Camera-Flash Effect
	public void CameraFlash()
	{
		shInstance.PlayAudio(shInstance.tranFlash,true);
		_flashRender.enabled = true;
		_flashCollider.enabled = true;
		// The fade-out starts from the fade-in's completion callback, so the two run one after the
		// other.
		Animations.Fade(_flashBg,0,1,0.05f,0,EaseEffect.linear,0,false,false,()=>{
		Animations.Fade(_flashBg,1,0,1,0.2f,EaseEffect.linear,0,false,false,null);});
		
		// After 0.3 s the car resumes, and the flash object's renderer and collider are turned off
		// again.
		StartCoroutine(DisableFlashScreen(0.3f));
	}
	
	IEnumerator DisableFlashScreen(float time)
	{
		yield return new WaitForSeconds(time);
		CarController.Inctance.ResumFromSwitch();
		_flashRender.enabled = false;
		_flashCollider.enabled = false;
	}
	#endregion
	
	#region Do On Level Start
	public void ActivateObjects()
	{
		_directionlight.light.cullingMask = layer;
		_directionlight.light.intensity = 1;
		maudio.clip = _GamePlayTune;
		maudio.Play();
		foreach(GameObject go in _SceneObjects)
		{
			go.SetActive(true);
		}
		
	}
	#endregion
	
	#region SoundChange
	public void SoundControle(float vol)
	{
		maudio.volume = vol;
	}
	#endregion
	
	#region Remove unused GameObjects
	/// <summary>
	/// Destroys the listed objects rather than deactivating them, so they cannot be shown again.
	/// </summary>
	public void DeActivateObjects()
	{
		foreach(GameObject go in _uiObjects)
		{
			Destroy(go);
		}
	}
	#endregion
	
	#region Create Truck according to Selection
	public IEnumerator CreateTruck()
	{
		yield return null;
		// The prefab index is the integer value of InitialCarProperties.CarOnScreen, so _Trucks
		// must be ordered to match that enum.
		mGoSelectedTruck = Instantiate(_Trucks[(int)InitialCarProperties.CarOnScreen]) as GameObject;
		PathHandlerNew.Instance._Car = mGoSelectedTruck.transform;
		BackgroundScroller.Instance._Car = mGoSelectedTruck.rigidbody;
		// ActivateCar comes first because it sets the pickups' static _Truck; the camera then
		// follows the same transform.
		ActivateCar();
		ActivateCamera();
	}
	#endregion
	
	#region Activate Created Truck
	public static void ActivateCar()
	{
		mGoSelectedTruck.SetActive(true);
		CoinCollectionHandler._Truck = mGoSelectedTruck.transform;
		FuelCollectionHandler._Truck = mGoSelectedTruck.transform;
	}
	#endregion
	
	#region Activate Created Camera
	public void ActivateCamera()
	{
		_Camera.SetActive(true);
		_Camera.GetComponent<CameraFallow>()._TargetObject = mGoSelectedTruck.transform;
	}
	#endregion
	
	#region Restart & Home (pause and game over screens)
	public void RestartGame(ScreenHandler pScreenHandler)
	{
		shInstance.PlayAudio(shInstance.bcNormal,true);
		BlinkAnimation.Instance.BlinkText("Restart");
		BlinkAnimation.Instance.PlayAnimation(0.3f);
		// Static per-run state is cleared first. The car, path, score, fuel, boost, health, camera
		// and background then each reset their own state.
		DataHadler.OnGameRestart();
		// The truck back at its start over the start piece before the score takes its start.
		CarController.Inctance.ResetCar();
		PathHandlerNew.Instance.ResetPath();
		ScoreHandler.Instance.ResetScore();
		FuelHandler.Instance.ResetFuel();
		BoostHandler.Instance.ResetBoost();
		CarDamageHandler.Instance.ResetCarHealth();
		CameraFallow._CameraFallow.ResetCamera();
		BackgroundScroller.Instance.ResetBg();
		// Not GamePlay, so the game screen plays its intro.
		DataHadler.LastSelectedScreen = PrevScreen.MainMenu;
		pScreenHandler.LoadScreen("GamePlayGUIScreen", false, 0);
	}
	
	public void GoHome()
	{
		shInstance.PlayAudio(shInstance.bcNormal,true);
		// Before the reload, while the truck that ResetPowerUpStatus and the resets reach still exists.
		DataHadler.OnGameRestart();
		FuelHandler.Instance.ResetFuel();
		CarDamageHandler.Instance.ResetCarHealth();
		// Loads build index 0; objects in this scene are destroyed unless they are kept with
		// DontDestroyOnLoad.
		Application.LoadLevel(0);
	}
	#endregion
	
	#region Property & Enumerator
	public static GameManager Instance{ get{ return _gameManagerInstance; }}
	/// <summary>
	/// Reads the static field, so any GameManager returns the same truck.
	/// </summary>
	public GameObject Truck{ get{ return mGoSelectedTruck; }}
	IEnumerator LoadAds (float time)
	{
		yield return new WaitForSeconds(time);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,string.Empty,null);
	}
	#endregion
}
