/*
 * Three holder classes each build the domain parameters of one binary-field named curve on
 * request. CreateParameters configures a custom curve object, decodes a fixed generator point
 * encoding against that curve, and packs the curve, generator, the curve's own order and cofactor,
 * and an optional seed into X9ECParameters. Each class exposes one shared instance through its
 * static field A.
 */
using System;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Math.EC.Custom.GM;
using Org.BouncyCastle.Math.EC.Custom.Sec;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

namespace Org.BouncyCastle.Crypto.EC
{
    public sealed partial class CustomNamedCurves
    {
        internal partial class SecT239K1Holder
            :X9ECParametersHolder
        {
            protected override Org.BouncyCastle.Asn1.X9.X9ECParameters CreateParameters()
            {
                // A null seed means these parameters carry no seed; only SecT283R1Holder supplies
                // one.
                byte[] seed = null;
                // The generator below is decoded against this configured curve, so the curve has
                // to be built first.
                ECCurve curve = CustomNamedCurves.ConfigureCurve(new SecT239K1Curve());
                X9ECPoint G = new X9ECPoint(curve, Hex.Decode(
                    "0429" +
                    "A0B6A887A983E9730988A68727A8B2D1" +
                    "26C44CC2CC7B2A6555193035DC76310804F12E549BDB011C103089E7" +
                    "3510ACB275FC312A5DC6B76553F0CA"));
                // Order and cofactor are read from the curve object instead of being repeated
                // here, so they stay consistent with the curve's own definition.
                return new X9ECParameters(curve, G, curve.Order, curve.Cofactor, seed);
            }
            internal static readonly X9ECParametersHolder A = new SecT239K1Holder();
        }

		internal class SecT283K1Holder
			: X9ECParametersHolder
		{
            protected override Org.BouncyCastle.Asn1.X9.X9ECParameters CreateParameters()
            {
                byte[] seed = null;
                ECCurve curve = CustomNamedCurves.ConfigureCurve(new SecT283K1Curve());
                X9ECPoint G = new X9ECPoint(curve, Hex.Decode(
                    "04" +
                    "0503213F78CA44883F1A3B8162F188E553CD265F23C1567A16876913B0C2AC2" +
                    "45849283601CCDA380F1C9E318D90F95D07E5426FE87E45C0E8184698E4596" +
                    "2364E34116177DD2259"));
                return new X9ECParameters(curve, G, curve.Order, curve.Cofactor, seed);
            }
            internal static readonly X9ECParametersHolder A = new SecT283K1Holder();
            /// <summary>
            /// The private constructor limits creation to the class itself, leaving A as the way
            /// other code reaches an instance.
            /// </summary>
            private SecT283K1Holder() { }
        }

		internal partial class SecT283R1Holder
			: X9ECParametersHolder
		{
            internal static readonly X9ECParametersHolder A = new SecT283R1Holder();
            protected override Org.BouncyCastle.Asn1.X9.X9ECParameters CreateParameters()
            {
                // Unlike the other two holders, this one passes a seed through to X9ECParameters.
                byte[] S = Hex.Decode("77E2B07370EB0F832A6DD5B62DFC88CD06BB84BE");
                ECCurve curve = CustomNamedCurves.ConfigureCurve(new Org.BouncyCastle.Math.EC.Custom.Sec.SecT283R1Curve());
                X9ECPoint G = new X9ECPoint(curve, Hex.Decode(
                    "0405F939258DB7DD90E1934F8C70B0DFEC2EED25B8557EAC9C80E2E19" +
                    "8F8CDBECD86B1205303676854FE24141CB98FE6D4B20D02B4516FF702" +
                    "350EDDB0826779C813F0DF45BE8112F4"));
                return new X9ECParameters(curve, G, curve.Order, curve.Cofactor, S);
            }
        }
    }
}
