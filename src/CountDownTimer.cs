using UnityEngine;
using System;

/// <summary>
/// Counts a span down from the time stored under PlayerPrefs "StartTime" (the start of the
/// running daily-bonus wait; with none stored, before the first crate, nothing is left), shows
/// what is left as hh:mm:ss in the object's TextMesh, and calls back once at zero.
/// </summary>
public class CountDownTimer : MonoBehaviour
{
	public delegate void CallBack();

	private TimeSpan mSpan;
	private CallBack mCallBack;
	private TextMesh mTextMesh;
	private bool mbDone;

	public void Run(TimeSpan pSpan, CallBack pCallBack)
	{
		mSpan = pSpan;
		mCallBack = pCallBack;
		mTextMesh = GetComponent<TextMesh>();
	}

	void Update()
	{
		if (mbDone)
		{ return; }

		TimeSpan remaining = TimeSpan.Zero;
		string startTime = PlayerPrefs.GetString("StartTime");
		if (startTime != string.Empty)
		{ remaining = mSpan - (DateTime.Now - DateTime.Parse(startTime)); }
		if (remaining < TimeSpan.Zero)
		{ remaining = TimeSpan.Zero; }

		if (mTextMesh != null)
		{ mTextMesh.text = string.Format("{0:00}:{1:00}:{2:00}", (int)remaining.TotalHours, remaining.Minutes, remaining.Seconds); }

		if (remaining == TimeSpan.Zero)
		{
			mbDone = true;
			Destroy(this);
			if (mCallBack != null)
			{ mCallBack(); }
		}
	}
}
