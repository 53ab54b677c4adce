using System;
using System.Security.Cryptography;
using System.Text;

namespace Evrefen.SysBackup
{
    /// <summary>
    /// Makes the random password of a backup and keeps it only encrypted for the current user
    /// (data protection API), as the restore profile stores it. One generator makes one password:
    /// a worker reads its restore profile once per file, and every file of a backup must open with
    /// the password that the saved restore profile holds.
    /// </summary>
    public class PasswordGenerator
    {
        private const int PASSWORD_LENGTH = 24;

        private string _password;

        private string _encryptedPassword;

        /// <summary>
        /// Encrypted password of the last Generate call.
        /// </summary>
        public string EncryptedPassword
        {
            get { return _encryptedPassword; }
        }

        /// <summary>
        /// Creates the random password on the first call and encrypts it.
        /// </summary>
        public void Generate()
        {
            if (_password == null)
            {
                byte[] random = new byte[PASSWORD_LENGTH];

                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(random);
                }

                _password = Convert.ToBase64String(random);
            }

            _encryptedPassword = Encrypt(_password);
        }

        private static string Encrypt(string password)
        {
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string Decrypt(string encryptedPassword)
        {
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedPassword), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
