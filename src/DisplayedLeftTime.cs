/*
 * Formats a remaining time, given as float seconds, into short text. Each variant builds a
 * TimeSpan and joins hour, minute and second parts, either zero-padded or with zero parts dropped;
 * most variants add a quarter second first.
 */
using UnityEngine;
using TMPro;
using System;

public class DisplayedLeftTime : MonoBehaviour
{
    private static string Hours(System.TimeSpan time) {
        // Folds whole days into the hour count, so 90000 seconds gives "25"; padding only raises
        // shorter values to two digits.
        return (time.Days * 24 + time.Hours).ToString().PadLeft(2, '0');
    }
    private static string Seconds(System.TimeSpan time) {
        return time.Seconds.ToString().PadLeft(2, '0');
    }
    private static string Minutes(System.TimeSpan time) {
        return time.Minutes.ToString().PadLeft(2, '0');
    }
    public static string WithSquareBrackets(float seconds) {
        System.TimeSpan time = TimeSpan.FromSeconds(seconds);
        // Uses the shortest padded form that fits: 75 seconds gives [01m15s].
        if (time.Days == 0 && time.Hours == 0 && time.Minutes == 0) {
            return "[" + Seconds(time) + "s]";
        }
        if (time.Days == 0 && time.Hours == 0) {
            return "[" + Minutes(time) + "m" + Seconds(time) + "s]";
        }
        return "[" + Hours(time) + "h" + Minutes(time) + "m" + Seconds(time) + "s]";
    }
    public static string WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes(float seconds) {
        // The quarter second lifts values just under a whole minute before truncation: 59.8
        // seconds gives 1m.
        System.TimeSpan time = TimeSpan.FromSeconds(seconds + 0.25f);
        string minutes = time.Minutes.ToString() + "m";
        if (time.TotalHours < 1d) {
            return minutes;
        }
        return Convert.ToInt32(Math.Floor(time.TotalHours)).ToString() + "h" + minutes;
    }
    public static string WithoutSquareBracketsAndWithoutZeros(float seconds) {
        System.TimeSpan time = TimeSpan.FromSeconds(seconds + 0.25f);
        string days = time.Days == 0 ? string.Empty : time.Days.ToString() + "d";
        string hours = time.Hours == 0 ? string.Empty : time.Hours.ToString() + "h";
        string minutes = time.Minutes == 0 ? string.Empty : time.Minutes.ToString() + "m";
        string secondsText = time.Seconds == 0 ? string.Empty : time.Seconds.ToString() + "s";
        // Zero or negative input falls here and gives 1s rather than an empty string.
        if (time.TotalSeconds <= 1d) {
            return "1s";
        }
        return days + hours + minutes + secondsText;
    }
    public static string WithoutSquareBracketsAndWithoutZerosOnlyMinutes(float seconds) {
        // Convert.ToInt32 rounds rather than truncates, so 89.8 seconds gives 2m.
        return Convert.ToInt32(TimeSpan.FromSeconds(seconds + 0.25f).TotalMinutes).ToString() + "m";
    }
    public static string WithoutSquareBrackets(float seconds) {
        System.TimeSpan time = TimeSpan.FromSeconds(seconds);
        return Hours(time) + "h" + Minutes(time) + "m" + Seconds(time) + "s";
    }
}
