using System;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto.Agreement
{
	/// <summary>
	/// Basic Diffie-Hellman key agreement: computes the shared value from the
	/// other party's public key and this party's private key.
	/// </summary>
	public class DHBasicAgreement
		: IBasicAgreement
	{
		private DHPrivateKeyParameters _key = null;
		private DHParameters _dhParams = null;

		/// <summary>
		/// Initialise the agreement engine.
		/// </summary>
		public virtual void Init(ICipherParameters parameters)
		{
			if (parameters is ParametersWithRandom)
			{
				parameters = ((ParametersWithRandom) parameters).Parameters;
			}

			if (!(parameters is DHPrivateKeyParameters))
			{
				throw new ArgumentException("DHEngine expects DHPrivateKeyParameters");
			}

			_key = (DHPrivateKeyParameters)parameters;
			_dhParams = _key.Parameters;
		}

		/// <summary>
		/// Returns the size of the field in bytes.
		/// </summary>
		public virtual int GetFieldSize()
		{
			return (_key.Parameters.P.BitLength + 7) / 8;
		}

		/// <summary>
		/// Calculates the agreement between two parties.
		/// </summary>
		/// <param name="pubKey">The public key.</param>
		/// <returns>The agreement value.</returns>
		public virtual BigInteger CalculateAgreement(ICipherParameters pubKey)
		{
			if (_key == null)
			{
				throw (new InvalidOperationException("Agreement algorithm not initialised"));
			}

			DHPublicKeyParameters pubKeyP = (DHPublicKeyParameters)pubKey;
			if (!pubKeyP.Parameters.Equals(_dhParams))
			{
				throw (new ArgumentException("Diffie-Hellman public key has wrong parameters."));
			}
			return pubKeyP.Y.ModPow(_key.X, _dhParams.P);
		}
	}
}
