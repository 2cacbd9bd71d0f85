/*
 * Holds one shared parameter holder per binary-field curve. SecT131R1Holder builds its
 * X9ECParameters in CreateParameters from a configured curve, an encoded base point, the curve's
 * order and cofactor, and a decoded byte array.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Math.EC.Custom.Gm;
using Org.BouncyCastle.Math.EC.Custom.Sec;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.Crypto.Utilities;
namespace Org.BouncyCastle.Crypto.EC
{
	public sealed partial class CustomNamedCurves
	{
		internal partial class SecT113R2Holder	:	X9ECParametersHolder
		{
			internal static readonly X9ECParametersHolder A = new SecT113R2Holder();
		}

		internal class SecT131R1Holder	:	X9ECParametersHolder
		{
			private SecT131R1Holder()
			{
			}

			/// <summary>
			/// The constructor is private, so this field is the only instance and the route to its
			/// parameters.
			/// </summary>
			internal static readonly X9ECParametersHolder A = new SecT131R1Holder();

			protected override X9ECParameters CreateParameters()
			{
				byte[] A = Hex.Decode("4D696E676875615175985BD3ADBADA21B43A97E2");
				// The order and cofactor are read back from this curve below rather than written
				// out again.
				ECCurve A_3 = CustomNamedCurves.ConfigureCurve(new SecT131R1Curve());
				// The leading 04 marks an uncompressed SEC1 point encoding.
				X9ECPoint G = new X9ECPoint(A_3, Hex.Decode("040081BAF91FDF9833C40F9C181343638399078C6E7EA38C001F73C8134B1B4EF9E150"));
				return new X9ECParameters(A_3, G, A_3.Order, A_3.Cofactor, A);
			}
		}

		internal partial class SecT131R2Holder	:	X9ECParametersHolder
		{
			private SecT131R2Holder()
			{
			}

			internal static readonly X9ECParametersHolder A = new SecT131R2Holder();
		}
	}
}
