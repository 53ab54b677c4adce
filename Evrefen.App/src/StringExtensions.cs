using System;
using System.Security.Cryptography;
using System.Text;

namespace Evrefen.App
{
    public static class StringExtensions
    {
        /// <summary>
        /// The same text always gives the same Guid (the MD5 hash of its UTF-8 bytes).
        /// </summary>
        public static Guid ToGuid(this string value)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty)));
            }
        }
    }
}
