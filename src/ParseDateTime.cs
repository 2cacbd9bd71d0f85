using System;
using UnityEngine;

public class ParseDateTime
{
    public static DateTime GetDate(string A, string B)
    {
        if (string.IsNullOrEmpty(A))
        {
            return DateTime.FromBinary(Convert.ToInt64(B));
        }
        int a = Convert.ToInt32(A.Substring(0, 4));
        int b = Convert.ToInt32(A.Substring(5, 2));
        int d = Convert.ToInt32(A.Substring(8, 2));
        int e = Convert.ToInt32(A.Substring(11, 2));
        int g = Convert.ToInt32(A.Substring(14, 2));
        int i = Convert.ToInt32(A.Substring(17, 2));
        int l = Convert.ToInt32(A.Substring(A.Length - 5, 2));
        bool q = A.Substring(A.Length - 6, 1).Equals("-");
        DateTime r = new DateTime(a, b, d, e, g, i);
        return r.AddHours((double)(l * (q ? 1 : -1)));
    }
    public static DateTime GetDate(string A)
    {
        return DateTime.FromBinary(Convert.ToInt64(A));
    }
}
