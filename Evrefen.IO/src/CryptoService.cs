/*
 * Encrypts and decrypts bytes and UTF-8 text with one Triple DES instance built once from a fixed
 * key and IV, and exchanges ciphertext as Base64 strings. Every method catches all exceptions and
 * returns a fallback instead of throwing: Encrypt returns null, Decrypt returns an empty array,
 * and the text pair returns an empty string. Callers therefore cannot tell a failure from empty
 * input.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Evrefen.IO
{
    internal static class CryptoService
    {
        /// <summary>
        /// Shared by all four methods; each call creates a fresh encryptor or decryptor from it.
        /// </summary>
        private static readonly TripleDESCryptoServiceProvider _tripleDes;

        static CryptoService()
        {
            _tripleDes = new TripleDESCryptoServiceProvider
            {
                Key = Convert.FromBase64String("TripleDesKeyPlaceholderReplaceMe"),
                IV = Convert.FromBase64String("IvPlaceKey0=")
            };
        }

        internal static string Encrypt(byte[] data)
        {
            // Stays null when encryption fails, for example when data is null and data.Length
            // throws inside the try.
            string encryptedText = null;
            try
            {
                encryptedText = Convert.ToBase64String(_tripleDes.CreateEncryptor().TransformFinalBlock(data, 0,
                    data.Length));
            }
            catch (Exception)
            {
            }

            return encryptedText;
        }

        internal static byte[] Decrypt(string encryptedText)
        {
            // Whitespace-only input such as "  " counts as empty and yields a zero-length array
            // without decrypting.
            if (string.IsNullOrEmpty(encryptedText) || encryptedText.Trim().Length == 0)
            {
                return new byte[0];
            }

            try
            {
                var base64Text = Convert.FromBase64String(encryptedText);
                return _tripleDes.CreateDecryptor().TransformFinalBlock(base64Text, 0,
                    base64Text.Length);
            }
            catch (Exception)
            {
            }

            return new byte[0];
        }

        internal static string EncryptNative(string text)
        {
            // Whitespace-only text comes back as an empty string, so it does not survive a round
            // trip through DecryptNative.
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                return string.Empty;
            }

            try
            {
                var data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(_tripleDes.CreateEncryptor().TransformFinalBlock(data, 0,
                    data.Length));
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        internal static string DecryptNative(string encryptedText)
        {
            if (string.IsNullOrEmpty(encryptedText) || encryptedText.Trim().Length == 0)
            {
                return string.Empty;
            }

            try
            {
                var base64Text = Convert.FromBase64String(encryptedText);
                return Encoding.UTF8.GetString(_tripleDes.CreateDecryptor().TransformFinalBlock(base64Text, 0,
                    base64Text.Length));
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }
    }
}
