/*
 * Saved storehouse state: level, capacity starting at 50, raw material amounts and upgrade timer.
 */
using System.Collections.Generic;

public class StorehouseData
{
    public int level;
    public int capacity = 50;
    public Dictionary<int, int> rawMaterials = new Dictionary<int, int>();
    public bool upgradingInProgress;
    public float upgradingTimePassed;
    public float upgradingTimeInSeconds;
}
