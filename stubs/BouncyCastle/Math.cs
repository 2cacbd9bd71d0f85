// Stands in for the parts of the BouncyCastle library the vendored fragments call: BigInteger, EC types and named-curve holders (no EC arithmetic).
using System;
using System.Globalization;
using System.Linq;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Math.EC.Endo;

namespace Org.BouncyCastle.Math
{
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger v;
        private BigInteger(System.Numerics.BigInteger v) { this.v = v; }
        public BigInteger(string value) : this(value, 10) { }
        public BigInteger(string value, int radix)
        {
            bool negative = value.StartsWith('-');
            string digits = negative ? value.Substring(1) : value;
            // Only bases 10 and 16 parse here, whereas BouncyCastle also accepts bases 2 and 8.
            System.Numerics.BigInteger magnitude = radix switch
            {
                10 => System.Numerics.BigInteger.Parse(digits, NumberStyles.None, CultureInfo.InvariantCulture),
                16 => System.Numerics.BigInteger.Parse("0" + digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture),
                _ => throw new FormatException("Only bases 10 and 16 are supported"),
            };
            v = negative ? -magnitude : magnitude;
        }
        // A uniformly random value in [0, 2^sizeInBits).
        public BigInteger(int sizeInBits, Random random)
        {
            // A negative sizeInBits is not rejected here: -1 to -14 give zero and lower values
            // throw OverflowException, whereas BouncyCastle throws ArgumentException.
            byte[] bytes = new byte[(sizeInBits + 7) / 8];
            random.NextBytes(bytes);
            if (bytes.Length > 0) bytes[0] &= (byte)(0xff >> (8 * bytes.Length - sizeInBits));
            v = new System.Numerics.BigInteger(bytes, true, true);
        }
        public int BitLength => (int)v.GetBitLength();
        public int SignValue => v.Sign;
        public int CompareTo(BigInteger other) => v.CompareTo(other.v);
        /// <summary>
        /// A negative exponent throws ArgumentOutOfRangeException here, whereas BouncyCastle
        /// inverts the result modulo m.
        /// </summary>
        public BigInteger ModPow(BigInteger e, BigInteger m)
        {
            System.Numerics.BigInteger r = System.Numerics.BigInteger.ModPow(v, e.v, m.v);
            return new BigInteger(r.Sign < 0 ? r + m.v : r);
        }
        public override bool Equals(object obj) => obj is BigInteger other && v == other.v;
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v.ToString(CultureInfo.InvariantCulture);
    }
}

namespace Org.BouncyCastle.Math.EC
{
    public abstract class ECCurve
    {
        public BigInteger Order { get; protected set; }
        public BigInteger Cofactor { get; protected set; }
        public ECPoint Infinity { get; protected set; }
    }

    public abstract class ECPoint
    {
        public ECCurve Curve { get; protected set; }
        public abstract ECPoint Add(ECPoint b);
        public abstract ECPoint TimesPow2(int e);
        public abstract ECPoint TwicePlus(ECPoint b);
    }

    internal static class LongArray
    {
        // Bit length of each byte value.
        internal static readonly int[] ABB = Enumerable.Range(0, 256).Select(i => i == 0 ? 0 : System.Numerics.BitOperations.Log2((uint)i) + 1).ToArray();
    }
}

namespace Org.BouncyCastle.Math.EC.Multiplier
{
    public interface PreCompInfo { }

    public abstract class AbstractECMultiplier
    {
        protected abstract ECPoint MultiplyPositive(ECPoint p, BigInteger k);
    }

    public static class WNafUtilities
    {
        private static readonly int[] WindowSizeCutoffs = { 13, 41, 121, 337, 897, 2305 };
        public static int GetWindowSize(int bits) => 2 + WindowSizeCutoffs.Count(cutoff => bits >= cutoff);
        /// <summary>
        /// Both throw here, whereas BouncyCastle computes the window NAF and the precomputed
        /// points.
        /// </summary>
        public static int[] GenerateCompactWindowNaf(int width, BigInteger k) => throw new NotSupportedException("EC arithmetic is not part of this build");
        public static WNafPreCompInfo Precompute(ECPoint p, int width, bool includeNegated) => throw new NotSupportedException("EC arithmetic is not part of this build");
    }
}

namespace Org.BouncyCastle.Math.EC.Custom.Sec
{
    /// <summary>
    /// These curves leave Order, Cofactor and Infinity null, whereas BouncyCastle's curve classes
    /// set all three.
    /// </summary>
    public class SecP256K1Curve : ECCurve { }
    public class SecP256R1Curve : ECCurve { }
    public class SecP384R1Curve : ECCurve { }
    public class SecT131R1Curve : ECCurve { }
    public class SecT131R2Curve : ECCurve { }
    public class SecT163K1Curve : ECCurve { }
    public class SecT163R1Curve : ECCurve { }
    public class SecT193R2Curve : ECCurve { }
    public class SecT233K1Curve : ECCurve { }
    public class SecT233R1Curve : ECCurve { }
    public class SecT239K1Curve : ECCurve { }
    public class SecT283K1Curve : ECCurve { }
    public class SecT283R1Curve : ECCurve { }
    public class SecT571R1Curve : ECCurve { }
}

// Namespaces the fragments import without using anything from them.
namespace Org.BouncyCastle.Math.EC.Abc { }
namespace Org.BouncyCastle.Math.EC.Custom.Djb { }
namespace Org.BouncyCastle.Math.EC.Custom.GM { }
namespace Org.BouncyCastle.Math.EC.Custom.Gm { }

namespace Org.BouncyCastle.Asn1.X9
{
    public abstract class X9ECParametersHolder
    {
        protected abstract X9ECParameters CreateParameters();
    }

    public record X9ECParameters(ECCurve Curve, X9ECPoint BaseEntry, BigInteger N, BigInteger H, byte[] Seed);
    public record X9ECPoint(ECCurve Curve, byte[] PointEncoding);
}

namespace Org.BouncyCastle.Crypto.EC
{
    public sealed partial class CustomNamedCurves
    {
        // Curves are used as constructed: endomorphism and coordinate-system tuning are not part of this build.
        private static ECCurve ConfigureCurve(ECCurve c) => c;
        private static ECCurve ConfigureCurveGlv(ECCurve c, GlvTypeBParameters p) => c;
        private static ECCurve __BB_OBFUSCATOR_AAAAB(ECCurve c, GlvTypeBParameters p) => c;
        private static ECCurve __BB_OBFUSCATOR_BABB(ECCurve c, GlvTypeBParameters p) => c;
        private static ECCurve __BB_OBFUSCATOR_BBBBB(ECCurve c) => c;

        internal partial class SecP224R1Holder { protected override X9ECParameters CreateParameters() => throw NotVendored(); }
        internal partial class SecT113R2Holder { protected override X9ECParameters CreateParameters() => throw NotVendored(); }
        internal partial class SecT193R1Holder { protected override X9ECParameters CreateParameters() => throw NotVendored(); }
        /// <summary>
        /// The three holders above throw this from CreateParameters, whereas BouncyCastle builds
        /// the curve's X9ECParameters there.
        /// </summary>
        private static Exception NotVendored() => new NotSupportedException("the parameters of this curve are not vendored");
    }
}
