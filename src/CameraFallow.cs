/*
 * Moves the camera. An intro move first pulls it back and slides it ahead of the target, and after
 * that it follows the target each LateUpdate, with height and distance tied to the target's y. It
 * also tracks the highest y reached since TakeOffPosition was last set and exposes the climb as
 * MaxDistance. One second after Start and after each ResetCamera, a coroutine plays the intro
 * sound and the ground particles.
 */
using UnityEngine;
using System.Collections;

public class CameraFallow : MonoBehaviour 
{
	public LayerMask _Layer;

	public Transform _TargetObject;
	public Vector3 _CameraOffset = Vector3.zero;
	public bool _SmoothFallow;

	private Vector3 mprevPosition;
	private Vector3 mcurrentVelocity = new Vector3(1f, 1f, 1f);
	private Vector3 _cameraStartPos;

	private Transform mcurrentObject;
	private RaycastHit mHit;
	private float mfHitDistance = 0;
	
	private float mfMaxDistance = 0;
	private float mfmaxSpeed = 0.05f;

    private float val;
	private float mfCarTakeOffPosition;
	private float mfCurPosition;

    private bool FinishCameraAnimation;

    private SoundHandler shInstance;
	// Use this for initialization
    public static CameraFallow _CameraFallow = null;
	void Start () 
	{
        shInstance = SoundHandler.Instance;
        _CameraFallow = this;
		mcurrentObject = transform;
		mprevPosition=mcurrentObject.position;
		
        _cameraStartPos = transform.position;
        StartCoroutine(StartParticle());
	}

    IEnumerator StartParticle()
    {
        yield return new WaitForSeconds(1f);
        shInstance.PlayAudio(shInstance.gpIntroSound, true);
        CarDamageHandler.Instance.GroundEffectParticle.Play();
    }

	// Update is called once per frame
	void Update () 
	{
		if (_TargetObject == null)
		{
			return;
		}

		// While the target is still rising the peak is raised, and once it stops the climb is
		// measured from take-off, e.g. a take-off of 2 and a peak of 7 give 5.
		if (mfCurPosition < _TargetObject.position.y)
		{
			mfCurPosition = _TargetObject.position.y;
		}
		else
		{
			mfMaxDistance = mfCurPosition - mfCarTakeOffPosition;
		}
	}
	
	void LateUpdate()
	{
		if (!FinishCameraAnimation)
		{
			StartCameraAnimation();
		}
		else
		{
			if (_TargetObject != null)
			{
				// Height is y/1.8 and the camera backs off by |y|, so a target at y 3.6 with zero
				// offset puts the camera at height 2 and z -3.
				Vector3 vec = new Vector3(_TargetObject.position.x , _TargetObject.position.y/ 1.8f, -Mathf.Abs(_TargetObject.position.y)) + _CameraOffset;
				mprevPosition = vec;
				mcurrentObject.position = vec;
			}
		}
	}

	public float MaxDistance
	{
		get
		{
			return mfMaxDistance; 
		}
		set
		{
			mfMaxDistance = value;
		}
	}

	public float TakeOffPosition
	{
		get
		{
			return mfCarTakeOffPosition;
		}
		set
		{
			// Also resets the peak, so the next climb is measured from this height.
			mfCarTakeOffPosition = value;
			mfCurPosition = mfCarTakeOffPosition;
		}
	}

    void StartCameraAnimation()
    {
        //Camera Animation on Start
        val = Mathf.MoveTowards(val, 1f, 0.2f * Time.deltaTime);
        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(-2f, -10f, val));
        float vel = Mathf.Lerp(0f, 4.5f, val);
		
		if (_TargetObject != null)
		{
            // The -1 is added to the z just set, and the x lead grows from 0 to 4.5 ahead of the
            // target.
            Vector3 vec = new Vector3(_TargetObject.position.x, 0.3f, transform.position.z) + new Vector3(vel, _CameraOffset.y, -1f);
            mprevPosition = vec;
            mcurrentObject.position = vec;
		}

        if (val >= 1)
        {
            FinishCameraAnimation = true;
        }
    }

    public void ResetCamera()
    {
        FinishCameraAnimation = false;
        val = 0f;
        transform.position = _cameraStartPos;
        transform.eulerAngles = Vector3.zero;
        StartCoroutine(StartParticle());
    }
}
