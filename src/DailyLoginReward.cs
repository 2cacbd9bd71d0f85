/*
 * Holds one daily-login prize. Its money amount is worked out from the most expensive developed
 * car's price and the player's prestige, and collecting it pays out money and crystals. Its frame
 * and tick objects are shown or hidden according to its state.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class DailyLoginReward
{
    public RewardState state;
    public int moneyPrizeMultiplier;
    public long crystalsPrize;
    public long fansPrize;
    public DateTime nearestTimeWhenPlayerCanCollectReward;
    /// <summary>
    /// These scene objects are left out of JSON, so they must be assigned after loading and before
    /// UpdateAppearance runs.
    /// </summary>
    [JsonIgnore] public GameObject frame;
    [JsonIgnore] public GameObject tick;
    
    /// <summary>
    /// The base is price/5 with integer division, plus prestige*base/10, all times the multiplier;
    /// price 1000, prestige 3, multiplier 2 gives (200+60)*2=520. A zero multiplier gives zero.
    /// </summary>
    public long Money() { 
        return ((Singleton<Production>.Instance.GetPriceOfDevelopmentOfMostExpensiveDevelopedCar() / 5) + Singleton<Player>.Instance.GetPrestige() * (Singleton<Production>.Instance.GetPriceOfDevelopmentOfMostExpensiveDevelopedCar() / 5) / 10) * moneyPrizeMultiplier;
    }
    
    public void SetState(RewardState newState) {
        state = newState;
    }
    
    public void UpdateAppearance() {
        // Once all rewards are collected, every tick shows whatever this reward's state is.
        tick.SetActive(state == RewardState.Collected || Singleton<DailyLogin>.Instance.AllRewardsWereCollected());
        frame.SetActive(state == RewardState.CanCollect);
    }
    
    /// <summary>
    /// Both checks need NotCollectedYet; they split on whether the unlock time has passed.
    /// </summary>
    public bool CanCollect() {
        return state == RewardState.NotCollectedYet && nearestTimeWhenPlayerCanCollectReward <= Player.DateTimeUtcNow();
    }
    
    public bool WillCanCollect() {
        return state == RewardState.NotCollectedYet && nearestTimeWhenPlayerCanCollectReward > Player.DateTimeUtcNow();
    }
    
    public bool IsRewardMoney() {
        return moneyPrizeMultiplier != 0;
    }
    
    public void Collect() {
        // The state is set first so UpdateAppearance below shows the tick and hides the frame.
        SetState(RewardState.Collected);
        long moneyAmount = Money();
        
        if (moneyAmount > 0) {
            // This is called before each add, once per currency paid.
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(moneyAmount, 0f);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(moneyAmount, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);
        }
        
        if (crystalsPrize > 0) {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddCrystals(crystalsPrize, AnalyticsEvents.SourceOfCrystalEarnings.DailyLogin);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(crystalsPrize, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        }
        
        UpdateAppearance();
        Singleton<Achievements>.Instance.AddAmountToAchievement(1L, AchievementType.DailyLogin);
    }
}
