/*
 * Keeps the parking lot where finished cars wait to be sold. It creates car objects from
 * production output or from saved data, gives each one a spot, and hands it to the ParkingDriver
 * singleton to drive in or out. Every change to the car list, level or upgrade progress is
 * mirrored into the player's ParkingData and saved. An upgrade runs as a coroutine that adds
 * elapsed time on each tick until the level and spot count go up. After offline income is
 * calculated, the saved cars are reconciled with that result by removing sold cars and adding the
 * ones built while offline.
 */
using Assets.Scripts.Production_line.OfflineIncome;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class Parking : Singleton<Parking>
{
    public ParkingAppearance appearance;
    public GameObject carPrefab;
    public GameObject carsContainer;
    public GameObject undergroundTurnsLevelSmallerThan9;
    public GameObject undergroundTurnsLevel9;
    public GameObject undergroundTurnsLevel10;
    public GameObject undergroundTurnsLevelSmallerThan18;
    public GameObject undergroundTurnsLevelBiggerThan18;

    /// <summary>
    /// Assigned from the player in Start, and every property below reads through it, so they are
    /// only meaningful after Start has run.
    /// </summary>
    [HideInInspector] public ParkingData data;
    /// <summary>
    /// Live scene cars. Their ParkingCarData entries sit in data.parkingCars, and the create and
    /// remove methods keep the two lists in step.
    /// </summary>
    [HideInInspector] public List<ParkingCar> parkingCars;
    [HideInInspector] public int maxParkingSpots;
    /// <summary>
    /// Filled in Start: a leading 0, then the capacity at levels 13, 31 and maxLevel.
    /// </summary>
    [HideInInspector] public List<int> maxCapacitiesOnEraChange;
    [HideInInspector] public long upgradingPrice;
    [HideInInspector] public int skipCrystalsMaxPrice;
    [HideInInspector] public PayButton payButton;
    
    [HideInInspector] public int maxLevel = 49;
    [HideInInspector] public int maxNumberOfExternalParkingSpots = 34;
    [HideInInspector] public int spotsAddedAfterEachUpgrade = 8;
    /// <summary>
    /// Spot number requested from the driver when no external spot in 1..34 is free.
    /// </summary>
    public static int undergroundParkingSpotNumber = 999;

    /// <summary>
    /// Makes sure offline seconds are added to an upgrade at most once for the life of this object.
    /// </summary>
    private bool offlineTimeWasAdded;

    private int numberOfCreatedCars
    {
        get { return data.numberOfCreatedCars; }
    }

    public int level
    {
        get { return data.level; }
    }

    public float upgradingTimeInSeconds
    {
        get { return data.upgradingTimeInSeconds; }
    }

    public int parkingSpotsNumber
    {
        get { return data.parkingSpotsNumber; }
    }

    public float upgradingTimePassed
    {
        get { return data.upgradingTimePassed; }
    }

    public bool upgradingInProgress
    {
        get { return data.upgradingInProgress; }
    }
    
    /// <summary>
    /// Each entry comes from GetCapacity, so the values depend on the current parkingSpotsNumber
    /// and level and must be computed after data is loaded.
    /// </summary>
    public List<int> GetListOfMaxCapacitiesOnEraChange()
    {
        List<int> capacities = new List<int>() {0};

        int[] levels = {13, 31, maxLevel};

        foreach (int level in levels)
        {
            capacities.Add(GetCapacity(level));
        }

        return capacities;
    }
    
    private void Start()
    {
        data = Singleton<Player>.Instance.parkingData;

        if (data.upgradingInProgress)
        {
            ContinueUpgrading();
        }

        SelectUndergroundTurns();

        // Rebuilds the scene from save data. The index moves back after each RemoveAt, so no entry
        // is skipped.
        for (var i = 0; i < data.parkingCars.Count; i++)
        {
            var savedCar = data.parkingCars[i];
            // A car that was still driving in is reset to Init and driven in again. Its data is
            // already in data.parkingCars, so it is not added twice.
            if (savedCar.WasEnteringParking())
            {
                savedCar.state = ParkingCarState.Init;
                CreateParkingCar(savedCar);
            }
            else if (savedCar.WasParked())
            {
                CreateSavedParkingCar(savedCar);
            }
            else
            {
                // car was moving away when player exited the game
                if (!savedCar.isMovingAway)
                {
                    Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
                    Player.AddMoney(savedCar.price);
                }

                data.parkingCars.RemoveAt(i);
                i--;
            }
        }

        appearance.UpdateNumberOfCarsAndParkingCapacity();
        // One save after the loop covers the removals and the restored cars.
        Singleton<Player>.Instance.SaveParking(data);

        // Capacity at the top level, derived the same way as the era values.
        maxParkingSpots = GetCapacity(maxLevel);
        maxCapacitiesOnEraChange = GetListOfMaxCapacitiesOnEraChange();
    }

    /// <summary>
    /// Drops every saved car whose id is missing from the offline result. First throws if no live
    /// car has that id, so each saved entry needs a matching scene object.
    /// </summary>
    private void RemoveCarsThatWereSoldWhenPlayerWasOffline(List<CarContainer> parkedCars)
    {
        for (int i = 0; i < data.parkingCars.Count; i++)
        {
            if (!parkedCars.Any(parkedCar => parkedCar.id == data.parkingCars[i].id))
            {
                var car = parkingCars.First(parkingCar => parkingCar.data.id == data.parkingCars[i].id);
                parkingCars.Remove(car);
                Destroy(car.gameObject);
                data.parkingCars.RemoveAt(i);
                i--;
            }
        }
    }
    
    private void AddCarsThatWereBuildAndNotSoldWhenPlayerWasOffline(List<CarContainer> parkedCars)
    {
        // Cars built while offline come back with a null id. Each one is created with the type
        // currently in production and its own ideal-part count.
        var newParkedCars = parkedCars.Where(parkedCar => parkedCar.id == null).ToList();

        foreach (var newParkedCar in newParkedCars)
        {
            var container = new SubassemblyData();
            container.carInformation = Singleton<Production>.Instance.currentlyManufacturedCar;
            container.idealPoints = newParkedCar.car.GetNumOfIdealParts();
            // recreatingCar is true here, so Tasks does not count these cars as newly built.
            CreateParkingCar(container, true);
        }
    }
    
    public void OnOfflineIncomeWasCalculated(Production_line.OfflineIncome.Parking offlineCarsInfo)
    {
        // Removal runs before adding, so spots freed by sold cars can go to the newly added cars.
        var parkedCars = offlineCarsInfo.GetParkedCars();
        
        RemoveCarsThatWereSoldWhenPlayerWasOffline(parkedCars);
        AddCarsThatWereBuildAndNotSoldWhenPlayerWasOffline(parkedCars);

        Singleton<Player>.Instance.SaveParking(data);
    }
    
    /// <summary>
    /// Creates, parks and saves a car for a freshly built subassembly. If anything throws, the
    /// catch sells the car at once by paying its price without the payment animation.
    /// </summary>
    public void CreateParkingCar(Subassembly container)
    {
        try
        {
            var parkingCar = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
            parkingCar.data.typeId = container.carInformation.id;
            // Selling time is three times the car's Taps feature, e.g. Taps 4 gives 12.
            parkingCar.data.sellingTime = container.carInformation.features[CarParams.Taps] * 3f;
            parkingCar.SetParkingSpot(GetFirstFreeParkingSpot());

            // The counter is raised before use, so the new id equals the updated count and no two
            // cars made here share an id.
            data.numberOfCreatedCars++;

            parkingCar.data.id = numberOfCreatedCars;
            parkingCar.data.price = GetCarPrice(container);
            parkingCar.data.idealPoints = container.idealPoints;

            parkingCars.Add(parkingCar);
            data.parkingCars.Add(parkingCar.data);
            Singleton<ParkingDriver>.Instance.MoveParkingCar(parkingCar, false);
            appearance.UpdateNumberOfCarsAndParkingCapacity();

            Singleton<Tasks>.Instance.CarWasBuilt(container.carInformation);
            Singleton<Player>.Instance.SaveParking(data);
        }
        catch
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(GetCarPrice(container));
        }
    }
    
    /// <summary>
    /// Does the same as the Subassembly overload but takes the price from carInformation and
    /// idealPoints. When recreatingCar is true, the Tasks notification is skipped.
    /// </summary>
    public void CreateParkingCar(SubassemblyData container, bool recreatingCar=false)
    {
        try
        {
            var parkingCar = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
            parkingCar.data.typeId = container.carInformation.id;
            parkingCar.data.sellingTime = container.carInformation.features[CarParams.Taps] * 3f;
            parkingCar.data.price = GetCarPrice(container.carInformation, container.idealPoints);
            parkingCar.data.idealPoints = container.idealPoints;
            
            data.numberOfCreatedCars++;
            
            parkingCar.data.id = numberOfCreatedCars;
            parkingCar.SetParkingSpot(GetFirstFreeParkingSpot());
            
            parkingCars.Add(parkingCar);
            data.parkingCars.Add(parkingCar.data);
            Singleton<ParkingDriver>.Instance.MoveParkingCar(parkingCar, false);
            appearance.UpdateNumberOfCarsAndParkingCapacity();

            if (!recreatingCar)
            {
                Singleton<Tasks>.Instance.CarWasBuilt(container.carInformation);
            }
            
            Singleton<Player>.Instance.SaveParking(data);
        }
        catch
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(GetCarPrice(container.carInformation, container.idealPoints));
        }
    }

    /// <summary>
    /// Places an already parked car straight on its saved spot without driving it. Its data is
    /// already in data.parkingCars, so only the live list grows. The counter still rises, so later
    /// ids stay above those already issued.
    /// </summary>
    private void CreateSavedParkingCar(ParkingCarData carData)
    {
        var parkingCar = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
        parkingCar.data = carData;
        parkingCar.graphics.sortingOrder = carData.sortingOrder;

        SetCarPosition(parkingCar);
        parkingCar.UpdateSprite();
        
        data.numberOfCreatedCars++;

        parkingCars.Add(parkingCar);
    }

    /// <summary>
    /// Used for cars that were driving in when the game closed. The car gets a fresh spot and is
    /// driven again. Nothing is saved here, because Start saves after its loop.
    /// </summary>
    public void CreateParkingCar(ParkingCarData carData)
    {
        try
        {
            var parkingCar = Instantiate(carPrefab, carsContainer.transform).GetComponent<ParkingCar>();
            parkingCar.data = carData;
            parkingCar.SetParkingSpot(GetFirstFreeParkingSpot());
            
            parkingCars.Add(parkingCar);
            Singleton<ParkingDriver>.Instance.MoveParkingCar(parkingCar, false);
        }
        catch
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(carData.price);
        }
    }

    /// <summary>
    /// Each call adds 45% of the total upgrade time, capped at the total. For example, with a total
    /// of 200 and 50 passed, the result is 140. Completion is left to the UpdateUpgrading
    /// coroutine, which checks on its next tick.
    /// </summary>
    public void ReduceUpgradeTime()
    {
        if (upgradingInProgress)
        {
            var percentReducedPerSecond = 0.45f;

            data.upgradingTimePassed += percentReducedPerSecond * upgradingTimeInSeconds;

            if (data.upgradingTimePassed > upgradingTimeInSeconds)
            {
                data.upgradingTimePassed = upgradingTimeInSeconds;
            }

            appearance.UpdateUpgradingTimeLeft();
            Singleton<Player>.Instance.SaveParking(data);
        }
    }

    /// <summary>
    /// The flag must be true before the coroutine starts, because its loop ends as soon as
    /// upgradingInProgress is false. The charge is whatever upgradingPrice holds at call time.
    /// </summary>
    public void StartUpgrading()
    {
        data.upgradingTimePassed = 0;
        data.upgradingTimeInSeconds = Singleton<UpgradeTimeAndPrice>.Instance.GetParkingAndStorehouseUpgradeTime(level + 1, UpgradeBuildingType.Parking);
        data.upgradingInProgress = true;
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();
        Player.SubtractMoney(upgradingPrice);
        Singleton<Player>.Instance.SaveParking(data);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }
    
    /// <summary>
    /// Resumes a loaded upgrade without resetting elapsed time or charging again.
    /// </summary>
    private void ContinueUpgrading()
    {
        StartCoroutine(UpdateUpgrading());
        appearance.OnStartUpgrading();
    }

    /// <summary>
    /// Each tick adds upgradeAndBuildFrequency to the elapsed time and then waits that long, so the
    /// first step counts at once. With a frequency of 1 and a total of 10, the upgrade completes on
    /// the tenth step. Completion clears the flag, and the loop ends after one more wait and save.
    /// </summary>
    IEnumerator UpdateUpgrading()
    {
        while (upgradingInProgress)
        {
            data.upgradingTimePassed += Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;
            if (upgradingTimePassed >= upgradingTimeInSeconds)
            {
                UpgradingCompleted();
            }
            yield return new WaitForSeconds(Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);

            Singleton<Player>.Instance.SaveParking(data);
        }
    }

    /// <summary>
    /// Adds spotsAddedAfterEachUpgrade to the spot count. GetCapacity relies on this 8-per-level
    /// growth to find the base size.
    /// </summary>
    public void UpgradingCompleted()
    {
        data.upgradingInProgress = false;
        data.level++;
        data.parkingSpotsNumber += spotsAddedAfterEachUpgrade;
        Singleton<Player>.Instance.SaveParking(data);
        appearance.OnFinishUpgrading();
        SelectUndergroundTurns();
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
        Singleton<Achievements>.Instance.SetAmountForAchievement(data.level + 1, AchievementType.Parking);
    }

    /// <summary>
    /// Fast-forwards elapsed time to the total and leaves completion to the coroutine. Crystals are
    /// taken even when no upgrade is running.
    /// </summary>
    public void SkipUpgradeTime()
    {
        if (upgradingInProgress)
        {
            data.upgradingTimePassed = upgradingTimeInSeconds;
            appearance.UpdateUpgradingTimeLeft();
        }

        Player.SubtractCrystals(payButton.price);
    }
    
    /// <summary>
    /// Can be negative when elapsed time passed the total, for example after offline seconds were
    /// added.
    /// </summary>
    public float UpgradingTimeLeft()
    {
        return upgradingTimeInSeconds - upgradingTimePassed;
    }

    /// <summary>
    /// Linear search by spot id. If nothing matches, the car keeps its prefab position and has no
    /// parking spot.
    /// </summary>
    private void SetCarPosition(ParkingCar parkingCar)
    {
        foreach (var parkingSpot in Singleton<ParkingDriver>.Instance.parkingSpots)
        {
            if (parkingSpot.id == parkingCar.data.parkingSpotId)
            {
                parkingCar.parkingSpot = parkingCar.sourceWaypoint = parkingSpot;
                parkingCar.transform.position = parkingSpot.transform.position;
                break;
            }
        }
    }

    /// <summary>
    /// Cars that are leaving no longer count against capacity.
    /// </summary>
    private int GetParkingCarsNumber()
    {
        return parkingCars.Count - (parkingCars.FindAll(car => car.isMovingAway)).Count;
    }

    /// <summary>
    /// Removes the 8-per-level growth from the current spot count to get the base, then adds (level
    /// - 1) × 8. For example, 40 spots at level 2 gives a base of 24, and level 13 gives 24 + 96 =
    /// 120. Levels at or below 1 return the base.
    /// </summary>
    private int GetCapacity(int level)
    {
        var size = parkingSpotsNumber - this.level * spotsAddedAfterEachUpgrade;

        for (var i = 0; i < level - 1; i++)
        {
            size += spotsAddedAfterEachUpgrade;
        }

        return size;
    }

    public bool HasFreeParkingSpots()
    {
        int numberOfCars = GetParkingCarsNumber();
        return numberOfCars < NumberOfParkingSpots();
    }

    /// <summary>
    /// Below level 4 only the external lot counts, so 40 spots at level 3 gives 34. From level 4
    /// on, every spot counts.
    /// </summary>
    public int NumberOfParkingSpots()
    {
        int levelWithUndergroundParking = 4;

        if (level < levelWithUndergroundParking)
        {
            return Math.Min(maxNumberOfExternalParkingSpots, parkingSpotsNumber);
        }

        return parkingSpotsNumber;
    }

    /// <summary>
    /// Only cars in the Parked state are candidates. The result is null when there are none.
    /// </summary>
    public ParkingCar GetRandomCar()
    {
        List<ParkingCar> cars = parkingCars.FindAll(car => car.state == ParkingCarState.Parked);

        if (cars.Count == 0)
        {
            return null;
        }
        
        return cars[Random.Range(0, cars.Count)];
    }
    
    public ParkingCar GetRandomCar(ParkingCar carToExclude)
    {
        List<ParkingCar> cars = parkingCars.FindAll(car => car.state == ParkingCarState.Parked && car != carToExclude);

        if (cars.Count == 0)
        {
            return null;
        }
        
        return cars[Random.Range(0, cars.Count)];
    }

    /// <summary>
    /// Converts percent of all cars to a count with Convert.ToInt32, which rounds halves to even:
    /// 10 cars at 0.25 gives 2.5, which becomes 2. The count is at least 1 and at most the number
    /// of cars not being sold. If no car qualifies, the list comes back empty.
    /// </summary>
    public List<ParkingCar> GetRandomParkingCars(float percent)
    {
        List<ParkingCar> parkingCarsToLever = new List<ParkingCar>();
        int carsNumber = Convert.ToInt32(parkingCars.Count * percent);

        if (carsNumber == 0)
        {
            carsNumber++;
        }

        carsNumber = Math.Min(carsNumber, parkingCars.FindAll(car => !Singleton<CarSeller>.Instance.IsCurrentlySellingCar(car)).Count);
        
        // Random picks are retried until enough distinct, unsold cars are collected. The cap above
        // guarantees that many exist.
        while (parkingCarsToLever.Count < carsNumber)
        {
            int randomIndex = Random.Range(0, parkingCars.Count);

            if (!parkingCarsToLever.Contains(parkingCars[randomIndex]) && !Singleton<CarSeller>.Instance.IsCurrentlySellingCar(parkingCars[randomIndex]))
            {
                parkingCarsToLever.Add(parkingCars[randomIndex]);
            }
        }

        return parkingCarsToLever;
    }

    /// <summary>
    /// Takes the lowest free external spot. When none is free, it uses the underground spot if the
    /// count of cars not leaving, minus one, is below parkingSpotsNumber, and spot 0 otherwise. For
    /// example, with 40 spots and 36 such cars, 35 &lt; 40 gives 999.
    /// </summary>
    private Waypoint GetFirstFreeParkingSpot()
    {
        HashSet<int> freeSpots = FindFreeParkingSpots();

        int spot = freeSpots.Count != 0 ? freeSpots.Min() : GetParkingCarsNumber() - 1 < parkingSpotsNumber ? undergroundParkingSpotNumber : 0;
        
        return Singleton<ParkingDriver>.Instance.GetParkingSpotByNumber(spot);
    }

    /// <summary>
    /// Candidates are 1..min(spots, 34). A spot is taken only by a car that has one and is not
    /// leaving, so a leaving car's spot can be handed out again straight away.
    /// </summary>
    private HashSet<int> FindFreeParkingSpots()
    {
        var lastFreeSpot = Math.Min(parkingSpotsNumber, maxNumberOfExternalParkingSpots);
        HashSet<int> freeSpots = new HashSet<int>(Enumerable.Range(1, lastFreeSpot));

        foreach (var car in parkingCars)
        {
            if (!car.isMovingAway && car.parkingSpot != null)
            {
                freeSpots.Remove(car.GetParkingSpotNumber());
            }
        }

        return freeSpots;
    }

    /// <summary>
    /// Orders waiting cars by highest spot number first.
    /// </summary>
    private List<ParkingCar> FindCarsToMoveAway()
    {
        return parkingCars.FindAll(car => car.state == ParkingCarState.WaitingToLeave)
            .OrderByDescending(car => car.GetParkingSpotNumber()).ToList();
    }

    /// <summary>
    /// Interpolates linearly between the min and max price by ideal points over stands. For
    /// example, min 100, max 200, 3 of 4 stands gives 175. Convert.ToInt64 rounds the result to the
    /// nearest whole number.
    /// </summary>
    private long GetCarPrice(CarInformation carInformation, int idealPoints)
    {
        return Convert.ToInt64(carInformation.MinPrice() + (carInformation.MaxPrice() - carInformation.MinPrice()) * ((double) idealPoints / Singleton<ProductionController>.Instance.numberOfStands));
    }
    
    private long GetCarPrice(Subassembly container)
    {
        return Convert.ToInt64(container.carInformation.MinPrice() + (
            container.carInformation.MaxPrice() - container.carInformation.MinPrice()) * ((double) container.idealPoints / Singleton<ProductionController>.Instance.numberOfStands));
    }

    /// <summary>
    /// Runs in two passes: first it marks and pays every newly sold car, then it moves the cars out
    /// or removes them. Cars sold to the merchant are marked but not paid here.
    /// </summary>
    internal void MoveSoldCarsAway()
    {
        var carsListByParkingOrder = FindCarsToMoveAway();

        if (carsListByParkingOrder.Count == 0)
        {
            return;
        }

        foreach (ParkingCar carWhichShouldMoveAway in carsListByParkingOrder)
        {
            // a car sold before and still waiting for the way out was paid then
            if (carWhichShouldMoveAway.data.isMovingAway) continue;
            carWhichShouldMoveAway.data.isMovingAway = true;

            if (!carWhichShouldMoveAway.soldToMerchant)
            {
                Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
                // The price is recomputed by CarSeller and stored in the car's data, so the paid
                // amount is the one saved.
                carWhichShouldMoveAway.data.price = Singleton<CarSeller>.Instance.GetCarOrSubassemblyPrice(carWhichShouldMoveAway.price);
                Player.AddMoney(carWhichShouldMoveAway.price);
                ShowPrice(carWhichShouldMoveAway.gameObject, carWhichShouldMoveAway.price);
                var mousePos = PositionsConverter.ConvertCurrentWorldPositionToScreenPosition(carWhichShouldMoveAway.transform.position);
                Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(carWhichShouldMoveAway.price, mousePos, CurrencyAnimType.Money, CanvasType.BelowUI);
            }
        }

        for (var i = 0; i < carsListByParkingOrder.Count; i++)
        {
            var carWhichShouldMoveAway = carsListByParkingOrder[i];

            // While the offline income panel is showing, cars are removed instantly instead of
            // driven away. The index steps back after each RemoveAt.
            if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.OfflineIncome))
            {
                RemoveCar(carWhichShouldMoveAway);
                carsListByParkingOrder.RemoveAt(i);
                i--;
            }
            else
            {
                Singleton<ParkingDriver>.Instance.MoveParkingCar(carWhichShouldMoveAway, true);
            }
        }
        
        appearance.UpdateParkingIsFullLabel();
    }

    private void ShowPrice(GameObject carsPrice, long carSellPrice)
    {
        // Writes the formatted price into the car's child label at Canvas/Text.
        carsPrice.transform.Find("Canvas/Text").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount(carSellPrice);
    }

    /// <summary>
    /// Removes the car from both lists and saves before destroying it. It then lets CarSeller start
    /// the next sale and refreshes the labels, the merchant and the bankruptcy check.
    /// </summary>
    internal void RemoveCar(ParkingCar playerPulledCar)
    {
        parkingCars.Remove(playerPulledCar);
        data.parkingCars.Remove(playerPulledCar.data);
        Singleton<Player>.Instance.SaveParking(data);
        Destroy(playerPulledCar.gameObject);

        Singleton<CarSeller>.Instance.StartSellingNextCar();
        appearance.UpdateNumberOfCarsAndParkingCapacity();
        appearance.UpdateParkingIsFullLabel();
        Singleton<Merchant>.Instance.OnCarWasRemoved();
        Singleton<Bankruptcy>.Instance.OnMoneyAmountChanged();
    }

    public bool IsAtMaxLevel()
    {
        // True from maxLevel - 1, which is 48 with the default.
        return level >= maxLevel - 1;
    }

    /// <summary>
    /// Turns on the underground-turn object for the current appearance band. Each branch turns off
    /// only the objects of lower bands.
    /// </summary>
    private void SelectUndergroundTurns()
    {
        if (appearance.appearanceLevel < 9){
            undergroundTurnsLevelSmallerThan9.SetActive(true);
        }
        else if (appearance.appearanceLevel == 9)
        {
            undergroundTurnsLevelSmallerThan9.SetActive(false);
            undergroundTurnsLevel9.SetActive(true);
        }
        else if (appearance.appearanceLevel == 10)
        {
            undergroundTurnsLevelSmallerThan9.SetActive(false);
            undergroundTurnsLevel9.SetActive(false);
            undergroundTurnsLevel10.SetActive(true);
        }
        else if (appearance.appearanceLevel < 18)
        {
            undergroundTurnsLevelSmallerThan9.SetActive(false);
            undergroundTurnsLevel9.SetActive(false);
            undergroundTurnsLevel10.SetActive(false);
            undergroundTurnsLevelSmallerThan18.SetActive(true);
        }
        else
        {
            undergroundTurnsLevelSmallerThan9.SetActive(false);
            undergroundTurnsLevel9.SetActive(false);
            undergroundTurnsLevel10.SetActive(false);
            undergroundTurnsLevelSmallerThan18.SetActive(false);
            undergroundTurnsLevelBiggerThan18.SetActive(true);
        }
    }
    
    public void OnStart()
    {
        appearance.UpdateParkingIsFullLabel();
        appearance.UpdateNumberOfCarsAndParkingCapacity();
    }

    /// <summary>
    /// Can wait for a delay before running. The offline seconds are added without a cap, and the
    /// UpdateUpgrading coroutine completes the upgrade on its next tick if the total is reached.
    /// </summary>
    public IEnumerator TryToAddOfflineTimeForUpgrading(float delay, int offlineSeconds)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        if (upgradingInProgress && !offlineTimeWasAdded)
        {
            data.upgradingTimePassed += offlineSeconds;
            offlineTimeWasAdded = true;
        }
    }

    /// <summary>
    /// Builds a CarContainer from each saved car, casting typeId to CarType and carrying its ideal
    /// points and id.
    /// </summary>
    public List<CarContainer> GetParkingCars()
    {
        List<CarContainer> cars = new List<CarContainer>();

        foreach (ParkingCarData carData in data.parkingCars)
        {
            cars.Add(new CarContainer(new Car((CarType) carData.typeId, carData.idealPoints), carData.id, false));
        }

        return cars;
    }

    /// <summary>
    /// Adds up each car type's max price and scales the sum by the combo multiplier. The cast
    /// truncates the result: two cars at 100 with a multiplier of 1.5 give 300.
    /// </summary>
    public long GetPriceOfCars(List<ParkingCar> cars)
    {
        long price = 0L;

        foreach (ParkingCar car in cars)
        {
            price += Singleton<Production>.Instance.GetCarMaxPrice(car.typeId);
        }

        return (long) (price * Singleton<Combo>.Instance.GetMultiplier());
    }
}
