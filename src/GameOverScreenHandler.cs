using UnityEngine;

/// <summary>
/// Game over screen: reached from the run (revive screen or fuel over) it records the run once;
/// back from the shop or free coins (LastSelectedScreen = ShopScreen) it only shows it again.
/// </summary>
public class GameOverScreenHandler : GUIItemsHandler
{
	public TextMesh _scoreText;
	public TextMesh _distanceText;
	public TextMesh _coinText;			// coins of this run.
	public TextMesh _bestText;
	public TextMesh _coinCollected;		// total coins.
	public TextMesh _missionText1;
	public TextMesh _missionText2;
	public TextMesh _missionText3;

	SoundHandler shInstance;

	void Awake()
	{
		DataHadler.SendToGAScreen("GameOver");
	}

	void Start()
	{
		shInstance = SoundHandler.Instance;
		if (DataHadler.LastSelectedScreen != PrevScreen.ShopScreen)
		{
			RecordRun();
		}
		Init();
		_scoreText.text = string.Empty + ScoreHandler.Instance.Score;
		_distanceText.text = (int)ScoreHandler.Instance.DistanceTravel + "m";
		_coinText.text = string.Empty + DataHadler.OneGameCoinCollected;
		_bestText.text = "BEST: " + DataHadler.BestScore;
		_coinCollected.text = string.Empty + DataHadler.TotalCoinCollected;
		_missionText1.text = DataHadler.strMission1;
		_missionText2.text = DataHadler.strMission2;
		_missionText3.text = DataHadler.strMission3;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && DataHadler.AnimationSettled)
		{
			GameManager.Instance.GoHome();
		}
	}

	public override void OnSelectedEvent(GameObject item)
	{
		if (meState == ObjectAnimationState.Settled)
		{
			switch (item.name)
			{
				case "BtnRestart":
					GameManager.Instance.RestartGame(_ScreenHandler);
					break;
				case "BtnHome":
					GameManager.Instance.GoHome();
					break;
				case "BtnShop":
					shInstance.PlayAudio(shInstance.bcNormal, true);
					DataHadler.LastSelectedScreen = PrevScreen.GameOver;
					BlinkAnimation.Instance.BlinkText("Shop");
					BlinkAnimation.Instance.PlayAnimation(0.3f);
					_ScreenHandler.LoadScreen("ShopScreen", false, 0);
					break;
			}
		}
	}

	/// <summary>
	/// Bests first, so a new best counts in this run's mission checks; then the missions, each one
	/// done replaced as a skipped one is on the mission screen.
	/// </summary>
	void RecordRun()
	{
		ScoreHandler score = ScoreHandler.Instance;
		if (score.Score > DataHadler.BestScore)
		{
			DataHadler.BestScore = score.Score;
			MissionData.BeatBestScore2++;
			MissionData.BeatBestScore3++;
		}
		if (score.DistanceTravel > DataHadler.BestDistance)
		{
			DataHadler.BestDistance = score.DistanceTravel;
		}

		// CheckForMissionComplete counts only after Revive or Stage; the fuel-over path comes
		// with another value.
		if (DataHadler.LastSelectedScreen != PrevScreen.Revive)
		{
			DataHadler.LastSelectedScreen = PrevScreen.Stage;
		}
		MissionHandler.CheckForMissionComplete();
		for (int rank = 1; rank <= 3; rank++)
		{
			MissionHandler.CheckForCurMission(Missions.GetActiveMission(rank));
		}
		for (int rank = 1; rank <= 3; rank++)
		{
			if (PlayerPrefs.GetString("Mission" + Missions.GetActiveMission(rank)) == "Done")
			{
				Missions.SetActiveMission(rank, (MissionsText)(Missions.MaxNumber() + 1));
				// Running at once, as the main menu marks its three, for a run that Restart starts.
				Missions.SetMissionStatus(Missions.GetActiveMission(rank), 1);
				DataHadler.MisssionBonusCount++;
			}
		}
		DataHadler.strMission1 = Missions.MissionName[Missions.GetActiveMission(1)].ToUpper();
		DataHadler.strMission2 = Missions.MissionName[Missions.GetActiveMission(2)].ToUpper();
		DataHadler.strMission3 = Missions.MissionName[Missions.GetActiveMission(3)].ToUpper();
	}

	public override void OnEntryAnimationComplete()
	{
		DataHadler.AnimationSettled = true;
	}
}
