/*
 * Keeps the list of cars the player can build, with each car's status, upgrade levels and
 * development timer. Start builds one CarInformation per entry of the car table, copies saved
 * upgrade levels from the player's ProductionData onto it, and resumes timers left running.
 * StartDevelopment records an end time, charges the price and starts a coroutine that later moves
 * the car id into the developed list. Most methods that change state then write productionData
 * back through Player.Instance.SaveProduction. Per-car tables, indexed by car id, give the
 * prestige needed and the development prices.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System;
using Assets.Scripts;
using UnityEngine;

public class Production : Singleton<Production>
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // VARIABLES
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region variables

    [HideInInspector]
    public CarInformation
        currentlyManufacturedCar, //car that is in production right now
        selectedCar; //car that player currently chosen to read about
    
    /// <summary>
    /// Start replaces this empty default with the player's saved data before the car list is built.
    /// </summary>
    private ProductionData productionData = new ProductionData();
    
    /// <summary>
    /// Indexed by car id in SetCarStatus, so it needs at least one entry per car in the car table,
    /// or that lookup throws.
    /// </summary>
    [HideInInspector]
    public List<int> prestigeRequired = new List<int>()
    {
        0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 5, 6, 7, 8, 9, 10
    };

    [HideInInspector]
    public List<float> timeOfDevelopment = new List<float>()
    {
        0,0.5f,2,3.5f,5,8,11,14,17,20,24,28,32,36,40,48
    };

    //The first car in the list costs as much as cars[1], then it's 4 time more expensive etc (1, 4, 16, 64, 256).
    //About percent upgrade 
    [HideInInspector]
    public float upgradeOfCarPercentForLevel = 5;
    /// <summary>
    /// Values are scaled by moneyMultiplier before use, so 0.3f becomes 300000 in money. They are
    /// indexed by car id, and by list position, which is the same number.
    /// </summary>
    [HideInInspector]
    public List<float> priceOfDevelopment = new List<float>()
    {
        0.075f, 0.3f, 1.2f, 4.5f, 19.2f, 48.4f, 76.8f, 153.6f, 307.2f, 614, 922, 1382, 2074, 3110, 4666, 6998
    };

    [HideInInspector]
    public const float upgradePriceMultiplier = 1.1f;
    public const int priceMultiplier = 10;
    private const float moneyMultiplier = 1000000f;
    private const bool isTestMode = false;
    //Lvl of upgrade that maximizes car value
    [HideInInspector]
    public int maxUpgradeOfCarLevel = 5;
    
    //List of cars, which you don't need to develop
    [HideInInspector]
    public List<int> carsThatDoNotNeedToBeDiscovered = new List<int>()
    {
        0
    };
    
    [HideInInspector] public List<CarInformation> cars;

    private List<int> developedCars
    {
        get { return productionData.developedCars; }
    }

    [HideInInspector]
    public Dictionary<int, DateTime> endOfDevelopment
    {
        get { return productionData.endOfDevelopment; }
    }

    #endregion

    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // INITIALIZATION
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region initialization

    private void Start()
    {
        cars = new List<CarInformation>();

        // This must come before the loop, because SetCarStatus reads developedCars and
        // endOfDevelopment through productionData.
        productionData = Player.Instance.productionData;
        
        foreach (var car in Assets.Scripts.Production_line.OfflineIncome.Car.CarTable)
        {
            // The id is the car's position in cars, so cars[id] and the id-indexed tables point at
            // the same car.
            int id = cars.Count;
            // The Developed status given here is only a placeholder; SetCarStatus overwrites it on
            // the next line.
            var carInformation = new CarInformation(car.Key, CarStatus.Developed, car.Value, id, true);
            SetCarStatus(carInformation);
            carInformation.TryToSetCarPrice();
            
            // Saved levels are copied onto the new object and the saved entry is swapped for it,
            // so productionData.cars holds the same instances as cars. Level changes made on those
            // instances are then part of the saved data.
            CarInformation savedCar = productionData.cars.FirstOrDefault(saved => saved.id == id);

            if (savedCar != null)
            {
                carInformation.carValueLevel = savedCar.carValueLevel;
                carInformation.projectDevelopmentLevel = savedCar.projectDevelopmentLevel;
                carInformation.carConstructionTimeLevel = savedCar.carConstructionTimeLevel;

                productionData.cars.Remove(savedCar);
            }
            
            productionData.cars.Add(carInformation);
            
            cars.Add(carInformation);
        }
        
        productionData.currentlyManufacturedCarId = Player.Instance.productionData.currentlyManufacturedCarId;
        // Works as an index because ids match positions; an id outside the table throws here.
        currentlyManufacturedCar = cars[productionData.currentlyManufacturedCarId];
        
        // StartCoroutine runs only up to the first WaitForSeconds, so EndDevelopment cannot remove
        // keys while this foreach is still running. An end time already in the past gives a
        // negative wait, so that car finishes almost at once.
        foreach (KeyValuePair<int, DateTime> development in endOfDevelopment)
        {
            ContinueDevelopment(development.Key, development.Value);
        }
        
        
        Player.Instance.SaveProduction(productionData);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    //SAVE/LOAD
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region saveload

    private void ContinueDevelopment(int carId, DateTime endTime)
    {
        // Measured against Player.DateTimeUtcNow, the same clock StartDevelopment uses to store
        // the end time.
        float remainingSeconds = (float) (endTime - Player.DateTimeUtcNow()).TotalSeconds;
        StartCoroutine(EndDevelopmentCoroutine(carId, remainingSeconds));
    }

    #endregion
    
    #endregion


    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // MANAGING CARS
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region managing cars

    //That method is invoked when you start to produce a car in the factory. 
    
    public void SetCurrentlyManufacturedCar(CarInformation carInformation)
    {
        currentlyManufacturedCar = carInformation;
        productionData.currentlyManufacturedCarId = currentlyManufacturedCar.id;

        Player.Instance.SaveProduction(productionData);
        PanelManager.Instance.TryToRefreshPanel(Panel.AllCars);
        // Each stand is told about the change after the new id has been saved.
        foreach (Stand stand in ProductionController.Instance.stands)
        {
            stand.OnChangeOfCurrentlyManufacturedCar();
        }
    }

    public List<CarInformation> GetMostExpensiveCars(int count)
    {
        List<CarInformation> mostExpensiveCars = new List<CarInformation>();
        // Walks from the end of the table and treats higher positions as more expensive cars, so
        // the result is in falling order. Count is checked only after an add, so a count of zero
        // or less returns every developed car.
        for (int i = cars.Count - 1; i >= 0; i--)
        {
            CarInformation carInformation = cars[i];
            if (carInformation.carStatus == CarStatus.Developed)
            {
                mostExpensiveCars.Add(carInformation);
                if (mostExpensiveCars.Count == count)
                    break;
            }
        }

        return mostExpensiveCars;
    }

    #endregion

    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // CARS INFORMATION
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region carInformation
    
    public void UpdateCarPrices()
    {
        foreach (CarInformation carInformation in cars)
        {
            carInformation.SetCarPrice();
        }
    }

    //Gets certain car's information ( such as id, speed, maxprice, e.t.c).
    
    
    public CarInformation GetCarInformation(int carId)
    {
        // Returns null when no car has this id.
        return cars.FirstOrDefault(car => car.id == carId);
    }

    public long GetCarMaxPrice(int carId)
    {
        // Unlike GetCarInformation, this throws if the id is missing, because it uses First.
        return cars.First(car => car.id == carId).MaxPrice();
    }

    public string GetHumanizedCarType(CarInformation carInformation)
    {
        // Puts a space before every capital letter except the first character, so "SportsCar"
        // becomes "Sports Car".
        return Regex.Replace(carInformation.carType.ToString(), "(?!^)([A-Z])", " $1");
    }
    
    #endregion

    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // CAR LEVELS
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region carLevels
    
    public void AddCarValueLevel()
    {
        // Needs selectedCar to be set, and puts no upper limit on the level. The save keeps the
        // change when selectedCar is one of the instances in cars.
        selectedCar.carValueLevel++;
        Player.Instance.SaveProduction(productionData);
    }

    public void AddProjectDevelopmentLevel()
    {
        selectedCar.projectDevelopmentLevel++;
        Player.Instance.SaveProduction(productionData);
    }

    public void AddCarConstructionTimeLevel()
    {
        selectedCar.carConstructionTimeLevel++;
        Player.Instance.SaveProduction(productionData);
    }
    #endregion

    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // DEVELOPING CARS
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region developingCars
    
    //That method sets the status of a certain car depending on prestige and development and saves all variables.
    
    public void SetCarStatus(CarInformation carInformation)
    {
        // Prestige is checked first, so a car that is developed or still in development shows
        // TooLowPrestige if the player's prestige is below its requirement.
        if (prestigeRequired[carInformation.id] > Player.Instance.GetPrestige())
        {
            carInformation.carStatus = CarStatus.TooLowPrestige;
        }
        else if (developedCars.Contains(carInformation.id))
        {
            carInformation.carStatus = CarStatus.Developed;
        }
        else if (endOfDevelopment.ContainsKey(carInformation.id))
        {
            carInformation.carStatus = CarStatus.DevelopmentInProgress;
        }
        else
        {
            carInformation.carStatus = CarStatus.CanBeDeveloped;
        }

        Player.Instance.SaveProduction(productionData);
    }

    public void StartDevelopment(int carId, float seconds, long price)
    {
        // The end time is saved before the coroutine starts, so a restart can resume it through
        // Start. Dictionary.Add throws if this car is already in development.
        var endOfDevelopment = Player.DateTimeUtcNow().AddSeconds(seconds);
        productionData.endOfDevelopment.Add(carId, endOfDevelopment);
        Player.Instance.SaveProduction(productionData);
        StartCoroutine(EndDevelopmentCoroutine(carId, seconds));
        
        Player.SubtractMoney(price);
        PanelManager.Instance.TryToRefreshPanel(Panel.AllCars);
    }

    public void EndDevelopment(int carId)
    {
        // This does not change carStatus; only SetCarStatus recalculates it.
        endOfDevelopment.Remove(carId);
        // The Contains check keeps an id from being added twice, for example when a car is
        // developed again.
        if (!developedCars.Contains(carId))
        {
            developedCars.Add(carId);
        }

        Player.Instance.SaveProduction(productionData);
        PanelManager.Instance.TryToRefreshPanel(Panel.AllCars);
    }

    public IEnumerator EndDevelopmentCoroutine(int carId, float time)
    {
        yield return new WaitForSeconds(time);
        EndDevelopment(carId);
    }

    #endregion
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // SAVE YOUR MONEY
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region saveYourMoney

    public long GetPriceOfDevelopmentOfMostExpensiveDevelopedCar()
    {
        // Returns the scaled price of the developed car at the highest position; for index 2 that
        // is 1.2 × 1000000 = 1200000. Returns 0 when no car is developed.
        for (int i = cars.Count - 1; i >= 0; i--)
        {
            if (cars[i].carStatus == CarStatus.Developed)
                return Convert.ToInt64(priceOfDevelopment[i] * moneyMultiplier);
        }

        return 0;
    }

    //That method gives you a price, that is nessesary to upgrade your car to a certain lvl
    public long GetPriceOfUpgrade(CarInformation carInformation, int upgradeLevelToSet)
    {
        // The price is one tenth of the car's development price for each level up to the target
        // level plus one. For car 1 and level 4: 0.3 × 1000000 × 5 / 10 = 150000. Convert.ToInt64
        // rounds to the nearest whole number.
        return Convert.ToInt64(priceOfDevelopment[carInformation.id] * moneyMultiplier * (upgradeLevelToSet + 1) / 10f);
    }

    #endregion
    
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    // MANAGE SPRITES
    /////////////////////////////////////////////////////////////////////////////////////////////////////////

    #region SPRITES

    public Sprite GetCarSprite(int spriteId)
    {
        // Loads every sprite under Sprites/Cars on each call and uses only the odd positions; for
        // spriteId 3 it takes index 7.
        return Resources.LoadAll<Sprite>("Sprites/Cars")[spriteId * 2 + 1];
    }
    #endregion
}
