/*
 * Drives one coin pickup: it spins every frame and runs only while a camera sees it. On trigger
 * contact it credits the coin and flies toward the shared static _Truck. _Truck must be set before
 * any coin is touched, as GameManager.ActivateCar does.
 */
using UnityEngine;

public class CoinCollectionHandler : MonoBehaviour
{
	public static Transform _Truck;
	private Transform mCollider;
	private Vector3 mRotationVector = new Vector3(0,0,0);
	private float mfTime;
	private float mfRotationSpeed,mfSpeed = 40,mfdelay = 0.05f;
	private float val;
	private bool moveCollider,mbEnable;
	private Collider msphereCollider;
	private TrailRenderer mtrail;
	private ParticleManager _ParticleManager;
	#region SoundHandler
	private SoundHandler shInstance;
	#endregion
	#region Do first initalization
	void Awake ()
	{
		shInstance =SoundHandler.Instance;
		mtrail = GetComponent<TrailRenderer>();
		msphereCollider = GetComponent<SphereCollider>();
		// Each coin gets its own spin speed of 50 to 79 degrees per second, because the int
		// overload of Random.Range excludes the upper bound.
		mfRotationSpeed = Random.Range(50,80);
		mCollider = transform;
		
	}
	#endregion
	
	#region Do on Object Creation
	void Start ()
	{
		mtrail.enabled = false;
		msphereCollider.enabled = false;
		mRotationVector = Vector3.forward *mfRotationSpeed;
		enabled = false;
	}
	#endregion
	
	#region Do Every Frame
	void Update ()
	{
		mCollider.Rotate(mRotationVector * Time.deltaTime);
		if(moveCollider)
		{
			// There is a 0.05 s pause before the fly-in. After it, val grows by Time.deltaTime per
			// frame, so at 60 fps it is about 0.1 after six frames, and each frame then covers a
			// tenth of the remaining gap; after one second the coin snaps onto the truck.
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
	
	#region Do On collision
	void OnTriggerEnter(Collider Other)
	{
		SoundHandler shSoundHandler = shInstance;		
		moveCollider = true;
		mCollider.gameObject.layer = 15;
		
		if(DataHadler.MachineProcessorCount >= 4)
		{
			ParticleManager._Instance.CollectCoinFX(_Truck.position);
			shSoundHandler.PlayAudio(shSoundHandler.gpCoinCollected, true);
		}
			
		CountCoin();
	}
	#endregion
	
	#region Increase Coin count
	void CountCoin()
	{
		#region For Score

		// Each coin counts CoinDoublerMul, which is 1 or 2. The persistent total only rises when
		// isCashplay is false.
		DataHadler.OneGameCoinCollected +=DataHadler.CoinDoublerMul;
		if(!DataHadler.isCashplay)
		DataHadler.TotalCoinCollected += DataHadler.CoinDoublerMul;
		
		#endregion

		#region For Fuel
		// for repairing the Truck
		CarDamageHandler cdHandler = CarDamageHandler.Instance;
		cdHandler.CoinCollectedForHealth += DataHadler.CoinDoublerMul;
		// Example: a counter of 99 plus 2 gives 101, and 101/100 == 1, so the remainder 1 is kept
		// and health rises by 0.01, clamped to at most 1.
		if(cdHandler.CoinCollectedForHealth/100 == 1)
		{
			cdHandler.CoinCollectedForHealth = cdHandler.CoinCollectedForHealth%100;
			DataHadler.TruckHealth += 0.01f;
		}
		DataHadler.TruckHealth = Mathf.Clamp01(DataHadler.TruckHealth);
		
		#endregion
	}
	#endregion
	
	#region on Camera Enter or Exit
	void OnBecameVisible()
	{
		if(DataHadler.MachineProcessorCount >= 4)
			mtrail.enabled = true;
		msphereCollider.enabled = true;
		enabled = true;
	}
	
	/// <summary>
	/// Resets the fly-in and the layer so the coin starts fresh if it is seen again.
	/// </summary>
	void OnBecameInvisible()
	{
		val = 0;
		mfTime = 0;
		mtrail.enabled = false;
		mCollider.gameObject.layer = 14;
		moveCollider = false;
		msphereCollider.enabled = false;
		enabled = false;
	}
	#endregion
}
