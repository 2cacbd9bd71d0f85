/*
 * Encrypt and Decrypt only work as a pair. The 32-byte ASCII key selects AES-256, and Encrypt puts
 * the IV generated by Aes.Create in front of the ciphertext. Decrypt reads that IV back and
 * decrypts the rest with the default PKCS7 padding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the saved game blob (AES-CBC; the random IV is stored in the first 16 bytes).
/// </summary>
public static class CryptographyClass
{
    private static readonly byte[] key = Encoding.ASCII.GetBytes("savegame encryption key 32 bytes");

    public static byte[] Encrypt(byte[] data)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            byte[] encrypted = aes.EncryptCbc(data, aes.IV);
            byte[] result = new byte[aes.IV.Length + encrypted.Length];
            aes.IV.CopyTo(result, 0);
            encrypted.CopyTo(result, aes.IV.Length);
            return result;
        }
    }

    public static byte[] Decrypt(byte[] data)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            // Data shorter than 16 bytes makes the span constructor throw, and wrong padding
            // raises a CryptographicException.
            return aes.DecryptCbc(new ReadOnlySpan<byte>(data, 16, data.Length - 16), new ReadOnlySpan<byte>(data, 0, 16));
        }
    }
}
