/*
 * Scores a run from the car's forward distance, with a multiplier that ramps from 1 up to the
 * car's ScoreMultiplier over a per-car time. Each frame Update advances the ramp unless the game
 * is over or paused, then DistanceCalculater updates distance and score. When the whole-number
 * multiplier changes, the score so far is banked and later distance counts from a new checkpoint
 * at the new rate.
 */
using UnityEngine;

public class ScoreHandler : MonoBehaviour {

	public Transform _Car;
	private float mfDistanceTravel = 0f;
	private float mfStartPosition, mfPrevPosition;
	private float mfCurScoreMultplier = 1f, mfMaxScoreMultplier = 0f;
	private float mfTimeForMinToMax = 0f;	
	private float mfSpeed = 0f;
	private int miScore = 0;
	private CarController mScrCarControllerInstance;
	private CarProperty mScrCarPropInstance;
	
	
	// Use this for initialization
	void Start () {
		
		_Car = transform;
		mfStartPosition = _Car.position.x;
		mfPrevPosition = mfStartPosition;
		mScrCarControllerInstance = CarController.Inctance;
		mScrCarPropInstance = mScrCarControllerInstance.CarPropInstance;
		mfTimeForMinToMax = TimeForMinToMax (InitialCarProperties.CarOnScreen);
		// Ramp speed is the inverse of the ramp time; 40 seconds gives 0.025 of ramp progress per
		// second.
		mfSpeed = 1f / mfTimeForMinToMax;
		mfMaxScoreMultplier = mScrCarPropInstance.ScoreMultiplier;
		PathHandlerNew.Instance._sHInctance = this;
		BestScore = DataHadler.BestScore;
		
	}
	float tempCheckPoint;
	int curMultiplier,prevScore;
	private float val;
	float BestScore;
	bool ShowNotification = false;
	// Update is called once per frame
	void Update () {
		if(val <= 1){
			if(!DataHadler.GameOver){
				if(!DataHadler.GamePause){
					val = Mathf.MoveTowards(val, 1f, mfSpeed * Time.deltaTime);
					// With a maximum of 3 and 40 seconds, after 20 seconds val is 0.5 and the
					// multiplier is 2.
					mfCurScoreMultplier = Mathf.Lerp(1f, mfMaxScoreMultplier, val);
					
				}
			}
		}
		DistanceCalculater();
	}
	
	
	private void DistanceCalculater()
	{
		// Only forward or stationary movement is scored; while the car is behind its last scored
		// x, score and distance hold.
		if (mfPrevPosition <= _Car.position.x) {
			int tempC = (int)mfCurScoreMultplier;
			if(tempC!=curMultiplier){
				curMultiplier = tempC;
				
				tempCheckPoint = _Car.position.x;
				prevScore = miScore;
			}
			float tmp = _Car.position.x;
			mfDistanceTravel = tmp - mfStartPosition;
			mfPrevPosition = tmp;
			// Score is the banked score plus distance since the checkpoint times the truncated
			// multiplier; banked 100 and 30 units past the checkpoint at 2x gives 160.
			miScore = (int)((tmp-tempCheckPoint) * (int)mfCurScoreMultplier) + prevScore;
			// The high-score effect fires at most once per run, and never while the stored best is
			// 0.
			if(miScore > BestScore && !ShowNotification){
				if(BestScore!=0f){
						ParticleManager._Instance.HighScoreParticleEffect();
						ShowNotification = true;		
					}
			}
		}
	}
	
	/// <summary>
	/// Returns the seconds needed to reach the full multiplier for each car type; unlisted types
	/// return 0.
	/// </summary>
	private float TimeForMinToMax(CarType peSelectedCar)
	{
		float fTimeForMinToMax = 0f;
		
		switch (peSelectedCar) {
			case CarType.AirborneRazer:
				fTimeForMinToMax = 60f;			
				break;
			case CarType.BluePet:
				fTimeForMinToMax = 40f;
				break;
			case CarType.BigRedBeast:
				fTimeForMinToMax = 50f;
				break;
			case CarType.HammerSlam:
				fTimeForMinToMax = 40f;
				break;
			case CarType.WhiteRhino:
				fTimeForMinToMax = 30f;
				break;
			case CarType.GreenNinja:
				fTimeForMinToMax = 20f;
				break;				
		}
		return fTimeForMinToMax;
	}
	
	/// <summary>
	/// Gets the score.
	/// </summary>
	/// <value>The score.</value>
	public int Score
	{
		get {return miScore;}
	}
	
	/// <summary>
	/// Gets the distance travel.
	/// </summary>
	/// <value>The distance travel.</value>
	public float DistanceTravel
	{
		get {return mfDistanceTravel;}
	}
	
	#region Staic ScrScoreHandler Methods
	
	
	/// <summary>
	/// The m scr score handler.
	/// </summary>
	private static ScoreHandler mScrScoreHandler = null;
				
	public static ScoreHandler Instance
	{
		get{return mScrScoreHandler;}
		
		set
		{
			// Keeps the first assigned instance and ignores later assignments.
			if (mScrScoreHandler == null)
			{
				mScrScoreHandler = value;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Restarts scoring from the car's current x and rereads the stored best; curMultiplier 0 makes
	/// the next DistanceCalculater call set a fresh checkpoint.
	/// </summary>
	public void ResetScore()
	{
		mfStartPosition = _Car.position.x;
		mfPrevPosition = mfStartPosition;
		mfCurScoreMultplier = 1f;
		curMultiplier = 0;
		mfDistanceTravel = 0f; 
		tempCheckPoint = 0f;
		miScore = 0;
		BestScore = DataHadler.BestScore;
		ShowNotification = false;
	}

	
}
