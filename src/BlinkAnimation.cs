using UnityEngine;

/// <summary>
/// The curtain over a screen change: its two doors close over the view, hold, and open again,
/// with a text shown meanwhile. Its doors carry ScaleBlinkDoor.
/// </summary>
public class BlinkAnimation : MonoBehaviour
{
	public static BlinkAnimation Instance;

	public Transform _topDoor;
	public Transform _bottomDoor;
	public TextMesh _blinkText;

	private float mfDoorTime = 0.15f;
	private Vector3 mVec3Position;
	private Vector3 mVec3Rotation;

	void Awake()
	{
		Instance = this;
		// Its own place, in front of the play screen; SetPosition moves it for one blink only.
		mVec3Position = transform.localPosition;
		mVec3Rotation = transform.localEulerAngles;
		_blinkText.renderer.enabled = false;
	}

	public void BlinkText(string pstrText)
	{
		_blinkText.text = pstrText;
	}

	/// <summary>
	/// Puts the curtain on a slot of the menu circle, just in front of the screen there.
	/// </summary>
	public void SetPosition(int slot)
	{
		transform.position = CirclePoint.DefaultPosition(13.5f, slot);
		transform.eulerAngles = new Vector3(0, CirclePoint.DefaultRotation(slot), 0);
	}

	/// <summary>
	/// Closes the doors, holds them closed for pfHoldTime seconds, then opens them.
	/// </summary>
	public void PlayAnimation(float pfHoldTime)
	{
		_blinkText.renderer.enabled = true;
		Animations.Move(_topDoor.gameObject, OpenPosition(_topDoor, 1), ClosedPosition(_topDoor), mfDoorTime, 0, true);
		Animations.Move(_bottomDoor.gameObject, OpenPosition(_bottomDoor, -1), ClosedPosition(_bottomDoor), mfDoorTime, 0, true,
			EaseEffect.linear, 0, false, false, delegate { OpenDoors(pfHoldTime); });
	}

	void OpenDoors(float pfHoldTime)
	{
		Animations.Move(_topDoor.gameObject, ClosedPosition(_topDoor), OpenPosition(_topDoor, 1), mfDoorTime, pfHoldTime, true);
		Animations.Move(_bottomDoor.gameObject, ClosedPosition(_bottomDoor), OpenPosition(_bottomDoor, -1), mfDoorTime, pfHoldTime, true,
			EaseEffect.linear, 0, false, false, Opened);
	}

	void Opened()
	{
		_blinkText.renderer.enabled = false;
		transform.localPosition = mVec3Position;
		transform.localEulerAngles = mVec3Rotation;
	}

	/// <summary>
	/// Doors meet at the centre line when closed and rest just off the view (3.84 units at a
	/// 768-pixel height) when open, like the loading screen's doors.
	/// </summary>
	private Vector3 ClosedPosition(Transform pDoor)
	{
		return new Vector3(0, 0, pDoor.localPosition.z);
	}

	private Vector3 OpenPosition(Transform pDoor, int piSide)
	{
		return new Vector3(0, piSide * 3.84f * Screen.height / 768f, pDoor.localPosition.z);
	}
}
