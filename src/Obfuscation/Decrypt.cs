/*
 * Turns a byte array into text by XORing each byte with one fixed key, decoding the bytes as
 * UTF-8, and, when asked, dropping the first and last characters.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Obfuscation
{
    [System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public class Decrypt
    {
        public static string DecryptLiteral(byte[] bytes, bool trim)
        {
            byte[] decoded = new byte[bytes.Length];
            for (int i = 0; i < decoded.Length; i++)
            {
                decoded[i] = (byte)(bytes[i] ^ 123);
            }
            string text = Encoding.UTF8.GetString(decoded);
            if (trim)
            {
                // Needs at least two characters, else Substring throws; a four-character result
                // keeps its middle two.
                return text.Substring(1, text.Length - 2);
            }
            return text;
        }

        public Decrypt()
        {
        }
    }
}
