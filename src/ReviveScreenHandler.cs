/*
 * Runs a timed revive offer after a crash. Start fills in the best distance, coins and revive
 * price from DataHadler, and raises the revive count unless the player is coming back from the
 * shop; after one second Update begins the ring countdown. Each step, RingAnimation, clears
 * isAnimate, advances Count and turns three rings, and the right ring's completion callback,
 * DisplayCountDOwn, moves the number to the next ring and re-arms isAnimate, so the steps run
 * strictly one after another. When Count reaches 9 the game-over screen loads. Buttons and Escape
 * stop the rings and lead to game over, the shop, or a paid revive through the Revive coroutine.
 */
using UnityEngine;
using System.Collections;

public class ReviveScreenHandler : GUIItemsHandler
{
    /// <summary>
    /// Static, so the count survives reloading this screen: it is reset on giving up, on timing out
    /// and on a paid revive, but not on going to the shop, so a return from the shop resumes the
    /// countdown at the same step.
    /// </summary>
    private static int Count = 0;
    public GameObject _coinBtn;
    public TextMesh _coinCollected;
    public TextMesh _countDownText;
    public TextMesh _bestText;
    public TextMesh _coinRevive;
    public TextMesh _Msg;
    public Transform _topRing;
    public Transform _leftRing;
    public Transform _rightRing;

    /// <summary>
    /// Anchors at the top, right and left rings, picked by Count % 3, so the number moves top,
    /// right, left, top and so on.
    /// </summary>
    private Vector3[] mVec3TextPosition = new Vector3[3];
    Vector3 mVec3EndPoint;
    bool isAnimate;
    bool loadGameOverScreen;
    /// <summary>
    /// Set by every button and by Escape; PlaySound reads it so a gear sound already scheduled does
    /// not play after the player has acted.
    /// </summary>
    bool btnClecked;

    private SoundHandler shInstance;

    void Awake()
    {
		DataHadler.SendToGAScreen("Revive");
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
    }
	private static Vector3 mVec3StartPoint = Vector3.zero;
   
    void Start()
    {
        GameManager.Instance.SoundControle(0.5f);
        shInstance = SoundHandler.Instance;
        _bestText.text = "BEST: " + (int)DataHadler.BestDistance + "m";
        if (ScoreHandler.Instance.DistanceTravel < DataHadler.BestDistance)
        {
            _Msg.text = "YOU ARE " + ((int)DataHadler.BestDistance - (int)ScoreHandler.Instance.DistanceTravel) + "m AWAY FROM YOUR BEST";
        }
        else
        {
            _Msg.text = string.Empty;
        }

        // Each new offer raises the price shown below, which is 500 × ReviveCount: the third offer
        // costs 1500 coins. A return from the shop keeps the price unchanged.
        if (DataHadler.LastSelectedScreen != PrevScreen.ShopScreen)
        {
            DataHadler.ReviveCount++;
        }

        Init();
        // Scales -1.3 by screen height over 768, giving -2.6 at 1536 pixels high.
        mVec3EndPoint.y = -1.3f * (Screen.height / 768.0f);
        _coinCollected.text = (string.Empty + DataHadler.TotalCoinCollected);
        _coinRevive.text = (string.Empty + (500 * DataHadler.ReviveCount));


        mVec3TextPosition[0] = new Vector3(_topRing.transform.position.x, _topRing.transform.position.y, -0.8f);
        mVec3TextPosition[1] = new Vector3(_rightRing.transform.position.x, _rightRing.transform.position.y, -0.8f);
        mVec3TextPosition[2] = new Vector3(_leftRing.transform.position.x, _leftRing.transform.position.y, -0.8f);
        // Restores the number for the current Count: after a shop return at Count 4 it shows 5 at
        // the right ring, since 4 % 3 is 1.
        _countDownText.transform.position = mVec3TextPosition[Count % 3];
        _countDownText.text = (string.Empty + (9 - Count));
        // No ring step runs until StartAnimatiom sets isAnimate one second from now.
        StartCoroutine(StartAnimatiom());

        Animations.Scale(_coinBtn, _coinBtn.transform.localScale,
                   _coinBtn.transform.localScale - new Vector3(0.05f, 0.05f, 0), 0.4f, 1.3f, EaseEffect.easeInOutQuad, -1, false, true,
                   null);
       
    }

