using System;
using UnityEngine;

public class PeriodOfTime
{
    public static DateTime GetEveningDateTime(DateTime date)
    {
        return GetNextDateTime(date);
    }

    public static DateTime GetEveningDateTime()
    {
        // When the testing singleton exists and has the shorter daily-login flag set, the deadline
        // is ten seconds away instead of the next 23:00.
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.dailyLoginShorterTime)
        {
            return DateTime.UtcNow.AddSeconds(10.0);
        }
        return GetNextDateTime(DateTime.UtcNow);
    }

    private static DateTime GetNextDateTime(DateTime date)
    {
        DateTime d = new DateTime(date.Year, date.Month, date.Day, 23, 0, 0);
        // The result is today's 23:00, or tomorrow's if it has passed: 23:30 gives the next day's
        // 23:00, while exactly 23:00 returns itself.
        if (date > d)
        {
            d = d.AddDays(1.0);
        }
        return d;
    }
}
