/*
 * Keeps a visible wheel in step with its WheelCollider each frame: spins it from the collider's
 * rpm and places it on the ground found by a downward ray, or at full suspension travel when
 * nothing is hit.
 */
using UnityEngine;

public class WheelController : MonoBehaviour {

	public WheelCollider _WheelCollider;
	public LayerMask _Layer;
	private Transform mTWheel;
	private float mfInitialSoccerPosition;
	Transform mWheelCollider;
	// Use this for initialization
	void Start () {
		_Layer.value = 1024;
		mWheelCollider = _WheelCollider.transform;
		mTWheel = transform;
	}
	
	// Update is called once per frame
	void Update () {
		WheelRotation ();
	}
	
	
	private void WheelRotation()
	{		
		// rpm / 60 * 6 gives rpm times 0.1 degrees per frame, so 600 rpm turns the wheel 60
		// degrees each frame.
		mTWheel.Rotate(new Vector3(0, 0, -_WheelCollider.rpm / 60 * 6));
		
		RaycastHit _rayHit;
		Vector3 targetPoint;
		
		if(Physics.Raycast(mWheelCollider.position, -mWheelCollider.up, out _rayHit, 
			_WheelCollider.radius + _WheelCollider.suspensionDistance, _Layer.value))
		{
			// On a hit, the wheel centre sits one radius above the contact point.
			targetPoint = _rayHit.point + mWheelCollider.up * _WheelCollider.radius;
		}
		else
		{
			targetPoint = _WheelCollider.transform.position - _WheelCollider.transform.up * _WheelCollider.suspensionDistance;
		}
		mTWheel.position = targetPoint;
	}
}
