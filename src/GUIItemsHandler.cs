using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every screen. ScreenHandler sets _ScreenHandler right after instantiating the screen,
/// so it can be used from Start on (not in Awake).
/// </summary>
public class GUIItemsHandler : MonoBehaviour
{
	public ScreenHandler _ScreenHandler;
	[HideInInspector]
	public ObjectAnimationState meState;

	/// <summary>
	/// Starts the entry animation of every active MenuItemEntryAnimation under the screen. When all
	/// have ended (at once if there are none) the screen is Settled and OnEntryAnimationComplete runs.
	/// </summary>
	public void Init()
	{
		meState = ObjectAnimationState.EntryAnimation;
		float fTime = 0;
		foreach (MenuItemEntryAnimation item in GetComponentsInChildren<MenuItemEntryAnimation>())
		{ fTime = Mathf.Max(fTime, item.PlayEntry()); }

		if (fTime > 0)
		{ StartCoroutine(WaitForEntry(fTime)); }
		else
		{ EntrySettled(); }
	}

	/// <summary>
	/// Called by ScreenHandler when the screen leaves with animation: moves the items back and
	/// returns the seconds that takes.
	/// </summary>
	public float PlayExitAnimation()
	{
		meState = ObjectAnimationState.ExitAnimation;
		float fTime = 0;
		foreach (MenuItemEntryAnimation item in GetComponentsInChildren<MenuItemEntryAnimation>())
		{ fTime = Mathf.Max(fTime, item.PlayExit()); }
		return fTime;
	}

	IEnumerator WaitForEntry(float pfTime)
	{
		yield return new WaitForSeconds(pfTime);
		// A screen that has begun to leave stays in its exit state.
		if (meState == ObjectAnimationState.EntryAnimation)
		{ EntrySettled(); }
	}

	void EntrySettled()
	{
		meState = ObjectAnimationState.Settled;
		OnEntryAnimationComplete();
	}

	public virtual void OnSelectedEvent(GameObject item) { }

	public virtual void OnEntryAnimationComplete() { }

	public virtual void OnExitAnimationComplete() { }

	public void DisableAllBtn()
	{
		foreach (GUIButton button in GetComponentsInChildren<GUIButton>())
		{ button.SetDisable(true); }
	}

	public void EnableAllBtn()
	{
		foreach (GUIButton button in GetComponentsInChildren<GUIButton>())
		{ button.SetDisable(false); }
	}
}
