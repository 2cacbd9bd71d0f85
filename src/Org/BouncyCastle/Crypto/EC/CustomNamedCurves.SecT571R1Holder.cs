/*
 * Builds the domain parameters for the custom SecT571R1 binary-field curve by overriding the base
 * holder's CreateParameters hook, which configures the curve, decodes the generator point and seed
 * from hex, and bundles them with the curve's order and cofactor.
 */
using System;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Anssi;
using Org.BouncyCastle.Asn1.Cryptlib;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Oiw;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Rosstandart;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Math.EC.Custom.Djb;
using Org.BouncyCastle.Math.EC.Custom.GM;
using Org.BouncyCastle.Math.EC.Custom.Sec;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

namespace Org.BouncyCastle.Crypto.EC
{
	/**
	 * Custom registry for low-level EC curve definitions.
	 */
	public sealed partial class CustomNamedCurves
	{
        internal partial class SecT571R1Holder
            : X9ECParametersHolder
        {
            /// <summary>
            /// The private constructor means instances can only be created from within this class.
            /// </summary>
            private SecT571R1Holder() { }

            protected override X9ECParameters CreateParameters()
            {
                byte[] seed = Hex.Decode("2AA058F73A0E33AB486B0F610410C53A7F132310");
                // The curve goes through ConfigureCurve first, so the generator below is decoded
                // against the configured curve.
                ECCurve curve = ConfigureCurve(new Math.EC.Custom.Sec.SecT571R1Curve());
                // The leading 04 byte marks an uncompressed point encoding, followed by the x and
                // y coordinates.
                X9ECPoint g = new X9ECPoint(curve, Hex.Decode("040303001D34B856296C16C0D40D3CD7750A93D1D2955FA80AA5F40FC8DB7B2ABDBDE53950F4C0D293CDD711A35B67FB14"
                        + "99AE60038614F1394ABFA3B4C850D927"
                        + "E1E7769C8EEC2D19037BF27342DA639B6DCCFFFEB73D69D78C6C27A6009CBBCA1980F8533921E8A684423E43BAB08A5"
                        + "76291AF8F461BB2A8B3531D2F0485C19B16E2F1516E23DD3C1A4827AF1B8AC15B"));
                // Order and cofactor come from the curve object itself, and the seed is passed
                // through unchanged.
                return new X9ECParameters(curve, g, curve.Order, curve.Cofactor, seed);
            }
        }
    }
}
