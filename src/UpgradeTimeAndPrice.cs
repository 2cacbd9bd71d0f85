/*
 * Computes upgrade prices, upgrade durations and crystal skip costs for parking/storehouse
 * buildings and for stands, by level. Prices and times are recursive: level 1 has a base value,
 * and each higher level multiplies the previous level's value by a factor that shrinks in later
 * level bands. The public price getters scale the raw price by a powerup factor. The time getters
 * apply their bonus and quick-upgrade factors once, at level 1, so those factors carry through
 * every higher level.
 */
using UnityEngine;

public class UpgradeTimeAndPrice : Singleton<UpgradeTimeAndPrice>
{


    /// <summary>
    /// Crystal cost rises in bands of ten levels: levels 1–10 cost 3, levels 21–30 cost 10, and
    /// anything above 40 costs 20. Level 15, for example, returns 5.
    /// </summary>
    public int AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(int currentLvl)
    {
        if(currentLvl <= 10)
        {
            return 3;
        }
        else if(currentLvl <= 20)
        {
            return 5;
        }
        else if (currentLvl <= 30)
        {
            return 10;
        }
        else if (currentLvl <= 40)
        {
            return 15;
        }
        else
        {
            return 20;
        }
    }


    public long GetParkingAndStorehouseUpgradePrice(int level)
    {
        // The recursive price is cast to long before the powerup factor multiplies it, and
        // Convert.ToInt64 then rounds the product to a whole number.
        return System.Convert.ToInt64((long)ParkingAndStorehouseUpgradePrice(level) * Singleton<PowerupsController>.Instance.GetCheaperBuildingsUpgradeFactor());
    }

    public float GetParkingAndStorehouseUpgradeTime(int level, UpgradeBuildingType upgradeBuildingType)
    {
        if (level == 1)
        {
            // Both multipliers are applied only in this base case, so they scale every higher
            // level through the recursion. Parking uses the parking quick upgrade, and any other
            // type uses the storehouse one.
            return 120 * Singleton<Bonuses>.Instance.GetReduceConstrucionTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(((int)upgradeBuildingType == (int)UpgradeBuildingType.Parking ? QuickUpgradeType.ParkingUpgradeTime : QuickUpgradeType.StorehouseUpgradeTime));
        }
        else if(level >= 2 && level <= 9)
        {
            // Level 3, for example, is 120 × 1.7 × 1.7 = 346.8, times the two multipliers.
            return GetParkingAndStorehouseUpgradeTime(level - 1, upgradeBuildingType) * 1.7f;
        }
        else if (level >= 10 && level <= 19)
        {
            return GetParkingAndStorehouseUpgradeTime(level - 1, upgradeBuildingType) * 1.2f;
        }

        // From level 20 on, each level takes only 5% longer than the one before.
        return GetParkingAndStorehouseUpgradeTime(level - 1, upgradeBuildingType) * 1.05f;
    }

    public double ParkingAndStorehouseUpgradePrice(int level)
    {
        // Level 3 costs 1000 × 1.8 × 1.8 = 3240 before the powerup factor.
        if(level == 1)
        {
            return 1000d;
        }
        else if (level >= 2 && level <= 9)
        {
            return ParkingAndStorehouseUpgradePrice(level - 1) * 1.8;
        }
        else if (level >= 10 && level <= 19)
        {
            return ParkingAndStorehouseUpgradePrice(level - 1) * 1.5;
        }
        else if (level >= 20 && level <= 29)
        {
            return ParkingAndStorehouseUpgradePrice(level - 1) * 1.3;
        }
        else if (level >= 20 && level <= 39)
        {
            return ParkingAndStorehouseUpgradePrice(level - 1) * 1.2;
        }

        return ParkingAndStorehouseUpgradePrice(level - 1) * 1.15;
    }
    //stand
    public int AmountOfCrystalsToSkipUpgradeOfStand(int currentLvl)
    {
        // Stand bands span five levels instead of ten, so level 7 returns 5.
        if (currentLvl <= 4)
        {
            return 3;
        }
        else if (currentLvl <= 9)
        {
            return 5;
        }
        else if (currentLvl <= 14)
        {
            return 10;
        }
        else if (currentLvl <= 19)
        {
            return 15;
        }
        else
        {
            return 20;
        }
    }

    public long GetStandUpgradePrice(int level)
    {
        return System.Convert.ToInt64((long)StandUpgradePrice(level) * Singleton<PowerupsController>.Instance.GetCheaperBuildingsUpgradeFactor());
    }

    public float GetStandUpgradeTime(int level)
    {
        if (level == 1)
        {
            // The stand base time is 180, with its own quick-upgrade factor, so level 2 becomes
            // 180 × 2.8 = 504, times the multipliers.
            return 180 * Singleton<Bonuses>.Instance.GetReduceConstrucionTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.StandUpgradeTime);
        }
        else if (level >= 2 && level <= 4)
        {
            return GetStandUpgradeTime(level - 1) * 2.8f;
        }
        else if (level >= 5 && level <= 9)
        {
            return GetStandUpgradeTime(level - 1) * 1.4f;
        }
        else if (level >= 10 && level <= 14)
        {
            return GetStandUpgradeTime(level - 1) * 1.2f;
        }
        return GetStandUpgradeTime(level - 1) * 1.1f;
    }

    /// <summary>
    /// Level 4 costs 1000 × 3³ = 27000, and level 5 costs 27000 × 2.3 = 62100. From level 20 on,
    /// each level adds 30%.
    /// </summary>
    double StandUpgradePrice(int level)
    {
        if (level == 1)
        {
            return 1000d;
        }
        else if (level >= 2 && level <= 4)
        {
            return StandUpgradePrice(level - 1) * 3d;
        }
        else if (level >= 5 && level <= 9)
        {
            return StandUpgradePrice(level - 1) * 2.3;
        }
        else if (level >= 10 && level <= 14)
        {
            return StandUpgradePrice(level - 1) * 2d;
        }
        else if (level >= 15 && level <= 19)
        {
            return StandUpgradePrice(level - 1) * 1.6;
        }

        return StandUpgradePrice(level - 1) * 1.3;
    }
}
