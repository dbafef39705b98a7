using UnityEngine;

/// <summary>
/// A screen item that slides from _StartPosition to _EndPosition (local positions) when its screen
/// enters, and back when it leaves.
/// </summary>
public class MenuItemEntryAnimation : MonoBehaviour
{
	public Vector3 _StartPosition;
	public Vector3 _EndPosition;
	public Spawn _Spawn = new Spawn();

	[System.Serializable]
	public class Spawn
	{
		public float _Delay;
		public float _Duration;
	}

	/// <summary>
	/// Starts the entry move and returns the seconds until the item is in.
	/// </summary>
	public float PlayEntry()
	{
		if (_Spawn._Delay <= 0 && _Spawn._Duration <= 0)
		{
			transform.localPosition = _EndPosition;
			return 0;
		}
		transform.localPosition = _StartPosition;
		Animations.Move(gameObject, _StartPosition, _EndPosition, _Spawn._Duration, _Spawn._Delay, true);
		return _Spawn._Delay + _Spawn._Duration;
	}

	/// <summary>
	/// Starts the move back out and returns its seconds.
	/// </summary>
	public float PlayExit()
	{
		Animations.Move(gameObject, _EndPosition, _StartPosition, _Spawn._Duration, 0, true);
		return _Spawn._Duration;
	}
}
