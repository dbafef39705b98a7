/*
 * Drives the settings screen. Start places the screen at slot 3 of CirclePoint's five-slot circle,
 * shows the stored control, sound and notification choices, and takes the GUI camera from the
 * screen handler. Going back or to the shop turns that camera about Y while the next screen loads
 * with a 0.8 second delay, and CameraSettled sets DataHadler.AnimationSettled again when the turn
 * ends. Each toggle flips a 0/1 value and then calls its Set method, which both shows the matching
 * button art and applies the setting.
 */
using UnityEngine;

public class SettingHandler : GUIItemsHandler
{
    public Transform _Camera;
    public Transform _check;
    public GameObject _normal;
    public GameObject _inverted;
    public GameObject _unmute;
    public GameObject _mute;
    public TextMesh _coinCollected;
    public TextMesh _notificationText;
    public NormalGUIButton _PlaceHolder1;
    public NormalGUIButton _PlaceHolder2;
    public NormalGUIButton _PlaceHolder3;
    public Transform[] _checkBox;

    Environment meCurrentSelectedEnvironment;

    SoundHandler shInstance;

    void Awake()
    {
		DataHadler.SendToGAScreen("Setting");
    }
	
    void Start()
    {
        shInstance = SoundHandler.Instance;
        Init();
        gameObject.name = "Settings";
        SetControleBtn();
        SetSoundBtn();
        SetNotificationStatus();
        _coinCollected.text = string.Empty + DataHadler.TotalCoinCollected;
        // Slot 3 gives 72 × 3.5 = 252 degrees, and the Y rotation below uses the same angle so the
        // screen lines up with its circle position.
        transform.position = CirclePoint.DefaultPosition(14.5f, 3);
        transform.eulerAngles = new Vector3(0, CirclePoint.DefaultRotation(3), 0);
        // Assigned at Start, so any camera set in the inspector is replaced.
        _Camera = _ScreenHandler._GUICamera.transform;
    }

