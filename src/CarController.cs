/*
 * Drives a four-wheel truck through Unity's WheelCollider and Rigidbody physics and tracks its
 * airborne state for flips and landings. Awake registers the sibling components in their static
 * Instance slots, and Start builds the car's stats and the speed factor. Each frame, Update reads
 * wheel rpm as km/h and detects take-off and landing, FixedUpdate applies drive or brake torque,
 * and LateUpdate sets the engine pitch. The run is gated by the shared DataHadler flags and a
 * local switchScene flag. Pause/Resume, PauseForSwitch/ResumFromSwitch and ResetCar/ReviveCar are
 * called from outside and each save or restore velocity, torque and brake values.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class controls the car's properties such as - cur speed ,max speed,accleration,braking,airControl etc.
/// </summary>
public class CarController : MonoBehaviour
{

	/// <summary>
	/// Set in Awake and exposed through Inctance; if several CarController instances exist, the one
	/// whose Awake ran last wins.
	/// </summary>
	public static CarController _ScrCarController;

	public Vector3 _CenterOfMass;
	public WheelCollider _FLWheelCollider;
	public WheelCollider _FRWheelCollider;
	public WheelCollider _RLWheelCollider;
	public WheelCollider _RRWheelCollider;
	public float _MaxForwardSpeed = 100f;
	public float _MaxReverseSpeed = 50f;
	public float _MaxAngularVelocity = 2f;
	public float _MaxTorque = 20f;
    public CarDamageHandler Instance;

    private float mfCurrentSpeed;
	private float mfValueForCalculateCurrentSpeed;
	private float mfdistance;
	private float mfDefaltMaxVelocity = 0.5f;
	private float mftoKmperhour = 0.06f;
	/// <summary>
	/// Per-wheel motor torque saved by Pause and written back by Resume when the game is not over.
	/// </summary>
	private float mfRLMotorTorqueOnPause;
	private float mfRRMotorTorqueOnPause;
	private float mfFLMotorTorqueOnPause;
	private float mfFRMotorTorqueOnPause;
	/// <summary>
	/// Brake torque applied to all four wheels by StopCar and Pause; CarMovement never clears it,
	/// only Resume, RemoveBreak, ReviveCar and ResetCar set it back to 0.
	/// </summary>
	private float mfbrake = 20f;
	/// <summary>
	/// Used only as the top speed for engine pitch in LateUpdate, not as a driving limit.
	/// </summary>
	private float mfMaxSpeed = 70f;
	
	/// <summary>
	/// True while the truck counts as on the ground; it decides whether take-off or landing logic
	/// runs and whether engine pitch is updated.
	/// </summary>
	private bool mbIsgrounded = true;
	
	private  Vector3 mVec3VelocityOnPause,CarInitialPosition,CarInitialRotation,mVec3AngularVelocity;

	/// <summary>
	/// CameraCanBeShake is raised every airborne frame and used up on the first grounded frame;
	/// switchScene blocks Update, FixedUpdate and LateUpdate work between PauseForSwitch and
	/// ResumFromSwitch.
	/// </summary>
	private bool CameraCanBeShake,mbDefaultRotationCanBeApply,switchScene;

	private Rigidbody mRigidbody;
	private Transform mTruck;
	private CountRotation mScrCountRotation;
	public CarProperty mScrCarPropInstance;
	private FuelHandler mScrfuelHandlerInctance;
	private WheelHit hit;
	
	private RaycastHit mRayHit;
	
    private LayerMask mlayer;
	public GameObject Magnet;
	
	public ParticleEmitter DustParticle;
	public TrailRenderer BoostRender;
	private ParticleRenderer DustParticleRenderer;
	
	public OffSetManager _OffsetManger;
	
	private AudioSource maudio;
	private SoundHandler shInstance;

    

    /// <summary>
    /// It  is called when script instance is being loaded.
    /// </summary>
	void Awake()
	{
		// Both SoundHandler.Instance and InputHandler.instance must already exist when this Awake
		// runs.
		shInstance = SoundHandler.Instance;
        maudio = GetComponent<AudioSource>();
		mTruck = transform; 
		_ScrCarController = this;
		CarInitialPosition = transform.position;
		CarInitialRotation = transform.eulerAngles;
		// These components must sit on the same GameObject as this one; the static setters shown
		// for the damage, fuel and rotation handlers keep only the first non-null value.
		ScoreHandler.Instance = GetComponent<ScoreHandler>();
		FuelHandler.Instance = GetComponent<FuelHandler>();
		CountRotation.Instance = GetComponent<CountRotation>();
        BoostHandler.Instance = GetComponent<BoostHandler>();
        CarDamageHandler.Instance = Instance;
		InputHandler.instance.carinstance = _ScrCarController;
		DustParticleRenderer = DustParticle.GetComponent<ParticleRenderer>();

	}
	
	/// <summary>
	/// It is called before first frame update.
	/// </summary>
	void Start ()
	{
		mlayer.value = 1 << 10;
		mScrCountRotation = CountRotation.Instance;
		// CarProperty is created here rather than in Awake, so components that read
		// CarPropInstance in their own Start need this Start to have run first.
		mScrCarPropInstance = new CarProperty();
		mRigidbody = rigidbody;
		mRigidbody.centerOfMass = _CenterOfMass;
		// Turns rear-left wheel rpm into km/h: circumference in metres times rpm gives metres per
		// minute, and times 0.06 (60 / 1000) gives km/h. Example: radius 0.5 gives 3.1416 * 0.06 =
		// 0.1885, and 500 rpm gives 94.2, rounded to 94.
		mfValueForCalculateCurrentSpeed = 2 * Mathf.PI * _RLWheelCollider.radius * mftoKmperhour;
        mScrCarPropInstance.SetCarProperty(InitialCarProperties.CarOnScreen);
		CountRotation.Instance.enabled= true;
		BoostHandler.Instance.enabled = true;
		FuelHandler.Instance.enabled = true;
		ScoreHandler.Instance.enabled = true;
        CarDamageHandler.Instance.enabled = true;
		mScrfuelHandlerInctance = FuelHandler.Instance;
		BoostHandler.Instance.NormalSpeed(_MaxTorque,_MaxForwardSpeed);
		ParticleManager._Instance.ActivateBoost(false,BoostRender);
		// Runs after NormalSpeed, so the effective starting limits are 60 torque and 90 speed
		// whatever the inspector values are.
		InitialSpeed();
	}
	

    /// <summary>
    /// It is called every update.
    /// </summary>
	void Update ()
	{
		// Only layer 10 is hit, up to 50 units below the truck; on a miss mfdistance keeps its
		// last value.
		if(Physics.Raycast(mTruck.position, Vector3.down, out mRayHit,50, mlayer.value))
		{
			mfdistance = mRayHit.distance;
		}
		
		mfCurrentSpeed =  Mathf.Round(mfValueForCalculateCurrentSpeed * _RLWheelCollider.rpm);

		if( !DataHadler.GamePause && !DataHadler.GameOver && !DataHadler.TruckDamaged && !switchScene)
		{
			CheckForCarNotGrounded();
		}
		
	
		if(!DataHadler.GameOver && !DataHadler.GamePause && !DataHadler.TruckDamaged && !switchScene)
		{
			CarAirRotationControl();
		}
		
	}
	
    /// <summary>
    /// It is called every physics step.
    /// </summary>
	void FixedUpdate()
	{

		// Drive or brake is only touched while play isn't paused or switching; running out of
		// fuel, damage or game over switch to braking.
		if( !DataHadler.GamePause && !switchScene)
		{
			if(!DataHadler.GameOver && !DataHadler.FuelOver && !DataHadler.TruckDamaged)
			{
				CarMovement();
			}
			else
			{
				StopCar();
			}
		}
		
	}
	
    /// <summary>
    /// It is called at the end of update.
    /// </summary>
	void LateUpdate()
	{
		if(!DataHadler.GamePause && !switchScene)
		{
			if(!DataHadler.GameOver)
			{
				EngineSound(mfCurrentSpeed,mfMaxSpeed);
			}
			else
			{
				EngineSound(mfCurrentSpeed,mfMaxSpeed);
			}
		}
	}
	
    /// <summary>
    /// Uses to control car movement.
    /// </summary>
	private void CarMovement()
	{		
		// Backward x motion is replaced by a fixed 0.1 x velocity, and this assignment also zeroes
		// y and z.
		if(mRigidbody.velocity.x < 0.0f)
		{	
			mRigidbody.velocity = new Vector3(0.1f,0.0f,0.0f);
		}
		
		if(mfCurrentSpeed < 0f)
		{
			_RLWheelCollider.motorTorque = 100f;
			_RRWheelCollider.motorTorque = 100f;
		}
		
		// Simple limiter: full torque on all four wheels below the forward cap, no torque at or
		// above it; the cap and torque change with BoostOnLand and InitialSpeed.
		if( mfCurrentSpeed < _MaxForwardSpeed)
		{
			_RLWheelCollider.motorTorque = _MaxTorque;
			_RRWheelCollider.motorTorque = _MaxTorque;
			_FLWheelCollider.motorTorque = _MaxTorque;
			_FRWheelCollider.motorTorque = _MaxTorque;
		}
		else
		{
			_RLWheelCollider.motorTorque = 0;
			_RRWheelCollider.motorTorque = 0;
			_FLWheelCollider.motorTorque = 0;
			_FRWheelCollider.motorTorque = 0;
		}
		
		// Steering is held straight; the truck is only driven forward and rotated in the air.
		_FLWheelCollider.steerAngle = 0f;
		_FRWheelCollider.steerAngle = 0f;
		
		
	}
	
    /// <summary>
    /// Uses to stop car.
    /// </summary>
	private void StopCar()
	{
		_RLWheelCollider.motorTorque = 0;
		_RRWheelCollider.motorTorque = 0;
		_FLWheelCollider.motorTorque = 0;
		_FRWheelCollider.motorTorque = 0;
		_RLWheelCollider.brakeTorque = mfbrake;
		_RRWheelCollider.brakeTorque = mfbrake;
		_FLWheelCollider.brakeTorque = mfbrake;
		_FRWheelCollider.brakeTorque = mfbrake;
	}
	
    /// <summary>
    /// Uses to move car in the air to flip.
    /// </summary>
	private void CarAirRotationControl()
	{
		if(!mbIsgrounded)
		{
			// The spin cap is checked before writing, so input 1.0 sets -3.9 rad/s about z, above
			// the default cap of 2; after that no new write happens until the spin decays under
			// the cap. Inputs with magnitude 0.3 or less are ignored.
			if(mRigidbody.angularVelocity.magnitude < _MaxAngularVelocity && Mathf.Abs(InputHandler.GetInput)>0.3f )
			{ 
				mRigidbody.angularVelocity = -Vector3.forward *InputHandler.GetInput * 3.9f;
			}
		}
	}
	
    /// <summary>
    /// Called when collision with path occurs.
    /// </summary>
	void OnCollisionEnter(Collision other)
	{
		// A body hit on a "Path" collider marks the truck grounded and clears CameraCanBeShake and
		// MaxDistance, so CheckForCarNotGrounded runs no landing bonus for it; the next Update can
		// flag it airborne again if both right-side wheels are still off the ground.
		if(other.contacts.Length > 0 && other.collider.CompareTag("Path") && other.contacts[0].thisCollider.CompareTag("CarBody"))
		{
			mScrCountRotation.SetInitialValue();
            CameraFallow._CameraFallow.MaxDistance = 0f;
			mbIsgrounded = true;
			CameraCanBeShake = false;
			ParticleManager._Instance.ActivateDust(false,DustParticleRenderer,DustParticle);
		}
	}
	
    /// <summary>
    /// It is used to check whether car is grounded or not.
    /// </summary>
	private void CheckForCarNotGrounded()
	{
		// Only the two right-side wheels (FR and RR) are checked; the truck counts as airborne
		// when neither touches ground.
		if(!_FRWheelCollider.isGrounded && !_RRWheelCollider.isGrounded)
		{
			CameraCanBeShake = true;
			// Take-off runs once per jump: engine volume is halved, the take-off height is stored
			// for the camera, and rotation counting starts over.
			if(mbIsgrounded)
			{	
				maudio.volume = 0.5f;
				// Dust is turned off here only on machines with four or more processors.
				if(DataHadler.MachineProcessorCount >= 4)
				{
					ParticleManager._Instance.ActivateDust(false,DustParticleRenderer,DustParticle);
				}
				ParticleManager._Instance.ActivateBoost(false,BoostRender);
				mbIsgrounded = false;
				CameraFallow._CameraFallow.TakeOffPosition = mTruck.position.y;
				mScrCountRotation.SetInitialValue();
				
				// A small starting spin is chosen from how steeply the truck's right axis points
				// up: above 0.6 it spins +0.5 rad/s about z, otherwise -0.5.
				if(mTruck.right.y > 0.6f)
				{
					mRigidbody.angularVelocity = Vector3.forward * 0.5f;
				}
				else
				{
					mRigidbody.angularVelocity = -Vector3.forward * 0.5f;
				}
				
			}
		}
		else
		{
			if(! mbIsgrounded)
			{
				ParticleManager._Instance.ActivateDust(true, DustParticleRenderer,DustParticle);
				if(DataHadler.StartBoost)
				{
					ParticleManager._Instance.ActivateBoost(true,BoostRender);
				}
				mbIsgrounded = true;
				maudio.volume = 1f;
			}
			// The landing bonus needs a jump whose camera-tracked height reached CameraShake's
			// MaxCarHeight; smaller jumps only reset the counters below.
			if(CameraCanBeShake)
			{
				CameraCanBeShake = false;
				if(CameraFallow._CameraFallow.MaxDistance >= CameraShake._CameraShake.MaxCarHeight)
				{
					shInstance.PlayAudio(shInstance.gpIntroSound, true);
                    CarDamageHandler.Instance.GroundEffectParticle.Play();
					StartCoroutine(CameraShake._CameraShake.ShakeCamera());
					if(!DataHadler.FuelOver)
					{
						// Boost grows by right.x, which is 1 when the truck lands flat along x and
						// smaller or negative when it is tilted.
						BoostHandler.Instance.BoostRemaining += mTruck.right.x;
						BoostHandler.Instance.StartBoost();
					}
					// A perfect landing needs right.x above 0.95, a tilt of about 18 degrees or
					// less.
					if(mTruck.right.x > 0.95)
					{
						ParticleManager._Instance.ActivateBoost(true,BoostRender);
						DataHadler.PerfectLandingCount++;
						MissionData.PerfectLandingCount++;
						GameSceneGUIHandler._ScrGameSceneGUIHanderInstance.PefectLandingPopUp();
						GameSceneGUIHandler._ScrGameSceneGUIHanderInstance.ShowBonusPopUp(DataHadler.TotalRotaion);
					}
					StartCoroutine(BoostOnLand());
				}
				
				CameraFallow._CameraFallow.MaxDistance = 0f;
				mScrCountRotation.SetInitialValue();			
			}
		}
	}
	
    /// <summary>
    /// Call when switching between
    /// </summary>
	public void PauseForSwitch()
	{
		// Saves velocities and freezes the body as kinematic; unlike Pause it leaves wheel torque
		// and GamePause untouched.
		switchScene = true;
		maudio.volume = 0f;
		mVec3VelocityOnPause = mRigidbody.velocity;
		mVec3AngularVelocity = mRigidbody.angularVelocity;
		mRigidbody.isKinematic = true;
	}
	
    /// <summary>
    /// Resumes from switch.
    /// </summary>
	public void ResumFromSwitch()
	{
		// Velocities are put back only if the game is neither paused nor over; otherwise the body
		// stays kinematic, but switchScene is cleared in both cases.
		if(!DataHadler.GamePause && !DataHadler.GameOver)
		{
			mRigidbody.isKinematic = false;
			mRigidbody.velocity = mVec3VelocityOnPause;
			mRigidbody.angularVelocity = mVec3AngularVelocity;
			switchScene = false;
		}
		switchScene = false;
	}
	
    /// <summary>
    /// Pausing the game.
    /// </summary>
	public void Pause()
	{
		// Sets GamePause, saves velocity and torque, then brakes and freezes the body; Resume
		// reverses this.
		maudio.volume = 0f;
		DataHadler.GamePause = true;
		mVec3VelocityOnPause = mRigidbody.velocity;
		mVec3AngularVelocity = mRigidbody.angularVelocity;
		
		mfRLMotorTorqueOnPause = _RLWheelCollider.motorTorque;
		mfRRMotorTorqueOnPause = _RRWheelCollider.motorTorque;
		mfFLMotorTorqueOnPause = _FLWheelCollider.motorTorque;
		mfFRMotorTorqueOnPause = _FRWheelCollider.motorTorque;
		
		_RLWheelCollider.motorTorque = 0f;
		_RRWheelCollider.motorTorque = 0f;
		_FLWheelCollider.motorTorque = 0f;
		_FRWheelCollider.motorTorque = 0f;
		_RLWheelCollider.brakeTorque = mfbrake;
		_RRWheelCollider.brakeTorque = mfbrake;
		_FLWheelCollider.brakeTorque = mfbrake;
		_FRWheelCollider.brakeTorque = mfbrake;
		
		mRigidbody.isKinematic = true;
	}
	
    /// <summary>
    /// Resumes game.
    /// </summary>
	public  IEnumerator Resume(float time = 0.4f)
	{
		Debug.Log("Resume.....");
		// A coroutine that must be started with StartCoroutine; the delay defaults to 0.4 seconds
		// before physics and audio come back.
		yield return new WaitForSeconds(time);
		if(mbIsgrounded)
		{
			maudio.volume = 1f;
		}
		else
		{
			maudio.volume = 0.5f;
		}
		DataHadler.GamePause = false;
		mRigidbody.isKinematic = false;
		mRigidbody.velocity = mVec3VelocityOnPause;
		mRigidbody.angularVelocity = mVec3AngularVelocity;
		// After game over, velocity is restored but torque stays 0 and brakes stay on.
		if(!DataHadler.GameOver)
		{
			_RLWheelCollider.motorTorque = mfRLMotorTorqueOnPause;
			_RRWheelCollider.motorTorque = mfRRMotorTorqueOnPause;
			_FLWheelCollider.motorTorque = mfFLMotorTorqueOnPause;
			_FRWheelCollider.motorTorque = mfFRMotorTorqueOnPause;
			_RLWheelCollider.brakeTorque = 0f;
			_RRWheelCollider.brakeTorque = 0f;
			_FLWheelCollider.brakeTorque = 0f;
			_FRWheelCollider.brakeTorque = 0f;
		}
	}
	
    /// <summary>
    /// Removes the break before game restarts.
    /// </summary>
	public void RemoveBreak()
	{
		_RLWheelCollider.brakeTorque = 0f;
		_RRWheelCollider.brakeTorque = 0f;
		_FLWheelCollider.brakeTorque = 0f;
		_FRWheelCollider.brakeTorque = 0f;
	}
	
	
    /// <summary>
    /// Revives car.
    /// </summary>
	public void ReviveCar()
	{
		// Unlike ResetCar this keeps the current position and only zeroes rotation, and it leaves
		// the speed and torque caps as they are.
		mRigidbody.isKinematic = false;
		mRigidbody.velocity = Vector3.zero;
		mRigidbody.angularVelocity = Vector3.zero;
		mTruck.eulerAngles = Vector3.zero;
		_RLWheelCollider.motorTorque = 0f;
		_RRWheelCollider.motorTorque = 0f;
		_FLWheelCollider.motorTorque = 0f;
		_FRWheelCollider.motorTorque = 0f;
		_RLWheelCollider.brakeTorque = 0f;
		_RRWheelCollider.brakeTorque = 0f;
		_FLWheelCollider.brakeTorque = 0f;
		_FRWheelCollider.brakeTorque = 0f;
		mbIsgrounded = true;
		CameraCanBeShake = false;
        CameraFallow._CameraFallow.MaxDistance = 0f;
		ParticleManager._Instance.ActivateDust(true,DustParticleRenderer,DustParticle);
		mTruck.gameObject.SetActive(true);
		mRigidbody.centerOfMass = _CenterOfMass;
	}
	private IEnumerator BoostOnLand()
	{
		// Gives a 0.2 second burst of 100 torque and 150 speed after a big landing, then falls
		// back to 60 and 90 unless a boost started in the meantime.
		if(!DataHadler.StartBoost )
		{
			_MaxTorque = 100f;
			_MaxForwardSpeed = 150f;
			yield return new WaitForSeconds(0.2f);
			if(!DataHadler.StartBoost)
			{
				_MaxTorque = 60.0f;
				_MaxForwardSpeed = 90f;
			}
		}
	}
	
    /// <summary>
    /// Change the sound of engine according .
    /// </summary>
	public void EngineSound(float currentSpeed,float topSpeed)
	{
		if(IsGrounded)
		{
			
			// Pitch rises linearly with speed. Example: speed 35 with top speed 70 gives pitch
			// 1.5; in the air the last pitch is kept.
			float mfpitch = (currentSpeed / topSpeed)+1f;
			audio.pitch = mfpitch;
		}	
	}
	 
    /// <summary>
    /// Its self instance.
    /// </summary>
	public static CarController Inctance
	{
		get { return _ScrCarController; }
	}
	
    /// <summary>
    /// Cur Carspeed.
    /// </summary>
	public  float CarSpeed
	{
		get { return mfCurrentSpeed; }
	}
	
    /// <summary>
    /// Distance car is in air.
    /// </summary>
	public float AirDistance
	{
		get{ return mfdistance; }
	}
	
    /// <summary>
    /// Whether car is grounded or not.
    /// </summary>
	public  bool IsGrounded
	{
		get { return mbIsgrounded; }
	}

    /// <summary>
    /// Car propeties.
    /// </summary>
	public  CarProperty CarPropInstance
	{
		get { return mScrCarPropInstance; }
	}
   

    /// <summary>
    /// Reset car to default properies.
    /// </summary>
    public void ResetCar()
    {
		// Full restart: the truck returns to the position and rotation stored in Awake, at full
		// volume, with no torque or brakes and the starting speed limits.
		maudio.volume = 1f;
		mRigidbody.isKinematic = false;
		mRigidbody.velocity = Vector3.zero;
		mRigidbody.angularVelocity = Vector3.zero;
		mTruck.position = CarInitialPosition;
		mTruck.eulerAngles = CarInitialRotation;
		_RLWheelCollider.motorTorque = 0f;
		_RRWheelCollider.motorTorque = 0f;
		_FLWheelCollider.motorTorque = 0f;
		_FRWheelCollider.motorTorque = 0f;
		_RLWheelCollider.brakeTorque = 0f;
		_RRWheelCollider.brakeTorque = 0f;
		_FLWheelCollider.brakeTorque = 0f;
		_FRWheelCollider.brakeTorque = 0f;
		mbIsgrounded = true;
		CameraCanBeShake = false;
        CameraFallow._CameraFallow.MaxDistance = 0f;
		ParticleManager._Instance.ActivateDust(true,DustParticleRenderer,DustParticle);
		InitialSpeed();
		mTruck.gameObject.SetActive(true);
		mRigidbody.centerOfMass = _CenterOfMass;
    }
	
	private void InitialSpeed()
	{
		// The normal driving limits that BoostOnLand also returns to.
		_MaxForwardSpeed = 90f;
		_MaxTorque = 60.0f;
	}
}
