/*
 * Switches the car's speed and torque caps between boost and normal values. StartBoost or
 * HeadStartBoost raise them, Update drains the shared boost reserve or times the head start, and
 * EndBoost restores the values stored by NormalSpeed, so NormalSpeed must be called before a boost
 * ends. Start needs CarController.Inctance to be set already.
 */
using UnityEngine;

public class BoostHandler : MonoBehaviour 
{
	float mfBoostDecreasingFactor;
	float mfCarNormalSpeed;
	float mfCarNormalAcc;
    float mftime;

    bool mbHeadStartBoost;

	CarController mScrCarControllerInstance;
	CarProperty mScrCarPropInstance;

	private static BoostHandler mScrBoostHandlerInstance = null;

	// Use this for initialization
	void Start () 
	{
		mScrCarControllerInstance = CarController.Inctance;
		mScrCarPropInstance = mScrCarControllerInstance.CarPropInstance;
	}

	// Update is called once per frame
	void Update () 
	{
		if (!DataHadler.GameOver && !DataHadler.GamePause)
		{
            if (mbHeadStartBoost)
            {
                mftime += Time.deltaTime;
                // The head start ends after about 1.8 seconds of unpaused play, and while it runs
                // the boost reserve is not drained.
                if (mftime > 1.8f)
                {
                    mbHeadStartBoost = false;
                    EndBoost();
                }
            }
			else if (DataHadler.StartBoost)
			{
				if (DataHadler.RemainingBoost > 0)
				{
					// The reserve drops by 0.004 per unpaused frame, so a full 1.0 lasts 250
					// frames, about four seconds at 60 fps.
					DataHadler.RemainingBoost -= 0.004f;
				}
				else
				{
					EndBoost();
				}
			}

		}


	}

	public static BoostHandler Instance
	{
		get
		{
			return mScrBoostHandlerInstance; 
		}
		set
		{
			// Only the first assigned instance is kept, and later sets are ignored.
			if (mScrBoostHandlerInstance == null)
			{
				
				mScrBoostHandlerInstance = value;
			}
		}
	}

    public void HeadStartBoost()
    {
        mbHeadStartBoost = true;
		mScrCarControllerInstance._MaxForwardSpeed = 170f;
		mScrCarControllerInstance._MaxTorque = 90f;
    }

	public void StartBoost()
	{
		DataHadler.RemainingBoost = Mathf.Clamp01(DataHadler.RemainingBoost);
		DataHadler.StartBoost = true;
		mScrCarControllerInstance._MaxForwardSpeed = 120f;
		mScrCarControllerInstance._MaxTorque = 65f;
	}

	public void EndBoost()
	{
		DataHadler.StartBoost = false;
		mScrCarControllerInstance._MaxForwardSpeed = mfCarNormalSpeed;
		mScrCarControllerInstance._MaxTorque	   = mfCarNormalAcc;
	}

	public void NormalSpeed(float acc, float speed)
	{
		mfCarNormalAcc   = acc;
		mfCarNormalSpeed = speed;
	}

	public float BoostRemaining
	{
		get
		{
			return DataHadler.RemainingBoost;
		}
		set
		{
			// The setter adds value to the reserve rather than replacing it.
			DataHadler.RemainingBoost += value;
		}
	}
	
    public void ResetBoost()
    {
        mftime = 0;
        DataHadler.RemainingBoost = 0;
    }
}
