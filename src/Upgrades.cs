using UnityEngine;

public class Upgrades
{
	/// <summary>
	/// True when all four stats of the truck are at the top level, 5. The stored value carries
	/// 2 x the truck index, as MainMenuHandler reads it.
	/// </summary>
	public static bool CheckForTruckFullyUpgrade(CarType pecarType)
	{
		int offset = 2 * (int)pecarType;
		return InitialCarProperties.GetCurFuelCapacity(pecarType) - offset == 5
			&& InitialCarProperties.GetCurStuntMultiplier(pecarType) - offset == 5
			&& InitialCarProperties.GetCurDamageResistance(pecarType) - offset == 5
			&& InitialCarProperties.GetCurScoreMultiplier(pecarType) - offset == 5;
	}
}
