using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts a text with AES under a key derived from a key string (SHA-256), for the support mail's
/// subject. The random IV leads the cipher text; the result is Base64.
/// </summary>
public class EnDec
{
    public string Encrypt(string text, string key)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            byte[] result = new byte[aes.IV.Length + cipher.Length];
            Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
            Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
            return Convert.ToBase64String(result);
        }
    }
}
