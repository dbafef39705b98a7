/*
 * Tracks truck health in the shared DataHadler.TruckHealth, where 1 is full. Each entry into any
 * trigger collider costs 1 / (2 * DamageResistance) health, followed by a 1.5 second cooldown.
 * Update watches for health at or below 0: it marks the truck damaged, explodes it once, then
 * loads the revive screen or, in cash play, submits a score after one second. Start reads
 * CarController's CarProperty, so CarController must be set up first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Handles Car Damage.
/// </summary>
public class CarDamageHandler : MonoBehaviour 
{
	public Transform _truck;
	
	public Transform triggerCollider;
	private Rigidbody mCar;
	private float mfDamageFactor;
    /// <summary>
    /// Divides into the damage per hit. Example: DamageResistance 5 gives 1 / (2 * 5) = 0.1 per
    /// hit, so ten hits empty full health.
    /// </summary>
    private  float mfResistanceFactor = 2f;
    private float mfHealImprovementFactor = 0.01f;

    private static CarDamageHandler mScrCarDamageHandlerInstance = null;
    private CarController mScrCarControllerInstance;
	private CarProperty mScrCarPropInstance;
	
	private bool mbCollsion;
	private bool mbRestart;
	private int micoinCount;
	private int miCoinCountForHealth;
	private SoundHandler shInstance;
	public ParticleSystem GroundEffectParticle;
    private float speed = 35f;  
    /// <summary>
    /// Cleared on each hit and set again by WaitForCollision after 1.5 seconds, so a second hit
    /// within that window does no damage.
    /// </summary>
    private bool CanBeCollide = true;   

    void Start()
    {
        shInstance = SoundHandler.Instance;
        mCar = _truck.rigidbody;
        mScrCarControllerInstance = CarController.Inctance;
        mScrCarPropInstance = mScrCarControllerInstance.CarPropInstance;
        mfDamageFactor = 1 / (mfResistanceFactor * mScrCarPropInstance.DamageResistance);
		GroundEffectParticle.Stop();
    }

    void Update()
    {
        //Player is Died
        if (DataHadler.TruckHealth <= 0f)
        {
            DataHadler.TruckDamaged = true;
            DataHadler.TruckHealth = 0f;
            if (DataHadler.TruckHealth == 0f && GameSceneGUIHandler._ScrGameSceneGUIHanderInstance != null)
            {
                GameSceneGUIHandler._ScrGameSceneGUIHanderInstance.DisablePauseBtn();
            }
            // GameOver is set right after the explosion, so this block runs once per death; while
            // paused it waits for a later frame.
            if (!DataHadler.GameOver && !DataHadler.GamePause)
            {
                ParticleManager._Instance.CarExplosion(_truck.position);
                DataHadler.GameOver = true;
                //If not Cash play
                if (!DataHadler.isCashplay)
                {
                    GameObject.Find("ScreenManager").GetComponent<ScreenHandler>().LoadScreen("ReviveScreen", false, 0.0f);
                    _truck.gameObject.SetActive(false);
                }
                //If cash play
                else
                {
                    // Cash play score: 100 per perfect landing plus 100 per flip, added to the
                    // running score. Example: 2 landings, 3 flips and a score of 500 give 1000.
                    int KickerPoint = (DataHadler.PerfectLandingCount * 100) + (DataHadler.OneGameFlipCount * 100);
                    int SocrePoint = ScoreHandler.Instance.Score;
                    int FinalPoint = KickerPoint + SocrePoint;
                    StartCoroutine(WiatForTime(FinalPoint));
                    DisableRenderer();
                }
            }
        }
        else
        {
            DataHadler.TruckDamaged = false;
        }
    }

    /// <summary>
    /// when collide.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {   
        if (CanBeCollide)
        {
            shInstance.PlayAudio(shInstance.gpDamage, true);
            GroundEffectParticle.Play();
            StartCoroutine(WaitForCollision());
            // The damage popup is only shown when health was not already 0 before this hit.
            if (DataHadler.TruckHealth != 0f)
            {
                StartCoroutine(GameSceneGUIHandler._ScrGameSceneGUIHanderInstance.DamagePopup());
            }
            CanBeCollide = false;
            DataHadler.TruckHealth -= mfDamageFactor;
            // Values at or below 0.01 snap to exactly 0 so that the zero checks here and in Update
            // match.
            if (DataHadler.TruckHealth <= 0.01f)
            {
                DataHadler.TruckHealth = 0.0f;
            }
            if (DataHadler.TruckHealth == 0f && !DataHadler.TruckDamaged)
            {
                DataHadler.DeathCause = DieCause.Damaged;
            }
            MissionData.TruckDamageCount++;
        }
    }

    private IEnumerator WaitForCollision()
    {
        yield return new WaitForSeconds(1.5f);
        CanBeCollide = true;
    }
	
	
    /// <summary>
    /// Get/set Coins collected for health.
    /// </summary>
	public int CoinCollectedForHealth
	{
		get{ return miCoinCountForHealth; }
		set{ miCoinCountForHealth = value;}
	}

    /// <summary>
    /// self instance.
    /// </summary>
    public static CarDamageHandler Instance
    {
        get { return mScrCarDamageHandlerInstance; }
        set
        {
            // Only the first non-null assignment is kept; later assignments are ignored.
            if (mScrCarDamageHandlerInstance == null)
            {
                mScrCarDamageHandlerInstance = value;
            }
        }
    }

    /// <summary>
    /// Reset car's health.
    /// </summary>
	public void ResetCarHealth()
	{
        CanBeCollide = true;
		micoinCount = 0;
		DataHadler.TruckHealth = 1f;
        DataHadler.TruckDamaged = false;
		SphereCollider mScrSphereCollider = triggerCollider.GetComponent<SphereCollider>();
		// Restores the trigger sphere's radius to 1.05 along with full health.
		mScrSphereCollider.radius = 1.05f;
	}
	
    //Wait for 1 sec, then submit the cash play score
	private IEnumerator WiatForTime(int score)
	{
		yield return new WaitForSeconds(1.0f);
		CashPlayHandler.Instance.SubmitScore(score);
	}
	
    //Diable renderers
	private void DisableRenderer()
	{
		_truck.rigidbody.velocity = Vector3.zero;
		Renderer[] _myChildRendererList = _truck.gameObject.GetComponentsInChildren<Renderer>();
           foreach ( Renderer _myChildRenderer in _myChildRendererList ) {
                _myChildRenderer.enabled=false;
            }
	}
}
