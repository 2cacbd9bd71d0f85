/*
 * Supplies random nonces k for DSA-style signing. The two-argument Init stores the order and
 * random source, and each NextK call draws a fresh k from them, so Init must run first.
 */
using System;

using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto.Signers
{
    public class RandomDsaKCalculator
        : IDsaKCalculator
    {
        private Org.BouncyCastle.Math.BigInteger order;

        private Org.BouncyCastle.Security.SecureRandom random;

        public RandomDsaKCalculator()
        {
        }

        public virtual bool IsDeterministic
        {
            get
            {
                return false;
            }
        }

        public virtual void Init(Org.BouncyCastle.Math.BigInteger n, Org.BouncyCastle.Security.SecureRandom random)
        {
            this.order = n;
            this.random = random;
        }

        /// <summary>
        /// This overload always throws, which matches IsDeterministic returning false.
        /// </summary>
        public virtual void Init(Org.BouncyCastle.Math.BigInteger n, Org.BouncyCastle.Math.BigInteger d, byte[] message)
        {
            throw new System.InvalidOperationException("Operation not supported");
        }

        public virtual Org.BouncyCastle.Math.BigInteger NextK()
        {
            // A BigInteger built from a bit count and a random source lies in [0, 2^bits), which
            // covers every value below the order.
            int num = order.BitLength;
            Org.BouncyCastle.Math.BigInteger result;
            do
            {
                result = new Org.BouncyCastle.Math.BigInteger(num, random);
            }
            while (result.SignValue < 1 || result.CompareTo(order) >= 0);
            return result;
        }
    }
}
