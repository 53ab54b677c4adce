/*
 * Encrypts and decrypts strings with Triple DES, turning UTF-8 text into Base64 ciphertext and
 * back. Both methods share one static provider, key and IV, and set Key and IV on the provider
 * before each transform. On failure, encryption yields null and decryption hands back its input.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Evrefen.Lic.Crypto
{
    /// <summary>
    ///   Cryptographic functions for encrypting and decrypting user data.
    /// </summary>
    internal sealed class CryptoUserData
    {
        private static byte[] _tDesKey = Convert.FromBase64String("PLACEHOLDERxTripleDESxKeyxxxxxxx");
        private static byte[] _tDesIV = Convert.FromBase64String("xj+M/Tlulzw=");
        /// <summary>
        /// A single provider instance serves both methods, which is why each method assigns Key and
        /// IV again before creating its encryptor or decryptor.
        /// </summary>
        private static TripleDESCryptoServiceProvider _tDes = new TripleDESCryptoServiceProvider();

        /// <summary>
        ///   Class destructor.
        /// </summary>
        ~CryptoUserData()
        {
            _tDesKey = null;
            _tDesIV = null;
            _tDes = null;

            GC.Collect();
        }

        /// <summary>
        ///   Encrypted with the Triple DES algorithm.
        /// </summary>
        /// <param name="text">String to encrypt.</param>
        /// <returns>Encrypted string text.</returns>
        internal static string EncryptTripleDES(string text)
        {
            string returnStr = null;
            try
            {
                // Null input returns null without touching the provider.
                if (text == null) return null;

                var valueToEncrypt = new UTF8Encoding().GetBytes(text);

                _tDes.Key = _tDesKey;
                _tDes.IV = _tDesIV;
                var encryptedString = _tDes.CreateEncryptor().TransformFinalBlock(valueToEncrypt, 0, valueToEncrypt.Length);
                returnStr = Convert.ToBase64String(encryptedString);
            }
            catch
            {
            }

            // Any exception is swallowed, so null here means either null input or a failed
            // encryption.
            return returnStr;
        }

        /// <summary>
        ///   Decrypted with the Triple DES algorithm.
        /// </summary>
        /// <param name="text">String to decrypt.</param>
        /// <returns>Decrypted string text.</returns>
        internal static string DecryptTripleDES(string text)
        {
            // Null, empty or whitespace-only input is returned unchanged, without Base64 decoding.
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0) return text;

            string returnStr;

            try
            {
                var utf8 = new UTF8Encoding();
                var decryptedBytes = Convert.FromBase64String(text);

                _tDes.Key = _tDesKey;
                _tDes.IV = _tDesIV;
                returnStr = utf8.GetString(_tDes.CreateDecryptor().TransformFinalBlock(decryptedBytes, 0, decryptedBytes.Length));
            }
            catch
            {
                // Invalid Base64 or a failed decryption gives back the original input instead of
                // throwing.
                returnStr = text;
            }

            return returnStr;
        }
    }
}
