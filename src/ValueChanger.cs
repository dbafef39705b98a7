using UnityEngine;

/// <summary>
/// Runs one tween, started by Animations, on the object it is added to: waits the delay, then
/// eases the value over the duration, loops, and calls back once at the very end.
/// </summary>
public class ValueChanger : MonoBehaviour
{
	public delegate void CallBack();

	public enum Kind { Move, LocalMove, Rotate, Scale, Fade }

	private Kind meKind;
	private Vector3 mVec3From, mVec3To;
	private float mfDuration, mfDelay, mfTime;
	private EaseEffect meEase;
	private int miLoops;
	private bool mbPingPong, mbBackward, mbDone;
	private CallBack mCallBack;
	private TextMesh mTextMesh;

	public void Run(Kind pKind, Vector3 pFrom, Vector3 pTo, float pfDuration, float pfDelay, EaseEffect pEase, int piLoops, bool pbPingPong, CallBack pCallBack)
	{
		meKind = pKind;
		mVec3From = pFrom;
		mVec3To = pTo;
		mfDuration = pfDuration;
		mfDelay = pfDelay;
		meEase = pEase;
		miLoops = piLoops;
		mbPingPong = pbPingPong;
		mCallBack = pCallBack;
		mTextMesh = GetComponent<TextMesh>();
	}

	/// <summary>
	/// Both moves count as one kind, so a local move replaces a world move and back.
	/// </summary>
	public bool IsSameKind(Kind pKind)
	{
		if (mbDone)
		{ return false; }
		if (pKind == Kind.LocalMove)
		{ pKind = Kind.Move; }
		return pKind == (meKind == Kind.LocalMove ? Kind.Move : meKind);
	}

	/// <summary>
	/// Ends the tween where it is, without calling back.
	/// </summary>
	public void Stop()
	{
		mbDone = true;
		Destroy(this);
	}

	void Update()
	{
		if (mbDone)
		{ return; }

		mfTime += Time.deltaTime;
		if (mfTime < mfDelay)
		{ return; }

		float fT = mfTime - mfDelay;
		float fProgress = mfDuration > 0 ? Mathf.Min(fT / mfDuration, 1f) : 1f;
		float fValue = Ease(meEase, fProgress);
		if (mbBackward)
		{ Apply(mVec3To + (mVec3From - mVec3To) * fValue); }
		else
		{ Apply(mVec3From + (mVec3To - mVec3From) * fValue); }

		if (fProgress < 1f)
		{ return; }

		// The leg has ended; the delay is only waited once, before the first leg.
		mfTime = mfDuration > 0 ? fT - mfDuration : 0;
		mfDelay = 0;
		if (mbPingPong && !mbBackward)
		{
			mbBackward = true;
			return;
		}
		mbBackward = false;
		if (miLoops == -1)
		{ return; }
		if (miLoops > 0)
		{
			miLoops--;
			return;
		}

		mbDone = true;
		Destroy(this);
		if (mCallBack != null)
		{ mCallBack(); }
	}

	private void Apply(Vector3 pValue)
	{
		switch (meKind)
		{
			case Kind.Move:
				transform.position = pValue;
				break;
			case Kind.LocalMove:
				transform.localPosition = pValue;
				break;
			case Kind.Rotate:
				transform.eulerAngles = pValue;
				break;
			case Kind.Scale:
				transform.localScale = pValue;
				break;
			case Kind.Fade:
				if (mTextMesh != null)
				{
					Color textColor = mTextMesh.color;
					textColor.a = pValue.x;
					mTextMesh.color = textColor;
				}
				else
				{
					Color color = renderer.material.color;
					color.a = pValue.x;
					renderer.material.color = color;
				}
				break;
		}
	}

	/// <summary>
	/// The standard easing curves, for t from 0 to 1.
	/// </summary>
	private static float Ease(EaseEffect pEase, float t)
	{
		switch (pEase)
		{
			case EaseEffect.easeOutBack:
				const float s = 1.70158f;
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			case EaseEffect.easeOutQuad:
				return -t * (t - 2f);
			case EaseEffect.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case EaseEffect.easeOutExpo:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseEffect.easeOutElastic:
				if (t <= 0f || t >= 1f)
				{ return t <= 0f ? 0f : 1f; }
				const float p = 0.3f;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - p / 4f) * (2f * Mathf.PI) / p) + 1f;
			case EaseEffect.easeOutBounce:
				if (t < 1f / 2.75f)
				{ return 7.5625f * t * t; }
				if (t < 2f / 2.75f)
				{
					t -= 1.5f / 2.75f;
					return 7.5625f * t * t + 0.75f;
				}
				if (t < 2.5f / 2.75f)
				{
					t -= 2.25f / 2.75f;
					return 7.5625f * t * t + 0.9375f;
				}
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return t;
		}
	}
}
