using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Evrefen.Core
{
    /// <summary>
    /// http://www.obviex.com/samples/encryption.aspx?Public.Site=1#Source_3
    ///
    /// http://www.obviex.com/blog/post/2012/12/09/Simple-Strong-Encryption-Ciphers-in-C-and-NET-Decryption-Part-3.aspx
    ///
    /// http://www.obviex.com/samples/encryption.aspx?Language=C%23&Topic=SHA512#Source_6
    /// </summary>
    public static class SimpleCrypto
    {
        private const string Inputkey = "REPLACE-WITH-YOUR-INPUT-KEY";

        private static readonly TripleDESCryptoServiceProvider _tdes;

        static SimpleCrypto()
        {
            _tdes = new TripleDESCryptoServiceProvider
            {
                Key = Convert.FromBase64String("REPLACEWITHYOURTRIPLEDESKEY00000"),
                IV = Convert.FromBase64String("REPLACEIVxA="),
            };
        }

        public static string EncryptTripleDES(byte[] data)
        {
            string sOutput = null;

            try
            {
                var cryptoTransform = _tdes.CreateEncryptor();
                var resultArray = cryptoTransform.TransformFinalBlock(data, 0, data.Length);
                sOutput = Convert.ToBase64String(resultArray);
            }
            catch (Exception)
            {
            }

            return sOutput;
        }

        /// <summary>
        /// Decrypt Data
        /// </summary>
        /// <param name="text">Base 64 Encoded String</param>
        /// <returns></returns>
        public static byte[] DecryptTripleDES(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                return new byte[] { };
            }

            try
            {
                var utfD8 = new UTF8Encoding();
                byte[] data = Convert.FromBase64String(text);

                var cryptoTransform = _tdes.CreateDecryptor();
                var resultArray = cryptoTransform.TransformFinalBlock(data, 0, data.Length);
                return resultArray;
            }
            catch (Exception)
            {
            }

            return new byte[] { };
        }

        /// <summary>
        /// Encrypt data
        /// <remarks>You must use :Convert.ToBase64String(EncryptRijndael(...));</remarks>
        /// </summary>
        /// <param name="data">Byte array to be encrypted</param>
        /// <param name="password">Password to be used for decryption</param>
        /// <returns></returns>
        public static byte[] EncryptRijndael(byte[] data, string password)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            var rijndael = NewRijndaelManaged(password);

            var encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    using (var streamWriter = new StreamWriter(cryptoStream))
                    {
                        cryptoStream.Write(data, 0, data.Length);
                    }
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Encrypt text
        /// </summary>
        /// <param name="text">Text to be encrypted</param>
        /// <param name="password">Password to be used for decryption</param>
        /// <returns>Base 64 Encoded String</returns>
        public static string EncryptRijndael(string text, string password)
        {
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException(nameof(text));
            }

            var rijndael = NewRijndaelManaged(password);

            var encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);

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
        /// True if string is base 64 encoded, performs faster than exception check
        /// </summary>
        /// <param name="base64String"></param>
        /// <returns></returns>
        public static bool IsBase64String(string base64String)
        {
            base64String = base64String.Trim();
            return (base64String.Length % 4 == 0) &&
                   Regex.IsMatch(base64String, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.Compiled);
        }

        /// <summary>
        /// Decrypt string with Rijndael.
        /// Note: It is important to use the same password throughout your app.
        /// </summary>
        /// <param name="encyptedStringAsBase64">Base64 encoded string</param>
        /// <param name="password">Password to be used for decryption</param>
        /// <returns></returns>
        public static byte[] DecryptRijndaelAsArray(string encyptedStringAsBase64, string password) => Encoding.UTF8.GetBytes(DecryptRijndael(encyptedStringAsBase64, password));

        /// <summary>
        /// Decrypt string with Ridjnael
        /// Note: It is important to use the same password throughout your project.
        /// </summary>
        /// <param name="data">The bytes to decrypt</param>
        /// <param name="password">Password to be used for decryption</param>
        /// <returns></returns>
        public static byte[] DecryptRijndaelAsArray(byte[] data, string password) => Encoding.UTF8.GetBytes(DecryptRijndael(data, password));

        /// <summary>
        /// Decrypt string with Rijndael.
        /// Note: It is important to use the same password throughout your app.
        /// </summary>
        /// <param name="encyptedStringAsBase64">Base64 encoded string</param>
        /// <param name="password">Password to be used for decryption</param>
        /// <returns></returns>
        public static string DecryptRijndael(string encyptedStringAsBase64, string password)
        {
            if (string.IsNullOrEmpty(encyptedStringAsBase64))
            {
                throw new ArgumentNullException(nameof(encyptedStringAsBase64));
            }

            if (!IsBase64String(encyptedStringAsBase64))
            {
                throw new Exception("The encyptedStringAsBase64 input parameter is not base64 encoded");
            }

            var encryptedByteArray = Convert.FromBase64String(encyptedStringAsBase64);
            return DecryptRijndael(encryptedByteArray, password);
        }

        /// <summary>
        /// Decrypt string with Ridjnael
        /// Note: It is important to use the same password throughout your project.
        /// </summary>
        /// <param name="data">The bytes to decrypt</param>
        /// <param name="password">Password to be used for decryption</param>
        /// <returns></returns>
        public static string DecryptRijndael(byte[] data, string password)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            var rijndael = NewRijndaelManaged(password);

            var decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);

            using (var memoryStream = new MemoryStream(data))
            {
                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                {
                    using (var streamReader = new StreamReader(cryptoStream))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Get new default RijndaelManaged object
        /// SALT: Will be used for IV and Initialization Key
        /// </summary>
        /// <param name="salt">Return value will be used for decryption</param>
        /// <returns></returns>
        private static RijndaelManaged NewRijndaelManaged(string salt)
        {
            if (salt == null)
            {
                throw new ArgumentNullException(nameof(salt));
            }

            // The derivation needs a salt of at least eight bytes: a shorter password is padded
            // with zero bytes, while one of eight or more characters is used as it is.
            var saltBytes = Encoding.ASCII.GetBytes(salt);
            if (saltBytes.Length < 8) Array.Resize(ref saltBytes, 8);
            var key = new Rfc2898DeriveBytes(Inputkey, saltBytes);
            var aes = new RijndaelManaged();
            aes.Key = key.GetBytes(aes.KeySize / 8);
            aes.IV = key.GetBytes(aes.BlockSize / 8);
            return aes;
        }
    }
}
