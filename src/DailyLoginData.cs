/*
 * Holds the daily-login rewards and a stored time tied to showing all ticks.
 */
using System;

public class DailyLoginData
{
    public DailyLoginReward[] rewards;
    public DateTime timeWhenToShowAllTicks;
}
