/*
 * Covers the additive async load of the "Game" level with two panels and "Loading" text, then
 * opens the panels and removes itself. Update turns the load progress into a load factor: the
 * first half follows the real progress, and once loading completes the factor eases on to 1. When
 * it reaches 1, the top panel slides up and the bottom panel slides down. The bottom panel's move
 * calls DestroyObject when it finishes, which removes the loading camera and this object.
 */
using UnityEngine;
public class GameLoadingScreen : MonoBehaviour 
{	
	public GameObject 	_camera;
	public Transform 	_top;
	public Transform 	_bottom;
	public TextMesh 	_topText;
	public TextMesh 	_bottomText;
	
	AsyncOperation  asyncOp;
	
	Vector3 mVec3HiderEndPosition;
	float mfSWRatio;
	float mfSHRatio;
	float mfLoadFactor = 0;
	
	bool Animate = false;
	
	void Start()
	{
		mfSWRatio = Screen.width/1024.0f;
		mfSHRatio = Screen.height/768.0f;
		// Half the view height in world units; at 768 pixels this gives 3.84, the same distance
		// the panels later slide.
		_camera.camera.orthographicSize = Screen.height/200.0f;
		asyncOp = Application.LoadLevelAdditiveAsync("Game");
	}
	
	void Update()
	{
		if(asyncOp.progress < 1)
		{
			// Halved so the real load fills only the first half; progress 0.6 gives 0.3.
			mfLoadFactor = asyncOp.progress/2;
			if(mfLoadFactor > 0.2f)
			{
				_topText.text = "Loading.";
				_bottomText.text = "Loading.";
			}
		}
		if(asyncOp.progress >= 1)
		{
			// At 0.8 per second, going from 0.5 to 1 takes about 0.63 seconds.
			mfLoadFactor = Mathf.MoveTowards(mfLoadFactor,1,0.8f*Time.deltaTime);
			if(mfLoadFactor < 0.3f)
			{
				_topText.text = "Loading..";
				_bottomText.text = "Loading..";
			}
			else
			{
				_topText.text = "Loading...";
				_bottomText.text = "Loading...";
			}
			// Animate stops the panel moves from restarting on later frames.
			if(mfLoadFactor >= 1 && !Animate)
			{
				Animate = true;
				Animations.Move(_top.gameObject,new Vector3(0,0,_top.transform.localPosition.z),new Vector3(0,3.84f * Screen.height/768.0f,_top.transform.localPosition.z),0.2f,0.3f,true,EaseEffect.linear,0,false,false,null);
				// Only this move has a callback, so cleanup runs once, after the bottom panel is
				// out.
				Animations.Move(_bottom.gameObject,new Vector3(0,0,_bottom.transform.localPosition.z),new Vector3(0,-3.84f * Screen.height/768.0f,_bottom.transform.localPosition.z),0.2f,0.3f,true,EaseEffect.linear,0,false,false,DestroyObject);
			}
		}
	}
	
	void DestroyObject()
	{
		Destroy(_camera);
		Destroy(gameObject);
	}
}
