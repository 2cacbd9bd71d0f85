/*
 * Turns a fixed-layout timestamp ending in a ±hh:mm offset into a DateTime shifted by that
 * offset's hours, or, with no text, restores a DateTime from its Int64 binary text.
 */
using System;
using UnityEngine;

public class ParseDateTime
{
    public static DateTime GetDate(string text, string binaryText)
    {
        if (string.IsNullOrEmpty(text))
        {
            return DateTime.FromBinary(Convert.ToInt64(binaryText));
        }
        int year = Convert.ToInt32(text.Substring(0, 4));
        int month = Convert.ToInt32(text.Substring(5, 2));
        int day = Convert.ToInt32(text.Substring(8, 2));
        int hour = Convert.ToInt32(text.Substring(11, 2));
        int minute = Convert.ToInt32(text.Substring(14, 2));
        int second = Convert.ToInt32(text.Substring(17, 2));
        // Only the two hour digits of the offset are read, so the offset minutes have no effect.
        int offsetHours = Convert.ToInt32(text.Substring(text.Length - 5, 2));
        bool negativeOffset = text.Substring(text.Length - 6, 1).Equals("-");
        // A "+" offset subtracts hours and a "-" offset adds them; for example,
        // "2020-01-02T03:04:05+02:00" yields 01:04:05.
        return new DateTime(year, month, day, hour, minute, second).AddHours(offsetHours * (negativeOffset ? 1 : -1));
    }
    public static DateTime GetDate(string binaryText)
    {
        return DateTime.FromBinary(Convert.ToInt64(binaryText));
    }
}
