/*
 * Converts bytes to and from standard Base64 through System.Convert; the byte-array and Stream
 * Encode overloads all funnel into the offset-and-length overload, and the Stream overloads write
 * the whole result and return its byte count.
 */
using System;
using System.IO;

using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

namespace Org.BouncyCastle.Utilities.Encoders
{
    public sealed class Base64
    {
        /// <summary>
        /// Returns the encoded length, so 3 input bytes write and return 4.
        /// </summary>
        public static int Encode(byte[] A, Stream B) { byte[] a = Encode(A); B.Write(a, 0, a.Length); return a.Length; }
        public static byte[] Encode(byte[] A) { return Encode(A, 0, A.Length); }
        public static int Decode(string A, Stream B) { byte[] a = Decode(A); B.Write(a, 0, a.Length); return a.Length; }
        /// <summary>
        /// Base64 output is pure ASCII, so each character becomes one byte.
        /// </summary>
        public static byte[] Encode(byte[] A, int B, int AB) { string a = Convert.ToBase64String(A, B, AB); return Strings.ToAsciiByteArray(a); }
        public static byte[] Decode(string A) { return Convert.FromBase64String(A); }
        public static int Encode(byte[] A, int B, int AB, Stream BB) { byte[] a = Encode(A, B, AB); BB.Write(a, 0, a.Length); return a.Length; }
        public static string ToBase64String(byte[] A) { return Convert.ToBase64String(A, 0, A.Length); }
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        Base64()
        {
        }
        public static byte[] Decode(byte[] A) { string a = Strings.FromAsciiByteArray(A); return Convert.FromBase64String(a); }
        public static string ToBase64String(byte[] A, int B, int AB) { return Convert.ToBase64String(A, B, AB); }
    }
}
