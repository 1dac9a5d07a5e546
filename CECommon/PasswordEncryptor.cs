using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CECommon
{
    /// <summary>
    /// Decrypts the secrets that the configuration holds (e.g. the connection string): AES-256-CBC,
    /// the 16-byte IV followed by the cipher text, as Base64 (or hexadecimal) text. The key is
    /// derived from a pass phrase.
    /// </summary>
    public static class PasswordEncryptor
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("CEPasswordEncryptor");

        /// <summary>
        /// Derives the 256-bit key from the pass phrase (PBKDF2, SHA-256, 10000 iterations).
        /// </summary>
        public static byte[] GenerateAPassKey(string passPhrase)
            => Rfc2898DeriveBytes.Pbkdf2(passPhrase, Salt, 10000, HashAlgorithmName.SHA256, 32);

        public static string Decrypt(string encryptedText, byte[] key, bool isHex)
        {
            byte[] data = isHex ? Convert.FromHexString(encryptedText) : Convert.FromBase64String(encryptedText);
            using Aes aes = Aes.Create();
            aes.Key = key;
            byte[] iv = data[..16];
            return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), iv));
        }
    }
}
