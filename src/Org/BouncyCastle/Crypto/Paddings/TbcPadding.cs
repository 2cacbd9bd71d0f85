/*
 * Applies trailing-bit-complement padding: AddPadding fills from inOff to the block end with 0xFF
 * or 0x00, the opposite of the last data bit, and PadCount recovers the pad length by counting the
 * trailing run of equal bytes.
 */
using Org.BouncyCastle.Security;
namespace Org.BouncyCastle.Crypto.Paddings
{
	public class TbcPadding : IBlockCipherPadding
	{
		public TbcPadding()
		{
		}

		public string PaddingName
		{
			get
			{
				return "TBC";
			}
		}

		public virtual void Init(SecureRandom random)
		{
		}

		public virtual int PadCount(byte[] input)
		{
			byte b = input[input.Length - 1];
			int num = input.Length - 1;
			while (num > 0 && input[num - 1] == b)
			{
				num--;
			}
			return input.Length - num;
		}

		public virtual int AddPadding(byte[] input, int inOff)
		{
			int num = input.Length - inOff;
			byte b2;
			if (inOff > 0)
			{
				byte code = (byte)((input[inOff - 1] & 1) == 0 ? 255 : 0);
				b2 = code;
			}
			else
			{
				// With no data (inOff 0), the block's existing last byte picks the pad value.
				byte code = (byte)((input[input.Length - 1] & 1) == 0 ? 255 : 0);
				b2 = code;
			}
			byte b = b2;
			while (inOff < input.Length)
			{
				input[inOff] = b;
				inOff++;
			}
			return num;
		}
	}
}