    void Update()
    {
        // Escape mirrors BtnBack, but only while AnimationSettled is true; it is cleared here and
        // set again by CameraSettled after the 0.8 second turn.
        if (Input.GetKeyDown(KeyCode.Escape) && DataHadler.AnimationSettled)
        {
            DataHadler.AnimationSettled = false;
            shInstance.PlayAudio(shInstance.bcNormal, true);
            // 144 degrees is two of CirclePoint's 72-degree slots.
            Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + new Vector3(0, 144, 0), 0.8f, 0.0f,
                EaseEffect.easeOutBack, 0, false, false, CameraSettled);
            _ScreenHandler.LoadScreen("MainMenu", true, 0.8f);
        }
    }

    public override void OnSelectedEvent(GameObject item)
    {
        if (meState == ObjectAnimationState.Settled)
        {
            // Both the screen's own state and the shared AnimationSettled flag must allow input,
            // so taps during a camera turn are ignored.
            if (DataHadler.AnimationSettled)
            {
                switch (item.name)
                {
                    case "BtnBack":
                        DataHadler.AnimationSettled = false;
                        shInstance.PlayAudio(shInstance.bcNormal, true);
                        Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + new Vector3(0, 144, 0), 0.8f, 0.0f,
                            EaseEffect.easeOutBack, 0, false, false, CameraSettled);
                        _ScreenHandler.LoadScreen("MainMenu", true, 0.8f);
                        break;
                    case "BtnAdd":
                        DataHadler.AnimationSettled = false;
                        shInstance.PlayAudio(shInstance.bcNormal, true);
                        // 216 degrees is three 72-degree slots.
                        Animations.Rotate(_Camera.gameObject, _Camera.eulerAngles, _Camera.eulerAngles + new Vector3(0, 216, 0), 0.8f, 0.0f,
                            EaseEffect.easeOutBack, 0, false, false, CameraSettled);
                        _ScreenHandler.LoadScreen("ShopScreen", true, 0.8f);
                        break;
                    // Unlike Back and Add, Credit neither clears AnimationSettled nor turns the
                    // camera; it loads the credit screen behind the blink shown at slot 3.
                    case "BtnCredit":
                        shInstance.PlayAudio(shInstance.bcNormal, true);
                        BlinkAnimation.Instance.BlinkText("Credit");
                        BlinkAnimation.Instance.SetPosition(3);
                        BlinkAnimation.Instance.PlayAnimation(0.3f);
                        _ScreenHandler.LoadScreen("CreditScreen", false, 0);
                        break;
                    case "BtnControle":
                        shInstance.PlayAudio(shInstance.bcNormal, true);
                        // Values other than 0 or 1 are left as they are, but InputHandler.Inverted
                        // and SetControleBtn are still called.
                        if (DataHadler.Inverted == 0)
                        {
                            DataHadler.Inverted = 1;
                        }
                        else if (DataHadler.Inverted == 1)
                        {
                            DataHadler.Inverted = 0;
                        }
                        InputHandler.Inverted();
                        SetControleBtn();
                        break;
                    case "BtnNotification":
                        shInstance.PlayAudio(shInstance.bcNormal, true);
                        // Status 0 means on: SetNotificationStatus shows "ON" and enables
                        // notifications for 0, and shows "OFF" and disables them for 1.
                        if (NotificationHandler.NotificationStaus == 0)
                        {
                            NotificationHandler.NotificationStaus = 1;
                        }
                        else if (NotificationHandler.NotificationStaus == 1)
                        {
                            NotificationHandler.NotificationStaus = 0;
                        }
                        SetNotificationStatus();
                        break;
                    case "BtnSound":
                        shInstance.PlayAudio(shInstance.bcNormal, true);
                        // The click plays before the flag changes. Both branches set the volume to
                        // 0 here, and SetSoundBtn then sets the final volume: 1 for MuteSound 0
                        // and 0 for MuteSound 1.
                        if (DataHadler.MuteSound == 0)
                        {
                            AudioListener.volume = 0;
                            DataHadler.MuteSound = 1;
                        }
                        else if (DataHadler.MuteSound == 1)
                        {
                            AudioListener.volume = 0;
                            DataHadler.MuteSound = 0;
                        }
                        SetSoundBtn();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    


    /// <summary>
    /// For values other than 0 or 1 neither branch runs, and both objects keep their current active
    /// state.
    /// </summary>
    void SetControleBtn()
    {
        if (DataHadler.Inverted == 0)
        {
            _normal.SetActive(true);
            _inverted.SetActive(false);
            
        }
        else if (DataHadler.Inverted == 1)
        {
            _normal.SetActive(false);
            _inverted.SetActive(true);
        }
    }

    /// <summary>
    /// Applies the volume as well as the icons, so calling this from Start also restores the stored
    /// mute state on entry.
    /// </summary>
    void SetSoundBtn()
    {
        if (DataHadler.MuteSound == 0)
        {
            AudioListener.volume = 1;
            _unmute.SetActive(true);
            _mute.SetActive(false);
        }
        else if (DataHadler.MuteSound == 1)
        {
            AudioListener.volume = 0;
            _unmute.SetActive(false);
            _mute.SetActive(true);
        }
    }

    /// <summary>
    /// Called from Start as well, so notifications are enabled or disabled again each time the
    /// screen opens.
    /// </summary>
    void SetNotificationStatus()
    {
        if (NotificationHandler.NotificationStaus == 0)
        {
            _notificationText.text = "ON";
                NotificationHandler.EnableNotification();
        }
        else if (NotificationHandler.NotificationStaus == 1)
        {
            _notificationText.text = "OFF";
                NotificationHandler.DisableNotification();
        }
    }

    /// <summary>
    /// Completion callback for both camera turns; it lets Escape and the buttons work again.
    /// </summary>
    void CameraSettled()
    {
        DataHadler.AnimationSettled = true;
    }
}
