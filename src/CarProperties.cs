/*
 * Serializable record of one car's name and its current integer stats.
 */
using UnityEngine;

[System.Serializable]
public class CarProperties
{
	public string _CarName;
	public int _CurFuelCapacity;
	public int _CurBoost;
	public int _CurDamageResistance;
	public int _CurScoreMultiplier;
}
