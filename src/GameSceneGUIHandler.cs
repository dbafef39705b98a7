/*
 * Runs the in-game heads-up display for a driving run. It shows score, coins, distance, fuel,
 * health and boost, offers three coin-priced power-ups at the start of a run, and reacts to button
 * presses routed through OnSelectedEvent. Awake and Start read shared DataHadler state, the car
 * type and the static power-up flags to decide which buttons and labels appear. An intro chain
 * then runs FadeOut, FadeOutPowerUpPopUp, ResetMaterial, FadeOutController and
 * ResetControllerMaterial; the last step starts fuel draining and re-enables pausing. Update
 * redraws counters and bars every frame and drives the low-fuel refill button, while public
 * methods and coroutines handle perfect landings, damage, fuel-out and the next-destination
 * countdown.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Derives from GUIItemsHandler and overrides OnSelectedEvent and OnEntryAnimationComplete. It uses
/// the inherited _ScreenHandler to load screens and to get the GUI camera.
/// </summary>
public class GameSceneGUIHandler : GUIItemsHandler
{
    [HideInInspector]
    public LayerMask _layer;
    /// <summary>
    /// FuelColor swaps these meshes onto the fuel refill button: red when coins fall short of the
    /// refill price, green when they cover it.
    /// </summary>
    public Mesh _redMesh;
    public Mesh _greenMesh;
    /// <summary>
    /// In cash play, Awake puts this mesh on every state of the pause button.
    /// </summary>
    public Mesh _landing;
    [HideInInspector]
    public GameObject _LeftUiObject, _rightUIObject;
    [HideInInspector]
    public GameObject _nextDestinationbg, _healthDownEffect;
    public GameObject _instruction;
    /// <summary>
    /// _coinMaterial is shared by the coins. Start resets its texture to _defaultTexture, and the
    /// coin doubler switches it to doublerTexture. _sharedMaterial is put back on the power-up and
    /// controller objects after their fades.
    /// </summary>
    public Material _sharedMaterial, _coinMaterial;
    public Texture2D _defaultTexture, doublerTexture;

    // Buttons in Game screen
    public GUIButton _PauseButton, BoostBtn, _fuelIndicatorBtn;

    // In game power up and other text display assets
    [HideInInspector]
    public GameObject _ScoreText,
        _CoinCollectText, _bestScoreText,
        _magnetText, _boostText, _coinMultiplierText,
        _boostBuyText, _magnetBuyText, _coinBuyText;

    // Bonus pop up and Perfect landing circle assets

    public GameObject _CircleObject, _boostButton, _boostImage, _magnetButton, _magnetImage, _coinMultipierBtn, _coinMultipierImage, _rigth, _left;

    public GameObject _BonusPopUp, _bonusPopText;
    public GameObject _healthBar, _FuelBar, _FuelReFillAmount, _LowFuel;
    public GameObject _coinImageBoost, _coinImageMagnet, _coinImageCoinDoubler;
    /// <summary>
    /// One renderer per perfect landing. The nth landing lights index n-1, and PerfectLandingBonus
    /// hides indices 0 to 9, so the array needs at least ten entries.
    /// </summary>
    public GameObject[] _CicleFillerObjects;
    /// <summary>
    /// Each hider covers its bar from the empty end. Update sets its x scale to one minus the
    /// matching fraction.
    /// </summary>
    public Transform _FuelHider, _HealthHider, _boostFiller;
    public TextMesh _nextDestinationText, _nextDestinationMsgText, _damageText, _perfectLandingBonusText, _fuelOverText, _distanceTravel;

    // vars to for move animation
    Vector3 mVec3Position;
    /// <summary>
    /// Start saves the pop-up's resting angle, so ShowBonusPopUp always turns 170 degrees from this
    /// angle, not from wherever the pop-up currently is.
    /// </summary>
    Vector3 mVec3BonusPopUpRotation;
    /// <summary>
    /// Target of the circle move, set in Start to -2.65 units scaled by screen height over 768.
    /// </summary>
    Vector3 mVec3CircleFinalPos;
    Vector3 mVec3HealthPos;
    Vector3 mVec3Fuel;
    /// <summary>
    /// Saved in Start so DisplayNextDestinationText can slide the text down 0.8 scaled units from
    /// this point and back again.
    /// </summary>
    Vector3 mVec3TextStartPosition;

    float mfTouchValue = 0f;
    /// <summary>
    /// Fuel fraction below which Update shows the refill button. Start reads it per car type from
    /// UpgradeCast.
    /// </summary>
    float mfFuelIndicatVal;
    bool mbPause;
    /// <summary>
    /// While true, Update adds frame time to the static time. ResetControllerMaterial clears it
    /// when the intro ends.
    /// </summary>
    bool mbstartTimer = false;
    /// <summary>
    /// Latch for the low-fuel indicator, so Update starts the pulse and changes layers once per
    /// crossing instead of every frame.
    /// </summary>
    bool enableFuelIndicator = false;
    bool fuelOverPopUp;

    TextMesh ScoreText;
    TextMesh mCoinCollected;
    TextMesh mBonusPopText;

    /// <summary>
    /// DamagePopup indexes this with Random.Range(0, 5), which yields 0 to 4, one index per entry.
    /// </summary>
    string[] DamageDisplayText = { "Heavy BLOW!!", "Car Damaged!!", "Fatal Hit!!", "Devastating!!", "Car Wounded!!" };
    string[] Instructionstring = { "Do more FLIPS, get more SCORE", "Play safe, long distance have their benefits" };

    RaycastHit mHit;
    Camera mGUICamera;
    GameObject truck;
    /// <summary>
    /// Intro time in seconds. It is static, so it outlives this instance. FadeOut waits 6 minus
    /// this value, and both ResetControllerMaterial and ResetPowerUpStatus set it back to 0.
    /// </summary>
    public static float time;
    /// <summary>
    /// Set to the live handler in Awake. PefectLandingPopUp, ShowBonusPopUp and
    /// DisplayNextDestinationText check it before touching the display.
    /// </summary>
    public static GameSceneGUIHandler _ScrGameSceneGUIHanderInstance = null;
    CarController mScrCarController;
    Collider mFuelIndicatorCollider;
    Renderer mFuelOverTextRender, nextDestinationTextRen, nextDestinationMsgTextRen, mnextDestinationbgRen, _healthDownRen;

    /// <summary>
    /// Flags that a power-up was bought this run. Being static, they persist across scene loads
    /// until ResetPowerUpStatus clears them. Start and EnableDefaultText read them to restore the
    /// magnet, the doubler texture and the Activated labels.
    /// </summary>
    public static bool MagnetUsed, BoostUsed, CoinDoublerUsed;
    SoundHandler shInstance;
    ScoreHandler instance;
    TextMesh textBoost;
    TextMesh textMagnet;
    TextMesh textCoinDoubler;

    /// <summary>
    /// Init the script data like text length , text mash anim timing ect
    /// </summary>
    void Awake()
    {

        // Reports the gameplay screen to the analytics helper before any other setup.
        DataHadler.SendToGAScreen("GamePlay");

        textBoost = _boostText.GetComponent<TextMesh>();
        textBoost.text = "Activated";
        // Each of the three power-up labels ends empty here. EnableDefaultText fills them later,
        // based on the car and the stock.
        textBoost.text = string.Empty;

        textMagnet = _magnetText.GetComponent<TextMesh>();
        textMagnet.text = "Activated";
        textMagnet.text = string.Empty;

        textCoinDoubler = _coinMultiplierText.GetComponent<TextMesh>();
        textCoinDoubler.text = "Activated";
        textCoinDoubler.text = string.Empty;

        // Sound handler instance created
        shInstance = SoundHandler.Instance;

        // These cached renderers are toggled later by ResetFuelOverTextPosiotio,
        // DisplayNextDestinationText and HealthDownEffect.
        mFuelOverTextRender = _fuelOverText.GetComponent<Renderer>();
        nextDestinationTextRen = _nextDestinationText.GetComponent<Renderer>();
        nextDestinationMsgTextRen = _nextDestinationMsgText.GetComponent<Renderer>();
        mnextDestinationbgRen = _nextDestinationbg.GetComponent<Renderer>();
        _healthDownRen = _healthDownEffect.GetComponent<Renderer>();

        // Activates and lays out the power-up buttons for the current MisssionBonusCount.
        EnablePowerUp();

        _ScrGameSceneGUIHanderInstance = this;

        // When Load to default scene
        if (DataHadler.LastSelectedScreen == PrevScreen.ShopScreen)
        {
            // Coming back from the shop, the three power-up buttons get zero entry delay and
            // duration, so they appear at once. The marker is then set to MainMenu, so the
            // GamePlay check below fails and the intro FadeOut still runs.
            _boostButton.GetComponent<MenuItemEntryAnimation>()._Spawn._Delay = 0;
            _magnetButton.GetComponent<MenuItemEntryAnimation>()._Spawn._Delay = 0;
            _coinMultipierBtn.GetComponent<MenuItemEntryAnimation>()._Spawn._Delay = 0;

            _boostButton.GetComponent<MenuItemEntryAnimation>()._Spawn._Duration = 0;
            _magnetButton.GetComponent<MenuItemEntryAnimation>()._Spawn._Duration = 0;
            _coinMultipierBtn.GetComponent<MenuItemEntryAnimation>()._Spawn._Duration = 0;

            DataHadler.LastSelectedScreen = PrevScreen.MainMenu;
        }

        ScoreText = _ScoreText.GetComponent<TextMesh>();
        mCoinCollected = _CoinCollectText.GetComponent<TextMesh>();

        EnableDefaultText();
        _bestScoreText.GetComponent<TextMesh>().text = string.Empty + DataHadler.BestScore;


        // Check if the last page was game play else do start screen animation


        if (DataHadler.LastSelectedScreen == PrevScreen.GamePlay)
        {
            // Returning to gameplay skips the intro: the power-up buttons and both controller
            // hints are hidden at once. The BtnFuel shop path is one way this marker gets set.
            // OnEntryAnimationComplete settles the animation instead.
            _coinMultipierBtn.SetActive(false);
            _boostButton.SetActive(false);
            _magnetButton.SetActive(false);
            _rigth.SetActive(false);
            _left.SetActive(false);
        }
        else
        {

            // On first entry, the intro blocks the back key (via AnimationSettled) and the pause
            // button until ResetControllerMaterial releases both.
            DataHadler.AnimationSettled = false;
            _PauseButton.SetDisable(true);
            StartCoroutine(FadeOut());

        }


        // Determining if its game play with user coin or in app play
        mFuelIndicatorCollider = _fuelIndicatorBtn.gameObject.GetComponent<BoxCollider>();
        // Cash play removes pausing: the pause button loses its collider and shows the _landing
        // mesh in every state. The same flag makes Update skip the back key and the fuel
        // indicator.
        if (DataHadler.isCashplay)
        {
            _PauseButton.collider.enabled = false;
            _PauseButton._NormalStateMesh = _landing;
            _PauseButton._HoverStateMesh = _landing;
            _PauseButton._SelectedStateMesh = _landing;
            _PauseButton._DisableStateMesh = _landing;
            _PauseButton.GetComponent<MeshFilter>().mesh = _landing;

        }

    }
    /// <summary>
    /// set the valvules at the start of the game like power up , car on screen ect
    /// </summary>
    void Start()
    {
        instance = ScoreHandler.Instance;

        // Passes 1 to SoundControle; the pause and shop paths pass 0.5.
        GameManager.Instance.SoundControle(1);
        // Resetting the perfect landing path generation to false
        PathHandlerNew.Instance.displayMsg = false;

        // Car controller instance
        mScrCarController = CarController.Inctance;

        // Reset the coin materil to normal coin default texture
        _coinMaterial.mainTexture = _defaultTexture;

        // Car trigger box collider
        truck = GameObject.FindGameObjectWithTag("Car").transform.FindChild("BodyCollider").FindChild("CarCollectable").gameObject;
        // The car's collectable trigger starts at radius 1.05. A magnet, whether bought or from
        // the HammerSlam car, widens it to 4.5.
        SphereCollider mScrTrucTrigger = truck.GetComponent<SphereCollider>();
        mScrTrucTrigger.radius = 1.05f;

        // Setting the name of gamobjet that is hold this script
        gameObject.name = "GamePlay";

        // Bonus pop up
        mBonusPopText = _bonusPopText.GetComponent<TextMesh>();

        // Localisation
        Init();

        // Start positions are recorded before any animation moves these objects.
        mVec3Position = _CircleObject.transform.position;
        mVec3BonusPopUpRotation = _BonusPopUp.transform.eulerAngles;

        // Example: on a 1536-pixel-high screen the circle target y is -2.65 * 2 = -5.3.
        mVec3CircleFinalPos = new Vector3(0, -2.65f * (Screen.height / 768f), 0);
        mbstartTimer = true;

        // Both counters briefly hold this long character string. The next lines overwrite them
        // with the real score and coin values, so only the numbers stay displayed.
        mCoinCollected.text = "123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ+-*/.$@.:,;()&";
        ScoreText.text = "123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ+-*/.$@.:,;()&";

        ScoreText.text = string.Empty + ScoreHandler.Instance.Score;
        mCoinCollected.text = string.Empty + DataHadler.OneGameCoinCollected;

        // StartGame is a coroutine, so the car's brake is released at least one frame after Start.
        StartCoroutine(StartGame());
        SetControleBtn();

        mGUICamera = _ScreenHandler._GUICamera;
        mfFuelIndicatVal = UpgradeCast.FuelIndicatorValue(InitialCarProperties.CarOnScreen);

        mVec3TextStartPosition = _nextDestinationText.transform.position;

        // Intro controller animation
        if (DataHadler.LastSelectedScreen == PrevScreen.GamePlay)
        {
            // On return to gameplay, the side UI groups jump straight to x = ±5.1 scaled by width
            // over 1024. These are the same end points ResetMaterial animates to during the intro;
            // a 2048-pixel-wide screen gives ±10.2.
            _LeftUiObject.transform.position = new Vector3(-5.1f * (Screen.width / 1024f),  _LeftUiObject.transform.position.y, _LeftUiObject.transform.position.z);
            _rightUIObject.transform.position = new Vector3(5.1f * (Screen.width / 1024f),  _rightUIObject.transform.position.y, _rightUIObject.transform.position.z);
        }
        else {

            // On first entry, a random instruction is shown instead, raised 2.7 units scaled by
            // screen height.
            ShowInstruction(new Vector3(0, 2.7f*Screen.height/768f, 0));
        }

        // Magnet anim
        ParticleManager._Instance.ActivateMagnet(MagnetUsed, CarController._ScrCarController.Magnet, CarController._ScrCarController._OffsetManger);


        // Car perks: BluePet doubles the stunt bonus; HammerSlam or a bought magnet turns on the
        // magnet and the wide trigger; WhiteRhino or a bought doubler sets the coin multiplier to
        // 2 and swaps the coin texture; GreenNinja starts with a head-start boost. Each perk
        // disables its matching purchase button.
        if (InitialCarProperties.CarOnScreen == CarType.BluePet)
        {
            DataHadler.StuntBonusDoubler = 2;
        }
        if (InitialCarProperties.CarOnScreen == CarType.HammerSlam || MagnetUsed)
        {

            ParticleManager._Instance.ActivateMagnet(true, CarController._ScrCarController.Magnet, CarController._ScrCarController._OffsetManger);
            mScrTrucTrigger.radius = 4.5f;

            _magnetButton.GetComponent<NormalGUIButton>().SetDisable(true);
        }

        if (InitialCarProperties.CarOnScreen == CarType.WhiteRhino || CoinDoublerUsed)
        {
            DataHadler.CoinDoublerMul = 2;

            // Change the coin texture
            _coinMaterial.mainTexture = doublerTexture;

            _coinMultipierBtn.GetComponent<NormalGUIButton>().SetDisable(true);
        }

        if (InitialCarProperties.CarOnScreen == CarType.GreenNinja)
        {
            StartCoroutine(CameraShake._CameraShake.HeadStartShake(0.02f));
            BoostHandler.Instance.HeadStartBoost();

            // Activate the boost partical effect
            ParticleManager._Instance.ActivateBoost(true, CarController.Inctance.BoostRender);

            _boostButton.GetComponent<NormalGUIButton>().SetDisable(true);

        }

        // checking the perfect landing bonus values.
        for (int i = 0; i < DataHadler.PerfectLandingCount; i++)
        {
            // Restores the landing circles already earned; a count of 3 lights indices 0, 1 and 2.
            // The count must not exceed the array length.
            _CicleFillerObjects[i].renderer.enabled = true;
        }

    }
    /// <summary>
    /// Every frame: treats the back key as a pause, advances the intro timer, redraws score, coins,
    /// distance and the three bars, and, outside cash play, drives the low-fuel refill indicator.
    /// </summary>
    void Update()
    {

        // For back button
        if (!DataHadler.isCashplay && Input.GetKeyDown(KeyCode.Escape) && DataHadler.AnimationSettled)
        {
            // Same steps as the BtnPause case. The key is ignored while AnimationSettled is false,
            // which covers the whole intro and the time after a first press until something sets
            // the flag again.
            DataHadler.AnimationSettled = false;
            _PauseButton.SetDisable(true);

            // Blink satnd in animation effect
            BlinkAnimation.Instance.BlinkText("GamePause");
            BlinkAnimation.Instance.PlayAnimation(0.6f);

            CarController.Inctance.Pause();
            _ScreenHandler.LoadScreen("GamePause", false, 0);
            // Slowdown the game with sound
            GameManager.Instance.SoundControle(0.5f);
            Debug.Log("Back Button...");
        }

        if (mbstartTimer)
        {
            time += Time.deltaTime;
        }
        // Counters are rewritten every frame, which replaces whatever UpdateScore wrote.
        ScoreText.text = string.Empty + instance.Score;
        mCoinCollected.text = string.Empty + DataHadler.OneGameCoinCollected;
        // Distance is truncated, so 152.9 shows as 152.
        _distanceTravel.text = string.Empty + (int)instance.DistanceTravel;


        // Example: RemainingFuel 0.25 gives the hider an x scale of 0.75, covering three quarters
        // of the bar. Fuel and health are used without clamping.
        _FuelHider.localScale = new Vector3(1 - DataHadler.RemainingFuel, _FuelHider.localScale.y, 1);
        _HealthHider.localScale = new Vector3(1 - DataHadler.TruckHealth, 1, 1);

        // Boost is clamped to 0..1 and written back to DataHadler before drawing, so 1.3 becomes 1
        // and the filler scale stays between 0 and 1.
        DataHadler.RemainingBoost = Mathf.Clamp01(DataHadler.RemainingBoost);
        _boostFiller.localScale = new Vector3(1 - DataHadler.RemainingBoost, 1, 1);


        // Fuel Controle
        if (!DataHadler.isCashplay)
        {

            // Shows the refill button once, when fuel drops below the threshold and the truck is
            // not damaged. The mesh is red if coins cannot pay FuelRefillAmount and green if they
            // can; the colour is picked only at this moment.
            if (DataHadler.RemainingFuel < mfFuelIndicatVal && !enableFuelIndicator && !DataHadler.TruckDamaged)
            {
                if (DataHadler.TotalCoinCollected < DataHadler.FuelRefillAmount)
                {
                    FuelColor(true);
                }
                else
                {
                    FuelColor(false);
                }

                // Starts a small 0.01 scale pulse on _LowFuel; the hide branches below stop it.
                Animations.Scale(_LowFuel, _LowFuel.transform.localScale, _LowFuel.transform.localScale + (new Vector3(1f, 1f, 0) / 100), 0.1f, 0f, EaseEffect.linear, -1);
                enableFuelIndicator = true;

                // The three indicator objects move to layer 17 here, and back to layer 14 in the
                // branches below and in FuelOverPopUp.
                _FuelReFillAmount.layer = 17;
                _LowFuel.layer = 17;
                _fuelIndicatorBtn.gameObject.layer = 17;

                mFuelIndicatorCollider.enabled = true;
                _fuelIndicatorBtn.SetDisable(false);
            }
            else if (DataHadler.RemainingFuel > mfFuelIndicatVal && enableFuelIndicator)
            {
                // Fuel back above the threshold hides the indicator. Fuel exactly equal to the
                // threshold matches no branch, so the current state is kept.
                Animations.StopAnimation(_LowFuel);
                enableFuelIndicator = false;

                _FuelReFillAmount.layer = 14;
                _LowFuel.layer = 14;
                _fuelIndicatorBtn.gameObject.layer = 14;

                mFuelIndicatorCollider.enabled = false;
                _fuelIndicatorBtn.SetDisable(true);
            }
            else if (DataHadler.RemainingFuel < mfFuelIndicatVal && DataHadler.TruckDamaged && enableFuelIndicator)
            {
                // A damaged truck also hides a shown indicator while fuel stays low. It can show
                // again only after TruckDamaged is cleared.
                Animations.StopAnimation(_LowFuel);
                enableFuelIndicator = false;

                _FuelReFillAmount.layer = 14;
                _LowFuel.layer = 14;
                _fuelIndicatorBtn.gameObject.layer = 14;

                mFuelIndicatorCollider.enabled = false;
                _fuelIndicatorBtn.SetDisable(true);
            }

        }
    }

    /// <summary>
    /// Outside cash play, disables the pause button and blocks the back key by clearing
    /// AnimationSettled.
    /// </summary>
    public void DisablePauseBtn()
    {
        if (!DataHadler.isCashplay)
        {
            _PauseButton.SetDisable(true);
            DataHadler.AnimationSettled = false;
        }
    }

    /// <summary>
    /// Disables pausing, returns the refill indicator objects to layer 14 with the button disabled,
    /// and starts the fuel-down animation. enableFuelIndicator is left as it was.
    /// </summary>
    public void FuelOverPopUp()
    {
        // Fuel Controle
        _PauseButton.SetDisable(true);
        DataHadler.AnimationSettled = false;

        // Disable the fule indicator
        _FuelReFillAmount.layer = 14;
        _LowFuel.layer = 14;
        _fuelIndicatorBtn.gameObject.layer = 14;

        mFuelIndicatorCollider.enabled = false;
        _fuelIndicatorBtn.SetDisable(true);

        // Activate the fuel animation
        GameManager.Instance._FuelDownCondition.ActivateAnimation();

    }

    /// <summary>
    /// Waits two frames, then hides the fuel-over text and parks it at y = 5 scaled by screen
    /// height, z = -0.1. BtnFuel starts this right after stopping the text's animation.
    /// </summary>
    IEnumerator ResetFuelOverTextPosiotio()
    {
        yield return null;
        yield return null;
        mFuelOverTextRender.enabled = false;
        _fuelOverText.transform.position = new Vector3(0, 5f*(Screen.height/768f), -0.1f);

    }

    /// <summary>
    /// Loads the game-over screen only when DataHadler.FuelOver is set; otherwise does nothing.
    /// </summary>
    public void GameOverScreen()
    {
        LoadGameOverScreen();
    }

    void LoadGameOverScreen()
    {

        if (DataHadler.FuelOver)
        {
            DataHadler.GameOver = true;
            _ScreenHandler.LoadScreen("GameOver", true, 0);
        }
    }

    /// <summary>
    /// Dispatches on the pressed object's name; a name with no case does nothing.
    /// </summary>
    public override void OnSelectedEvent(GameObject item)
    {
        switch (item.name)
        {

            // Pause: disables the pause button, blinks the pause label, pauses the car, loads
            // GamePause and lowers sound control to 0.5. GamePause is loaded with false as the
            // second argument, whereas the shop and game-over loads pass true.
            case "BtnPause":

                DataHadler.AnimationSettled = false;
                _PauseButton.SetDisable(true);

                // Blink satnd in animation effect
                BlinkAnimation.Instance.BlinkText("GamePause");
                BlinkAnimation.Instance.PlayAnimation(0.6f);

                CarController.Inctance.Pause();
                _ScreenHandler.LoadScreen("GamePause", false, 0);

                // Slowdown the game with sound
                GameManager.Instance.SoundControle(0.5f);
                break;

            // Head start costs 50 coins, charged on every purchase. A BoostCount of zero is raised
            // to 1 just before the decrement. So a count of 0 stays 0, while 3 becomes 2.
            case "BtnBoost":

                DataHadler.AnimationSettled = true;
                if (DataHadler.TotalCoinCollected >= 50)
                {
                    DataHadler.SendToGA("Power Up", "HeadStart", string.Empty, "50");

                    // Activate the boost partical effect
                    ParticleManager._Instance.ActivateBoost(true, CarController.Inctance.BoostRender);
                    // Camera shake effect
                    StartCoroutine(CameraShake._CameraShake.HeadStartShake(0.02f));

                    // Power up sound
                    shInstance.PlayAudio(shInstance.gpPowerUpActivation, true);


                    if (DataHadler.BoostCount == 0)
                    {
                        DataHadler.BoostCount = 1;
                    }

                    // Each mission flag is set only while that mission's status is 1. The counters
                    // after it go up on every purchase.
                    if (Missions.MissionStaus(MissionData.Mission6) == 1)
                    {
                        MissionData.HeadStartUsed = true;
                    }
                    MissionData.HeadStartCount15 += 1;
                    BoostUsed = true;
                    DataHadler.BoostCount -= 1;


                    // Instead of normal boost use the head Start boost
                    textBoost.fontSize = 30;
                    textBoost.text = "Activated";

                    SetPowerButtonText(_boostText, _boostBuyText);

                    _boostButton.GetComponent<NormalGUIButton>().SetDisable(true);
                    BoostHandler.Instance.HeadStartBoost();

                    DataHadler.TotalCoinCollected -= 50;
                }
                else
                {
                    // Too few coins: lowers sound, plays the insufficient-coins sound, pauses the
                    // car and opens the shop. The marker is set to Other, so if this screen is set
                    // up again, Awake's shop and gameplay checks both fail and the intro runs.
                    GameManager.Instance.SoundControle(0.5f);
                    shInstance.PlayAudio(shInstance.bcInsufficientCoins, true);
                    DataHadler.LastSelectedScreen = PrevScreen.Other;
                    CarController.Inctance.Pause();
                    _ScreenHandler.LoadScreen("ShopScreen", true, 0);
                }

                break;

            // Magnet costs 200 coins and handles its count like the boost does. It also widens the
            // car's collectable trigger to 4.5 and turns off the button's collider.
            case "BtnMagnet":

                DataHadler.AnimationSettled = true;
                if (DataHadler.TotalCoinCollected >= 200)
                {
                    DataHadler.SendToGA("Power Up", "Magnet", string.Empty, "200");

                    // Power up sound
                    shInstance.PlayAudio(shInstance.gpPowerUpActivation, true);

                    if (DataHadler.MagnetCOunt == 0)
                    {
                        DataHadler.MagnetCOunt = 1;
                    }

                    ParticleManager._Instance.ActivateMagnet(true, CarController._ScrCarController.Magnet, CarController._ScrCarController._OffsetManger);
                    MagnetUsed = true;


                    if (Missions.MissionStaus(MissionData.Mission15) == 1)
                    {
                        MissionData.MagnetUsed = true;
                    }

                    DataHadler.MagnetCOunt -= 1;
                    MissionData.MagnetUseCount15 += 1;
                    MissionData.MagnetUseCount30 += 1;

                    textMagnet.fontSize = 30;
                    textMagnet.text = "Activated";

                    SetPowerButtonText(_magnetText, _magnetBuyText);
                    _magnetButton.GetComponent<NormalGUIButton>().SetDisable(true);

                    // Ativate the trigger trigger by increase the value
                    SphereCollider mScrTrucTrigger = truck.GetComponent<SphereCollider>();
                    mScrTrucTrigger.radius = 4.5f;
                    _magnetButton.collider.enabled = false;

                    DataHadler.TotalCoinCollected -= 200;
                }
                else
                {
                    GameManager.Instance.SoundControle(0.5f);
                    shInstance.PlayAudio(shInstance.bcInsufficientCoins, true);
                    DataHadler.LastSelectedScreen = PrevScreen.Other;
                    CarController.Inctance.Pause();
                    _ScreenHandler.LoadScreen("ShopScreen", true, 0);
                }
                break;

            // Coin doubler costs 400 coins. It sets CoinDoublerMul to 2 and switches the shared
            // coin material to doublerTexture; Start resets that texture on the next setup.
            case "BtnMultipler":

                DataHadler.AnimationSettled = true;
                if (DataHadler.TotalCoinCollected >= 400)
                {
                    DataHadler.SendToGA("Power Up","CoinDoubler",string.Empty, "400");

                    // Power up sound
                    shInstance.PlayAudio(shInstance.gpPowerUpActivation, true);

                    if (DataHadler.CoinDoubler == 0)
                    {
                        DataHadler.CoinDoubler = 1;
                    }

                    if (Missions.MissionStaus(MissionData.Mission21) == 1)
                    {
                        MissionData.CoinDoublerUsed = true;
                    }

                    MissionData.CoinDublerCount15 += 1;
                    MissionData.CoinDublerCount25 += 1;
                    CoinDoublerUsed = true;

                    DataHadler.CoinDoubler -= 1;
                    DataHadler.CoinDoublerMul = 2;

                    textCoinDoubler.fontSize = 30;
                    textCoinDoubler.text = "Activated";
                    SetPowerButtonText(_coinMultiplierText, _coinBuyText);

                    _coinMultipierBtn.GetComponent<NormalGUIButton>().SetDisable(true);
                    _coinMultipierBtn.collider.enabled = false;

                    // Texture change
                    _coinMaterial.mainTexture = doublerTexture;

                    DataHadler.TotalCoinCollected -= 400;
                }
                else
                {
                    GameManager.Instance.SoundControle(0.5f);
                    shInstance.PlayAudio(shInstance.bcInsufficientCoins, true);
                    DataHadler.LastSelectedScreen = PrevScreen.Other;
                    CarController.Inctance.Pause();
                    _ScreenHandler.LoadScreen("ShopScreen", true, 0);
                }
                break;

            // Refill pays the current FuelRefillAmount and then raises the price by 200, so paying
            // 300 makes the next refill cost 500. The tank is set to full, and the fuel-over,
            // game-over and pop-up flags are cleared so play continues.
            case "BtnFuel":

                // Fuel Inidicator button
                if (DataHadler.FuelRefillAmount <= DataHadler.TotalCoinCollected)
                {
                    DataHadler.TotalCoinCollected -= DataHadler.FuelRefillAmount;

                    // Fuel Refill condition reset
                    GameManager.Instance._FuelDownCondition.ResetAnimation();
                    DataHadler.FuelRefillCount += 1;
                    MissionData.RefuelCountTotal10 += 1;
                    MissionData.RefuelCountTotal30 += 1;

                    DataHadler.SendToGA("Fuel Recharge", string.Empty + DataHadler.FuelRefillCount, string.Empty, string.Empty + DataHadler.FuelRefillAmount);

                    // The animation is stopped before the coroutine hides and repositions the
                    // text.
                    Animations.StopAnimation(_fuelOverText.gameObject);
                    StartCoroutine(ResetFuelOverTextPosiotio());


                    DataHadler.FuelRefillAmount += 200;
                    _FuelReFillAmount.GetComponent<TextMesh>().text = string.Empty + DataHadler.FuelRefillAmount;

                    // Refuel
                    DataHadler.RemainingFuel = 1;
                    DataHadler.FuelOver = false;
                    DataHadler.GameOver = false;
                    DataHadler.FuelOverPopUp = false;

                    // Mission purpose only
                    if (Missions.MissionStaus(MissionData.Mission18) == 1)
                    {
                        MissionData.RefuelFirstTime = true;
                    }

                }
                else
                {
                    GameManager.Instance.SoundControle(0.5f);

                    // Redirect to store with listener
                    DataHadler.LastSelectedScreen = PrevScreen.GamePlay;
                    CarController.Inctance.Pause();
                    _ScreenHandler.LoadScreen("ShopScreen", true, 0);

                }

                break;
        }

    }
    public void UpdateScore(int distance)
    {
        ScoreText.text = string.Empty + distance;
    }

    public void UpdateCoinCount(int collectedCoin)
    {
    }

    /// <summary>
    /// Lights the filler for the current count, so PerfectLandingCount must already be incremented
    /// and lie between 1 and the array length. At 10 the count resets to 0 and PerfectLandingBonus
    /// pays out.
    /// </summary>
    public void PefectLandingPopUp()
    {

        if (_ScrGameSceneGUIHanderInstance != null)
        {
            _CicleFillerObjects[DataHadler.PerfectLandingCount - 1].renderer.enabled = true;
            if (DataHadler.PerfectLandingCount == 10)
            {

                DataHadler.PerfectLandingCount = 0;
                PerfectLandingBonus();
            }
        }
    }

    /// <summary>
    /// Slides the circle from its final position back to the saved one, moves the fuel bar 1 unit
    /// right and the health bar 1 unit left.
    /// </summary>
    void PefectLandingPopDown()
    {
        Animations.Move(_CircleObject, mVec3CircleFinalPos, mVec3Position, 0.5f, 0.8f);
        Animations.Move(_FuelBar, _FuelBar.transform.position, _FuelBar.transform.position + (new Vector3(1, 0, 0)), 0.5f, 0.8f, false, EaseEffect.linear, 0, false, true);
        Animations.Move(_healthBar, _healthBar.transform.position, _healthBar.transform.position - (new Vector3(1, 0, 0)), 0.5f, 0.8f, false, EaseEffect.linear, 0, false, true);
    }

    /// <summary>
    /// Player health down effect;
    /// </summary>
    public void HealthDownEffect()
    {

        _healthDownRen.enabled = true;
        // The renderer is on only for the fade; the completion callback switches it off, so the
        // effect is invisible between hits.
        Animations.Fade(_healthDownEffect, 1, 0, 1.5f, 0, EaseEffect.linear, 0, false, false, delegate() { _healthDownRen.enabled = false; });
    }

    public void ShowBonusPopUp(int RotationCount)
    {
        if (_ScrGameSceneGUIHanderInstance != null)
        {
            // The bonus shown is 100 plus 100 per rotation, so 2 rotations display +300. When the
            // bounce rotation ends, HideBounsPopUp runs.
            mBonusPopText.text = "Perfect Landing  \n  Bonus  +" + (100 + (100 * RotationCount));
            Animations.Rotate(_BonusPopUp, mVec3BonusPopUpRotation, mVec3BonusPopUpRotation + (new Vector3(0, 0, 170)), 0.5f, 0, EaseEffect.easeOutBounce, 0, false, false, HideBounsPopUp);
        }
    }

    void HideBounsPopUp()
    {

        // Turns back 170 degrees from the current angle, not to the saved one.
        Animations.Rotate(_BonusPopUp, _BonusPopUp.transform.eulerAngles, _BonusPopUp.transform.eulerAngles - (new Vector3(0, 0, 170)), 0.5f, 0.5f);
    }

    void Pause()
    {
        mbPause = true;
    }

    void Resume()
    {
        mbPause = false;
    }

    /// <summary>
    /// Intro end: waits 6 minus the elapsed time, disables the three power-up colliders and fades
    /// the buttons. The blocks are cumulative: a count of 4 runs all three, fading boost three
    /// times and magnet twice, and passes ResetMaterial as a callback in each block. A count of 1
    /// or less calls ResetMaterial at once.
    /// </summary>
    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(6 - time);
        _boostButton.collider.enabled = false;
        _magnetButton.collider.enabled = false;
        _coinMultipierBtn.collider.enabled = false;
        if (DataHadler.MisssionBonusCount > 1)
        {
            FadeOutPowerUpPopUp(_boostText, _boostBuyText, _boostButton, _boostImage, _coinImageBoost, delegate { ResetMaterial(); });
        }
        if (DataHadler.MisssionBonusCount > 2)
        {
            FadeOutPowerUpPopUp(_boostText, _boostBuyText, _boostButton, _boostImage, _coinImageBoost);
            FadeOutPowerUpPopUp(_magnetText, _magnetBuyText, _magnetButton, _magnetImage, _coinImageMagnet, delegate { ResetMaterial(); });
        }
        if (DataHadler.MisssionBonusCount > 3)
        {
            FadeOutPowerUpPopUp(_boostText, _boostBuyText, _boostButton, _boostImage, _coinImageBoost);
            FadeOutPowerUpPopUp(_magnetText, _magnetBuyText, _magnetButton, _magnetImage, _coinImageMagnet);
            FadeOutPowerUpPopUp(_coinMultiplierText, _coinBuyText, _coinMultipierBtn, _coinMultipierImage, _coinImageCoinDoubler, delegate { ResetMaterial(); });
        }
        if (DataHadler.MisssionBonusCount <= 1)
        {
            ResetMaterial();
        }

    }

    /// <summary>
    /// Setting the buttons depending upon power ups 2, 3 or 4
    /// </summary>
    void EnablePowerUp()
    {

        Debug.Log("DataHadler.MisssionBonusCount......."+DataHadler.MisssionBonusCount);

        // Layout by MisssionBonusCount, outside cash play only: 2 shows boost alone, centred at x
        // 0; 3 shows boost and magnet at x -3.5 and 3.5; above 3 shows all three at their own
        // positions. Lower counts, or cash play, activate nothing here.
        if (DataHadler.MisssionBonusCount == 2 && !DataHadler.isCashplay)
        {
            _boostButton.SetActive(true);
            _boostButton.GetComponent<MenuItemEntryAnimation>()._StartPosition.x = 0;
            _boostButton.GetComponent<MenuItemEntryAnimation> ()._EndPosition.x = 0;
            // The pulse base is 0.667 times screen height over 768, so 0.667 on a 768-pixel
            // screen. It scales down by 0.2 for the single button and by 0.1 in the other layouts.
            Animations.Scale(_boostButton, new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1), new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1) - new Vector3(0.2f, 0.2f, 0), 1, 0, EaseEffect.linear, -1, false, true);
        }
        else if (DataHadler.MisssionBonusCount == 3 && !DataHadler.isCashplay)
        {
            _magnetButton.SetActive(true);
            _boostButton.SetActive(true);

            _boostButton.GetComponent<MenuItemEntryAnimation>()._StartPosition.x = -3.5f;
            _boostButton.GetComponent<MenuItemEntryAnimation> ()._EndPosition.x = -3.5f;

            _magnetButton.GetComponent<MenuItemEntryAnimation>()._StartPosition.x = 3.5f;
            _magnetButton.GetComponent<MenuItemEntryAnimation> ()._EndPosition.x = 3.5f;


            Animations.Scale(_boostButton, new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1), new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1) - new Vector3(0.1f, 0.1f, 0), 1, 0, EaseEffect.linear, -1, false, true);
            Animations.Scale(_magnetButton, new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1), new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1) - new Vector3(0.1f, 0.1f, 0), 1, 0, EaseEffect.linear, -1, false, true);

        }
        else  if(DataHadler.MisssionBonusCount > 3 && !DataHadler.isCashplay)
        {

            _coinMultipierBtn.SetActive(true);
            _magnetButton.SetActive(true);
            _boostButton.SetActive(true);

            Animations.Scale(_boostButton, new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1), new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1) - new Vector3(0.1f, 0.1f, 0), 1, 0, EaseEffect.linear, -1, false, true);
            Animations.Scale(_magnetButton, new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1), new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1) - new Vector3(0.1f, 0.1f, 0), 1, 0, EaseEffect.linear, -1, false, true);
            Animations.Scale(_coinMultipierBtn, new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1), new Vector3(0.667f * Screen.height / 768f, 0.667f * Screen.height / 768f, 1) - new Vector3(0.1f, 0.1f, 0), 1, 0, EaseEffect.linear, -1, false, true);
        }
    }

    /// <summary>
    /// If the label is active, it fades alone; otherwise the coin icon and buy text fade, so
    /// whichever pair is showing is what fades. The button and image always fade, and fun runs when
    /// the image fade finishes.
    /// </summary>
    void FadeOutPowerUpPopUp(GameObject powerUpObjectText, GameObject powerUpBuyText, GameObject powerUpBtn, GameObject powerUpImage, GameObject coinImage, ValueChanger.CallBack fun = null)
    {

        // Not to render both controle the coin and text

        if (powerUpObjectText.activeSelf)
        {
            Animations.Fade(powerUpObjectText, 1, 0, 0.5f, 0, EaseEffect.linear, 0, false, false);
        }
        else
        {
            Animations.Fade(coinImage, 1, 0, 0.5f, 0, EaseEffect.linear, 0, false, false);
            Animations.Fade(powerUpBuyText, 1, 0, 0.5f, 0, EaseEffect.linear, 0, false, false);
        }


        Animations.Fade(powerUpBtn, 1, 0, 0.5f, 0, EaseEffect.linear, 0, false, false);
        Animations.Fade(powerUpImage, 1, 0, 0.5f, 0, EaseEffect.linear, 0, false, false, fun);
    }

    /// <summary>
    /// Reseting all the element to default state. 
    /// </summary>
    void ResetMaterial()
    {

        // Slides the side UI groups to x = ±5.1 scaled by width over 1024. Then ends any running
        // boost, sets StartBoost, hides the three power-up buttons and puts _sharedMaterial back
        // on them and their icons.
        Animations.Move(_LeftUiObject, _LeftUiObject.transform.position, new Vector3(-5.1f * (Screen.width / 1024f), _LeftUiObject.transform.position.y, _LeftUiObject.transform.position.z), 1, 0, false, EaseEffect.linear, 0, false, false);
        Animations.Move(_rightUIObject, _rightUIObject.transform.position, new Vector3(5.1f* (Screen.width / 1024f), _rightUIObject.transform.position.y, _rightUIObject.transform.position.z), 1, 0, false, EaseEffect.linear, 0, false, false);

        BoostHandler.Instance.EndBoost();
        DataHadler.StartBoost = true;

        _boostButton.SetActive(false);
        _magnetButton.SetActive(false);
        _coinMultipierBtn.SetActive(false);

        _boostButton.renderer.sharedMaterial = _sharedMaterial;
        _boostImage.renderer.sharedMaterial = _sharedMaterial;

        _magnetButton.renderer.sharedMaterial = _sharedMaterial;
        _magnetImage.renderer.sharedMaterial = _sharedMaterial;

        _coinMultipierImage.renderer.sharedMaterial = _sharedMaterial;

        _coinMultipierBtn.renderer.sharedMaterial = _sharedMaterial;

        _coinImageBoost.renderer.sharedMaterial = _sharedMaterial;
        _coinImageMagnet.renderer.sharedMaterial = _sharedMaterial;
        _coinImageCoinDoubler.renderer.sharedMaterial = _sharedMaterial;

        FadeOutController();
    }

    void FadeOutController()
    {

        // Both controller hints fade out, but only the left fade carries the callback that
        // finishes the intro.
        Animations.Fade(_rigth, 1, 0, 0.5f, 1, EaseEffect.linear, 0, false, false);
        Animations.Fade(_left, 1, 0, 0.5f, 1, EaseEffect.linear, 0, false, false, delegate { ResetControllerMaterial(); });

    }

    /// <summary>
    /// Last intro step: starts fuel draining, sets AnimationSettled so the back key works,
    /// re-enables pause, hides the controller hints, and stops and zeroes the intro timer.
    /// </summary>
    void ResetControllerMaterial()
    {
        // Start the Fuel drain.
        DataHadler.StartFuelDraining = true;

        DataHadler.AnimationSettled = true;
        _PauseButton.SetDisable(false);

        _rigth.SetActive(false);
        _left.SetActive(false);

        _rigth.renderer.sharedMaterial = _sharedMaterial;
        _left.renderer.sharedMaterial = _sharedMaterial;

        mbstartTimer = false;
        time = 0;
    }

    /// <summary>
    /// Picks each power-up's label. The car's free perk shows Free. Otherwise, stock above zero
    /// with no purchase this run shows X and the count, and zero stock after a purchase shows
    /// Activated. Any other combination shows the buy text.
    /// </summary>
    void EnableDefaultText()
    {
        // Boost text
        if (InitialCarProperties.CarOnScreen != CarType.GreenNinja)
        {
            if (DataHadler.BoostCount > 0 && !BoostUsed)
            {
                _boostText.SetActive(true);
                _boostText.GetComponent<TextMesh>().text = "X" + DataHadler.BoostCount;
                _boostBuyText.SetActive(false);
            }
            else if (DataHadler.BoostCount == 0 && BoostUsed)
            {
                _boostText.SetActive(true);
                TextMesh temp = _boostText.GetComponent<TextMesh>();
                temp.fontSize = 30;
                temp.text = "Activated";
                _boostBuyText.SetActive(false);
            }
            else
            {
                _boostText.SetActive(false);
                _boostBuyText.SetActive(true);
            }

        }
        else
        {
            _boostText.GetComponent<TextMesh>().text = "Free";
            _boostText.SetActive(true);
            _boostBuyText.SetActive(false);
        }

        // Magnet text
        if (InitialCarProperties.CarOnScreen != CarType.HammerSlam)
        {
            if (DataHadler.MagnetCOunt > 0 && !MagnetUsed)
            {
                _magnetText.SetActive(true);
                _magnetText.GetComponent<TextMesh>().text = "X" + DataHadler.MagnetCOunt;
                _magnetBuyText.SetActive(false);
            }
            else if (DataHadler.MagnetCOunt == 0 && MagnetUsed)
            {
                _magnetText.SetActive(true);
                TextMesh temp = _magnetText.GetComponent<TextMesh>();
                temp.fontSize = 30;
                temp.text = "Activated";
                _magnetBuyText.SetActive(false);

            }
            else
            {
                _magnetText.SetActive(false);
                _magnetBuyText.SetActive(true);
            }

        }
        else
        {
            _magnetText.GetComponent<TextMesh>().text = "Free";
            _magnetText.SetActive(true);
            _magnetBuyText.SetActive(false);
        }


        // Coin multi
        if (InitialCarProperties.CarOnScreen != CarType.WhiteRhino)
        {

            if (DataHadler.CoinDoubler > 0 && !CoinDoublerUsed)
            {
                _coinMultiplierText.SetActive(true);
                _coinMultiplierText.GetComponent<TextMesh>().text = "X" + DataHadler.CoinDoubler;
                _coinBuyText.SetActive(false);
            }
            else if (DataHadler.CoinDoubler == 0 && CoinDoublerUsed)
            {
                _coinMultiplierText.SetActive(true);
                TextMesh temp = _coinMultiplierText.GetComponent<TextMesh>();
                temp.fontSize = 30;
                temp.text = "Activated";
                _coinBuyText.SetActive(false);

            }
            else
            {
                _coinMultiplierText.SetActive(false);
                _coinBuyText.SetActive(true);
            }
        }
        else
        {
            _coinMultiplierText.GetComponent<TextMesh>().text = "Free";
            _coinMultiplierText.SetActive(true);
            _coinBuyText.SetActive(false);
        }
    }

    void SetPowerButtonText(GameObject powerUpBtnNormalText, GameObject buyText)
    {
        powerUpBtnNormalText.SetActive(true);
        buyText.SetActive(false);
    }

    /// <summary>
    /// Inverted 0 turns the left hint 180 degrees about Y; 1 turns the right one instead. Any other
    /// value leaves both rotations unchanged.
    /// </summary>
    void SetControleBtn()
    {
        if (DataHadler.Inverted == 0)
        {
            _left.transform.eulerAngles = Vector3.up * 180;
            _rigth.transform.eulerAngles = Vector3.up * 0;
        }
        else if (DataHadler.Inverted == 1)
        {
            _left.transform.eulerAngles = Vector3.up * 0;
            _rigth.transform.eulerAngles = Vector3.up * 180;
        }
    }

    /// <summary>
    /// If a game-over flag is still set, waits one second first. Then clears the flag, waits one
    /// frame and releases the car's brake.
    /// </summary>
    IEnumerator StartGame()
    {

        if (DataHadler.GameOver)
        {
            yield return new WaitForSeconds(1f);
        }

        DataHadler.GameOver = false;

        yield return null;
        // Restart the car
        CarController.Inctance.RemoveBreak();
    }

    /// <summary>
    /// Plays the health flash, then waits a frame. If this component still exists, it shows a
    /// random damage message, but only when none is showing. ResetDamageText clears the message
    /// when the scale animation ends, which allows the next one.
    /// </summary>
    public IEnumerator DamagePopup()
    {
        HealthDownEffect();
        yield return null;

        // Unity's overloaded comparison makes a destroyed component equal null, which can happen
        // during the one-frame wait.
        if (this != null)
        {

            if (_damageText.text == string.Empty)
            {
                _damageText.text = DamageDisplayText[Random.Range(0, 5)];

                // Scales from zero to 0.1 scaled by width over 1024 and by height over 768, with
                // an elastic ease.
                Animations.Scale(_damageText.gameObject, Vector3.zero, new Vector3(0.1f * (Screen.width / 1024f), 0.1f * (Screen.height / 768f), 0.1f), 0.9f, 0, EaseEffect.easeOutElastic, 0, false, false, delegate {ResetDamageText();});
            }

        }

    }

    void ResetDamageText()
    {
        _damageText.text = string.Empty;
    }

    /// <summary>
    /// Slides the counter in, then updates the remaining distance every two frames until less than
    /// one whole unit is left. Example: target 1000 with 999.4 travelled gives (int)0.6 = 0, which
    /// ends the loop. A missing static instance breaks out early.
    /// </summary>
    public IEnumerator DisplayNextDestinationText(int endDitance)
    {

        if (_nextDestinationText != null)
        {
            Animations.Move(_nextDestinationText.gameObject, mVec3TextStartPosition, mVec3TextStartPosition - new Vector3(0, 0.8f * (Screen.height / 768f), 0), 0.2f, 0);
            nextDestinationMsgTextRen.enabled = true;
            nextDestinationTextRen.enabled = true;
            mnextDestinationbgRen.enabled = true;
        }

        ScoreHandler instance = ScoreHandler.Instance;

        while ((int)(endDitance - instance.DistanceTravel) > 0)
        {
            if (_ScrGameSceneGUIHanderInstance)
            {
                _nextDestinationText.text = string.Empty + (int)(endDitance - instance.DistanceTravel);
                yield return null;
                yield return null;
            }
            else {
                break;
            }
        }

        // At the target, and only if the game is not over, flashes the camera and asks the path
        // handler to change environment. Then hides the text and slides it back to its start.
        if (_ScrGameSceneGUIHanderInstance)
        {
            _nextDestinationText.text = "0";
            if (!DataHadler.GameOver)
            {
                if (_ScrGameSceneGUIHanderInstance != null)
                {

                    GameManager.Instance.CameraFlash();
                    PathHandlerNew.Instance.ChangeEnvironment();
                }
            }

            nextDestinationMsgTextRen.enabled = false;
            nextDestinationTextRen.enabled = false;
            mnextDestinationbgRen.enabled = false;
            Animations.Move(_nextDestinationText.gameObject, mVec3TextStartPosition - new Vector3(0, 0.8f * (Screen.height / 768f), 0), mVec3TextStartPosition, 0.2f, 0);

        }
    }

    /// <summary>
    /// Static reset between runs: turns the magnet effect off and clears the timer and all three
    /// power-up flags.
    /// </summary>
    public static void ResetPowerUpStatus()
    {
        ParticleManager._Instance.ActivateMagnet(false, CarController._ScrCarController.Magnet, CarController._ScrCarController._OffsetManger);
        time = 0;
        MagnetUsed = false;
        BoostUsed = false;
        CoinDoublerUsed = false;
    }

    /// <summary>
    /// Adds 500 to the landing bonus, this game's coins and the total coins, and refreshes the coin
    /// text at once rather than waiting for Update. Then plays the extra effect and hides all ten
    /// fillers.
    /// </summary>
    void PerfectLandingBonus()
    {

        DataHadler.landingBonusAmount += 500;
        DataHadler.OneGameCoinCollected += 500;
        DataHadler.TotalCoinCollected += 500;

        mCoinCollected.text = string.Empty + DataHadler.OneGameCoinCollected;

        GameManager.Instance._PerfectLandingExtraEffect.ActivateAnimation();
        for (int i = 0; i < 10; i++)
        {
            _CicleFillerObjects[i].renderer.enabled = false;
        }
    }

    /// <summary>
    /// Picks one of three messages with Random.Range(0, 3), which gives index 0 to 2, and moves the
    /// text by pos. On completion, HideInstruction moves it back by the same offset.
    /// </summary>
    void ShowInstruction(Vector3 pos)
    {

        string[] InstructionString = { "Do more FLIPS,\n get more SCORE", "Play safe,\n long distance have their benefits", "Hit those PERFECT LANDINGS and,\n SCORE MORE!!!!" };

        _instruction.GetComponent<TextMesh>().text = InstructionString[Random.Range(0, 3)];
        Animations.Move(_instruction, _instruction.transform.position, _instruction.transform.position + pos, 1, 1, false, EaseEffect.linear, 0, false, false, delegate {HideInstruction(pos);});
    }

    void HideInstruction(Vector3 pos)
    {
        Animations.Move(_instruction, _instruction.transform.position, _instruction.transform.position - pos, 1, 4, false, EaseEffect.linear, 0, false, false);
    }

    /// <summary>
    /// true makes every state mesh red. false makes normal, selected and hover green but keeps the
    /// disabled state red.
    /// </summary>
    void FuelColor(bool enable)
    {
        if (enable)
        {
            _fuelIndicatorBtn.GetComponent<MeshFilter>().mesh = _redMesh;

            _fuelIndicatorBtn._NormalStateMesh = _redMesh;
            _fuelIndicatorBtn._SelectedStateMesh = _redMesh;
            _fuelIndicatorBtn._HoverStateMesh = _redMesh;
            _fuelIndicatorBtn._DisableStateMesh = _redMesh;
        }
        else
        {
            _fuelIndicatorBtn.GetComponent<MeshFilter>().mesh = _greenMesh;

            _fuelIndicatorBtn._NormalStateMesh = _greenMesh;
            _fuelIndicatorBtn._SelectedStateMesh = _greenMesh;
            _fuelIndicatorBtn._HoverStateMesh = _greenMesh;
            _fuelIndicatorBtn._DisableStateMesh = _redMesh;
        }
    }

    /// <summary>
    /// Sets AnimationSettled here only on a return to gameplay; on first entry,
    /// ResetControllerMaterial sets it at the end of the intro.
    /// </summary>
    public override void OnEntryAnimationComplete()
    {
        if (DataHadler.LastSelectedScreen == PrevScreen.GamePlay)
        {
            DataHadler.AnimationSettled = true;
        }
    }

    /// <summary>
    /// Unity calls this with false when the app resumes; in cash play the session is stopped at
    /// that point.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (DataHadler.isCashplay)
            {
                CashPlayHandler.Instance.StopSession();
            }
        }
    }

}