    public override void OnSelectedEvent(GameObject item)
    {
        // Taps are ignored until the screen's own entry state is Settled.
        if (meState == ObjectAnimationState.Settled)
        {
            switch (item.name)
            {
                // Giving up resets Count so the next revive screen starts again from 9.
                case "BtnTap":
                    btnClecked = true;
                    shInstance.PlayAudio(shInstance.bcNormal, true);
                    isAnimate = false;
                    StopAniamtion();
                    Count = 0;
                    DataHadler.LastSelectedScreen = PrevScreen.Revive;
                    BlinkAnimation.Instance.BlinkText("GameOver");
                    BlinkAnimation.Instance.PlayAnimation(0.3f);
                    _ScreenHandler.LoadScreen("GameOver", false, 0);
                    break;
                case "BtnAdd":
                    btnClecked = true;
                    shInstance.PlayAudio(shInstance.bcNormal, true);
                    isAnimate = false;
                    StopAniamtion();
                    DataHadler.LastSelectedScreen = PrevScreen.Revive;
                    _ScreenHandler.LoadScreen("ShopScreen", false, 0);
                    break;
                case "BtnCoin":
                    btnClecked = true;
                    isAnimate = false;
                    StopAniamtion();
                    // The price is worked out again from the same formula used in Start, so the
                    // check matches the number shown; with ReviveCount 2 the player needs at least
                    // 1000 coins.
                    if (DataHadler.TotalCoinCollected >= 500 * DataHadler.ReviveCount)
                    {
						DataHadler.SendToGA("Fuel Recharge",string.Empty+DataHadler.ReviveCount, string.Empty, string.Empty+(500 * DataHadler.ReviveCount));
                        shInstance.PlayAudio(shInstance.bcSuccessfulPurchase, true);
                        Count = 0;
                        MissionData.ReviveCountValue++;
                        MissionData.ReviveCountValue3Total++;
                        DataHadler.TotalCoinCollected -= 500 * DataHadler.ReviveCount;
                        _coinCollected.text = string.Empty + DataHadler.TotalCoinCollected;
                        BlinkAnimation.Instance.PlayAnimation(0.3f);
                        // The coins are taken and the count reset before the revive starts, and
                        // the revive itself runs a quarter second later in the coroutine.
                        StartCoroutine(Revive());
                    }
                    else
                    {
                        shInstance.PlayAudio(shInstance.bcInsufficientCoins, true);
                        DataHadler.LastSelectedScreen = PrevScreen.Revive;
                        BlinkAnimation.Instance.BlinkText("Shop");
                        BlinkAnimation.Instance.PlayAnimation(0.3f);
                        _ScreenHandler.LoadScreen("ShopScreen", false, 0);
                    }
                    break;
            }
        }
    }

