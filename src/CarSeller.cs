/*
 * Sells parked cars one at a time on a timed progress bar, and can also sell a batch in a row. On
 * Start it takes its saved state from the player and either resumes the car whose id was saved or
 * picks a random one. A coroutine then lowers the time left every 0.1 seconds, saving state on
 * each tick, and sells the car once the time drops below zero. Taps build up a multiplier that the
 * next tick uses to cut extra time.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class CarSeller : Singleton<CarSeller>
{
    /// <summary>
    /// Start replaces this with the player's saved data, so the default instance is only used until
    /// then.
    /// </summary>
    private CarSellerData carSellerData = new CarSellerData();

    [HideInInspector]
    public bool isCurrentlySellingCar => carSellerData.isCurrentlySellingCar;

    private float timeLeft => carSellerData.timeLeft;

    public ParkingCar CarToSell { get; private set; }

    private ParkingCar selectedCar;
    private ParkingAppearance parkingAppearance;
    /// <summary>
    /// SpeedUp adds to this between ticks; each counted tick applies it and resets it to zero.
    /// </summary>
    private int tapMultiplier;

    public void SellCars(float delay)
    {
        StartCoroutine(SellCarsWithDelay(delay));
    }

    private IEnumerator SellCarsWithDelay(float delay)
    {
        // The delay acts as a fraction of the lot: 0.5 with 10 parked cars gives 5 sales, with
        // Convert.ToInt32 rounding to the nearest whole number.
        int amountOfCarsToSell = Convert.ToInt32(delay * Singleton<Parking>.Instance.parkingCars.Count);

        float timeBetweenSellings = 1f;

        for (int i = 0; i < amountOfCarsToSell; i++)
        {
            ParkingCar randomCar = Singleton<Parking>.Instance.GetRandomCar(selectedCar);

            if (randomCar != null)
            {
                SellCar(randomCar);

                yield return new WaitForSeconds(timeBetweenSellings);
            }
            else
            {
                // Stops the batch early once the parking returns no car.
                break;
            }
        }
    }

    public void SellCar(ParkingCar parkingCar)
    {
        parkingCar.data.state = ParkingCarState.WaitingToLeave;
        Singleton<Parking>.Instance.MoveSoldCarsAway();
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.SellCar);
        if (!Singleton<OfflineIncomeManager>.Instance.isSpeedUpOn())
            Singleton<Sounds>.Instance.PlaySound(SoundName.CarSold);
    }

    public bool IsCurrentlySellingCar(ParkingCar parkingCar)
    {
        return parkingCar.id == carSellerData.nextCarId;
    }

    public long GetCarOrSubassemblyPrice(long price)
    {
        // The four factors multiply together: a price of 100 with factors 1.5, 2, 1 and 1 becomes
        // 300.
        return Convert.ToInt64(Singleton<Bonuses>.Instance.GetBonusToEarningsPrice(price)
                               * Singleton<PowerupsController>.Instance.GetMoreExpensiveCarsFactor()
                               * Singleton<Combo>.Instance.GetMultiplier()
                               * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.IncomeMultiplier, false, false));

    }

    public void OnOfflineIncomeWasCalculated()
    {
        StartOrContinueSelling();
    }

    private void StartOrContinueSelling()
    {
        // Looking the car up by its saved id lets a sale cut short by a restart resume with the
        // same car.
        selectedCar = Singleton<Parking>.Instance.parkingCars.FirstOrDefault(c => c.data.id == carSellerData.nextCarId);

        // Continue the currently selling car
        if (carSellerData.isCurrentlySellingCar && selectedCar != null)
        {
            StartCoroutine(StartOrContinueSelling(selectedCar, false));
        }
        // Start selling a new one
        else if (Singleton<Parking>.Instance.parkingCars.Count > 0)
        {
            StartSellingNextCar();
        }
    }

    public void StartSellingNextCar()
    {
        // Keeps a second countdown from starting while the saved car is still being sold and still
        // in the lot.
        if (isCurrentlySellingCar && Singleton<Parking>.Instance.parkingCars.Any(c => c.data.id == carSellerData.nextCarId))
        {
            return;
        }

        // Start selling a new car (no previous car)
        selectedCar = Singleton<Parking>.Instance.GetRandomCar();

        if (selectedCar != null)
        {
            carSellerData.nextCarId = selectedCar.id;
            StartCoroutine(StartOrContinueSelling(selectedCar, true));
        }
    }

    private IEnumerator StartOrContinueSelling(ParkingCar parkingCar, bool updateSlider)
    {
        CarToSell = parkingCar;
        carSellerData.isCurrentlySellingCar = true;
        parkingAppearance.ShowProgressbar();

        yield return null;

        // The saved flag makes sure the selling time is scaled only once per car, even if the
        // coroutine resumes after a restart; the parking is saved so the scaled time is kept too.
        if (!carSellerData.sellingTimeWasReduced)
        {
            CarToSell.data.sellingTime *= Singleton<Bonuses>.Instance.GetSpeedingUpCarSales()
                                          * Singleton<PowerupsController>.Instance.GetFasterCarsSellingFactor()
                                          * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SellTime, false, false);
            carSellerData.sellingTimeWasReduced = true;
            Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        }

        // A new sale starts with the full timer; a resumed one keeps its saved time left, which is
        // capped just below.
        if (updateSlider)
            carSellerData.timeLeft = CarToSell.sellingTime;

        float timeToReduce = 0.1f;
        int speedAtWhichToReDuce = 3;

        // Each tap unit cuts 3% of the selling time: with a selling time of 20 this is 0.6 per
        // unit.
        float timeToReducePerSecond = CarToSell.sellingTime / 100f * speedAtWhichToReDuce;

        if (timeLeft > CarToSell.sellingTime)
        {
            carSellerData.timeLeft = CarToSell.sellingTime;
        }

        while (timeLeft >= 0f)
        {
            // While an upgrade runs or the merchant panel is open, the countdown pauses but state
            // is still saved.
            if (!Singleton<Parking>.Instance.upgradingInProgress && !Singleton<MerchantPanel>.Instance.isVisible)
            {
                carSellerData.timeLeft -= timeToReduce;
                carSellerData.timeLeft -= timeToReducePerSecond * tapMultiplier;
                tapMultiplier = 0;
                // With a selling time of 10 and 7.5 left, the bar shows 25%.
                float percentage = (CarToSell.sellingTime - timeLeft) / CarToSell.sellingTime * 100f;
                parkingAppearance.SetProgressbarValue(percentage);
            }
            Singleton<Player>.Instance.SaveCarSeller(carSellerData);
            if (!Singleton<OfflineIncomeManager>.Instance.isSpeedUpOn())
                yield return new WaitForSeconds(timeToReduce);
            else
            {
                // In speed-up mode it waits out the rest of the time divided by the time scale,
                // then forces the time left below zero so the loop ends.
                yield return new WaitForSeconds(timeLeft / OfflineIncomeManager.timeScale);
                carSellerData.timeLeft = -timeToReduce;
            }
        }

        // Both flags are cleared before saving so that the next start picks a new car rather than
        // resuming this one.
        carSellerData.isCurrentlySellingCar = false;
        carSellerData.sellingTimeWasReduced = false;
        parkingAppearance.HideProgressbar();
        SellCar(CarToSell);
        Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        Singleton<Player>.Instance.SaveCarSeller(carSellerData);
    }

    public void Start()
    {
        parkingAppearance = Singleton<Parking>.Instance.appearance;
        carSellerData = Singleton<Player>.Instance.carSellerData;

        StartOrContinueSelling();
    }

    public void SpeedUp()
    {
        tapMultiplier++;
        tapMultiplier += Convert.ToInt32(Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor());
        tapMultiplier += Convert.ToInt32(Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PlayersTapingPower, false, false));
    }
}
