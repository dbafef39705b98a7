/*
 * Holds fixed coin prices for truck upgrades, with no state. One method gives the full upgrade
 * total for each car. Four methods give the price of level 1 to 4 of an upgrade kind (fuel, stunt
 * multiplier, damage resistance or score multiplier) by switching on car and then level. One gives
 * a fuel factor for each car. Defaults cover anything not listed: 0 for the total, 10000000 for a
 * level price, and 1 for the fuel factor.
 */
using UnityEngine;

public class UpgradeCast : MonoBehaviour
{
    /// <summary>
    /// Every listed total equals the sum of that car's sixteen level prices below: for
    /// AirborneRazer, 11000 fuel + 5000 stunt + 11000 damage + 14000 score = 41000. An edit to a
    /// level price leaves the two out of step unless this total is edited too.
    /// </summary>
    public static int TruckFullyUpgradeCost(CarType car)
    {
        int cost = 0;
        switch (car)
        {
            case CarType.AirborneRazer:
                cost = 41000;
                break;
            case CarType.BluePet:
                cost = 91000;
                break;
            case CarType.BigRedBeast:
                cost = 223000;
                break;
            case CarType.HammerSlam:
                cost = 595000;
                break;
            // The check for WhiteRhino is 880000 + 21000 + 880000 + 46000 = 1827000.
            case CarType.WhiteRhino:
                cost = 1827000;
                break;
            case CarType.GreenNinja:
                cost = 3679000;
                break;
            // FreeTruck uses the same prices as AirborneRazer in every method here, so its total
            // is also 41000.
            case CarType.FreeTruck:
                cost = 41000;
                break;
        }
        return cost;
    }

