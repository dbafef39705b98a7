/*
 * Runs once per scene load. It sets the global volume from the saved mute setting, writes the same
 * character set into six TextMesh objects, and then destroys its own GameObject in Start.
 */
using UnityEngine;

public class TextInitializer : MonoBehaviour
{
    public TextMesh _dummyText;
    public TextMesh _dummyWhiteText;
    public TextMesh _dummyRedText;
    public TextMesh _dummyBlueText;
    public TextMesh _dummyBlackText;
    public TextMesh _dummyGreenText;
    void Awake()
    {
        // MuteSound 0 gives full volume; any other value sets the global listener volume to 0.
        if (DataHadler.MuteSound == 0)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }

        _dummyText.text = "123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ+-*/.$@.:,;()&";
        _dummyWhiteText.text = "123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ+-*/.$@.:,;()&";
        _dummyRedText.text = "123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ+-*/.$@.:,;()&";
        _dummyBlueText.text = "123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ+-*/.$@.:,;()&";
        _dummyBlackText.text = "123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ+-*/.$@.:,;()&";
        _dummyGreenText.text = "123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ+-*/.$@.:,;()&";

    }
    // Use this for initialization
    void Start()
    {
        // Awake has already run by this point, so the volume and text changes are in place before
        // the object is removed.
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
