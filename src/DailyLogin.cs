/*
 * Runs a six-slot daily login reward track stored on the Player. Start loads the saved table or
 * builds a new one, and rebuilds it when the last slot's unlock time is a day or more old. Each
 * slot unlocks one step after the previous one. UpdateDataInRewardsTable marks slots as
 * collectable, and restarts the track if more than one is collectable at once. CollectReward
 * claims the first collectable slot, starts a new track after the final slot, and then re-runs
 * that update. UpdateNearestTimeAfterPlayerCanAcceptReward picks the next unlock time and feeds
 * the panel countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class DailyLogin : Singleton<DailyLogin>
{
    /// <summary>
    /// SetPrices writes indices 0 to 5, so this count must stay at least 6.
    /// </summary>
    private int rewardsCountInTable = 6;

    [HideInInspector]
    public DailyLoginReward[] rewards => dailyLoginData.rewards;

    //cas gdzie uruchamia się płynny count up. Odliczanie do uzyskania nagrody
    [HideInInspector]
    public DateTime nearestTimeWhenPlayerCanCollectReward;

    private readonly WaitForSeconds waitForSeconds3_5 = new WaitForSeconds(3.5f);

    private DailyLoginData dailyLoginData;

    /// <summary>
    /// Step between slot unlock times, in days. It is 1 normally and 0.00075 (about 65 seconds) in
    /// testing mode.
    /// </summary>
    private double eveningDateTimeCorrection;

    public bool AllRewardsWereCollected()
    {
        // Stays false while timeWhenToShowAllTicks is the default DateTime. CollectReward sets it
        // one day after the last slot once the final reward is taken.
        return dailyLoginData.timeWhenToShowAllTicks > DateTime.UtcNow;
    }

    public bool FinalRewardWasCollected()
    {
        return rewards[rewards.Length - 1].state == RewardState.Collected;
    }

    private void Start()
    {
        if (Singleton<Player>.Instance.dailyLoginData == null)
        {
            AddNewDataToRewardsTable(false);
        }
        else
        {
            dailyLoginData = Singleton<Player>.Instance.dailyLoginData;

          // The whole track has expired, so a fresh table starts with its first slot already a
          // step in the past.
          if ((Player.DateTimeUtcNow() - dailyLoginData.rewards.Last().nearestTimeWhenPlayerCanCollectReward).TotalDays >= 1)
            {
                AddNewDataToRewardsTable(true);
            }
        }

        UpdateNearestTimeAfterPlayerCanAcceptReward(true);
    }

    public void AddNewDataToRewardsTable(bool firstRun, DateTime timeWhenToShowAllTicks = new DateTime())
    {
        // Reset each call so a testing value never carries over when the testing flag is off.
        eveningDateTimeCorrection = 1;

        
        if (Singleton<Testing>.Instance != null)
        {
            if (Singleton<Testing>.Instance.dailyLoginShorterTime)
            {
                eveningDateTimeCorrection = 0.00075;
            }
        }
        
        // Must be assigned before the loop, because rewards reads through dailyLoginData.
        dailyLoginData = new DailyLoginData
        {
            rewards = new DailyLoginReward[rewardsCountInTable],
            timeWhenToShowAllTicks = timeWhenToShowAllTicks
        };

        for (int i = 0; i < rewardsCountInTable; i++)
        {
            rewards[i] = new DailyLoginReward();

            // Example with evening time E and a step of 1: when firstRun is true, slots run E-1,
            // E, E+1 and so on; when it is false, they run E, E+1, E+2 and so on.
            if (i == 0)
            {
                rewards[i].nearestTimeWhenPlayerCanCollectReward = PeriodOfTime.GetEveningDateTime();

                if (firstRun)
                {
                    rewards[i].nearestTimeWhenPlayerCanCollectReward =
                        rewards[i].nearestTimeWhenPlayerCanCollectReward.AddDays(-eveningDateTimeCorrection);
                }
            }
            else
            {
                rewards[i].nearestTimeWhenPlayerCanCollectReward =
                    rewards[i - 1].nearestTimeWhenPlayerCanCollectReward.AddDays(eveningDateTimeCorrection);
            }
        }

        SetPrices(rewards);
        Singleton<Player>.Instance.SaveDailyLogin(dailyLoginData);
    }

    //Powiadomienie czerwoną bańką na PanelMenu
    public bool CanRewardBeCollected()
    {
        return rewards.Any(x => x.state == RewardState.CanCollect);
    }

    private bool RewardWasNotCollectedInTime()
    {
        // More than one collectable slot means a day passed without collecting.
        return rewards.Count(x => x.state == RewardState.CanCollect) > 1;
    }

    public void UpdateNearestTimeAfterPlayerCanAcceptReward(bool saveInDB = true)
    {
        // Picks the first slot that WillCanCollect. If there is none, it uses the first CanCollect
        // slot, and otherwise falls back to slot 0.
        DailyLoginReward rewardToTime = rewards[0];
        
        if (!(rewards.Any(x => x.WillCanCollect()))) {
            if(rewards.Any(x => x.state == RewardState.CanCollect))
            {
                rewardToTime = rewards.First(l => l.state == RewardState.CanCollect);
            }
        }
        else {
            rewardToTime = rewards.First(l => l.WillCanCollect());
        }
        
        nearestTimeWhenPlayerCanCollectReward = rewardToTime.nearestTimeWhenPlayerCanCollectReward;

        // A time already passed is pushed forward one day so the countdown stays positive.
        if (nearestTimeWhenPlayerCanCollectReward < Player.DateTimeUtcNow())
        {
            nearestTimeWhenPlayerCanCollectReward = nearestTimeWhenPlayerCanCollectReward.AddDays(1);
        }

        // Only when true does it start the panel's Refresh coroutine with the remaining seconds.
        if (saveInDB)
        {
            double seconds = (nearestTimeWhenPlayerCanCollectReward - Player.DateTimeUtcNow()).TotalSeconds;
            StartCoroutine(Singleton<DailyLoginPanel>.Instance.Refresh((float) seconds));
        }
    }

    //Używane w panelu daily login, wyliczenia nagrody dziennej w hh:mm:ss
    public double GetTimeInSecondsWhenPlayerCanCollectReward()
    {
        // Passes false so polling for the countdown does not start another coroutine.
        UpdateNearestTimeAfterPlayerCanAcceptReward(false);
        return (nearestTimeWhenPlayerCanCollectReward - Player.DateTimeUtcNow()).TotalSeconds;
    }

    public void UpdateDataInRewardsTable()
    {
        for (int i = 0; i < rewardsCountInTable; i++)
        {
            if (rewards[i].CanCollect())
            {
                rewards[i].SetState(RewardState.CanCollect);
            }
        }


        if (RewardWasNotCollectedInTime())
        {
            // Restarts the track after a missed day and makes slot 0 collectable right away.
            AddNewDataToRewardsTable(true);
            
            rewards[0].SetState(RewardState.CanCollect);
        }

        Singleton<Player>.Instance.SaveDailyLogin(dailyLoginData);
    }

    public void CollectReward()
    {
        foreach (var reward in rewards)
        {
            if (reward.state == RewardState.CanCollect)
            {   
                reward.Collect();
                StartCoroutine(ClosePanel());
                // Only one reward is claimed per call.
                break;
            }
        }

        if (FinalRewardWasCollected())
        {
            // A new track starts, and AllRewardsWereCollected reports true until one day after the
            // old last slot.
            AddNewDataToRewardsTable(false, rewards.Last().nearestTimeWhenPlayerCanCollectReward.AddDays(1));
        }

        // Runs after any rebuild so the new table's states are updated and saved.
        UpdateDataInRewardsTable();
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.DailyLogin);
    }

    private IEnumerator ClosePanel()
    {
        // Delay so the panel stays open for 3.5 seconds before closing.
        yield return waitForSeconds3_5;
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.DailyLogin);
    }

    public static void SetPrices(DailyLoginReward[] rewardsToPrice)
    {
        // Slots 0, 1, 3 and 4 give money multipliers; slots 2 and 5 give crystals.
        rewardsToPrice[0].moneyPrizeMultiplier = 1;
        rewardsToPrice[1].moneyPrizeMultiplier = 2;
        rewardsToPrice[2].crystalsPrize = 25;
        rewardsToPrice[3].moneyPrizeMultiplier = 3;
        rewardsToPrice[4].moneyPrizeMultiplier = 4;
        rewardsToPrice[5].crystalsPrize = 100;
    }
}
