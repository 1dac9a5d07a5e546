/*
 * Holds two independent encrypt/decrypt pairs. The RSA pair takes the key as an XML string,
 * encodes the text as UTF-32, and encrypts it in OAEP chunks; it concatenates fixed-width Base64
 * blocks, which the decrypt side splits by width again. The other pair derives a 32-byte key from
 * the three string fields with Rfc2898DeriveBytes, uses VIKey as the 16-byte IV, and exchanges
 * Base64 text in CBC mode. Encrypt and Decrypt must keep the same fields and derivation, or
 * existing ciphertext can no longer be read.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SolveRia
{
    internal sealed class RSAEncryptor
    {
        private readonly string PasswordHash = "PASSWORD_PLACEHOLDER";
        private readonly string SaltKey = "SALT_PLACEHOLDER";
        private readonly string VIKey = "IV_PLACEHOLDER16";

        internal string RSAEncryptString(string inputString, string xmlString)
        {
            int rsaKeyLength = 1024;
            var rsa = new RSACryptoServiceProvider(rsaKeyLength);
            rsa.FromXmlString(xmlString);

            // 1024 bits give a 128-byte modulus, and OAEP with SHA-1 costs 42 bytes, so each chunk
            // holds at most 86 bytes.
            int maxLength = (rsaKeyLength / 8) - 42;
            // UTF-32 uses 4 bytes per character; for example, 30 characters give 120 bytes,
            // loopCount 1, and chunks of 86 and 34 bytes.
            byte[] paddedBytes = UTF32Encoding.UTF32.GetBytes(inputString);
            int inputLength = paddedBytes.Length;
            var loopCount = inputLength / maxLength;
            var sb = new StringBuilder();

            for (int i = 0; i <= loopCount; i++)
            {
                // The chunk size is the smaller of maxLength and the bytes still left after i full
                // chunks.
                var encryptionbytes = new byte[inputLength - maxLength * i > maxLength ? maxLength : inputLength - maxLength * i];
                Buffer.BlockCopy(paddedBytes, maxLength * i, encryptionbytes, 0, encryptionbytes.Length);
                byte[] encryptedBytes = rsa.Encrypt(encryptionbytes, true);

                // Each 128-byte RSA output is 172 Base64 characters, which lets the joined string
                // be cut back apart without separators.
                sb.Append(Convert.ToBase64String(encryptedBytes));
            }
            return sb.ToString();
        }

        internal string RSADecryptString(string inputString, string xmlString)
        {

            int rsaKeyLength = 1024;
            var rsa = new RSACryptoServiceProvider(rsaKeyLength);
            rsa.FromXmlString(xmlString);
            
            // 128 % 3 is 2, so the width is 128 / 3 * 4 + 4 = 172, matching one encrypted chunk.
            int rsaBuffer = rsaKeyLength / 8 % 3 != 0 ? rsaKeyLength / 8 / 3 * 4 + 4 : rsaKeyLength / 8 / 3 * 4;
            // Integer division drops any trailing characters short of a full 172-character block.
            var loopCount = inputString.Length / rsaBuffer;
            var paddedString = new ArrayList();

            //Now Decrypt
            for (int i = 0; i < loopCount; i++)
            {
                //Each block is a multiple of 4 (if string is smaller then 4 chars we skip it
                string tmp = inputString.Substring(rsaBuffer * i, rsaBuffer);

                byte[] decryptionBytes = Convert.FromBase64String(tmp);
                //and add it to our decrypt 
                paddedString.AddRange(rsa.Decrypt(decryptionBytes, true));
            }
            // The boxed bytes from the ArrayList are turned back into a byte array before UTF-32
            // decoding.
            return UTF32Encoding.UTF32.GetString((paddedString.ToArray(Type.GetType("System.Byte")) as byte[]));
        }

        internal string Encrypt(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            var keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
            // Zero padding fills the last 16-byte block with NUL bytes; Decrypt reads with no
            // padding and trims those NULs instead, which also strips any NULs that genuinely end
            // the text.
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            byte[] cipherTextBytes;
            using (var memoryStream = new MemoryStream()) 
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    cryptoStream.FlushFinalBlock();
                    // Taken after FlushFinalBlock, so the padded final block is included.
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }
                memoryStream.Close();
            }
            return Convert.ToBase64String(cipherTextBytes);
        }

        internal string Decrypt(string encryptedText)
        {
            byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
            byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];
            // A single Read is used, and its returned count limits the bytes decoded below.
            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
        }
    }
}
