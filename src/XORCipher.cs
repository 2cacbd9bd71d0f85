/*
 * XORs the UTF-8 bytes of a string with a repeating key and stores the result as Base64 text.
 * Decrypt undoes these steps in reverse order. Because XOR with the same key byte cancels itself,
 * Encrypt followed by Decrypt returns the original string.
 */
using System;
using System.Text;

public static class XORCipher
{
    private const string Key = "k&3";

    public static string Encrypt(string input)
    {
        byte[] inputBytes = Encoding.UTF8.GetBytes(input);
        byte[] outputBytes = new byte[inputBytes.Length];

        for (int i = 0; i < inputBytes.Length; i++)
        {
            // Byte i is paired with key character i mod 3, so byte 3 reuses the first key
            // character.
            outputBytes[i] = (byte)(inputBytes[i] ^ Key[i % Key.Length]);
        }

        return Convert.ToBase64String(outputBytes);
    }

    public static string Decrypt(string encrypted)
    {
        // Convert.FromBase64String throws a FormatException if the input is not valid Base64.
        byte[] inputBytes = Convert.FromBase64String(encrypted);
        byte[] outputBytes = new byte[inputBytes.Length];

        for (int i = 0; i < inputBytes.Length; i++)
        {
            outputBytes[i] = (byte)(inputBytes[i] ^ Key[i % Key.Length]);
        }

        return Encoding.UTF8.GetString(outputBytes);
    }
}
