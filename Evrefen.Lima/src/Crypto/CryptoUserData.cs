/*
 * Encrypts and decrypts strings with Triple DES using one fixed key and IV held in static fields.
 * It produces and accepts Base64 text of UTF-8 bytes.
 */
using System;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Evrefen.Lima.Crypto
{
    internal class CryptoUserData
    {
        ~CryptoUserData()
        {
            tdesKey = null;
            tdesIV = null;
            tdes = null;
            System.GC.Collect();
        }

        private static Byte[] tdesKey = Convert.FromBase64String("TdesKeyPlaceholderAAAAAAAAAAAAAA");
        private static Byte[] tdesIV = Convert.FromBase64String("IvPlaceholA=");
        /// <summary>
        /// Both methods share this one provider instance, so each call assigns Key and IV before
        /// creating its transform.
        /// </summary>
        private static TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

        /// <summary>
        /// Returns null for null input, and also when encryption throws, because the empty catch
        /// leaves result at null.
        /// </summary>
        internal static string EncryptTripleDES(string text)
        {
            string result = null;
            try
            {
                if (text == null)
                    return null;
                byte[] textBytes = new UTF8Encoding().GetBytes(text);
                tdes.Key = tdesKey;
                tdes.IV = tdesIV;
                result = Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(textBytes, 0, textBytes.Length));
            }
            catch
            {
            }
            return (result);
        }

        internal static string DecryptTripleDES(string text)
        {
            if ((String.IsNullOrEmpty(text)) || (text.Trim().Length == 0))
                return (text);
            String result;
            try
            {
                UTF8Encoding utf8 = new UTF8Encoding();

                Byte[] textBytes = Convert.FromBase64String(text);
                tdes.Key = tdesKey;
                tdes.IV = tdesIV;
                result = utf8.GetString(tdes.CreateDecryptor().TransformFinalBlock(textBytes, 0, textBytes.Length));
            }
            catch
            {
                // Any failure, such as text that is not valid Base64 or does not decrypt with this
                // key, returns the input unchanged. Plain text therefore passes through as if it
                // were already decrypted.
                result = text;
            }
            return (result);
        }
    }
}
