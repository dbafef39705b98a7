using UnityEngine;

/// <summary>
/// A text effect of the run (the fuel-over text, the perfect-landing bonus text): it pops up,
/// holds, shrinks away and then asks for the game-over screen, which loads only while the fuel is
/// out.
/// </summary>
public class TextEffectManager : MonoBehaviour {
	
	public float _HoldTime = 1.5f;
	private Renderer mRenderer;
	private Vector3 mScale;
	
	void Awake () {
		mRenderer = renderer;
		mScale = transform.localScale;
		mRenderer.enabled = false;
	}
	
	public void ActivateAnimation()
	{
		Animations.StopAnimation(gameObject);
		mRenderer.enabled = true;
		transform.localScale = Vector3.zero;
		Animations.Scale(gameObject, Vector3.zero, mScale, 0.3f, 0f, EaseEffect.easeOutBack, 0, false, false, () => {
			Animations.Scale(gameObject, mScale, Vector3.zero, 0.3f, _HoldTime, EaseEffect.easeInOutQuad, 0, false, false, OnEffectEnd); });
	}
	
	/// <summary>
	/// Stops and hides the effect; its end never comes.
	/// </summary>
	public void ResetAnimation()
	{
		Animations.StopAnimation(gameObject);
		mRenderer.enabled = false;
		transform.localScale = mScale;
	}
	
	void OnEffectEnd()
	{
		mRenderer.enabled = false;
		transform.localScale = mScale;
		GameSceneGUIHandler._ScrGameSceneGUIHanderInstance.GameOverScreen();
	}
}
