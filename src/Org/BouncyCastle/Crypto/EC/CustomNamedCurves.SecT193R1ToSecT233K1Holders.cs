/*
 * Holds shared parameter holders for three binary-field named curves; the sect193r2 holder builds
 * its domain parameters from a custom curve, an encoded generator and a seed.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Math.EC.Custom.Sec;
using Org.BouncyCastle.Utilities.Encoders;

namespace Org.BouncyCastle.Crypto.EC
{
    public sealed partial class CustomNamedCurves
    {
        internal partial class SecT193R1Holder : X9ECParametersHolder
        {
            internal static readonly X9ECParametersHolder Instance = new SecT193R1Holder();
        }

        internal class SecT193R2Holder : X9ECParametersHolder
        {
            /// <summary>
            /// Single shared instance; the private constructor stops other code from making more.
            /// </summary>
            internal static readonly X9ECParametersHolder Instance = new SecT193R2Holder();

            private SecT193R2Holder()
            {
            }

            protected override X9ECParameters CreateParameters()
            {
                // These bytes go to X9ECParameters as its seed, not as a curve coefficient.
                byte[] a = Hex.Decode("10B7B4D696E676875615175137C8A16FD0DA2211");
                ECCurve b = CustomNamedCurves.ConfigureCurve(new SecT193R2Curve());
                // The generator is decoded against curve b, so it lies on that configured curve
                // instance.
                X9ECPoint d = new X9ECPoint(b, Hex.Decode("0400D9B67D192E0367C803F39E1A7E82CA14A651350AAE617E8F01CE94335607C304AC29E7DEFBD9CA01F596F927224CDECF6C"));
                // Order and cofactor are read from the curve itself, so they match it.
                return new X9ECParameters(b, d, b.Order, b.Cofactor, a);
            }
        }

        internal partial class SecT233K1Holder : X9ECParametersHolder
        {
            internal static readonly X9ECParametersHolder Instance = new SecT233K1Holder();

            private SecT233K1Holder()
            {
            }
        }
    }
}
