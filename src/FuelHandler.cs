/*
 * Drains the shared DataHadler.RemainingFuel, kept in 0 to 1, at 0.075 / Mileage per second while
 * draining is on, play is active and no boost is running. Example: Mileage 3 gives 0.025 per
 * second, so a full tank lasts 40 seconds. When fuel hits 0, FuelOver is set, which makes
 * CarController brake. Once the truck's x speed falls below 0.05, the fuel-over popup is shown
 * once, or in cash play the score is submitted.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Handles fuel.
/// </summary>
public class FuelHandler : MonoBehaviour 
{
	private float mfFuelDecreasingFactor;
    private  float mfsmallDrumCapacity = 0.1f;
	private float mfBigDrumCapacity = 0.3f;
    private static FuelHandler mScrFueHandlerInstance = null;
    private CarController mScrCarControllerInstance;
	private CarProperty mScrCarPropInstance;
	private Rigidbody mCar;

	
	// Use this for initialization
	void Start () 
	{
		mScrCarControllerInstance = CarController.Inctance;
		mScrCarPropInstance = mScrCarControllerInstance.CarPropInstance;
		// Read in Start, so CarController's Start must already have created the CarProperty.
		mfFuelDecreasingFactor = 0.075f / mScrCarPropInstance.Mileage;
		mCar = rigidbody;
	}
	
	// Update is called once per frame
	void Update () 
	{	

		if(DataHadler.StartFuelDraining)
		{
			if(!DataHadler.GameOver && !DataHadler.GamePause && !DataHadler.TruckDamaged && !DataHadler.StartBoost)
			{
				DataHadler.RemainingFuel -= mfFuelDecreasingFactor * Time.deltaTime;
				DataHadler.RemainingFuel = Mathf.Clamp01(DataHadler.RemainingFuel);
			}
			// This check runs even while boosting or paused; fuel above 0 clears FuelOver again.
			if(DataHadler.RemainingFuel <= 0.0f && !DataHadler.TruckDamaged)
			{
				DataHadler.FuelOver =true;
				DataHadler.RemainingFuel = 0.0f;
				if(!DataHadler.GameOver)
				{
					if(mCar.velocity.x < 0.05f && ! DataHadler.GamePause && !DataHadler.FuelOverPopUp)
					{
						// This flag makes the popup or score submission happen once per run until
						// ResetFuel clears it.
						DataHadler.FuelOverPopUp = true;
						if(Missions.MissionStaus(MissionData.Mission33) == 1 )
						{
							MissionData.FuelEndDie = true;
						}
						if(!DataHadler.isCashplay)
						{
							GameSceneGUIHandler._ScrGameSceneGUIHanderInstance.FuelOverPopUp();
						}
						else
						{	
							// Same cash play formula as in CarDamageHandler: 100 per perfect
							// landing plus 100 per flip, added to the score.
							int KickerPoint = (DataHadler.PerfectLandingCount * 100) + (DataHadler.OneGameFlipCount * 100);
							int SocrePoint = ScoreHandler.Instance.Score;
							int FinalPoint = KickerPoint + SocrePoint;
							StartCoroutine(WiatForTime(FinalPoint));
							DisableRenderer();
						}
					}
				}
			}
			else
			{
				DataHadler.FuelOver = false;
			}
		}
	
	}
	
    /// <summary>
    /// self instance.
    /// </summary>
    public static FuelHandler Instance
    {
        get { return mScrFueHandlerInstance; }
        set
        {
            // Only the first non-null assignment is kept.
            if (mScrFueHandlerInstance == null)
            {
                mScrFueHandlerInstance = value;
            }
        }
    }
	
    /// <summary>
    /// Reset fuel to default.
    /// </summary>
	public void ResetFuel()
	{
		DataHadler.FuelOverPopUp = false;
		DataHadler.RemainingFuel = 1f;
        DataHadler.FuelOver =false;
	}
	private IEnumerator WiatForTime(int score)
	{
		yield return new WaitForSeconds(1.0f);
		CashPlayHandler.Instance.SubmitScore(score);
	}
	
	private void DisableRenderer()
	{
	}
}
