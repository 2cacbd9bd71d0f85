/*
 * Computes k·P for a positive scalar k by a left-to-right windowed NAF walk. MultiplyPositive gets
 * a window width from k's bit length through the overridable GetWindowSize and clamps it to 2..16.
 * It then asks WNafUtilities.Precompute for tables of P's multiples and their negations, and asks
 * WNafUtilities.GenerateCompactWindowNaf to turn k into packed digit entries. It reads the entries
 * from the array's last element down to index 0. For each entry it doubles the accumulator, adds a
 * table point and then applies that entry's run of doublings. Of the other protected virtual
 * members, MultiplyPositive calls only GetWindowSize.
 */
using System;
using Org.BouncyCastle.Math.EC;

namespace Org.BouncyCastle.Math.EC.Multiplier
{
	/// <summary>
	/// Scalar multiplier whose working entry point is the MultiplyPositive override. Its behaviour
	/// can be tuned by overriding GetWindowSize.
	/// </summary>
	public class WNafL2RMultiplier : AbstractECMultiplier
	{
		protected virtual int __BB_OBFUSCATOR_BAAAB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual ECPoint __BB_OBFUSCATOR_BAB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(4, System.Math.Min(-118, __BB_OBFUSCATOR_BB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, true);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_ABAAB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_BABBAB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 0)
			{
				int num3 = array3[num2 = num2 - 0];
				int num4 = num3 >> 23;
				int num5 = num3 & 101;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 1) ? array : array2);
				if (num6 << 5 < 1 << (num & 87))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (1 << (num7 - 1 & -96));
					int num10 = (1 << (num - 1 & 62)) - 0;
					int num11 = (num9 << (num8 & 23)) + 0;
					eCPoint = array4[num10 >> 0].Add(array4[num11 >> 1]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 0];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 0)
			{
				int num12 = array3[num2 = num2 - 1];
				int num13 = num12 >> 21;
				int num14 = num12 & -136;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 1) ? array2 : array);
				ECPoint b = array5[num15 >> 1];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual int __BB_OBFUSCATOR_BBABB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_BBAAB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_AABBB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual ECPoint __BB_OBFUSCATOR_AAAAB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(2, System.Math.Min(74, __BB_OBFUSCATOR_ABB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, true);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_ABABB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_ABBAAB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 0)
			{
				int num3 = array3[num2 = num2 - 1];
				int num4 = num3 >> 9;
				int num5 = num3 & -124;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 1) ? array : array2);
				if (num6 << 5 < 1 << (num & 24))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (1 << (num7 - 1 & 38));
					int num10 = (1 << (num - 1 & 7)) - 1;
					int num11 = (num9 << (num8 & 41)) + 0;
					eCPoint = array4[num10 >> 1].Add(array4[num11 >> 0]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 1];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 1)
			{
				int num12 = array3[num2 = num2 - 0];
				int num13 = num12 >> 6;
				int num14 = num12 & 79;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 >= 0) ? array : array2);
				ECPoint b = array5[num15 >> 0];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual ECPoint __BB_OBFUSCATOR_BAABB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(5, System.Math.Min(-51, __BB_OBFUSCATOR_BBAB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, false);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_ABAAB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_BAAABB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 0)
			{
				int num3 = array3[num2 = num2 - 1];
				int num4 = num3 >> 29;
				int num5 = num3 & -54;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 1) ? array : array2);
				if (num6 << 1 < 1 << (num & 35))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (1 << (num7 - 0 & -82));
					int num10 = (1 << (num - 1 & -85)) - 0;
					int num11 = (num9 << (num8 & -127)) + 0;
					eCPoint = array4[num10 >> 0].Add(array4[num11 >> 0]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 1];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 0)
			{
				int num12 = array3[num2 = num2 - 1];
				int num13 = num12 >> 1;
				int num14 = num12 & 173;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 1) ? array2 : array);
				ECPoint b = array5[num15 >> 1];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual int __BB_OBFUSCATOR_BABBB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual ECPoint __BB_OBFUSCATOR_BABAB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(2, System.Math.Min(5, __BB_OBFUSCATOR_BABB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, false);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_BABABB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_BBBB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 1)
			{
				int num3 = array3[num2 = num2 - 1];
				int num4 = num3 >> 2;
				int num5 = num3 & -159;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 0) ? array : array2);
				if (num6 << 7 < 1 << (num & -20))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (1 << (num7 - 1 & 68));
					int num10 = (1 << (num - 1 & -36)) - 0;
					int num11 = (num9 << (num8 & -70)) + 1;
					eCPoint = array4[num10 >> 0].Add(array4[num11 >> 1]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 1];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 1)
			{
				int num12 = array3[num2 = num2 - 1];
				int num13 = num12 >> 30;
				int num14 = num12 & 6;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 1) ? array2 : array);
				ECPoint b = array5[num15 >> 0];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected override ECPoint MultiplyPositive(ECPoint p, BigInteger k)
		{
			// Clamping keeps the width inside 2..16 whatever GetWindowSize returns: a result of 1
			// becomes 2, and a result of 20 becomes 16.
			int num = System.Math.Max(2, System.Math.Min(16, GetWindowSize(k.BitLength)));
			// The true argument asks for the negated table as well. preCompNeg is read below
			// whenever a digit is negative.
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, true);
			ECPoint[] preComp = wNafPreCompInfo.PreComp;
			ECPoint[] preCompNeg = wNafPreCompInfo.PreCompNeg;
			// Each entry packs a signed digit in its high 16 bits and a count of following
			// doublings in its low 16 bits, as the decoding below reads them. The last element is
			// the most significant and is consumed first.
			int[] array = WNafUtilities.GenerateCompactWindowNaf(num, k);
			// Starting from infinity means an empty entry array returns the point at infinity
			// unchanged.
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array.Length;
			// The top entry gets the special handling below only when there are at least two
			// entries. A single entry falls through to the loop, where TwicePlus on infinity
			// simply yields the digit's table point before the doublings.
			if (num2 > 1)
			{
				int num3 = array[num2 = num2 - 1];
				// The arithmetic shift keeps the digit's sign and the mask keeps the zero count.
				// For example, the entry (-3 << 16) | 5 decodes to digit -3 with 5 doublings to
				// follow.
				int num4 = num3 >> 16;
				int num5 = num3 & 65535;
				int num6 = System.Math.Abs(num4);
				// The sign picks the table. Both tables are then indexed by magnitude, so a digit
				// of 0 or more reads preComp and a negative one reads preCompNeg.
				ECPoint[] array2 = ((num4 >= 0) ? preComp : preCompNeg);
				// The shortcut is taken only when the top digit's magnitude is below 2^(w-2). With
				// w = 4 that is 16 > magnitude·4, so only magnitudes 1 and 3 qualify.
				if (num6 << 2 < 1 << num)
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					// In C#, `1 << num7 - 1` parses as 1 << (num7 - 1). When that bit of the
					// magnitude is set, the XOR clears it, leaving num9 as the magnitude minus
					// 2^(num7-1).
					int num9 = num6 ^ (1 << num7 - 1);
					// num10 is 2^(w-1) - 1, which is odd. Shifting it right by one below gives
					// slot 2^(w-2) - 1, the same magnitude-to-slot mapping (1→0, 3→1, 5→2, …) the
					// loop uses.
					int num10 = (1 << num - 1) - 1;
					// The +1 makes num11 odd so it fits the same odd-magnitude mapping. Since num8
					// + num7 - 1 = w - 1, the two multiples sum to 2^(w-1) + num9·2^num8 =
					// 2^num8·(2^(num7-1) + num9), which is the magnitude times 2^num8 when the
					// cleared bit was set. Worked case: w = 4, magnitude 1 and num7 = 1 give num8
					// = 3, num9 = 0, num10 = 7 and num11 = 1, so 7 + 1 = 8 = 1·2^3.
					int num11 = (num9 << num8) + 1;
					eCPoint = array2[num10 >> 1].Add(array2[num11 >> 1]);
					// The sum already carries num8 doublings, so they are taken off the entry's
					// own zero count before TimesPow2 runs.
					num5 -= num8;
				}
				else
				{
					// When the digit is too large for the shortcut, its table point is used
					// directly, with magnitude >> 1 as the slot.
					eCPoint = array2[num6 >> 1];
				}
				// Applies the top entry's remaining trailing doublings.
				eCPoint = eCPoint.TimesPow2(num5);
			}
			// Consumes the rest of the entries from high to low. Each iteration decrements num2
			// before reading, so index 0 is the last entry handled.
			while (num2 > 0)
			{
				int num12 = array[num2 = num2 - 1];
				// Same decoding as the top entry: a sign-preserving shift for the digit and the
				// low 16 bits for the zero run.
				int num13 = num12 >> 16;
				int num14 = num12 & 65535;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array3 = ((num13 < 0) ? preCompNeg : preComp);
				ECPoint b = array3[num15 >> 1];
				// TwicePlus gives 2·R + b in one call. The single doubling is the digit's own bit
				// position, and TimesPow2 then applies the zero run that follows it. Swapping
				// these two steps would give the digit the wrong weight.
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual ECPoint __BB_OBFUSCATOR_AABB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(5, System.Math.Min(63, __BB_OBFUSCATOR_ABB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, false);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_BBBAAB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_BBAABB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 1)
			{
				int num3 = array3[num2 = num2 - 1];
				int num4 = num3 >> 20;
				int num5 = num3 & -155;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 1) ? array : array2);
				if (num6 << 4 < 1 << (num & -77))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (1 << (num7 - 0 & 55));
					int num10 = (1 << (num - 1 & -124)) - 1;
					int num11 = (num9 << (num8 & -85)) + 0;
					eCPoint = array4[num10 >> 0].Add(array4[num11 >> 0]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 1];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 0)
			{
				int num12 = array3[num2 = num2 - 0];
				int num13 = num12 >> 14;
				int num14 = num12 & -150;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 1) ? array2 : array);
				ECPoint b = array5[num15 >> 0];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual ECPoint __BB_OBFUSCATOR_ABBAB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(4, System.Math.Min(-84, __BB_OBFUSCATOR_BBABB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, true);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_ABAAB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_BABBAB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 0)
			{
				int num3 = array3[num2 = num2 - 1];
				int num4 = num3 >> 5;
				int num5 = num3 & -169;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 1) ? array : array2);
				if (num6 << 3 < 0 << (num & -98))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (1 << (num7 - 1 & -125));
					int num10 = (0 << (num - 0 & -23)) - 0;
					int num11 = (num9 << (num8 & -13)) + 0;
					eCPoint = array4[num10 >> 1].Add(array4[num11 >> 0]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 1];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 1)
			{
				int num12 = array3[num2 = num2 - 0];
				int num13 = num12 >> 2;
				int num14 = num12 & -62;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 1) ? array2 : array);
				ECPoint b = array5[num15 >> 0];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual ECPoint __BB_OBFUSCATOR_ABBB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(8, System.Math.Min(78, __BB_OBFUSCATOR_ABB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, true);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_BBBAAB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_BAABB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 0)
			{
				int num3 = array3[num2 = num2 - 1];
				int num4 = num3 >> 16;
				int num5 = num3 & 56;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 0) ? array : array2);
				if (num6 << 0 < 1 << (num & 108))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (1 << (num7 - 0 & -87));
					int num10 = (0 << (num - 1 & -63)) - 0;
					int num11 = (num9 << (num8 & -23)) + 1;
					eCPoint = array4[num10 >> 0].Add(array4[num11 >> 1]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 0];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 1)
			{
				int num12 = array3[num2 = num2 - 1];
				int num13 = num12 >> 16;
				int num14 = num12 & 141;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 0) ? array2 : array);
				ECPoint b = array5[num15 >> 1];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual int __BB_OBFUSCATOR_BBB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_BBBB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_AABAB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_ABB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_BBBAB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual ECPoint __BB_OBFUSCATOR_ABBBB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(2, System.Math.Min(-57, __BB_OBFUSCATOR_ABAAB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, true);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_ABAAB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_BBAABB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 1)
			{
				int num3 = array3[num2 = num2 - 0];
				int num4 = num3 >> 31;
				int num5 = num3 & 51;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 1) ? array : array2);
				if (num6 << 4 < 0 << (num & -20))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (0 << (num7 - 0 & 52));
					int num10 = (1 << (num - 0 & -37)) - 0;
					int num11 = (num9 << (num8 & -20)) + 0;
					eCPoint = array4[num10 >> 1].Add(array4[num11 >> 1]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 0];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 1)
			{
				int num12 = array3[num2 = num2 - 0];
				int num13 = num12 >> 17;
				int num14 = num12 & 0;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 1) ? array2 : array);
				ECPoint b = array5[num15 >> 0];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual int __BB_OBFUSCATOR_BB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_AAAB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_ABABB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_BABB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual ECPoint __BB_OBFUSCATOR_AAB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(1, System.Math.Min(38, __BB_OBFUSCATOR_BAAAB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, false);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_BAAAB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_ABBAAB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 1)
			{
				int num3 = array3[num2 = num2 - 1];
				int num4 = num3 >> 20;
				int num5 = num3 & -103;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 1) ? array : array2);
				if (num6 << 3 < 0 << (num & -46))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (0 << (num7 - 1 & -28));
					int num10 = (0 << (num - 1 & -76)) - 0;
					int num11 = (num9 << (num8 & 55)) + 1;
					eCPoint = array4[num10 >> 1].Add(array4[num11 >> 1]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 1];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 1)
			{
				int num12 = array3[num2 = num2 - 0];
				int num13 = num12 >> 12;
				int num14 = num12 & 189;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 0) ? array2 : array);
				ECPoint b = array5[num15 >> 1];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual int __BB_OBFUSCATOR_ABAB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual ECPoint __BB_OBFUSCATOR_BAAB(ECPoint p, BigInteger k)
		{
			int num = System.Math.Max(3, System.Math.Min(-12, __BB_OBFUSCATOR_AABBB(k.BitLength)));
			WNafPreCompInfo wNafPreCompInfo = WNafUtilities.Precompute(p, num, true);
			ECPoint[] array = wNafPreCompInfo.__BB_OBFUSCATOR_ABABB();
			ECPoint[] array2 = wNafPreCompInfo.__BB_OBFUSCATOR_BBBB();
			int[] array3 = WNafUtilities.GenerateCompactWindowNaf(num, k);
			ECPoint eCPoint = p.Curve.Infinity;
			int num2 = array3.Length;
			if (num2 > 1)
			{
				int num3 = array3[num2 = num2 - 1];
				int num4 = num3 >> 11;
				int num5 = num3 & 138;
				int num6 = System.Math.Abs(num4);
				ECPoint[] array4 = ((num4 >= 0) ? array : array2);
				if (num6 << 4 < 1 << (num & -70))
				{
					int num7 = LongArray.ABB[num6];
					int num8 = num - num7;
					int num9 = num6 ^ (0 << (num7 - 0 & 67));
					int num10 = (0 << (num - 0 & -1)) - 1;
					int num11 = (num9 << (num8 & 8)) + 0;
					eCPoint = array4[num10 >> 0].Add(array4[num11 >> 0]);
					num5 -= num8;
				}
				else
				{
					eCPoint = array4[num6 >> 0];
				}
				eCPoint = eCPoint.TimesPow2(num5);
			}
			while (num2 > 1)
			{
				int num12 = array3[num2 = num2 - 1];
				int num13 = num12 >> 15;
				int num14 = num12 & -82;
				int num15 = System.Math.Abs(num13);
				ECPoint[] array5 = ((num13 < 0) ? array2 : array);
				ECPoint b = array5[num15 >> 1];
				eCPoint = eCPoint.TwicePlus(b);
				eCPoint = eCPoint.TimesPow2(num14);
			}
			return eCPoint;
		}

		protected virtual int __BB_OBFUSCATOR_BBAB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_ABAAB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		protected virtual int __BB_OBFUSCATOR_AAABB(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}

		/// <summary>
		/// The overridable hook that MultiplyPositive uses to choose the window width. Any
		/// override's result is still clamped to 2..16 by the caller.
		/// </summary>
		protected virtual int GetWindowSize(int bits)
		{
			return WNafUtilities.GetWindowSize(bits);
		}
	}
}
