/*
 * Runs the main menu screen: a carousel of seven trucks, each with four upgrade bars and cost
 * labels, plus buttons that switch to other screens or send requests to the native side.
 * InitialCarProperties.CarOnScreen is the shared selection, and every per-truck array here is
 * indexed by its integer value. DataHadler.AnimationSettled gates input: handlers that turn the
 * camera to another screen clear it, and CameraSettled sets it again when the turn ends. Awake
 * fills the cost labels, Start locates the trucks and positions the carousel, and OnSelectedEvent
 * then routes each button by its GameObject name.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Screen handler whose button presses arrive through the OnSelectedEvent override; the entry and
/// exit animation hooks come from GUIItemsHandler.
/// </summary>
public class MainMenuHandler : GUIItemsHandler
{
    public Mesh _gNorm, _gEnable;
    public GameObject _popUpObj, _removeAdsBtn;
    public NormalGUIButton _playBtn, _playCashBtn, _Btngiftiz;
    public Transform _Camera, _truckHolder, _propertiesHolder;
    public Transform _GCBtn, _missionBtn, _dailyBonus, _freeCoin, _gameTitle;
    /// <summary>
    /// Per-truck upgrade bars and their buy buttons, one element per truck, indexed by the
    /// CarOnScreen integer, so each array needs at least seven elements.
    /// </summary>
    public GameObject[] _FuelBar, _BoostTimingBar, _DamageResistanceBar, _ScoreMultiplierBar;
    public NormalGUIButton[] _FuelBtn, _BoostTimingBtn, _DamageResistanceBtn, _ScoreMultiplierBtn;
    public Mesh _fullyupgrade, _normalState, _selectedState, _disablestate;
    public TextMesh[] _FuelCostText, _boostTimingCostText, _damageCostText, _scoreMultiplierCostText;
    public TextMesh _coinCollected;

    /// <summary>
    /// Bar meshes by upgrade level: level n uses element n - 1, so level 1 is element 0 and level
    /// 5, the level DisableButton treats as full, is element 4.
    /// </summary>
    public Mesh[] _BarMesh;
    public GameObject _dailyBonusNotification, TimerObject;

    /// <summary>
    /// Filled in Start from the children "Truck1" to "Truck7", so element i holds "Truck(i+1)" and
    /// lines up with the CarOnScreen integer.
    /// </summary>
    private Transform[] mTransMonsterTruck = new Transform[7];        // 7 = total monster truck.
    private int miNoOfTrucks = 7;
    /// <summary>
    /// Scratch values shared by SetTruckProperties and OnPropBtnClick: the latest computed upgrade
    /// level and the bar mesh chosen for it.
    /// </summary>
    private int miBarType = 0;
    private Mesh mMesh;
    private float mfRotationSpeed = 0.8f;

    public GameObject[] _lockObject;
    public GUIButton _NextButton;
    public GUIButton _PrevButton;

    /// <summary>
    /// Cost of the upgrade being bought; the BtnXxxCast cases set it just before calling
    /// OnPropBtnClick, which reads it, so that order must be kept.
    /// </summary>
    private int UpgradeAmount;

    /// <summary>
    /// Rotation component on this object; its _player is pointed at the truck now on screen after
    /// each carousel step.
    /// </summary>
    private ObjectRotation mScrObjectRotationInstance;
    private SoundHandler shInstance;

    /// <summary>
    /// Sets up state that does not depend on the truck carousel, before Start runs.
    /// </summary>
    void Awake()				// Called when the script starts
    {
        DataHadler.SendToGAScreen("MainMenu");
        // The flag is written by RemoveAds after a successful purchase, so the button stays hidden
        // in later sessions.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        { _removeAdsBtn.SetActive(false); }
        DataHadler.LastSelectedScreen = PrevScreen.MainMenu;
        shInstance =  SoundHandler.Instance;
        Debug.Log("Trying To Set Initial Car Cost Value......");
        SetCarCostValues();
        // Drops a timer object left in the static field, so only the countdown started below stays
        // live.
        if (InitialCarProperties.TimerObject != null)
        {
            Destroy(InitialCarProperties.TimerObject);
            InitialCarProperties.TimerObject = null;
        }

        // The flag is a string, so the notification is shown only when it equals "true" exactly;
        // otherwise the countdown below shows it later.
        if (DataHadler.EnableDailyBonus == "true")
        { EnableDailyBonusNotification(); }

        // After DataHadler.Delay the countdown calls EnableDailyBonusNotification, which makes the
        // notification visible.
        Animations.CountDownTimer(TimerObject, DataHadler.Delay, false, EnableDailyBonusNotification);        
        Debug.Log("Main Menu Awake Is Working....");
    }

    /// <summary>
    /// Locates the trucks, turns the carousel to the saved selection and starts the looping button
    /// animations.
    /// </summary>
    void Start()				// Called at the beginning after Awake, but only once
    {
        // Hides the banner for as long as the menu is open; OnExitAnimationComplete shows it again
        // when leaving, unless this is a cash play.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        Debug.Log("MainMenu... Start");
        // Caches the upper-case names of the three active missions and marks each as active, both
        // through Missions and in PlayerPrefs under "Missions" plus its index.
        DataHadler.strMission1 = Missions.MissionName[Missions.GetActiveMission(1)].ToUpper();
        DataHadler.strMission2 = Missions.MissionName[Missions.GetActiveMission(2)].ToUpper();
        DataHadler.strMission3 = Missions.MissionName[Missions.GetActiveMission(3)].ToUpper();
        Missions.ActiveMission1 = Missions.GetActiveMission(1);
        Missions.ActiveMission2 = Missions.GetActiveMission(2);
        Missions.ActiveMission3 = Missions.GetActiveMission(3);
        Missions.SetMissionStatus(Missions.ActiveMission1, 1);
        Missions.SetMissionStatus(Missions.ActiveMission2, 1);
        Missions.SetMissionStatus(Missions.ActiveMission3, 1);
        PlayerPrefs.SetInt("Missions" + Missions.GetActiveMission(1), 1);
        PlayerPrefs.SetInt("Missions" + Missions.GetActiveMission(2), 1);
        PlayerPrefs.SetInt("Missions" + Missions.GetActiveMission(3), 1);
        // Counts completed missions without the three currently active ones; the unlock checks
        // below read this value.
        Missions.MissionComplete = Missions.CompleteMission - 3;

        _Camera = _ScreenHandler._GUICamera.transform;
        // Needs an object tagged "Car" with a "TruckContainer" child; if either is missing, the
        // lookups throw here and the rest of Start does not run.
        _truckHolder = GameObject.FindGameObjectWithTag("Car").transform.FindChild("TruckContainer");
        
        for (int i = 1; i <= 7; i++)    // 7 = total monster truck.
        { mTransMonsterTruck[i - 1] = _truckHolder.FindChild("Truck" + i); }

        // Turns both holders so the saved truck faces the camera; each truck is one 51.42-degree
        // step, the same step BtnUp and BtnDown use. For index 2: truck holder y = 323.94 - 102.84
        // = 221.10, properties holder z = -565.62 + 102.84 = -462.78.
        _truckHolder.localEulerAngles = new Vector3(0, 323.94f - (int)InitialCarProperties.CarOnScreen * 51.42f, 0);
        _propertiesHolder.localEulerAngles = new Vector3(0, 0, -565.62f + (int)InitialCarProperties.CarOnScreen * 51.42f);

        // The coroutine waits one frame before it touches the bars.
        StartCoroutine(SetTruckProperties());

        _coinCollected.text = "" + DataHadler.TotalCoinCollected;
        Init();        
        gameObject.name = "MainMenu";
        transform.position = CirclePoint.DefaultPosition(14.5f, 0);
        transform.eulerAngles = new Vector3(0f, CirclePoint.DefaultRotation(0), 0f);

        // Hides the padlock of the truck on screen when it is already unlocked.
        if (InitialCarProperties.GetCurCarStatus(InitialCarProperties.CarOnScreen) == "On")
        { _lockObject[(int)InitialCarProperties.CarOnScreen].SetActive(false); }

        // Trucks unlock from mission progress, skipped missions excluded: 10 net completions
        // unlock BluePet and 20 unlock HammerSlam. With MissionComplete 12 and SkipedMission 3 the
        // net is 9, so neither unlocks.
        if (Missions.MissionComplete - Missions.SkipedMission >= 10)
        { InitialCarProperties.SetCurCarStatus(CarType.BluePet, "On"); }
        
        if (Missions.MissionComplete - Missions.SkipedMission >= 20)
        { InitialCarProperties.SetCurCarStatus(CarType.HammerSlam, "On"); }
        // The rotation component spins the truck now on screen; the carousel step callbacks move
        // it to the next truck.
        mScrObjectRotationInstance = GetComponent<ObjectRotation>();
        mScrObjectRotationInstance._player = mTransMonsterTruck[(int)InitialCarProperties.CarOnScreen];
        SetButtonStatus();
        // Starts the side-button nudge after 1 second and repeats it every 4.5 seconds for the
        // life of this object.
        InvokeRepeating("SideBtnAnimation", 1, 4.5f);
        BtnAnimation();
        GiftizBtn();
        Debug.Log("MainMenu... Start ended...");
    }

    /// <summary>
    /// Back (Escape) quits only while no screen-change animation is running, so a press during a
    /// camera turn is ignored.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (DataHadler.AnimationSettled)
            { ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null); }
        }
    }

    /// <summary>
    /// Dispatches a button press by its GameObject name; a name that matches no case does nothing.
    /// </summary>
    public override void OnSelectedEvent(GameObject item)
    {
        // Input counts only when this screen has settled and no shared animation is running.
        if (this.meState == ObjectAnimationState.Settled && DataHadler.AnimationSettled)
        {
            #region switch
            switch (item.name)
            {
                case "BtnDailyBonus":
                    DataHadler.AnimationSettled = false;
                    shInstance.PlayAudio(shInstance.bcNormal,true);
                    BlinkAnimation.Instance.BlinkText("Daily Bonus");
                    BlinkAnimation.Instance.SetPosition(0);
                    BlinkAnimation.Instance.PlayAnimation(0.3f);
                    _ScreenHandler.LoadScreen("DailyBonus", false, 0);
                    break;
                // Steps the carousel back by one truck, wrapping from the first index to
                // FreeTruck. Buttons stay disabled until the properties holder finishes turning,
                // when SetButtonStatus enables them again.
                case "BtnUp":
                    shInstance.PlayAudio(shInstance.bcCarSwitching,true);
                    DisableAllBtn();
                    InitialCarProperties.CarOnScreen = InitialCarProperties.CarOnScreen - 1;
                    // Casting -1 to CarType catches the step below the first index.
                    if (InitialCarProperties.CarOnScreen == (CarType)(-1))
                    { InitialCarProperties.CarOnScreen = CarType.FreeTruck; }
                    StartCoroutine(SetTruckProperties());
                    if (InitialCarProperties.GetCurCarStatus(InitialCarProperties.CarOnScreen) == "On")
                    { _lockObject[(int)InitialCarProperties.CarOnScreen].SetActive(false); }
                    // Read after the wrap, so the index is the new truck's and is valid for the
                    // arrays.
                    int carIndex1 = (int)InitialCarProperties.CarOnScreen;
                    SetCarCostValues();

                    // The selected truck turns one step by itself and the holders turn with it; on
                    // completion SetPrevRotationCar resets the truck that left the view and moves
                    // the spin to the new one.
                    Animations.Rotate(mTransMonsterTruck[carIndex1].gameObject,
                                mTransMonsterTruck[carIndex1].eulerAngles, mTransMonsterTruck[carIndex1].eulerAngles + (Vector3.up * 51.42f),
                                    mfRotationSpeed, 0f, EaseEffect.easeOutBack, 0, false, false, SetPrevRotationCar);
                    Animations.Rotate(_truckHolder.gameObject, _truckHolder.eulerAngles, _truckHolder.eulerAngles + new Vector3(0f, 51.42f, 0f), mfRotationSpeed, 0f, EaseEffect.easeOutQuad, 0, false, false, null);
                    // The properties holder turns the opposite way to the truck holder, so the
                    // panel of the new truck comes to the front.
                    Animations.Rotate(_propertiesHolder.gameObject, _propertiesHolder.eulerAngles, _propertiesHolder.eulerAngles + new Vector3(0f, 0f, -51.42f), mfRotationSpeed, 0f, EaseEffect.easeOutQuad, 0, false, false, SetButtonStatus);

                    break;
                // Mirror of BtnUp: steps forward one truck and wraps index 7 to AirborneRazer;
                // SetNextRotationCar handles the truck that leaves the view.
                case "BtnDown":
                    shInstance.PlayAudio(shInstance.bcCarSwitching,true);
                    DisableAllBtn();
                    InitialCarProperties.CarOnScreen = InitialCarProperties.CarOnScreen + 1;
                    if (InitialCarProperties.CarOnScreen == (CarType)7)
                    { InitialCarProperties.CarOnScreen = CarType.AirborneRazer; }
                    StartCoroutine(SetTruckProperties());
                    if (InitialCarProperties.GetCurCarStatus(InitialCarProperties.CarOnScreen) == "On")
                    { _lockObject[(int)InitialCarProperties.CarOnScreen].SetActive(false); }
                    int carIndex2 = (int)InitialCarProperties.CarOnScreen;
                    SetCarCostValues();
                    Animations.Rotate(mTransMonsterTruck[carIndex2].gameObject,
                              mTransMonsterTruck[carIndex2].eulerAngles, mTransMonsterTruck[carIndex2].eulerAngles + (-Vector3.up * 51.42f),
                                  mfRotationSpeed, 0f, EaseEffect.easeOutBack, 0, false, false, SetNextRotationCar);
                    Animations.Rotate(_truckHolder.gameObject, _truckHolder.eulerAngles, _truckHolder.eulerAngles + new Vector3(0f, -51.42f, 0f), mfRotationSpeed, 0f, EaseEffect.easeOutQuad, 0, false, false, null);
                    Animations.Rotate(_propertiesHolder.gameObject, _propertiesHolder.eulerAngles, _propertiesHolder.eulerAngles + new Vector3(0f, 0f, 51.42f), mfRotationSpeed, 0f, EaseEffect.easeOutQuad, 0, false, false, SetButtonStatus);

                    break;
                // Camera-turn cases: each clears AnimationSettled, turns the camera by a fixed yaw
                // and loads the target screen. The turns are -144 for settings, -72 (-720 / 10)
                // for missions, +72 for the shop and +144 (720 / 5) for free coins.
                case "BtnSetting":
                    DataHadler.AnimationSettled = false;
                    shInstance.PlayAudio(shInstance.bcNormal,true);
                    DataHadler.LastSelectedScreen = PrevScreen.MainMenu;
                    Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + (Vector3.up * -144f), 0.8f, 0f, EaseEffect.easeOutBack, 0, false, false, CameraSettled);
                    _ScreenHandler.LoadScreen("SettingsScreen", true, 0.2f);
                    break;
                case "BtnMission":
                    DataHadler.AnimationSettled = false;
                    shInstance.PlayAudio(shInstance.bcNormal,true);
                    DataHadler.LastSelectedScreen = PrevScreen.MainMenu;
                    Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + (Vector3.up * -720 / 10), 0.8f, 0f, EaseEffect.easeOutBack, 0, false, false, CameraSettled);
                    _ScreenHandler.LoadScreen("MissionScreen", true, 0.2f);
                    break;
                case "BtnAdd":
                    DataHadler.AnimationSettled = false;
                    shInstance.PlayAudio(shInstance.bcNormal,true);
                    DataHadler.LastSelectedScreen = PrevScreen.MainMenu;
                    Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + (Vector3.up * 720 / 10), 0.8f, 0, EaseEffect.easeOutBack, 0, false, false, CameraSettled);
                    _ScreenHandler.LoadScreen("ShopScreen", true, 0.8f);
                    break;
                case "BtnFreeCoins":
                    DataHadler.AnimationSettled = false;
                    shInstance.PlayAudio(shInstance.bcNormal,true);
                    DataHadler.LastSelectedScreen = PrevScreen.MainMenu;
                    Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + (Vector3.up * 720 / 5), 0.8f, 0f, EaseEffect.easeOutBack, 0, false, false, CameraSettled);
                    _ScreenHandler.LoadScreen("FreeCoins", true, 0.1f);
                    break;
                // Sets AnimationSettled directly rather than clearing it, so this case does not
                // wait for a camera turn.
                case "BtnPlay":
                    DataHadler.isCashplay = false;
                    DataHadler.AnimationSettled = true;
                    if (InitialCarProperties.GetCurCarStatus(InitialCarProperties.CarOnScreen) == "On")
                    {
                        shInstance.PlayAudio(shInstance.bcNormal,true);
                        DataHadler.LastSelectedScreen = PrevScreen.MainMenu;
                        _ScreenHandler.LoadScreen("LoadingScreen", false, 0);
                    }
                    else
                    {
                        shInstance.PlayAudio(shInstance.bcInsufficientCoins,true);
                        DisableAllBtn();
                        // A locked truck shows a popup scaled to screen height, 0.667 and 0.62
                        // times height / 768: at 1536 pixels it grows to 1.334 by 1.24. After 0.5
                        // s it waits 1 s, shrinks back to zero, and EnableAllBtn then restores the
                        // buttons.
                        Animations.Scale(_popUpObj, Vector3.zero, new Vector3(0.667f*(Screen.height/768f), 0.62f*(Screen.height/768f), 1), 0.5f, 0f, EaseEffect.easeOutExpo, 0, false, false, () =>
                            {
                                Animations.Scale(_popUpObj, new Vector3(0.667f*(Screen.height/768f), 0.62f*(Screen.height/768f), 1), Vector3.zero, 0.5f, 1f, EaseEffect.easeOutExpo, 0, false, false, EnableAllBtn);
                            });
                        // Sets the play button meshes for the locked truck.
                        SetPlayBtnStatus();
                    }
                    break;
                // Buys the truck on screen, or opens the shop when coins are short.
                case "BtnCarBuy":
                    SetTruckStatus();
                    break;

                // Upgrade cases: each reads the truck's level for its property (stored value - 2 ×
                // index), prices the next step into UpgradeAmount, then hands the matching getter,
                // setter, bars and buttons to OnPropBtnClick.
                case "BtnFuelCast":
                    int car1 = (int)InitialCarProperties.CarOnScreen;
                    int curvalue1 = InitialCarProperties.GetCurFuelCapacity((CarType)car1) - (2 * car1);
                    UpgradeAmount = UpgradeCast.CarUpgradeFuelCost((CarType)car1, curvalue1);
                    OnPropBtnClick(new CarSetPropertiesDelegate(InitialCarProperties.SetCurFuelCapacity), new CarGetPropertiesDelegate(InitialCarProperties.GetCurFuelCapacity), _FuelBar, _FuelBtn);
                    break;

                case "BtnDamageCast":
                    int car2 = (int)InitialCarProperties.CarOnScreen;
                    int curvalue2 = InitialCarProperties.GetCurDamageResistance((CarType)car2) - (2 * car2);
                    UpgradeAmount = UpgradeCast.CarUpgradeDamageResistanceCost((CarType)car2, curvalue2);
                    OnPropBtnClick(new CarSetPropertiesDelegate(InitialCarProperties.SetCurDamageResistance), new CarGetPropertiesDelegate(InitialCarProperties.GetCurDamageResistance), _DamageResistanceBar, _DamageResistanceBtn);
                    break;
                case "BtnBoostCast":
                    int car3 = (int)InitialCarProperties.CarOnScreen;
                    int curvalue3 = InitialCarProperties.GetCurStuntMultiplier((CarType)car3) - (2 * car3);
                    UpgradeAmount = UpgradeCast.CarUpgradeStuntMuntiplerCost((CarType)car3, curvalue3);
                    OnPropBtnClick(new CarSetPropertiesDelegate(InitialCarProperties.SetCurStuntMultiplier), new CarGetPropertiesDelegate(InitialCarProperties.GetCurStuntMultiplier), _BoostTimingBar, _BoostTimingBtn);
                    break;
                case "BtnScoreCast":
                    int car4 = (int)InitialCarProperties.CarOnScreen;
                    int curvalue4 = InitialCarProperties.GetCurScoreMultiplier((CarType)car4) - (2 * car4);
                    UpgradeAmount = UpgradeCast.CarUpgradeScoreMultplierCost((CarType)car4, curvalue4);
                    OnPropBtnClick(new CarSetPropertiesDelegate(InitialCarProperties.SetCurScoreMultiplier), new CarGetPropertiesDelegate(InitialCarProperties.GetCurScoreMultiplier), _ScoreMultiplierBar, _ScoreMultiplierBtn);
                    break;
                // The purchase reply arrives later through RemoveAds.
                case "BtnRemoveAds":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", RemoveAds);
                    break;
                case "BtnGC":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, "1", null);
                    break;
                case "Btngiftiz":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.showGiftiz, string.Empty, null);
                    break;
                // Starts a cash-play session; DataHadler.isCashplay is cleared only by BtnPlay,
                // and OnExitAnimationComplete reads it.
                case "BtnCashPlay":
                    CashPlayHandler.Instance.StartSession();
                    shInstance.PlayAudio(shInstance.bcNormal, true);
                    break;

            }
            #endregion switch
        }
    }

    /// <summary>
    /// Callback for the remove-ads purchase; other request types and any reply except "true" change
    /// nothing.
    /// </summary>
    private void RemoveAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        switch (reqType)
        {
            case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                // Persists the purchase so Awake hides the button again on later loads.
                if (receivedStatus == "true")
                {
                    PlayerPrefs.SetInt("RemoveAds", 1);
                    _removeAdsBtn.SetActive(false);
                    ScreenHandler._shoppingIsDone = true;
                }
                break;
        }
    }
    /// <summary>
    /// Completion callback of each carousel step: shows and enables both arrows, then re-enables
    /// the buttons that the step disabled.
    /// </summary>
    private void SetButtonStatus()
    {
        _PrevButton.renderer.enabled = true;
        _PrevButton.collider.enabled = true;
        _NextButton.renderer.enabled = true;
        _NextButton.collider.enabled = true;
        _PrevButton.SetDisable(false);
        _NextButton.SetDisable(false);
        EnableAllBtn();
        SetPlayBtnStatus();
    }

    /// <summary>
    /// Buys the truck on screen when coins cover its price: takes the coins, updates the label,
    /// saves the truck as unlocked and drops its padlock.
    /// </summary>
    private void SetTruckStatus()
    {
        // Prices come from TruckBuyValue, which returns 0 for any truck it does not list, so those
        // pass the coin check whenever the total is not negative.
        int iTrucks = TruckBuyValue(InitialCarProperties.CarOnScreen); 
        if (DataHadler.TotalCoinCollected >= iTrucks)
        {
            DataHadler.SendToGA("Buy Trucks", "" + InitialCarProperties.CarOnScreen, "MainMenu", "" + iTrucks);                                   
            shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
            DataHadler.TotalCoinCollected = DataHadler.TotalCoinCollected - iTrucks;
            _coinCollected.text = "" + DataHadler.TotalCoinCollected;
            InitialCarProperties.SetCurCarStatus(InitialCarProperties.CarOnScreen, "On");
            _lockObject[(int)InitialCarProperties.CarOnScreen].SetActive(false);
            _playBtn.SetDisable(false);
            SetPlayBtnStatus();
        }
        else
        {
            // Cleared so that no other input acts while the camera turns to the shop, as on the
            // upgrade path. CameraSettled restores it.
            DataHadler.AnimationSettled = false;
            shInstance.PlayAudio(shInstance.bcInsufficientCoins,true);
            Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + (Vector3.up * 720 / 10), 0.8f, 0, EaseEffect.easeOutBack, 0, false, false, CameraSettled);
            _ScreenHandler.LoadScreen("ShopScreen", true, 0.8f);
        }
    }

    /// <summary>
    /// Only three trucks have a price here; every other CarType falls through with cost 0.
    /// </summary>
    private int TruckBuyValue(CarType car)
    {
        int cost = 0;
        switch (car)
        {
            case CarType.BigRedBeast:
                cost = 75000;
                break;
            case CarType.GreenNinja:
                cost = 150000;
                break;
            case CarType.WhiteRhino:
                cost = 90000;
                break;
        }
        return cost;
    }
    /// <summary>
    /// Runs when a forward step ends: resets the truck that left the view back to a rest angle
    /// (truck 6 when the new index is 0, else the previous index), then points the spin at the new
    /// truck and resets it.
    /// </summary>
    private void SetNextRotationCar()
    {
        if ((int)InitialCarProperties.CarOnScreen == 0)
        {
            mTransMonsterTruck[(int)InitialCarProperties.CarOnScreen].eulerAngles = new Vector3(0f, 118.5f, 0f);
            mTransMonsterTruck[6].eulerAngles = new Vector3(0f, 67.08f, 0f);
        }
        else
        { mTransMonsterTruck[(int)InitialCarProperties.CarOnScreen - 1].eulerAngles = new Vector3(0f, 66.84002f, 0f); }
        mScrObjectRotationInstance._player = mTransMonsterTruck[(int)InitialCarProperties.CarOnScreen];
        mScrObjectRotationInstance.ResetValue();
    }
    /// <summary>
    /// Backward counterpart of SetNextRotationCar: resets the truck at the next index, or trucks 0
    /// and 6 when the selection wrapped to FreeTruck.
    /// </summary>
    private void SetPrevRotationCar()
    {
        if (InitialCarProperties.CarOnScreen == CarType.FreeTruck)
        {
            Debug.Log(InitialCarProperties.CarOnScreen);
            mTransMonsterTruck[0].eulerAngles = new Vector3(0f, 153.72f, 0f);
            mTransMonsterTruck[6].eulerAngles = new Vector3(0f, 118.88f, 0f);
        }
        else
        { mTransMonsterTruck[(int)InitialCarProperties.CarOnScreen + 1].eulerAngles = new Vector3(0f, 169.68001f, 0f); }

        mScrObjectRotationInstance._player = mTransMonsterTruck[(int)InitialCarProperties.CarOnScreen];
        mScrObjectRotationInstance.ResetValue();
    }

    /// <summary>
    /// Refreshes bar meshes and full-upgrade buttons for every truck, yielding one frame first and
    /// one frame after each truck, so the work spans several frames.
    /// </summary>
    private IEnumerator SetTruckProperties()
    {
        yield return null;
        for (int i = 0; i < miNoOfTrucks; i++)
        {
            // The test reads the status of the truck on screen, not truck i; if it is not "On", no
            // bars change.
            if (InitialCarProperties.GetCurCarStatus(InitialCarProperties.CarOnScreen) == "On")
            {
                int carNo = i;

                // Level = stored value - 2 × truck index. For truck 3 with stored fuel 8 the level
                // is 2 and the bar uses _BarMesh[1]; a level below 1 would index outside the
                // array.
                miBarType = InitialCarProperties.GetCurFuelCapacity((CarType)carNo) - (2 * carNo);
                mMesh = _BarMesh[miBarType - 1];
                _FuelBar[carNo].GetComponent<MeshFilter>().mesh = mMesh;
                DisableButton(miBarType, _FuelBtn[carNo]);

                miBarType = InitialCarProperties.GetCurStuntMultiplier((CarType)carNo) - (2 * carNo);
                mMesh = _BarMesh[miBarType - 1];
                _BoostTimingBar[carNo].GetComponent<MeshFilter>().mesh = mMesh;
                DisableButton(miBarType, _BoostTimingBtn[carNo]);

                miBarType = InitialCarProperties.GetCurDamageResistance((CarType)carNo) - (2 * carNo);
                mMesh = _BarMesh[miBarType - 1];
                _DamageResistanceBar[carNo].GetComponent<MeshFilter>().mesh = mMesh;
                DisableButton(miBarType, _DamageResistanceBtn[carNo]);

                miBarType = InitialCarProperties.GetCurScoreMultiplier((CarType)carNo) - (2 * carNo);
                mMesh = _BarMesh[miBarType - 1];
                _ScoreMultiplierBar[carNo].GetComponent<MeshFilter>().mesh = mMesh;
                DisableButton(miBarType, _ScoreMultiplierBtn[carNo]);
                yield return null;
            }
        }
    }

    /// <summary>
    /// Acts only at level 5: hides the button's text child, shows the fully-upgraded mesh in every
    /// state and turns off its collider. Below 5 it leaves the button unchanged.
    /// </summary>
    private void DisableButton(int pUpgradeValue, NormalGUIButton pBtn)
    {
        if (pUpgradeValue == 5)
        {
            pBtn.transform.FindChild("New Text").gameObject.SetActive(false);
            pBtn.GetComponent<MeshFilter>().mesh = _fullyupgrade;
            pBtn._DisableStateMesh = _fullyupgrade;
            pBtn.SetDisable(true);
            pBtn.collider.enabled = false;
        }
    }

    /// <summary>
    /// Buys one level of the property given by the getter and setter pair, using the UpgradeAmount
    /// the caller just set; on short coins it turns to the shop as SetTruckStatus does.
    /// </summary>
    private void OnPropBtnClick(CarSetPropertiesDelegate pSetProperty, CarGetPropertiesDelegate pGetProperty, GameObject[] pBarType, NormalGUIButton[] pBtnType)
    {
        if (DataHadler.TotalCoinCollected >= UpgradeAmount)
        {
            shInstance.PlayAudio(shInstance.bcSuccessfulPurchase,true);
            int carIndex = (int)InitialCarProperties.CarOnScreen;
            // Adds the spend to all three upgrade-spending mission counters.
            MissionData.Coins5000ForUpgradingTruck += UpgradeAmount;
            MissionData.Coins15000ForUpgradingTruck += UpgradeAmount;
            MissionData.Coins25000ForUpgradingTruck += UpgradeAmount;
            // Stores the raw value plus one, then reads it back to derive the new level for the
            // bar mesh.
            pSetProperty(InitialCarProperties.CarOnScreen, 1 + pGetProperty((CarType)carIndex));
            miBarType = pGetProperty((CarType)carIndex) - (2 * carIndex);
            mMesh = _BarMesh[miBarType - 1];
            // Refreshes the labels so they show the price of the following level.
            SetCarCostValues();
            pBarType[carIndex].GetComponent<MeshFilter>().mesh = mMesh;
            DisableButton(miBarType, pBtnType[carIndex]);
            // Subtracts the spend after the bars update. With 3000 coins and a 2000 upgrade, 1000
            // remain and the label shows 1000.
            DataHadler.TotalCoinCollected = DataHadler.TotalCoinCollected - UpgradeAmount;
            _coinCollected.text = "" + DataHadler.TotalCoinCollected;

            // Reports to analytics each time an upgrade leaves the truck fully upgraded.
            if (Upgrades.CheckForTruckFullyUpgrade(InitialCarProperties.CarOnScreen))
            { DataHadler.SendToGA("Fully Upgraded", "" + InitialCarProperties.CarOnScreen, "MainMenu", "" + UpgradeCast.TruckFullyUpgradeCost(InitialCarProperties.CarOnScreen)); }

        }
        else
        {
            DataHadler.AnimationSettled = false;            
            shInstance.PlayAudio(shInstance.bcInsufficientCoins,true);
            Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + (Vector3.up * 720 / 10), 0.8f, 0, EaseEffect.easeOutBack, 0, false, false, CameraSettled);
            _ScreenHandler.LoadScreen("ShopScreen", true, 0.8f);
        }
    }

    /// <summary>
    /// Writes the next-level price of all four properties into the labels of the truck on screen,
    /// using the same level formula as the bars.
    /// </summary>
    private void SetCarCostValues()
    {
        int carIndex = (int)InitialCarProperties.CarOnScreen;
        int curFuelValue = InitialCarProperties.GetCurFuelCapacity((CarType)carIndex) - (2 * carIndex);
        SetCarFuelCostText(carIndex, curFuelValue);

        int curBoostValue = InitialCarProperties.GetCurStuntMultiplier((CarType)carIndex) - (2 * carIndex);
        SetCarBoostCostText(carIndex, curBoostValue);

        int curDamageValue = InitialCarProperties.GetCurDamageResistance((CarType)carIndex) - (2 * carIndex);
        SetCardamageCostText(carIndex, curDamageValue);

        int curScoreValue = InitialCarProperties.GetCurScoreMultiplier((CarType)carIndex) - (2 * carIndex);
        SetCarScoreCostText(carIndex, curScoreValue);
        Debug.Log("Setted Car Cost Value......");
    }

    /// <summary>
    /// Each setter writes one label of a truck, priced by UpgradeCast for that truck and level.
    /// </summary>
    private void SetCarFuelCostText(int car, int upgradevalue)
    { _FuelCostText[car].text = "" + UpgradeCast.CarUpgradeFuelCost((CarType)car, upgradevalue); }
    private void SetCarBoostCostText(int car, int upgradevalue)
    { _boostTimingCostText[car].text = "" + UpgradeCast.CarUpgradeStuntMuntiplerCost((CarType)car, upgradevalue); }
    private void SetCardamageCostText(int car, int upgradevalue)
    { _damageCostText[car].text = "" + UpgradeCast.CarUpgradeDamageResistanceCost((CarType)car, upgradevalue); }
    private void SetCarScoreCostText(int car, int upgradevalue)
    { _scoreMultiplierCostText[car].text = "" + UpgradeCast.CarUpgradeScoreMultplierCost((CarType)car, upgradevalue); }

    /// <summary>
    /// Enables the play button only for an unlocked truck; it never disables it, and
    /// PlayButtonStatus then picks its meshes.
    /// </summary>
    private void SetPlayBtnStatus()
    {
        if (InitialCarProperties.GetCurCarStatus(InitialCarProperties.CarOnScreen) == "On")
        { _playBtn.SetDisable(false); }

        PlayButtonStatus(InitialCarProperties.GetCurCarStatus(InitialCarProperties.CarOnScreen));
    }
    /// <summary>
    /// Nudges the four side buttons right by 0.25 × width / 1024, staggered by start delays of 0,
    /// 0.2, 0.4 and 0.8 s, and pulses the play button down by 0.05 after 1.3 s. At 2048 pixels wide
    /// the nudge is 0.5 units.
    /// </summary>
    private void SideBtnAnimation()
    {
        Animations.Move(_freeCoin.gameObject, _freeCoin.position, _freeCoin.position + new Vector3(0.25f*(Screen.width/1024f), 0, 0), 0.5f, 0f, false, EaseEffect.easeOutQuad, 0, false, true, null);
        Animations.Move(_dailyBonus.gameObject, _dailyBonus.position, _dailyBonus.position + new Vector3(0.25f*(Screen.width/1024f), 0, 0), 0.5f, 0.2f, false, EaseEffect.easeOutQuad, 0, false, true, null);
        Animations.Move(_missionBtn.gameObject, _missionBtn.position, _missionBtn.position + new Vector3(0.25f*(Screen.width/1024f), 0, 0), 0.5f, 0.4f, false, EaseEffect.easeOutQuad, 0, false, true, null);
        Animations.Move(_GCBtn.gameObject, _GCBtn.position, _GCBtn.position + new Vector3(0.25f*(Screen.width/1024f), 0, 0), 0.5f, 0.8f, false, EaseEffect.easeOutQuad, 0, false, true, null);
        Animations.Scale(_playBtn.gameObject, _playBtn.transform.localScale, _playBtn.transform.localScale - new Vector3(0.05f,0.05f,0.0f), 0.4f, 1.3f, EaseEffect.easeInOutQuad, 1, false, true, null);
    }

    /// <summary>
    /// Moves the two arrows in opposite directions, 0.1 units each, starting after 1 s.
    /// </summary>
    private void BtnAnimation()
    {
        Animations.Move(_NextButton.gameObject, _NextButton.transform.position, _NextButton.transform.position + new Vector3(0, -0.1f, 0), 0.8f, 1.0f, false, EaseEffect.easeInOutQuad, -1, false, true, null);
        Animations.Move(_PrevButton.gameObject, _PrevButton.transform.position, _PrevButton.transform.position + new Vector3(0, 0.1f, 0), 0.8f, 1.0f, false, EaseEffect.easeInOutQuad, -1, false, true, null);
    }

    /// <summary>
    /// Called from Awake directly or by its countdown; nothing here hides the notification again.
    /// </summary>
    private void EnableDailyBonusNotification()
    {
        _dailyBonusNotification.SetActive(true);
    }

    /// <summary>
    /// An unlocked truck gets the normal and selected meshes; anything else shows the disabled mesh
    /// in every state, so the button looks the same when pressed.
    /// </summary>
    private void PlayButtonStatus(string str)
    {
        if (str == "On")
        {
            _playBtn.GetComponent<MeshFilter>().mesh = _normalState;
            _playBtn._NormalStateMesh = _normalState;
            _playBtn._SelectedStateMesh = _selectedState;
            _playBtn._HoverStateMesh = _normalState;
            _playBtn._DisableStateMesh = _selectedState;
        }
        else
        {
            _playBtn.GetComponent<MeshFilter>().mesh = _disablestate;
            _playBtn._NormalStateMesh = _disablestate;
            _playBtn._SelectedStateMesh = _disablestate;
            _playBtn._HoverStateMesh = _disablestate;
            _playBtn._DisableStateMesh = _disablestate;
        }
    }

    /// <summary>
    /// End callback of every camera turn; it lets OnSelectedEvent and Back act again.
    /// </summary>
    private void CameraSettled()
    { DataHadler.AnimationSettled = true; }

    public override void OnEntryAnimationComplete ()
    {
        
    }
    /// <summary>
    /// GetInt returns 0 for a missing key, so the normal mesh shows until "Giftiz" holds a non-zero
    /// value. The chosen mesh fills every state, so presses do not change its look.
    /// </summary>
    private void GiftizBtn()
    {
        Debug.Log("PlayerPrefs" + PlayerPrefs.GetInt("Giftiz"));
        if (PlayerPrefs.GetInt("Giftiz") == 0)
        {
            _Btngiftiz.GetComponent<MeshFilter>().mesh = _gNorm;
            _Btngiftiz._NormalStateMesh = _gNorm;
            _Btngiftiz._HoverStateMesh = _gNorm;
            _Btngiftiz._SelectedStateMesh = _gNorm;
            _Btngiftiz._DisableStateMesh = _gNorm;
        }
        else
        {
            _Btngiftiz.GetComponent<MeshFilter>().mesh = _gEnable;
            _Btngiftiz._NormalStateMesh = _gEnable;
            _Btngiftiz._HoverStateMesh = _gEnable;
            _Btngiftiz._SelectedStateMesh = _gEnable;
            _Btngiftiz._DisableStateMesh = _gEnable;
        }
    }

    /// <summary>
    /// Shows the banner again on leaving, except in cash play.
    /// </summary>
    public override void OnExitAnimationComplete() 
    { 
        if (!DataHadler.isCashplay)
         { ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null); } 
    }

    /// <summary>
    /// The signatures match InitialCarProperties' property getters and setters, so OnPropBtnClick
    /// serves all four properties.
    /// </summary>
    public delegate int CarGetPropertiesDelegate(CarType x);
    public delegate void CarSetPropertiesDelegate(CarType x, int y);

}
