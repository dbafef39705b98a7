/*
 * Holds four car stats (mileage, damage resistance, stunt and score multipliers) for the selected
 * car. SetCarProperty fills them from InitialCarProperties; FuelHandler divides by Mileage and
 * CarDamageHandler by DamageResistance.
 */
using UnityEngine;

/// <summary>
/// This class contains car's property.
/// </summary>
public class CarProperty 
{
	private float mCurMileage;
	private float mCurDamageResistance;
	private float mCurStuntMultiplier;
	private float mCurScoreMultiplier;

    /// <summary>
    /// Creates an empty car property.
    /// </summary> 
	public CarProperty()
	{
	}

    /// <summary>
    /// Set CarProperty by configure value according to selected car.
    /// </summary> 
    public void SetCarProperty(CarType peCarType)
	{
        // Outside cash play the FreeTruck gets each configured value minus 12, e.g. a configured
        // fuel capacity of 15 gives mileage 3; in cash play all four are 1.
        if (peCarType == CarType.FreeTruck)
        {
            if (!DataHadler.isCashplay)
            {
                mCurMileage = InitialCarProperties.GetCurFuelCapacity(peCarType) - 12;
                mCurDamageResistance = InitialCarProperties.GetCurDamageResistance(peCarType) - 12;
                mCurStuntMultiplier = InitialCarProperties.GetCurStuntMultiplier(peCarType) - 12;
                mCurScoreMultiplier = InitialCarProperties.GetCurScoreMultiplier(peCarType) - 12;
            }
            else
            {
                mCurMileage = 1;
                mCurDamageResistance = 1;
                mCurStuntMultiplier = 1;
                mCurScoreMultiplier = 1;   
            }
        }
        else
        {
            // Every other car type takes the configured values unchanged.
            mCurMileage = InitialCarProperties.GetCurFuelCapacity(peCarType);
            mCurDamageResistance = InitialCarProperties.GetCurDamageResistance(peCarType);
            mCurStuntMultiplier = InitialCarProperties.GetCurStuntMultiplier(peCarType);
            mCurScoreMultiplier = InitialCarProperties.GetCurScoreMultiplier(peCarType);
        }
	}

    /// <summary>
    /// get/set Milage.
    /// </summary> 
	public float Mileage
	{
		get { return mCurMileage; }
		set { mCurMileage = value; }
	}

    /// <summary>
    /// get/set DamageResistance.
    /// </summary> 
	public  float DamageResistance
	{	
		get { return mCurDamageResistance; }
		set { mCurDamageResistance = value; }
	}

    /// <summary>
    /// get/set StuntMutiplier.
    /// </summary> 
	public  float StuntMultiplier
	{
		get { return mCurStuntMultiplier; }
		set { mCurStuntMultiplier = value; }
    }

    /// <summary>
    /// get/set Score Mutiplier.
    /// </summary> 
	public float ScoreMultiplier
	{
		get { return mCurScoreMultiplier; }
		set { mCurScoreMultiplier = value; }
    }


}
