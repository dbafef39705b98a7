/*
 * Runs the same pickup cycle as the coin handler, but for fuel. The pickup spins around the up
 * axis, runs only while visible, and on contact flies toward the shared _Truck. The refill amount
 * comes from the object's tag and is added to DataHadler.RemainingFuel the moment the trigger
 * fires.
 */
using UnityEngine;

public class FuelCollectionHandler : MonoBehaviour
{
	public static Transform _Truck;
	private SphereCollider msphereCollider;
	private TrailRenderer mtrail;
	private Transform mCollider;
	private float mfTime;
	private float mfRotationSpeed,mfSpeed = 0.6f,mfFuelIcreaseFactor,
	mfdelay = 0.05f;
	private Vector3 mRotationVector = new Vector3(0,0,0);
	private float val;
	private bool moveCollider,mbEnableUpdate;
	private SoundHandler shInstance;
	
	#region DoFirst Initialization
	void Awake ()
	{
		shInstance=SoundHandler.Instance;
		msphereCollider = GetComponent<SphereCollider>();
		mtrail = GetComponent<TrailRenderer>();
		mfRotationSpeed = Random.Range(50,80);
		mCollider = transform;
		
		// Fuel1 gives 0.06 of a full tank and Fuel2 gives 0.18. Any other tag leaves the factor at
		// 0, so contact refills nothing.
		if(transform.CompareTag("Fuel1"))
			mfFuelIcreaseFactor = 0.06f;
		
		else if(transform.CompareTag("Fuel2"))
			mfFuelIcreaseFactor = 0.18f;
	}
	#endregion
	
	#region Do On Awake
	void Start ()
	{
		msphereCollider.enabled = false;
		mtrail.enabled = false;
		mRotationVector = Vector3.up *mfRotationSpeed;
		enabled = false;
	}
	#endregion
	
	#region Do Every Frame
	void Update ()
	{
		mCollider.Rotate(mRotationVector * Time.deltaTime);
		if(moveCollider)
		{
			if(mfTime < mfdelay)
			{
				mfTime += Time.deltaTime;
			}
			else
			if(Vector3.Distance(mCollider.position,_Truck.position) > 1)
			{
				val = Mathf.MoveTowards(val,1,Time.deltaTime);
				mCollider.position = Vector3.Lerp(mCollider.position,_Truck.position,val);
			}
			else
			{
			 	mCollider.gameObject.layer = 14;
				moveCollider = false;
			}
		}
	}
	#endregion
	
	#region Do On collider
	void OnTriggerEnter(Collider Other)
	{
		moveCollider = true;
		// Clamped to 1: at 0.9, a Fuel2 pickup gives 1.08, which is stored as 1.
		DataHadler.RemainingFuel = Mathf.Clamp01(DataHadler.RemainingFuel+mfFuelIcreaseFactor);
		if(DataHadler.MachineProcessorCount >= 4)
		{
			ParticleManager._Instance.CollectFuelFX(_Truck.position);
			shInstance.PlayAudio(shInstance.gpFuelCollection,true);
		}
			
		mCollider.gameObject.layer = 15;
	}
	#endregion
	
	#region To check Camera Existance
	void OnBecameVisible()
	{
		msphereCollider.enabled = true;
		if(DataHadler.MachineProcessorCount >= 4)
			mtrail.enabled = true;
		enabled = true;
	}
	
	/// <summary>
	/// Clears val and the delay timer so a pickup that is seen again starts its fly-in from the
	/// beginning.
	/// </summary>
	void OnBecameInvisible()
	{
		val = 0;
		mfTime = 0;
		moveCollider = false;
		mtrail.enabled = false;
		msphereCollider.enabled = false;
		enabled = false;
	}
	#endregion
}