    /// <summary>
    /// Returns the price of fuel level upgradeCount for the car. Only levels 1 to 4 of the listed
    /// cars have prices; level 0, level 5 or an unlisted car falls through to the default.
    /// </summary>
    public static int CarUpgradeFuelCost(CarType car, int upgradeCount)
    {
        // The default of 10000000 is higher than every listed price and than the largest total,
        // 3679000.
        int cost = 10000000;
        switch (car)
        {
            case CarType.AirborneRazer:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 500;
                        break;
                    case 2:
                        cost = 1500;
                        break;
                    case 3:
                        cost = 3000;
                        break;
                    case 4:
                        cost = 6000;
                        break;
                }
                break;
            case CarType.FreeTruck:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 500;
                        break;
                    case 2:
                        cost = 1500;
                        break;
                    case 3:
                        cost = 3000;
                        break;
                    case 4:
                        cost = 6000;
                        break;
                }
                break;
            // From BluePet on, each level doubles the one before: 2000, 4000, 8000, 16000, which
            // sum to 30000.
            case CarType.BluePet:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 2000;
                        break;
                    case 2:
                        cost = 4000;
                        break;
                    case 3:
                        cost = 8000;
                        break;
                    case 4:
                        cost = 16000;
                        break;
                }
                break;
            case CarType.BigRedBeast:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 6000;
                        break;
                    case 2:
                        cost = 12000;
                        break;
                    case 3:
                        cost = 24000;
                        break;
                    case 4:
                        cost = 48000;
                        break;
                }
                break;
            case CarType.HammerSlam:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 18000;
                        break;
                    case 2:
                        cost = 36000;
                        break;
                    case 3:
                        cost = 72000;
                        break;
                    case 4:
                        cost = 144000;
                        break;
                }
                break;
            case CarType.WhiteRhino:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 52000;
                        break;
                    case 2:
                        cost = 104000;
                        break;
                    case 3:
                        cost = 208000;
                        break;
                    // WhiteRhino's fourth level is 516000 rather than double 208000, and its four
                    // levels sum to 880000, the figure used in the total.
                    case 4:
                        cost = 516000;
                        break;
                }
                break;
            case CarType.GreenNinja:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 120000;
                        break;
                    case 2:
                        cost = 240000;
                        break;
                    case 3:
                        cost = 480000;
                        break;
                    case 4:
                        cost = 960000;
                        break;
                }
                break;
        }


        return cost;
    }

    /// <summary>
    /// Stunt multiplier prices rise by 500 per level, and each car's first level is 1000 above the
    /// car before it: 500, 1500, 2500, 3500, 4500, 5500. Levels outside 1 to 4 return 10000000.
    /// </summary>
    public static int CarUpgradeStuntMuntiplerCost(CarType car, int upgradeCount)
    {
        int cost = 10000000;
        switch (car)
        {
            case CarType.AirborneRazer:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 500;
                        break;
                    case 2:
                        cost = 1000;
                        break;
                    case 3:
                        cost = 1500;
                        break;
                    case 4:
                        cost = 2000;
                        break;
                }
                break;
            case CarType.FreeTruck:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 500;
                        break;
                    case 2:
                        cost = 1000;
                        break;
                    case 3:
                        cost = 1500;
                        break;
                    case 4:
                        cost = 2000;
                        break;
                }
                break;
            case CarType.BluePet:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 1500;
                        break;
                    case 2:
                        cost = 2000;
                        break;
                    case 3:
                        cost = 2500;
                        break;
                    case 4:
                        cost = 3000;
                        break;
                }
                break;
            case CarType.BigRedBeast:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 2500;
                        break;
                    case 2:
                        cost = 3000;
                        break;
                    case 3:
                        cost = 3500;
                        break;
                    case 4:
                        cost = 4000;
                        break;
                }
                break;
            case CarType.HammerSlam:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 3500;
                        break;
                    case 2:
                        cost = 4000;
                        break;
                    case 3:
                        cost = 4500;
                        break;
                    case 4:
                        cost = 5000;
                        break;
                }
                break;
            case CarType.WhiteRhino:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 4500;
                        break;
                    case 2:
                        cost = 5000;
                        break;
                    case 3:
                        cost = 5500;
                        break;
                    case 4:
                        cost = 6000;
                        break;
                }
                break;
            case CarType.GreenNinja:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 5500;
                        break;
                    case 2:
                        cost = 6000;
                        break;
                    case 3:
                        cost = 6500;
                        break;
                    case 4:
                        cost = 7000;
                        break;
                }
                break;
        }


        return cost;
    }

    /// <summary>
    /// This table matches the fuel table for every car and level, so the fuel and damage shares of
    /// each total are equal; for example, both are 270000 for HammerSlam.
    /// </summary>
    public static int CarUpgradeDamageResistanceCost(CarType car, int upgradeCount)
    {
        int cost = 10000000;
        switch (car)
        {
            case CarType.AirborneRazer:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 500;
                        break;
                    case 2:
                        cost = 1500;
                        break;
                    case 3:
                        cost = 3000;
                        break;
                    case 4:
                        cost = 6000;
                        break;
                }
                break;
            case CarType.FreeTruck:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 500;
                        break;
                    case 2:
                        cost = 1500;
                        break;
                    case 3:
                        cost = 3000;
                        break;
                    case 4:
                        cost = 6000;
                        break;
                }
                break;
            case CarType.BluePet:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 2000;
                        break;
                    case 2:
                        cost = 4000;
                        break;
                    case 3:
                        cost = 8000;
                        break;
                    case 4:
                        cost = 16000;
                        break;
                }
                break;
            case CarType.BigRedBeast:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 6000;
                        break;
                    case 2:
                        cost = 12000;
                        break;
                    case 3:
                        cost = 24000;
                        break;
                    case 4:
                        cost = 48000;
                        break;
                }
                break;
            case CarType.HammerSlam:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 18000;
                        break;
                    case 2:
                        cost = 36000;
                        break;
                    case 3:
                        cost = 72000;
                        break;
                    case 4:
                        cost = 144000;
                        break;
                }
                break;
            case CarType.WhiteRhino:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 52000;
                        break;
                    case 2:
                        cost = 104000;
                        break;
                    case 3:
                        cost = 208000;
                        break;
                    case 4:
                        cost = 516000;
                        break;
                }
                break;
            case CarType.GreenNinja:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 120000;
                        break;
                    case 2:
                        cost = 240000;
                        break;
                    case 3:
                        cost = 480000;
                        break;
                    case 4:
                        cost = 960000;
                        break;
                }
                break;
        }


        return cost;
    }

    /// <summary>
    /// Score multiplier prices rise by 1000 per level from a first level of 2000, 4000 and so on up
    /// to 12000, so the four levels sum to between 14000 for AirborneRazer and 54000 for
    /// GreenNinja.
    /// </summary>
    public static int CarUpgradeScoreMultplierCost(CarType car, int upgradeCount)
    {
        int cost = 10000000;
        switch (car)
        {
            case CarType.AirborneRazer:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 2000;
                        break;
                    case 2:
                        cost = 3000;
                        break;
                    case 3:
                        cost = 4000;
                        break;
                    case 4:
                        cost = 5000;
                        break;
                }
                break;
            case CarType.FreeTruck:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 2000;
                        break;
                    case 2:
                        cost = 3000;
                        break;
                    case 3:
                        cost = 4000;
                        break;
                    case 4:
                        cost = 5000;
                        break;
                }
                break;
            case CarType.BluePet:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 4000;
                        break;
                    case 2:
                        cost = 5000;
                        break;
                    case 3:
                        cost = 6000;
                        break;
                    case 4:
                        cost = 7000;
                        break;
                }
                break;
            case CarType.BigRedBeast:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 6000;
                        break;
                    case 2:
                        cost = 7000;
                        break;
                    case 3:
                        cost = 8000;
                        break;
                    case 4:
                        cost = 9000;
                        break;
                }
                break;
            case CarType.HammerSlam:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 8000;
                        break;
                    case 2:
                        cost = 9000;
                        break;
                    case 3:
                        cost = 10000;
                        break;
                    case 4:
                        cost = 11000;
                        break;
                }
                break;
            case CarType.WhiteRhino:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 10000;
                        break;
                    case 2:
                        cost = 11000;
                        break;
                    case 3:
                        cost = 12000;
                        break;
                    case 4:
                        cost = 13000;
                        break;
                }
                break;
            case CarType.GreenNinja:
                switch (upgradeCount)
                {
                    case 1:
                        cost = 12000;
                        break;
                    case 2:
                        cost = 13000;
                        break;
                    case 3:
                        cost = 14000;
                        break;
                    case 4:
                        cost = 15000;
                        break;
                }
                break;
        }


        return cost;
    }

    

    /// <summary>
    /// Returns the car's fuel factor, falling from 0.2 for the three cheapest cars to 0.05 for
    /// GreenNinja; unlisted cars get 1.
    /// </summary>
    public static float FuelIndicatorValue(CarType car)
    {
        float fuelMultiplier = 1;
        switch (car)
        {
            case CarType.AirborneRazer:
                fuelMultiplier = 0.2f;
                break;
            case CarType.FreeTruck:
                fuelMultiplier = 0.2f;
                break;
            case CarType.BluePet:
                fuelMultiplier = 0.2f;
                break;
            case CarType.BigRedBeast:
                fuelMultiplier = 0.15f;
                break;
            case CarType.HammerSlam:
                fuelMultiplier = 0.1f;
                break;
            case CarType.WhiteRhino:
                fuelMultiplier = 0.1f;
                break;
            case CarType.GreenNinja:
                fuelMultiplier = 0.05f;
                break;
        }


        return fuelMultiplier;
    }
}
