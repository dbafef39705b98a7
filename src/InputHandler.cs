/*
 * Turns a held mouse button or touch into a static steering value that other code reads through
 * GetInput. Each frame, Update casts a ray from _Camera through the pointer. A hit on an object
 * tagged TP steers toward -1 or 1 depending on which half of the screen is pressed, with the
 * halves swapped when mbInverted is set. Letting go makes the value drift back. All state is
 * static, so every instance shares one value, and TouchEnable is set by a new press or a TP hit
 * and cleared by a BtnBoost hit while the game is not over.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour
{
    static float mfTouchValue = 0;
    public Camera _Camera;
    public LayerMask _layer = -1;

    public static InputHandler instance;
    float mfTouchSenstivity = 1.5f;
    RaycastHit RayHit;
    GameObject mObCurSelectedObj;
    static int miDir;
    static bool mbTouchEnable;
    float mfLeftRamp, mfRightRamp;
    static bool mbInverted;

    public CarController carinstance;
    // Use this for initialization
    void Start()
    {
        instance = this;
        // This overrides any mask set in the Inspector; -1 sets every bit, so the raycast tests
        // all layers.
        _layer.value = -1;
        // The inverted setting is read only here and in Inverted(), so after the setting changes,
        // Inverted() must be called before Update sees it.
        if (DataHadler.Inverted == 1)
        {
            mbInverted = true;
        }
        else
        {
            mbInverted = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            mbTouchEnable = true;

        if (Input.GetMouseButton(0))
        {
            // The ray reaches 50 units. A miss leaves the steering value unchanged for this frame
            // while the button stays held, because the release branch below does not run.
            if (Physics.Raycast(_Camera.ScreenPointToRay(Input.mousePosition), out RayHit, 50f, _layer.value))
            {

                mObCurSelectedObj = RayHit.collider.gameObject;
                if (mObCurSelectedObj.CompareTag("TP"))
                {
                    mbTouchEnable = true;

                    if (!mbInverted)
                    {
                        // Screen.width / 2 is integer division, so a width of 1081 gives 540; a
                        // pointer x below that steers toward -1.
                        if (Input.mousePosition.x < Screen.width / 2)
                        {
                            // The ramp grows by 1.5 per second toward 1.3 and is used as the Lerp
                            // factor. Lerp clamps the factor to 1, so after about 0.67 s of
                            // holding, the value equals -1. At 60 fps the first frame uses t of
                            // about 0.025, which moves 0.3 to about 0.27.
                            mfLeftRamp = Mathf.MoveTowards(mfLeftRamp, 1.3f, (mfTouchSenstivity * Time.deltaTime));
                            mfTouchValue = Mathf.Lerp(mfTouchValue, -1, mfLeftRamp);
                        }
                        else
                        {
                            // Each side keeps its own ramp, so moving to the other half while
                            // still holding continues from that side's ramp rather than starting
                            // over.
                            mfRightRamp = Mathf.MoveTowards(mfRightRamp, 1.3f, (mfTouchSenstivity * Time.deltaTime));
                            mfTouchValue = Mathf.Lerp(mfTouchValue, 1, mfRightRamp);
                        }
                    }
                    else
                    {
                        // Inverted mode swaps the halves: the right half now drives toward -1 and
                        // the left half toward 1.
                        if (Input.mousePosition.x > Screen.width / 2)
                        {
                            mfLeftRamp = Mathf.MoveTowards(mfLeftRamp, 1.3f, (mfTouchSenstivity * Time.deltaTime));
                            mfTouchValue = Mathf.Lerp(mfTouchValue, -1, mfLeftRamp);
                        }
                        else
                        {
                            mfRightRamp = Mathf.MoveTowards(mfRightRamp, 1.3f, (mfTouchSenstivity * Time.deltaTime));
                            mfTouchValue = Mathf.Lerp(mfTouchValue, 1, mfRightRamp);
                        }
                    }

                }
                else if (mObCurSelectedObj.CompareTag("BtnBoost"))
                {
                    if (!DataHadler.GameOver)
                    {
                        mbTouchEnable = false;
                    }
                }
            }
        }
        else
        {
            // On release both ramps reset, so the next press starts gently. The value moves toward
            // 0.3 at 2 units per second; from -1 that takes 0.65 s.
            mfLeftRamp = 0;
            mfRightRamp = 0;
            mfTouchValue = Mathf.MoveTowards(mfTouchValue, .3f, 2 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Returns the last value computed by Update; it is 0 before the first press.
    /// </summary>
    public static float GetInput
    {
        get
        {
            return mfTouchValue;
        }
    }

    /// <summary>
    /// Re-reads the saved setting into the shared flag; any value other than 1 means not inverted.
    /// </summary>
    public static void Inverted()
    {
        if (DataHadler.Inverted == 1)
        {
            mbInverted = true;
        }
        else
        {
            mbInverted = false;
        }
    }

    /// <summary>
    /// Plain static storage with no logic of its own.
    /// </summary>
    public static int Direction
    {
        set
        {
            miDir = value;
        }
        get
        {
            return miDir;
        }
    }

    /// <summary>
    /// Shared flag that Update sets on each new press or TP hit and clears on a BtnBoost hit while
    /// the game is still running.
    /// </summary>
    public static bool TouchEnable
    {
        set
        {
            mbTouchEnable = value;
        }
        get
        {
            return mbTouchEnable;
        }
    }

}
