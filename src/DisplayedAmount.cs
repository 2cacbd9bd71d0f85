/*
 * Shortens counts for display: amounts from a thousand up are divided by their power of ten, cut
 * to three characters and given a suffix, while smaller amounts print whole; another method groups
 * digits with spaces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class DisplayedAmount {
    public    static string GetDisplayedAmount(long displayedAmount){return GetDisplayedAmount((ulong)displayedAmount);}

    static string FormatText(string s)
    {
        s = s.Replace(",", ".");
        int requiredLength = 3;
        if (s.Length < requiredLength)
        {
            return s;
        }
        // Keeps three characters: 12345 gives "12.345", cut to "12.", and the trailing dot is then
        // dropped to give "12".
        s = s.Substring(0, requiredLength);
        if (s[s.Length - 1] == '.')
        {
            return s.Replace(".", string.Empty);
        }
        // Drops a zero decimal, so 1050 gives "1.05", then "1.0", then "1".
        return s.Replace(".0", string.Empty);
    }

/// <summary>
/// Thresholds are tested from largest down, so the first match picks the largest unit that fits.
/// </summary>
public   static string GetDisplayedAmount(ulong displayedAmount){List<string> suffixes=new List<string>{"K","M","aa","ab","ac","ad"};if(displayedAmount>=1000000000000000000){return FormatText((Convert.ToDouble(displayedAmount)/1e18).ToString())+suffixes[5];}if(displayedAmount>=1000000000000000){return FormatText((Convert.ToDouble(displayedAmount)/1e15).ToString())+suffixes[4];}if(displayedAmount>=1000000000000){return FormatText((Convert.ToDouble(displayedAmount)/1e12).ToString())+suffixes[3];}if(displayedAmount>=1000000000){return FormatText((Convert.ToDouble(displayedAmount)/1e9).ToString())+suffixes[2];}if(displayedAmount>=1000000){return FormatText((Convert.ToDouble(displayedAmount)/1e6).ToString())+suffixes[1];}if(displayedAmount>=1000){return FormatText((Convert.ToDouble(displayedAmount)/1000d).ToString())+suffixes[0];}return displayedAmount.ToString();}

    /// <summary>
    /// The invariant format is read-only, so a clone is changed; 1234567 gives "1 234 567".
    /// </summary>
    public  static string GetDisplayedAmountWithSpaces(long displayedAmount){NumberFormatInfo nfi=(NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();nfi.NumberGroupSeparator=" ";return displayedAmount.ToString("#,0",nfi);}
}
