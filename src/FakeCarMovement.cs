/*
 * Drag-to-launch truck on the daily bonus screen. While the bonus is unlocked, pressing on the
 * truck and dragging left rolls it back, and releasing beyond a minimum swipe sends it rolling
 * forward on its own. One wheel angle drives both the wheel spin and the body position, so the
 * body moves as a wheel of the given radius would roll.
 */
using UnityEngine;

public class FakeCarMovement : MonoBehaviour {
	
	public Transform _carBody, _frontWheel, _rearWheel;
	public float _wheelRadius = 1f;
	private float mfMinimumSwipeDistance = 70f;
	private float mfStartPos, mfDistanceTravelPerCycle, mfDistanceTravelPerDegree, mfAngleIncrementPerFrame ,mfWheelRotation;
	private bool mbEnableTouch = true;
	public NormalGUIButton _tapBtn;
	float mouseStartPosition;
	SoundHandler shInstance;
	bool bonusStatus;
	// Use this for initialization
	void Start () {
		bool isMobilePlatform = true;
		_Camera = transform.root.GetComponent<DailyBonus>()._ScreenHandler._GUICamera;
		shInstance = SoundHandler.Instance;
		
		// Sizes scale from a 1024x768 layout; on a screen 2048 pixels wide the minimum swipe
		// becomes 140 pixels.
		mfMinimumSwipeDistance = mfMinimumSwipeDistance *(Screen.width / 1024f);
		_wheelRadius = _wheelRadius * (Screen.height / 768f);
		
		mfDistanceTravelPerCycle = 2f * Mathf.PI * _wheelRadius;
		// Circumference divided by 360 gives distance per degree; a radius of 1 gives about 0.0175
		// units per degree.
		mfDistanceTravelPerDegree = mfDistanceTravelPerCycle / 360f;
		
		mfStartPos = _carBody.localPosition.x;		
		if(DataHadler.EnableDailyBonus=="true"){
			bonusStatus = true;
		}
		else{
			bonusStatus = false;
		}
	}
	bool start;
	RaycastHit RayHit;
	Camera _Camera;
	// Update is called once per frame
	void Update () {			
		
		
		if (mbEnableTouch && DataHadler.EnableDailyBonus == "true") {
			
			
			if(Input.GetMouseButtonDown(0))
			{
				if(Physics.Raycast(_Camera.ScreenPointToRay(Input.mousePosition), out RayHit))
				{
					if(RayHit.collider.name == "truck")
					{
						start = true;
						mouseStartPosition = Input.mousePosition.x;
					}
				}
			}	
			
			if(Input.GetMouseButton(0) && start)	
			{
				if(Input.mousePosition.x < mouseStartPosition)
				{
					// The negative pixel offset is used directly as degrees, so the body moves
					// backward; while the pointer is at or right of the start, the last value is
					// kept.
					mfWheelRotation = Input.mousePosition.x - mouseStartPosition;
				}
			}
			
			if(Input.GetMouseButtonUp(0) && start)
			{
				start = false;					
				// A left swipe longer than the minimum starts a constant 15 degrees per frame and
				// disables input and the tap button; a shorter one snaps the truck back to its
				// start.
				if((mouseStartPosition - Input.mousePosition.x) > mfMinimumSwipeDistance)
				{
					shInstance.PlayAudio(shInstance.dbRoll,true);
					mbEnableTouch = false;
					_tapBtn.SetDisable(true);
					mfAngleIncrementPerFrame = 15;					
				}	
				else{
					mfWheelRotation = 0;
				}
			}
		}
		
		// This runs every frame, so after launch the rotation keeps growing and the body keeps
		// moving.
		mfWheelRotation += mfAngleIncrementPerFrame;		
		
		_frontWheel.localEulerAngles = new Vector3 (0, _frontWheel.localEulerAngles.y, -mfWheelRotation);
		_rearWheel.localEulerAngles = new Vector3 (0, _rearWheel.localEulerAngles.y, -mfWheelRotation);
		_carBody.localPosition = new Vector3(mfStartPos + (mfDistanceTravelPerDegree * mfWheelRotation), _carBody.localPosition.y, _carBody.localPosition.z);		
	}
}