    void Update() 
    {
        // Escape acts like BtnTap but only after OnEntryAnimationComplete has set
        // AnimationSettled; clearing that flag first stops a second press from loading the screen
        // again.
        if (Input.GetKeyDown(KeyCode.Escape) && DataHadler.AnimationSettled)
        {
            DataHadler.AnimationSettled = false;
            btnClecked = true;
            shInstance.PlayAudio(shInstance.bcNormal, true);
            isAnimate = false;
            StopAniamtion();
            Count = 0;
            DataHadler.LastSelectedScreen = PrevScreen.Revive;
            BlinkAnimation.Instance.BlinkText("GameOver");
            BlinkAnimation.Instance.PlayAnimation(0.3f);
            _ScreenHandler.LoadScreen("GameOver", false, 0);
        }
        // isAnimate is true only between the end of one step and the start of the next, so a step
        // begins once rather than on every frame.
        if (isAnimate)
        {
            // Count goes from 0 to 9 over nine steps and the text from 9 down to 0; when the step
            // that shows 0 completes, the next frame takes the else branch and loads game over.
            if (Count < 9)
            {
                RingAnimation();
            }
            else
            {
                DataHadler.LastSelectedScreen = PrevScreen.Revive;
                DisableAllBtn();
                LoadGameOverScreen();
                isAnimate = false;
                Count = 0;
            }
        }
    }

    private void LoadGameOverScreen()
    {
        BlinkAnimation.Instance.BlinkText("GameOver");
        BlinkAnimation.Instance.PlayAnimation(0.3f);
        _ScreenHandler.LoadScreen("GameOver", false, 0);
    }

    /// <summary>
    /// Resets the path, car health, fuel and car in that order, then marks gameplay as the last
    /// screen before loading the gameplay GUI.
    /// </summary>
    IEnumerator Revive()
    {
        yield return new WaitForSeconds(0.25f);
        PathHandlerNew.Instance.RevivePath();
        CarDamageHandler.Instance.ResetCarHealth();
        FuelHandler.Instance.ResetFuel();
        CarController.Inctance.ReviveCar();
        DataHadler.LastSelectedScreen = PrevScreen.GamePlay;
        _ScreenHandler.LoadScreen("GamePlayGUIScreen", true, 0);
    }

    IEnumerator StartAnimatiom()
    {
        yield return new WaitForSeconds(1f);
        isAnimate = true;
    }

    


    /// <summary>
    /// isAnimate is cleared before the rings turn, so Update starts nothing new until
    /// DisplayCountDOwn runs; only the right ring carries that callback. The top ring turns -45
    /// degrees about Z and the other two turn +45.
    /// </summary>
    private void RingAnimation()
    {
        StartCoroutine(PlaySound(0.5f));
        isAnimate = false;
        Count++;
        Animations.Rotate(_topRing.gameObject, _topRing.eulerAngles, _topRing.eulerAngles + new Vector3(0, 0, -45), 0.4f, 0.5f, EaseEffect.easeOutBack, 0, false, false, null);
        Animations.Rotate(_leftRing.gameObject, _leftRing.eulerAngles, _leftRing.eulerAngles + new Vector3(0, 0, 45), 0.4f, 0.5f, EaseEffect.easeOutBack, 0, false, false, null);
        Animations.Rotate(_rightRing.gameObject, _rightRing.eulerAngles, _rightRing.eulerAngles + new Vector3(0, 0, 45), 0.4f, 0.5f, EaseEffect.easeOutBack, 0, false, false, DisplayCountDOwn);
    }

    void DisplayCountDOwn()
    {
        
        _countDownText.transform.position = mVec3TextPosition[Count % 3];
        _countDownText.text = (string.Empty + (9 - Count));
        isAnimate = true;
    }

    void StopAniamtion()
    {
        Animations.StopAnimation(_topRing.gameObject);
        Animations.StopAnimation(_leftRing.gameObject);
        Animations.StopAnimation(_rightRing.gameObject);
    }

    /// <summary>
    /// Plays the gear sound after a delay, unless a button or Escape was used in the meantime.
    /// </summary>
    IEnumerator PlaySound(float time = 0.5f)
    {
        yield return new WaitForSeconds(time);
        if (!btnClecked)
        {
            shInstance.PlayAudio(shInstance.rsReviveGear, true);
        }
    }

    /// <summary>
    /// Turns on Escape handling in Update once the entry animation has finished.
    /// </summary>
    public override void OnEntryAnimationComplete()
    {
        
            DataHadler.AnimationSettled = true;
    }

}
