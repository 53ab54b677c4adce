using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Evrefen.Common
{
    public static class SimpleCrypto
    {
        private static readonly TripleDESCryptoServiceProvider _tdes = new TripleDESCryptoServiceProvider
        {
            Key = Convert.FromBase64String("<TRIPLEDES_KEY_BASE64>"),
            IV = Convert.FromBase64String("<TRIPLEDES_IV_BASE64>")
        };

        /// <summary>
        ///     Encrypts the byte array parameter <paramref name="data" /> with Triple DES algorithm and returns the encrypted
        ///     value as base-64 string.
        /// </summary>
        /// <param name="data">The data to be encrypted.</param>
        /// <returns>
        ///     Null pointer when error occurs.
        /// </returns>
        public static string EncryptTripleDES(byte[] data)
        {
            string encryptedString = null;

            try
            {
                encryptedString =
                    Convert.ToBase64String(_tdes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
            catch (Exception)
            {
            }

            return encryptedString;
        }

        /// <summary>
        ///     Decrypts the string value as text parameter <paramref name="text" /> with Triple DES algorithm and returns the
        ///     decrypted value as byte array.
        /// </summary>
        /// <param name="text">The base-64 string to be decrypted.</param>
        /// <returns>
        ///     Empty byte array when error occurs.
        /// </returns>
        public static byte[] DecryptTripleDES(string text)
        {
            if (string.IsNullOrEmpty(text) || (text.Trim().Length == 0))
            {
                return new byte[0];
            }

            try
            {
                byte[] toDecryptArray = Convert.FromBase64String(text);

                return _tdes.CreateDecryptor().TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            }
            catch (Exception)
            {
            }

            return new byte[0];
        }

        #region [RIJNDAEL]

        private const string Inputkey = "<RIJNDAEL_PASSPHRASE>";

        /// <summary>
        ///     Encrypts the byte array parameter <paramref name="data" /> using Rijndael algorithm and returns the encrypted
        ///     value as byte array.
        /// </summary>
        /// <param name="data">The data to be encrypted.</param>
        /// <param name="password">The key of encryption.</param>
        /// <returns>
        ///     Throws an exception when error occurs.
        /// </returns>
        public static byte[] EncryptRijndael(byte[] data, string password)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            RijndaelManaged rijndaelManaged = NewRijndaelManaged(password);
            ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    using (var streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.BaseStream.Write(data, 0, data.Length);
                    }
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        ///     Encrypts the string parameter <paramref name="text" /> using Rijndael algorithm and returns the encrypted value
        ///     as base-64 string.
        /// </summary>
        /// <param name="text">The data to be encrypted.</param>
        /// <param name="password">The key of the encryption.</param>
        /// <returns>
        ///     Throws an exception when error occurs.
        /// </returns>
        public static string EncryptRijndael(string text, string password)
        {
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException(nameof(text));
            }

            RijndaelManaged rijndaelManaged = NewRijndaelManaged(password);
            ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    using (var streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(text);
                    }
                }

                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        /// <summary>
        ///     Check to see is string is a valid base64 string.
        /// </summary>
        /// <param name="base64String">The string must to be verified.</param>
        /// <returns></returns>
        public static bool IsBase64String(string base64String)
        {
            base64String = base64String.Trim();
            return (base64String.Length % 4 == 0) && Regex.IsMatch(base64String, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.Compiled);
        }

        /// <summary>
        ///     Decrypts the <paramref name="encyptedStringAsBase64" /> as string using Rijndael algorithm and return as byte
        ///     array.
        /// </summary>
        /// <param name="encyptedStringAsBase64">The data to be decrypted as string base64.</param>
        /// <param name="password">The key of encrypt data.</param>
        /// <returns>
        ///     Throw an exception when error occurs.
        /// </returns>
        public static byte[] DecryptRijndaelAsArray(string encyptedStringAsBase64, string password)
        {
            return Encoding.UTF8.GetBytes(DecryptRijndael(encyptedStringAsBase64, password));
        }

        /// <summary>
        ///     Decrypts the <paramref name="data" /> as byte array with Rijndael algorithm and return decrypted value as byte
        ///     array.
        /// </summary>
        /// <param name="data">The data to be decrypted as byte array.</param>
        /// <param name="password">The key of encryption.</param>
        /// <returns>
        ///     Throw an exception when error occurs.
        /// </returns>
        public static byte[] DecryptRijndaelAsArray(byte[] data, string password)
        {
            return Encoding.UTF8.GetBytes(DecryptRijndael(data, password));
        }

        /// <summary>
        ///     Decrypts the string parameter <paramref name="encyptedStringAsBase64" /> as string using Rijndael algorithm and
        ///     return string.
        /// </summary>
        /// <param name="encyptedStringAsBase64">The data to be decrypted as string base64.</param>
        /// <param name="password">The key to decrypte the <paramref name="encyptedStringAsBase64"/>.</param>
        /// <returns>
        ///     Throw an exception when error occurs.
        /// </returns>
        public static string DecryptRijndael(string encyptedStringAsBase64, string password)
        {
            if (string.IsNullOrEmpty(encyptedStringAsBase64))
            {
                throw new ArgumentNullException(nameof(encyptedStringAsBase64));
            }

            if (!IsBase64String(encyptedStringAsBase64))
            {
                throw new Exception("The " + nameof(encyptedStringAsBase64) + " input parameter is not base64 encoded");
            }

            return DecryptRijndael(Convert.FromBase64String(encyptedStringAsBase64), password);
        }

        /// <summary>
        ///     Decrypts the array as byte array parameter <paramref name="data" /> using Rijndael algorithm and return decrypted
        ///     value as string.
        /// </summary>
        /// <param name="data">The data to be decrypted as byte array.</param>
        /// <param name="password">The key to decrypte the <paramref name="data" />.</param>
        /// <returns>
        ///     Throw an exception when error occurs.
        /// </returns>
        public static string DecryptRijndael(byte[] data, string password)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            string result;
            RijndaelManaged rijndaelManages = NewRijndaelManaged(password);
            ICryptoTransform decryptor = rijndaelManages.CreateDecryptor(rijndaelManages.Key, rijndaelManages.IV);

            byte[] cipherBytes = data;

            using (var memoryStream = new MemoryStream(cipherBytes))
            {
                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                {
                    using (var streamReader = new StreamReader(cryptoStream))
                    {
                        result = streamReader.ReadToEnd();
                    }
                }
            }

            return result;
        }

        private static RijndaelManaged NewRijndaelManaged(string salt)
        {
            if (salt == null)
            {
                throw new ArgumentNullException(nameof(salt));
            }

            // The derivation needs a salt of at least eight bytes: a shorter password is padded
            // with zero bytes, while one of eight or more characters is used as it is.
            byte[] saltBytes = Encoding.ASCII.GetBytes(salt);
            if (saltBytes.Length < 8) Array.Resize(ref saltBytes, 8);
            var key = new Rfc2898DeriveBytes(Inputkey, saltBytes);

            var aesManaged = new RijndaelManaged();
            aesManaged.Key = key.GetBytes(aesManaged.KeySize / 8);
            aesManaged.IV = key.GetBytes(aesManaged.BlockSize / 8);

            return aesManaged;
        }

        #endregion
    }
}
