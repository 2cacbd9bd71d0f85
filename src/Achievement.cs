/*
 * Tracks a multi-level goal whose counter grows through AddOrSetAmount and pays crystals per level
 * through CollectReward. The level field indexes amountsRequired and rewards in parallel.
 * rewardCanBeCollected is recomputed after every change, so callers can read the flag directly.
 * Collecting a reward advances the level and reports one unit of progress to the Achievement-type
 * achievement.
 */
using System.Collections.Generic;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;

public class AchievementsData
{
    public List<Achievement> achievements;
}

public class Achievement
{
    public AchievementType type;
    public string target;
    public List<long> amountsRequired;
    public List<int> rewards;
    public long amount;
    public int level;
    public bool subtractAmountOnCollectingReward;
    public bool rewardCanBeCollected;
    [JsonIgnore] public GameObject container;

    public Achievement(AchievementType type, string target, List<long> amountsRequired, List<int> rewards,
        bool subtractAmountOnCollectingReward = true, long amount = 0)
    {
        this.type = type;
        this.target = target;
        this.amountsRequired = amountsRequired;
        this.rewards = rewards;
        this.subtractAmountOnCollectingReward = subtractAmountOnCollectingReward;
        this.amount = amount;
    }

    public void UpdateRewardCanBeCollected()
    {
        rewardCanBeCollected = RewardCanBeCollected();
    }

    /// <summary>
    /// With add the value accumulates; otherwise the amount is only raised, never lowered, so it
    /// keeps the highest value seen. After the last level the amount stays frozen, but the flag is
    /// still refreshed.
    /// </summary>
    public void AddOrSetAmount(long value, bool add)
    {
        if (!NoMoreLevels())
        {
            if (add)
            {
                amount += value;
            }
            else if (value > amount)
            {
                amount = value;
            }
        }

        UpdateRewardCanBeCollected();
    }

    public void CollectReward()
    {
        if (type == AchievementType.Days)
        {
            // For Days achievements, the stored start date moves forward by this level's required
            // days, so the next level counts from there.
            Singleton<Player>.Instance.startOrCollectedOfDaysAchievementDateTime =
                Singleton<Player>.Instance.startOrCollectedOfDaysAchievementDateTime.AddDays(amountsRequired[level]);
            Singleton<Player>.Instance.SaveStartOrCollectedOfDaysAchievementDateTime();
        }

        if (subtractAmountOnCollectingReward)
        {
            // Leftover progress carries into the next level: with 13 collected against 10
            // required, the new amount is 3.
            amount -= amountsRequired[level];
        }

        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        var reward = GetReward();
        Player.AddCrystals(reward,
            AnalyticsEvents.SourceOfCrystalEarnings.Achievements);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(
            reward,
            PositionsConverter.GetMousePosition(),
            CurrencyAnimType.Crystals,
            CanvasType.AboveUI);

        level++;
        UpdateRewardCanBeCollected();
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Achievement);
    }

    private bool RewardCanBeCollected()
    {
        // NoMoreLevels is checked first so GetProgress never indexes past the last level.
        return !NoMoreLevels() && GetProgress() >= 1;
    }

    public float GetProgress()
    {
        // Only valid while level is below amountsRequired.Count; for example, 5 of 10 gives 0.5.
        return (float) amount / amountsRequired[level];
    }

    public string GetTarget()
    {
        var f = target;
        // Each "x" becomes a placeholder before translation, and the placeholder is then replaced
        // with the formatted required amount for this level.
        f = LocalizationManager.GetTextTranslation(f.Replace("x", "/1/"));
        f = f.Replace("/1/", DisplayedAmount.GetDisplayedAmount(amountsRequired[level]));
        // For Polish, a requirement of exactly 1 switches the text to its singular wording.
        if (amountsRequired[level] == 1 && Singleton<Settings>.Instance.IsSelectedLanguagePolish())
        {
            f = f.Replace(" razy", " raz");
        }

        return f;
    }

    public string GetDescriptionOfProgress()
    {
        return DisplayedAmount.GetDisplayedAmount(amount) + "/" +
               DisplayedAmount.GetDisplayedAmount(amountsRequired[level]);
    }

    public int GetReward()
    {
        return rewards[level];
    }

    public bool NoMoreLevels()
    {
        return level >= amountsRequired.Count;
    }
}
