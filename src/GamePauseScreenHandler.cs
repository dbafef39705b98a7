using UnityEngine;

/// <summary>
/// Pause screen of a run, loaded with the run already paused by CarController.Pause.
/// </summary>
public class GamePauseScreenHandler : GUIItemsHandler
{
	SoundHandler shInstance;

	void Awake()
	{
		DataHadler.SendToGAScreen("GamePause");
	}

	void Start()
	{
		shInstance = SoundHandler.Instance;
		Init();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && DataHadler.AnimationSettled)
		{
			ResumeGame();
		}
	}

	public override void OnSelectedEvent(GameObject item)
	{
		if (meState == ObjectAnimationState.Settled)
		{
			switch (item.name)
			{
				case "BtnResume":
					ResumeGame();
					break;
				case "BtnRestart":
					GameManager.Instance.RestartGame(_ScreenHandler);
					break;
				case "BtnHome":
					GameManager.Instance.GoHome();
					break;
			}
		}
	}

	void ResumeGame()
	{
		// Cleared so a repeated Escape cannot resume twice; the game screen sets it again.
		DataHadler.AnimationSettled = false;
		shInstance.PlayAudio(shInstance.bcNormal, true);
		BlinkAnimation.Instance.BlinkText("Resume");
		BlinkAnimation.Instance.PlayAnimation(0.3f);
		DataHadler.LastSelectedScreen = PrevScreen.GamePlay;
		_ScreenHandler.LoadScreen("GamePlayGUIScreen", false, 0);
		StartCoroutine(CarController.Inctance.Resume(0.4f));
	}

	public override void OnEntryAnimationComplete()
	{
		DataHadler.AnimationSettled = true;
	}
}
