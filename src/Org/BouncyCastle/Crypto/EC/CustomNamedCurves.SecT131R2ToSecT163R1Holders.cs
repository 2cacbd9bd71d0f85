/*
 * Builds the domain parameters for three binary-field curves. Each holder overrides
 * CreateParameters in the same way: it creates a custom curve object and passes it through
 * ConfigureCurve, decodes a fixed generator point against that curve, and takes the order and
 * cofactor from the curve itself rather than from separate constants.
 */
using System;

using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities.Encoders;

namespace Org.BouncyCastle.Crypto.EC
{
	/// <summary>
	/// Custom Curve databases for Sec and NIST curves.
	/// </summary>
    public sealed partial class CustomNamedCurves
    {
		internal partial class SecT131R2Holder
			: X9ECParametersHolder
		{
			protected override X9ECParameters CreateParameters()
			{
				byte[] seed = Hex.Decode("985BD3ADBAD4D696E676875615175A21B43A97E3");
				ECCurve curve = ConfigureCurve(new Org.BouncyCastle.Math.EC.Custom.Sec.SecT131R2Curve());
				// The leading 04 byte marks an uncompressed SEC point encoding, so the remaining
				// bytes split into equal-length x and y coordinates.
				X9ECPoint G = new X9ECPoint(curve, Hex.Decode("040356DCD8F2F95031AD652D23951BB366A80648F06D867940A5366D9E265DE9EB240F"));

				return new X9ECParameters(curve, G, curve.Order, curve.Cofactor, seed);
			}
		}

		internal class SecT163K1Holder
			: X9ECParametersHolder
		{
			/// <summary>
			/// Single shared instance, since the private constructor stops other code from creating
			/// more.
			/// </summary>
			internal static readonly X9ECParametersHolder Instance = new SecT163K1Holder();

			private SecT163K1Holder()
			{
			}

			protected override X9ECParameters CreateParameters()
			{
				// No seed was defined in the SEC2 specification for this curve
				byte[] seed = null;
				ECCurve curve = ConfigureCurve(new Org.BouncyCastle.Math.EC.Custom.Sec.SecT163K1Curve());
				X9ECPoint G = new X9ECPoint(curve, Hex.Decode("0402FE13C0537BBC11ACAA07D793DE4E6D5E5C94EEE80289070FB05D38FF58321F2E800536D538CCDAA3D9"));

				// This is built the same way as the other holders, except that the seed is null.
				return new X9ECParameters(curve, G, curve.Order, curve.Cofactor, seed);
			}
		}

		internal class SecT163R1Holder
			: X9ECParametersHolder
		{
			/// <summary>
			/// Single shared instance, created the same way as SecT163K1Holder.Instance.
			/// </summary>
			internal static readonly X9ECParametersHolder Instance = new SecT163R1Holder();

			private SecT163R1Holder()
			{
			}

			protected override X9ECParameters CreateParameters()
			{
				byte[] seed = Hex.Decode("24B7B137C8A14D696E6768756151756FD0DA2E5C");
				// This uses the same construction as SecT131R2Holder, with this curve's own seed,
				// curve class and generator.
				ECCurve curve = ConfigureCurve(new Org.BouncyCastle.Math.EC.Custom.Sec.SecT163R1Curve());
				X9ECPoint G = new X9ECPoint(curve, Hex.Decode("040369979697AB43897789566789567F787A7876A65400435EDB42EFAFB2989D51FEFCE3C80988F41FF883"));

				return new X9ECParameters(curve, G, curve.Order, curve.Cofactor, seed);
			}
		}
    }
}
