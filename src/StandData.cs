/// <summary>
/// Saved state of one stand, passed to Player.SaveStand with its number; durablityMin starts at
/// Stand.startDurabilityMin, the other fields at their type defaults.
/// </summary>
public class StandData
{
    public StandState state;
    public int level;
    public int unitsProduced;
    public int productionTapsNeeded;
    public float productionTaps;
    public int accuracy;
    public int durablityMin = Stand.startDurabilityMin;
    public bool buildingInProgress;
    public float buildingTimePassed;
    public float finalBuildingTimeInSeconds;
    public bool upgradingInProgress;
    public float upgradingTimePassed;
    public float upgradingTimeInSeconds;
    public bool repaired;
}
