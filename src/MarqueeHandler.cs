/*
 * Scrolls a text object and a dummy copy of it side by side in an endless leftward loop when the
 * text is longer than a character limit.
 */
using UnityEngine;
using System.Collections;

public class MarqueeHandler {

	public static void SetDummuyMissionPosition(Transform MissionTextDummy,Transform MissionText,float gap){
		// Places the dummy one full rendered width of the text (twice the extents) plus gap to its
		// right, keeping the dummy's own y and z.
		MissionTextDummy.localPosition=new Vector3(MissionText.localPosition.x + MissionText.renderer.bounds.extents.x*2+gap,
									 MissionTextDummy.transform.localPosition.y,
										MissionTextDummy.transform.localPosition.z);
	}	
	public static IEnumerator TextMovement(GameObject textObj,GameObject dummyObj,Vector3 pos,string marqueeText,int length,float offset){
		// The dummy is shown only when the text is longer than length, since shorter text never
		// scrolls.
		if(marqueeText.Length<=length)
			dummyObj.renderer.enabled=false;
		else
			dummyObj.renderer.enabled=true;
		yield return new WaitForSeconds(1.5f);
		if(marqueeText.Length>length){
			ScrollFromOwnPosition(textObj,pos,offset);
			ScrollFromDummyPosition(dummyObj,pos,offset);
		}
	}
	/// <summary>
	/// Slides left by its own width plus offset, then hands off to ScrollFromDummyPosition, which
	/// restarts from pos; the pair loops with no stop.
	/// </summary>
	static void ScrollFromOwnPosition(GameObject obj,Vector3 pos,float offset){
		Animations.Move(obj,obj.transform.localPosition,obj.transform.localPosition-new Vector3((obj.renderer.bounds.extents.x*2)+offset,0,0),6,0,
			true,EaseEffect.linear,0,false,false,()=>{ScrollFromDummyPosition(obj,pos,offset);});
	}
	
	/// <summary>
	/// Jumps back to pos before sliding, so each object restarts from the text's starting point on
	/// every other pass.
	/// </summary>
	static void ScrollFromDummyPosition(GameObject obj,Vector3 pos,float offset){
		Animations.Move(obj,pos,pos-new Vector3((obj.renderer.bounds.extents.x*2)+offset,0,0),6,0,
			true,EaseEffect.linear,0,false,false,()=>{ScrollFromOwnPosition(obj,pos,offset);});
	}	
}
