using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The crate of the daily-bonus screen (DailyBonus._randomCreate). The truck rolled by
/// FakeCarMovement breaks it once while the bonus is ready: the day's coins are paid and the wait
/// for the next crate starts.
/// </summary>
public class DailyBonusCrate : MonoBehaviour
{
	public FakeCarMovement _fakeCar;

	bool mbBroken;

	void OnTriggerEnter(Collider other)
	{
		if (!mbBroken && other.name == "truck" && DataHadler.EnableDailyBonus == "true")
		{
			mbBroken = true;
			DailyBonus dailyBonus = transform.root.GetComponent<DailyBonus>();
			SoundHandler shInstance = SoundHandler.Instance;

			foreach (Renderer crateRenderer in GetComponentsInChildren<Renderer>())
			{
				crateRenderer.enabled = false;
			}
			dailyBonus._disableCrate.SetActive(true);
			ParticleManager._Instance.DailyBonus(transform.position);

			int coins = DailyBonus.ReturnBonusAmount();
			DataHadler.TotalCoinCollected += coins;
			MissionData.CollectDailyBonus = true;
			DataHadler.EnableDailyBonus = "false";
			// Parsed back with DateTime.Parse by the countdowns.
			PlayerPrefs.SetString("StartTime", string.Empty + DateTime.Now);

			dailyBonus._displayTopMsg.text = "+" + coins + " COINS";
			dailyBonus._diplayDownMsg.text = "COME BACK IN ";
			Animations.CountDownTimer(dailyBonus._timeText, DataHadler.Delay, false, delegate { DataHadler.EnableDailyBonus = "true"; });
			_fakeCar._tapBtn.SetDisable(false);

			shInstance.PlayAudio(shInstance.dbCollide, true);
			StartCoroutine(PlayWinSound(shInstance));
		}
	}

	IEnumerator PlayWinSound(SoundHandler pSoundHandler)
	{
		// After the crash, which the shared audio source would cut off.
		yield return new WaitForSeconds(0.5f);
		pSoundHandler.PlayAudio(pSoundHandler.dbDailyBonusWin, true);
	}
}
