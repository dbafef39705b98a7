using UnityEngine;

/// <summary>
/// Starts tweens and countdowns on objects. Each tween is a ValueChanger added to the animated
/// object; a new tween of the same kind on that object replaces the running one without calling
/// it back.
/// </summary>
public static class Animations
{
	/// <summary>
	/// Moves obj from from to to (localPosition when isLocal, else position). loops: 0 once, -1 for
	/// ever, n more times; pingPong goes there and back each loop; callBack runs once at the end.
	/// </summary>
	public static void Move(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, bool isLocal = false,
		EaseEffect ease = EaseEffect.linear, int loops = 0, bool reserved = false, bool pingPong = false, ValueChanger.CallBack callBack = null)
	{
		Begin(obj, isLocal ? ValueChanger.Kind.LocalMove : ValueChanger.Kind.Move, from, to, duration, delay, ease, loops, pingPong, callBack);
	}

	/// <summary>
	/// Turns obj's euler angles from fromEuler to toEuler, e.g. 0 to 144 turns 144 degrees.
	/// </summary>
	public static void Rotate(GameObject obj, Vector3 fromEuler, Vector3 toEuler, float duration, float delay,
		EaseEffect ease = EaseEffect.linear, int loops = 0, bool reserved = false, bool pingPong = false, ValueChanger.CallBack callBack = null)
	{
		Begin(obj, ValueChanger.Kind.Rotate, fromEuler, toEuler, duration, delay, ease, loops, pingPong, callBack);
	}

	public static void Scale(GameObject obj, Vector3 from, Vector3 to, float duration, float delay,
		EaseEffect ease = EaseEffect.linear, int loops = 0, bool reserved = false, bool pingPong = false, ValueChanger.CallBack callBack = null)
	{
		Begin(obj, ValueChanger.Kind.Scale, from, to, duration, delay, ease, loops, pingPong, callBack);
	}

	/// <summary>
	/// Fades the alpha of obj's TextMesh colour, or of its renderer's material colour.
	/// </summary>
	public static void Fade(GameObject obj, float fromAlpha, float toAlpha, float duration, float delay,
		EaseEffect ease = EaseEffect.linear, int loops = 0, bool reserved = false, bool pingPong = false, ValueChanger.CallBack callBack = null)
	{
		Begin(obj, ValueChanger.Kind.Fade, new Vector3(fromAlpha, 0, 0), new Vector3(toAlpha, 0, 0), duration, delay, ease, loops, pingPong, callBack);
	}

	/// <summary>
	/// Stops every tween on obj without calling back.
	/// </summary>
	public static void StopAnimation(GameObject obj)
	{
		foreach (ValueChanger changer in obj.GetComponents<ValueChanger>())
		{ changer.Stop(); }
	}

	/// <summary>
	/// Shows the time left of span as hh:mm:ss in obj's TextMesh, counted from PlayerPrefs
	/// "StartTime", and calls back once when it reaches zero.
	/// </summary>
	public static void CountDownTimer(GameObject obj, System.TimeSpan span, bool reserved, CountDownTimer.CallBack callBack)
	{
		obj.AddComponent<CountDownTimer>().Run(span, callBack);
	}

	private static void Begin(GameObject obj, ValueChanger.Kind kind, Vector3 from, Vector3 to, float duration, float delay,
		EaseEffect ease, int loops, bool pingPong, ValueChanger.CallBack callBack)
	{
		foreach (ValueChanger changer in obj.GetComponents<ValueChanger>())
		{
			if (changer.IsSameKind(kind))
			{ changer.Stop(); }
		}
		obj.AddComponent<ValueChanger>().Run(kind, from, to, duration, delay, ease, loops, pingPong, callBack);
	}
}
