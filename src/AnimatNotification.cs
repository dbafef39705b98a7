/*
 * Starts a scale tween that shrinks this object's x and y by 0.1.
 */
using UnityEngine;
public class AnimatNotification : MonoBehaviour 
{
	
	void Start () 
	{
		Animations.Scale(gameObject,transform.localScale,transform.localScale - new Vector3(0.1f,0.1f,0),0.2f,0.1f,EaseEffect.linear,-1,false,true,null);
	}
}
