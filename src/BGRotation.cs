using UnityEngine;

public class BGRotation : MonoBehaviour {
	
	private Vector3 RotationDir;
	private float speed = 0.5f;
	
	// Use this for initialization
	void Start () {
		RotationDir = Vector3.forward * speed; 
	}
	
	// Update is called once per frame
	void Update () {
		// Turns a fixed 0.5 degrees per frame about z, so the speed follows the frame rate.
		transform.Rotate(RotationDir);
	}
}
