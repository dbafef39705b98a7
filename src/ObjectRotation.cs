using UnityEngine;

/// <summary>
/// The main menu's turntable: turns the truck on show slowly about y.
/// </summary>
public class ObjectRotation : MonoBehaviour {
	
	public Transform _player;
	public float _Speed = 20f;// degrees per second
	
	private Transform mPlayer;
	private Vector3 mStartAngles;
	private float mfAngle;
	
	void Update () {
		// MainMenuHandler hands over the first truck without ResetValue.
		if(mPlayer != _player)
		{
			ResetValue();
		}
		mfAngle = (mfAngle + _Speed * Time.deltaTime) % 360f;
		_player.eulerAngles = mStartAngles + new Vector3(0f, mfAngle, 0f);
	}
	
	/// <summary>
	/// Restarts the turn from the current angles of the truck now in _player.
	/// </summary>
	public void ResetValue()
	{
		mPlayer = _player;
		mStartAngles = _player.eulerAngles;
		mfAngle = 0f;
	}
}
