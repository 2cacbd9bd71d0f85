/*
 * Plain data holder: a map from int keys to StandData plus one bool flag.
 */
using System.Collections.Generic;

public class ProductionControllerData
{
    public Dictionary<int, StandData> stands = new Dictionary<int, StandData>();

    public bool allStandsWereBuilt;
}
