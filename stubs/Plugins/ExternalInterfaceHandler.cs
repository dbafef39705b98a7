// Stand-in for the publisher's native bridge (ads, store, social sites, analytics, leaderboard
// and the device). Here it records and prints each request; store purchases answer unpaid, a
// video ad answers shown, ApplicationQuit quits, everything else gets no answer.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExternalInterfaceHandler
{
	public delegate void RequestCallback(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

	private static ExternalInterfaceHandler mInstance;
	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new ExternalInterfaceHandler();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Every request as "Type id" ("Type" alone when the id is empty).
	/// </summary>
	public List<string> Requests = new List<string>();

	/// <summary>
	/// Only a test sets this: store purchases then answer "true".
	/// </summary>
	public bool PurchasesPaid = false;

	public void SendRequest(eEXTERNAL_REQ_TYPE reqType, string requestedId, RequestCallback callback)
	{
		string entry = string.IsNullOrEmpty(requestedId) ? reqType.ToString() : reqType + " " + requestedId;
		Requests.Add(entry);
		string answer = null;
		switch (reqType)
		{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
			case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
				answer = PurchasesPaid ? "true" : "false";
				break;
			case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
				answer = "true";
				break;
		}
		Console.WriteLine("[native] " + entry + (answer == null ? string.Empty : " -> " + answer));
		if (reqType == eEXTERNAL_REQ_TYPE.ApplicationQuit)
		{
			Application.Quit();
		}
		if (answer != null && callback != null)
		{
			callback(reqType, requestedId, answer);
		}
	}
}
