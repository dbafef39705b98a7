/*
 * Scrolls the background texture sideways at a rate set by the car's horizontal velocity, choosing
 * the texture from the selected environment and sizing the quad to the screen at start; a static
 * Instance lets other scripts call ResetBg.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour 
{

	public Texture[] _bgMaterial;
	public Rigidbody _Car;
	public float _ScrollingSpeed;
	
	private Material _CurrentRenderingObject;
	private float mfCarVelocity;
	private Environment meSelectedEnvironment;

	private static BackgroundScroller mScrInctance;
	private float val;
	// Use this for initialization
	void Start () 
	{
		mScrInctance = this;
		meSelectedEnvironment= DataHadler.selectedEnvironment;
		SetBackground(meSelectedEnvironment);
		// A 1024x768 screen gives a 10.24 by 7.68 quad, and 2048x1536 doubles both.
		transform.localScale = new Vector3(10.24f * (Screen.width / 1024f), 7.68f * (Screen.height / 768f), 1f);
		//Rendering Renderer
		_CurrentRenderingObject = renderer.sharedMaterial;
		val = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!DataHadler.GameOver && !DataHadler.GamePause)
		{
			val += _Car.velocity.x * _ScrollingSpeed * Time.deltaTime;
			// The offset snaps to zero after one full texture width, e.g. 0.98 plus 0.05 gives
			// 1.03, which becomes 0.
			if (val >= 1)
			{
				val = 0f;
			}
			_CurrentRenderingObject.mainTextureOffset = new Vector2(val, 0f);
		}
	}

	public void SetBackground(Environment envi)
	{
		switch (envi) 
		{
			case Environment.City: 
			transform.renderer.sharedMaterial.mainTexture = _bgMaterial[0];
			break;

			case Environment.Forest: 
			transform.renderer.sharedMaterial.mainTexture = _bgMaterial[1];
			break;

			case Environment.Desert: 
			transform.renderer.sharedMaterial.mainTexture = _bgMaterial[2];
			break;
		}	
	}

	public void ResetBg()
	{
		val = 0f;
		_CurrentRenderingObject.mainTextureOffset = new Vector2(0f, 0f);
	}

	public static BackgroundScroller Instance
	{
		get 
		{
			return mScrInctance;
		}
	}
}
