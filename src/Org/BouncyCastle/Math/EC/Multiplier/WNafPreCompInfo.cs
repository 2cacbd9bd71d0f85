/*
 * Holds per-point data for wNAF multiplication: a table of positive multiples, a table of negated
 * multiples and a doubled point. Every accessor reads or writes one of these three fields
 * directly. The arrays are stored and returned by reference, so a caller that changes an element
 * changes what later readers of the same object see. MultiplyPositive reads the tables through the
 * PreComp and PreCompNeg properties.
 */
using System;
using Org.BouncyCastle.Math.EC;

namespace Org.BouncyCastle.Math.EC.Multiplier
{
	public class WNafPreCompInfo : PreCompInfo
	{
		/// <summary>
		/// The positive table, exposed as PreComp. MultiplyPositive indexes it by digit magnitude
		/// &gt;&gt; 1 for digits of 0 or more.
		/// </summary>
		protected ECPoint[] m_preComp;

		/// <summary>
		/// The negated table, exposed as PreCompNeg. It is indexed the same way as m_preComp, but
		/// only for negative digits.
		/// </summary>
		protected ECPoint[] m_preCompNeg;

		/// <summary>
		/// The doubled point, exposed as Twice. The multiplier in this document never reads it.
		/// </summary>
		protected ECPoint m_twice;

		public virtual void __BB_OBFUSCATOR_ABAB(ECPoint[] value)
		{
			m_preCompNeg = value;
		}

		public virtual ECPoint __BB_OBFUSCATOR_BBABB()
		{
			return m_twice;
		}

		public virtual ECPoint __BB_OBFUSCATOR_ABAAAB()
		{
			return m_twice;
		}

		public virtual void __BB_OBFUSCATOR_ABBAB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual void __BB_OBFUSCATOR_AABAB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual void __BB_OBFUSCATOR_ABABAB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BBBB()
		{
			return m_preCompNeg;
		}

		public virtual void __BB_OBFUSCATOR_BAAAAB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual ECPoint __BB_OBFUSCATOR_BABAB()
		{
			return m_twice;
		}

		public virtual void __BB_OBFUSCATOR_BBB(ECPoint[] value)
		{
			m_preCompNeg = value;
		}

		public virtual void __BB_OBFUSCATOR_AAAABB(ECPoint[] value)
		{
			m_preCompNeg = value;
		}

		public virtual void __BB_OBFUSCATOR_AABABB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BABBAB()
		{
			return m_preCompNeg;
		}

		public virtual void __BB_OBFUSCATOR_BABBB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BAAAB()
		{
			return m_preComp;
		}

		public virtual void __BB_OBFUSCATOR_ABBBAB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BBBBB()
		{
			return m_preComp;
		}

		public virtual ECPoint __BB_OBFUSCATOR_BBAB()
		{
			return m_twice;
		}

		public virtual ECPoint __BB_OBFUSCATOR_BAABAB()
		{
			return m_twice;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_ABABB()
		{
			return m_preComp;
		}

		public virtual void __BB_OBFUSCATOR_BBBABB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual ECPoint __BB_OBFUSCATOR_AAABB()
		{
			return m_twice;
		}

		public virtual void __BB_OBFUSCATOR_ABBB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual void __BB_OBFUSCATOR_AABB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual void __BB_OBFUSCATOR_AABAAB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual void __BB_OBFUSCATOR_AAAB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual void __BB_OBFUSCATOR_BBAAB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual void __BB_OBFUSCATOR_AAABBB(ECPoint[] value)
		{
			m_preCompNeg = value;
		}

		/// <summary>
		/// The plain setter replaces the array reference with no length or null check. A reader
		/// indexing by magnitude &gt;&gt; 1 relies on the array covering every slot the window
		/// width can produce.
		/// </summary>
		public virtual ECPoint[] PreCompNeg
		{
			get
			{
				return m_preCompNeg;
			}
			set
			{
				m_preCompNeg = value;
			}
		}

		public virtual void __BB_OBFUSCATOR_AABBB(ECPoint[] value)
		{
			m_preComp = value;
		}

		/// <summary>
		/// A getter and setter over m_twice, the same field that many other single-line accessors
		/// in this class also read and write.
		/// </summary>
		public virtual ECPoint Twice
		{
			get
			{
				return m_twice;
			}
			set
			{
				m_twice = value;
			}
		}

		public virtual void __BB_OBFUSCATOR_AAAAB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_ABBAAB()
		{
			return m_preCompNeg;
		}

		public virtual void __BB_OBFUSCATOR_ABAABB(ECPoint[] value)
		{
			m_preCompNeg = value;
		}

		public virtual void __BB_OBFUSCATOR_BAAB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BBAABB()
		{
			return m_preCompNeg;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BBBAAB()
		{
			return m_preComp;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BAABB()
		{
			return m_preCompNeg;
		}

		public virtual void __BB_OBFUSCATOR_ABBABB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BABB()
		{
			return m_preCompNeg;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BAAABB()
		{
			return m_preCompNeg;
		}

		public virtual void __BB_OBFUSCATOR_BBABAB(ECPoint value)
		{
			m_twice = value;
		}

		public virtual void __BB_OBFUSCATOR_BBAAAB(ECPoint[] value)
		{
			m_preCompNeg = value;
		}

		public virtual void __BB_OBFUSCATOR_BABAAB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_AAABAB()
		{
			return m_preCompNeg;
		}

		/// <summary>
		/// MultiplyPositive reads this after Precompute. Like PreCompNeg, its setter stores
		/// whatever reference it is given, including null.
		/// </summary>
		public virtual ECPoint[] PreComp
		{
			get
			{
				return m_preComp;
			}
			set
			{
				m_preComp = value;
			}
		}

		public virtual ECPoint __BB_OBFUSCATOR_AAAAAB()
		{
			return m_twice;
		}

		public virtual void __BB_OBFUSCATOR_BBBBAB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual void __BB_OBFUSCATOR_BBBAB(ECPoint[] value)
		{
			m_preComp = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_ABAAB()
		{
			return m_preComp;
		}

		public virtual void __BB_OBFUSCATOR_ABBBB(ECPoint[] value)
		{
			m_preCompNeg = value;
		}

		public virtual ECPoint[] __BB_OBFUSCATOR_BABABB()
		{
			return m_preComp;
		}

		public virtual ECPoint __BB_OBFUSCATOR_AABBAB()
		{
			return m_twice;
		}
	}
}
