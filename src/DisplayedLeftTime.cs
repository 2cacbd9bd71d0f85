using UnityEngine;
using TMPro;
using System;

public class DisplayedLeftTime : MonoBehaviour
{
    private static string Hours(System.TimeSpan A) {
        return (A.Days * 24 + A.Hours).ToString().PadLeft(2, '0');
    }
    private static string Seconds(System.TimeSpan A) {
        return A.Seconds.ToString().PadLeft(2, '0');
    }
    private static string Minutes(System.TimeSpan A) {
        return A.Minutes.ToString().PadLeft(2, '0');
    }
    public static string WithSquareBrackets(float A) {
        System.TimeSpan a = TimeSpan.FromSeconds((double)A);
        if (a.Days == 0 && a.Hours == 0 && a.Minutes == 0) {
            return "[" + Seconds(a) + "s]";
        }
        if (a.Days == 0 && a.Hours == 0) {
            return "[" + Minutes(a) + "m" + Seconds(a) + "s]";
        }
        return "[" + Hours(a) + "h" + Minutes(a) + "m" + Seconds(a) + "s]";
    }
    public static string WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes(float A) {
        System.TimeSpan a = TimeSpan.FromSeconds((double)(A + 0.25f));
        string b = Convert.ToInt32(a.Minutes).ToString() + "m";
        if (a.TotalHours < 1d) {
            return b;
        }
        return Convert.ToInt32(Math.Floor(a.TotalHours)).ToString() + "h" + b;
    }
    public static string WithoutSquareBracketsAndWithoutZeros(float A) {
        System.TimeSpan a = TimeSpan.FromSeconds((double)(A + 0.25f));
        string b = a.Days == 0 ? string.Empty : a.Days.ToString() + "d";
        string e = a.Hours == 0 ? string.Empty : a.Hours.ToString() + "h";
        string i = a.Minutes == 0 ? string.Empty : a.Minutes.ToString() + "m";
        string q = a.Seconds == 0 ? string.Empty : a.Seconds.ToString() + "s";
        if (a.TotalSeconds <= 1d) {
            return "1s";
        }
        return b + e + i + q;
    }
    public static string WithoutSquareBracketsAndWithoutZerosOnlyMinutes(float A) {
        return Convert.ToInt32(TimeSpan.FromSeconds((double)(A + 0.25f)).TotalMinutes).ToString() + "m";
    }
    public static string WithoutSquareBrackets(float A) {
        System.TimeSpan a = TimeSpan.FromSeconds((double)A);
        return Hours(a) + "h" + Minutes(a) + "m" + Seconds(a) + "s";
    }
}
