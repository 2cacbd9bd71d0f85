using System;
using UnityEngine;

public class PeriodOfTime
{
    public static DateTime GetEveningDateTime(DateTime A)
    {
        return GetNextDateTime(A);
    }

    public static DateTime GetEveningDateTime()
    {
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.dailyLoginShorterTime)
        {
            return DateTime.UtcNow.AddSeconds(10.0);
        }
        return GetNextDateTime(DateTime.UtcNow);
    }

    private static DateTime GetNextDateTime(DateTime A)
    {
        DateTime d = new DateTime(A.Year, A.Month, A.Day, 23, 0, 0);
        if (A > d)
        {
            d = d.AddDays(1.0);
        }
        return d;
    }
}
