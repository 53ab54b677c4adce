/*
 * Encrypts and decrypts with one shared Triple DES instance whose key and IV are set once,
 * exchanging ciphertext as Base64 text. String variants only add UTF-8 conversion. Empty, blank or
 * undecodable input yields an empty result, but Encrypt returns null on failure.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Evrefen.App
{
    public static class CryptoService
    {
        private static readonly TripleDESCryptoServiceProvider _tripleDes;
        /// <summary>
        /// Runs once before first use, and every call reuses the same key and IV, so equal
        /// plaintexts give equal ciphertexts.
        /// </summary>
        static CryptoService()
        {

            _tripleDes = new TripleDESCryptoServiceProvider
            {
                Key = Convert.FromBase64String("PLACEHOLDERKEYPLACEHOLDERKEYPLAC"),
                IV = Convert.FromBase64String("IVPLACEHOLA=")
            };
        }

        public static string Encrypt(byte[] data)
        {
            string returnValue = null;
            try
            {
                // A new encryptor is made per call; an empty array still yields one padded 8-byte
                // block, which is 12 Base64 characters.
                returnValue = Convert.ToBase64String(_tripleDes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
            catch (Exception)
            {
            }

            return returnValue;
        }
        public static byte[] Decrypt(string encryptedText)
        {
            // Whitespace-only text is treated like empty and returns a zero-length array without
            // attempting Base64 decoding.
            if (string.IsNullOrEmpty(encryptedText) || encryptedText.Trim().Length == 0)
            {
                return Array.Empty<byte>();
            }
            try
            {
                byte[] importKey = Convert.FromBase64String(encryptedText);
                return _tripleDes.CreateDecryptor().TransformFinalBlock(importKey, 0, importKey.Length);
            }
            catch (Exception)
            {
            }
            return Array.Empty<byte>();
        }

        public static string EncryptNative(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                return string.Empty;
            }

            try
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(_tripleDes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        public static string DecryptNative(string encryptedText)
        {
            if (string.IsNullOrEmpty(encryptedText) || encryptedText.Trim().Length == 0)
            {
                return string.Empty;
            }
            try
            {
                byte[] importKey = Convert.FromBase64String(encryptedText);
                // Invalid Base64 or a padding error during decryption ends in an empty string, the
                // same result as empty input.
                return Encoding.UTF8.GetString(_tripleDes.CreateDecryptor().TransformFinalBlock(importKey, 0, importKey.Length));
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }
    }
}
