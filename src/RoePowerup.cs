/*
 * A roe pickup whose activation either sells a random share of cars at once and then calls
 * PrepareNext, or passes itself to PowerupBonuses to start a bonus; both paths then play the
 * power-up sound.
 */
using UnityEngine;
using System;

public class RoePowerup : DefaultPowerup
{
    public Sprite icon;
    public int duration;
    public string bonusDescription;

    public RoePowerupType roePowerupType;
    public float bonusFactor;

    const float POWER_UP_VALUE_MIN = 0.1f;
    const float POWER_UP_VALUE_MAX = 0.3f;

    public static bool fasterCarsProductionPowerupIsOn = false;
    public static bool fasterCarsSellingPowerupIsOn = false;
    public static bool moreExpensiveCarsPowerupIsOn = false;

    void Awake()
    {
        powerupName = "Roe";
        // PowerupsController.roePositions is read once here, so it must be filled before this
        // object wakes.
        spawnPoints = PowerupsController.roePositions;
    }

    protected override void OnActivateBonus()
    {
        if (roePowerupType == RoePowerupType.InstantSellCars)
        {
            // The float overload of Random.Range includes both ends, so the fraction passed lies
            // from 0.1 to 0.3.
            Singleton<CarSeller>.Instance.SellCars(UnityEngine.Random.Range(POWER_UP_VALUE_MIN, POWER_UP_VALUE_MAX));
            PrepareNext();
        }
        else
        {
            Singleton<PowerupBonuses>.Instance.ActivateRoeBonus(this);
        }

        Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
    }
}
