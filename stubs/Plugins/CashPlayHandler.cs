// Stand-in for the native real-money tournament service. Here a session never starts on its own
// (StartSession answers unpaid); the service's calls are recorded and printed, and submitted
// scores are kept. Only a test may open a paid session (OpenPaidSession).
using System;
using System.Collections.Generic;
using UnityEngine;

public class CashPlayHandler
{
	private static CashPlayHandler mInstance;
	public static CashPlayHandler Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new CashPlayHandler();
			}
			return mInstance;
		}
	}

	public List<string> Requests = new List<string>();
	public List<int> SubmittedScores = new List<int>();

	/// <summary>
	/// Unpaid: no cash session starts and DataHadler.isCashplay stays false.
	/// </summary>
	public void StartSession()
	{
		Record("StartSession refused: unpaid");
	}

	public void StopSession()
	{
		Record("StopSession");
	}

	/// <summary>
	/// Keeps the score and ends the session.
	/// </summary>
	public void SubmitScore(int score)
	{
		SubmittedScores.Add(score);
		DataHadler.isCashplay = false;
		Record("SubmitScore " + score);
	}

	/// <summary>
	/// Test only: a paid session opens and the run starts, as the service's session start does.
	/// </summary>
	public void OpenPaidSession()
	{
		DataHadler.isCashplay = true;
		Record("OpenPaidSession");
		GameObject.Find("ScreenManager").GetComponent<ScreenHandler>().LoadScreen("LoadingScreen", false, 0);
	}

	private void Record(string entry)
	{
		Requests.Add(entry);
		Console.WriteLine("[native] CashPlay " + entry);
	}
}
