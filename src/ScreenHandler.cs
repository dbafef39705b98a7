using UnityEngine;
using System.Collections;

/// <summary>
/// On the scene object "ScreenManager": loads the screen prefabs by name, one at a time.
/// </summary>
public class ScreenHandler : MonoBehaviour
{
	public Camera _GUICamera;
	public GameObject[] _Screens;		// the screen prefabs, matched by name.
	public static bool _shoppingIsDone;

	private GUIItemsHandler mCurrentScreen;
	private string mstrCurrentName = string.Empty;
	private string mstrPendingName = string.Empty;
	private int miLoadId;
	private bool mbLeaving;

	public GUIItemsHandler CurrentScreen
	{
		get { return mCurrentScreen; }
	}

	void Start()
	{
		LoadScreen("MainMenu", false, 0);
	}

	/// <summary>
	/// After delay (0: the next frame) the current screen leaves, with its items' exit animation
	/// when animateExit, and the named screen replaces it. A later call while one is pending wins;
	/// a screen is never loaded on top of itself.
	/// </summary>
	public void LoadScreen(string screenName, bool animateExit, float delay)
	{
		if (screenName == mstrPendingName)
		{ return; }
		if (mbLeaving)
		{
			// The current screen is already on its way out; the latest name is loaded once it has left.
			mstrPendingName = screenName;
			return;
		}
		miLoadId++;
		if (screenName == mstrCurrentName)
		{
			// Cancels any pending load and keeps the current screen.
			mstrPendingName = string.Empty;
			return;
		}
		mstrPendingName = screenName;
		StartCoroutine(Load(miLoadId, animateExit, delay));
	}

	IEnumerator Load(int piLoadId, bool pbAnimateExit, float pfDelay)
	{
		if (pfDelay > 0)
		{ yield return new WaitForSeconds(pfDelay); }
		else
		{ yield return null; }
		if (piLoadId != miLoadId)
		{ yield break; }

		mbLeaving = true;
		GUIItemsHandler oldScreen = mCurrentScreen;
		if (oldScreen != null)
		{
			oldScreen.meState = ObjectAnimationState.ExitAnimation;
			if (pbAnimateExit)
			{
				float fExitTime = oldScreen.PlayExitAnimation();
				if (fExitTime > 0)
				{ yield return new WaitForSeconds(fExitTime); }
			}
			oldScreen.OnExitAnimationComplete();
			TakeOutOfPlay(oldScreen.gameObject);
		}

		string screenName = mstrPendingName;
		GameObject screen = Instantiate(FindScreen(screenName)) as GameObject;
		mCurrentScreen = screen.GetComponent<GUIItemsHandler>();
		mCurrentScreen._ScreenHandler = this;
		mstrCurrentName = screenName;
		mstrPendingName = string.Empty;
		mbLeaving = false;

		// Destroyed a little later, so coroutines it started just before leaving can finish.
		if (oldScreen != null)
		{ Destroy(oldScreen.gameObject, 1f); }
	}

	private GameObject FindScreen(string pstrName)
	{
		foreach (GameObject screen in _Screens)
		{
			if (screen.name == pstrName)
			{ return screen; }
		}
		return null;
	}

	/// <summary>
	/// Stops a leaving screen's scripts, input and drawing at once; its coroutines keep running.
	/// </summary>
	private void TakeOutOfPlay(GameObject pScreen)
	{
		foreach (MonoBehaviour behaviour in pScreen.GetComponentsInChildren<MonoBehaviour>())
		{ behaviour.enabled = false; }
		foreach (Collider col in pScreen.GetComponentsInChildren<Collider>())
		{ col.enabled = false; }
		foreach (Renderer ren in pScreen.GetComponentsInChildren<Renderer>())
		{ ren.enabled = false; }
	}
}
