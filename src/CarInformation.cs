/*
 * Stores one car's type, status, feature counts and upgrade levels, and derives its price range
 * and build time from shared singleton game state. The constructor sets the starting prices from
 * material cost, unless features is null, which marks an object created during JSON
 * deserialization, or setStartPrice is false. Only id and the three level fields are serialized,
 * so TryToSetCarPrice computes prices later when both are still zero. MinPrice and MaxPrice then
 * scale those starting prices by upgrade levels.
 */
using Assets.Scripts.Production_line.OfflineIncome;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CarInformation
{
    public CarInformation(CarType carType, CarStatus carStatus, Dictionary<CarParams, int> features, int id, bool setStartPrice = true)
    {
        this.carType = carType;
        this.carStatus = carStatus;
        this.features = features;
        this.id = id;

        if (!ObjectCreatedInJsonDeserialization(features) && setStartPrice)
            SetCarPrice();
    }

    [JsonIgnore]
    public CarType carType;
    [JsonIgnore]
    public CarStatus carStatus;
    [JsonIgnore]
    public Dictionary<CarParams, int> features;   
    [JsonIgnore]
    public long startMinPrice;
    [JsonIgnore]
    public long startMaxPrice;

    //for serialization
    public int id;
    public int carValueLevel;
    public int projectDevelopmentLevel;
    public int carConstructionTimeLevel;

    public void SetCarPrice()
    {
        // Example: materials costing 500 give 1000, a 10% player bonus makes 1100, and max becomes
        // 2200.
        startMinPrice = Convert.ToInt64(GetPriceOfMaterials() * 2);
        startMinPrice += Convert.ToInt64(startMinPrice * (Singleton<Player>.Instance.percentOfIncreasePriceOfCars / 100f));
        startMaxPrice = startMinPrice * 2;
    }

    public long MaxPrice()
    {
        // Each value level adds upgradeOfCarPercentForLevel percent of startMaxPrice; level 2 at
        // 5% turns 2200 into 2420.
        return Convert.ToInt64(startMaxPrice + carValueLevel * Singleton<Production>.Instance.upgradeOfCarPercentForLevel / 100f * startMaxPrice);
    }

    public float GetCarConstructionTime()
    {
        float secondsPerTap = 3f;
        // Example: 2 stands and 4 taps give 2 × 3 × 4 = 24 seconds.
        return Singleton<ProductionController>.Instance.numberOfStands * secondsPerTap * features[CarParams.Taps];
    }

    public float AccelerationOfConstructionTime()
    {
        // Multiplier that shrinks by the upgrade percent per level; level 3 at 5% gives 0.85.
        return 1f - carConstructionTimeLevel * Singleton<Production>.Instance.upgradeOfCarPercentForLevel / 100f;
    }

    public void TryToSetCarPrice()
    {
        // Both zero means prices were never computed.
        if (startMinPrice == 0 && startMaxPrice == 0)
            SetCarPrice();
    }

    public long GetPriceOfMaterials()
    {
        return Singleton<Storehouse>.Instance.GetPriceOfMaterialsNeededToBuildCar(features) * 10;
    }

    private bool ObjectCreatedInJsonDeserialization(Dictionary<CarParams, int> features)
    {
        return features == null;
    }

    public long MinPrice()
    {
        return Convert.ToInt64(startMinPrice + projectDevelopmentLevel * Singleton<Production>.Instance.upgradeOfCarPercentForLevel/100f * startMinPrice);
    }
}
