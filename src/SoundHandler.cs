/*
 * Plays sound effects through one AudioSource on the same GameObject, reached by other code
 * through the static Instance that Awake sets. The public clips are assigned in the Inspector and
 * passed to PlayAudio by callers.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour
{
    public static SoundHandler Instance = null;

    public AudioClip bcNormal;

    public AudioClip bcInsufficientCoins;

    public AudioClip bcSuccessfulPurchase;

    public AudioClip bcCarSwitching;

    public AudioClip bcMoney;

    public AudioClip dbPullBack;

    public AudioClip dbRoll;

    public AudioClip dbCollide;

    public AudioClip dbDailyBonusWin;

    public AudioClip gpIntroSound;

    public AudioClip gpCoinCollected;

    public AudioClip gpFuelCollection;

    public AudioClip gpHeadStart;

    public AudioClip gpCarRevving;

    public AudioClip gpDamage;

    public AudioClip gpPowerUpActivation;

    public AudioClip gpCarBlast;

    public AudioClip gpBoostActivated;

    public AudioClip gpLessFuel;

    public AudioClip gpScorePopUp;

    public AudioClip rsReviveGear;

    public AudioClip goNoIncrease;

    public AudioClip goHighScore;

    public AudioClip goRotateText;

    public AudioClip goMissionComplete;

    public AudioClip goMissionBonus;

    public AudioClip tranDoor;

    public AudioClip tranFlash;

    public AudioClip PurSuccess;

    AudioSource maudio;

    void Awake()
    {
        Instance = this;
        // The component is looked up by type name; without an AudioSource on this object, maudio
        // is null and PlayAudio throws.
        maudio = (AudioSource)GetComponent("AudioSource");

    }

    public void PlayAudio( AudioClip clip, bool play=true)
    {
        if (play)
        {
            // Swapping the clip on the single source stops any sound still playing, so only one
            // effect is heard at a time; play=false skips everything.
            maudio.clip = clip;
            maudio.Play();
        }
    }
}
