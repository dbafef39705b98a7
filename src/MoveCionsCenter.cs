using UnityEngine;

public class MoveCionsCenter : MonoBehaviour {
	float val;
	// Use this for initialization
	Transform mCollider;
	float mfTime;
	float mfdelay = 1f;
	void Start () {
		mCollider = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Waits mfdelay seconds, then val rises 0 to 1 over one second. At 1 the object sits
		// exactly at the origin.
		if(mfTime < mfdelay){
			mfTime+=Time.deltaTime;
			return;
		}
		val = Mathf.MoveTowards(val, 1, Time.deltaTime);
		mCollider.position = Vector3.Lerp(mCollider.position, Vector3.zero, val);
	}
}
