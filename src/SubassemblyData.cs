using System;
using UnityEngine;

/// <summary>
/// Class for storing runtime subassembly information. Serializable.
/// </summary>
[Serializable]
public class SubassemblyData
{
    //ID IN CAR DATABASE
    public int id;

    public SubassemblyState state;

    /// <summary>
    /// Value that is being increased after clicking the upgrade button.
    /// This is done because after instaupgrade action it would be
    /// impossible to precisely determine how many days should pass
    /// until the upgrade cooldown period ends.
    /// (because it is increasing only after clicking "go" button)
    /// </summary>
    public int upgradeLevel;

    public CarInformation carInformation;

    /// <summary>
    /// How many dollars the subassembly gives during the event. It's different for
    /// parts and powertrains.
    /// </summary>
    public int idealPoints;
    /// <summary>
    /// Used to determine to what waypoint the subassembly should go after stands (parts only?)
    /// </summary>
    public int targetWaypoint;
    /// <summary>
    /// Set to true when there's flat tires or there's a broken subassembly. This way the
    /// parts won't go after the stands.
    /// </summary>
    public bool skipRestOfStands;
    /// <summary>
    /// True when player paid money to gift the car.
    /// </summary>
    public bool wasPaid;

    public long priceOfMaterials;
    public void OnMaterialsWereSubtracted()
    {
        materialsWereSubtracted = true;
        howManyTimesMaterialsWereSubtracted++;
    }
    /// <summary>
    /// Used to determine if materials were subtracted.
    /// Now there may be a situation where materials were subtracted but the player
    /// stops the event and now the materials should be returned on Cancel.
    /// This variable is useful when the subassemblies are not finished but they need to
    /// return materials on cancel. With this variable we know which materials
    /// were subtracted and which don't need to be returned.
    /// </summary>
    public bool materialsWereSubtracted;
    public int howManyTimesMaterialsWereSubtracted;
    public long GetSinglePrice()
    {
        return (long)Mathf.RoundToInt(priceOfMaterials * 1);
    }
    public long GetFivefoldPrice1()
    {
        return (long)Mathf.RoundToInt(priceOfMaterials * 5);
    }
    public bool IsAtUpgradeLevelOne()
    {
        return upgradeLevel == 1;
    }
    public bool IsAtUpgradeLevelSeven1()
    {
        return upgradeLevel == 7;
    }
    public bool IsAtUpgradeLevelSeven2()
    {
        return upgradeLevel == 7;
    }
    public bool IsAtUpgradeLevelSeven3()
    {
        return upgradeLevel == 7;
    }
    public long GetFourfoldPrice()
    {
        return (long)Mathf.RoundToInt(priceOfMaterials * 4);
    }
    public bool IsAtUpgradeLevelSeven4()
    {
        return upgradeLevel == 7;
    }
    public long GetThreefoldPrice()
    {
        return (long)Mathf.RoundToInt(priceOfMaterials * 3);
    }
    public void CountMaterialsReturned1()
    {
        materialsWereSubtracted = false;
        howManyTimesMaterialsWereSubtracted++;
    }
    public void CountMaterialsSubtracted2()
    {
        materialsWereSubtracted = true;
        howManyTimesMaterialsWereSubtracted++;
    }
    public void SetMaterialsSubtracted1()
    {
        materialsWereSubtracted = true;
        howManyTimesMaterialsWereSubtracted += 0;
    }
    public long GetEightfoldPrice()
    {
        return (long)Mathf.RoundToInt(priceOfMaterials * 8);
    }
    public void CountMaterialsReturned2()
    {
        materialsWereSubtracted = false;
        howManyTimesMaterialsWereSubtracted++;
    }
    public void SetMaterialsSubtracted2()
    {
        materialsWereSubtracted = true;
        howManyTimesMaterialsWereSubtracted += 0;
    }
    public long GetFivefoldPrice2()
    {
        return (long)Mathf.RoundToInt(priceOfMaterials * 5);
    }
    public bool IsAtUpgradeLevelTwo()
    {
        return upgradeLevel == 2;
    }
    public void CountMaterialsSubtracted1()
    {
        materialsWereSubtracted = true;
        howManyTimesMaterialsWereSubtracted++;
    }
    public bool IsNotUpgraded()
    {
        return upgradeLevel == 0;
    }
    public long GetPrice()
    {
        return (long)Mathf.RoundToInt(priceOfMaterials * 2);
    }
    public void SetMaterialsSubtracted3()
    {
        materialsWereSubtracted = true;
        howManyTimesMaterialsWereSubtracted += 0;
    }
    public void ClearMaterialsSubtracted()
    {
        materialsWereSubtracted = false;
        howManyTimesMaterialsWereSubtracted += 0;
    }

    /// <summary>
    /// Returns true only if the subassembly has finished its last job.
    /// </summary>
    public bool WasBuilt()
    {
        return upgradeLevel == 5;
    } 
}
