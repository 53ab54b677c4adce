/*
 * Converts text between the encodings used on the device and Windows code page 1252. Input may be
 * a string, which is first encoded with the code page that GetCodepage picks, or a byte array; any
 * other input gives an empty string. With replaceInvalidChars set, each direction swaps a fixed
 * set of multi-character sequences and the composed German and French letters. It then rewrites
 * '=' or '%' inside three-character runs matched by one shared regex.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Evrefen.IDeviceLib.Data;

namespace Evrefen.IDeviceLib
{
    public static class EncodingConverter
    {
        private static readonly Regex _charReplace;
        static EncodingConverter()
        {
            // Built once in the static constructor and shared by both conversions. It matches any
            // three consecutive characters drawn from '=', the digits 0-7 and the letters a-f in
            // either case.
            _charReplace = new Regex("(?<CHAR>[=0-7a-fA-F]{3})", RegexOptions.CultureInvariant | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

        public static string ConvertAppleToWindows(object data, ContentEncoding sourceEncoding = ContentEncoding.Windows1252, bool replaceInvalidChars = true)
        {
            var result = string.Empty;
            if (data is string)
            {
                data = Encoding.GetEncoding(GetCodepage(sourceEncoding)).GetBytes(data.ToString());
            }

            if (data is byte[])
            {
                // The bytes are always decoded as UTF-8 (code page 65001), whatever sourceEncoding
                // was.
                result = Encoding.GetEncoding(65001).GetString(data as byte[]);
            }

            if (replaceInvalidChars)
            {
                result = result.Replace("eÌ", "é")
                    .Replace("uÌˆ", "ü")
                    .Replace("oÌˆ", "ö")
                    .Replace("aÌˆ", "ä")
                    .Replace("UÌˆ", "Ü")
                    .Replace("OÌˆ", "Ö")
                    .Replace("AÌˆ", "Ä")
                    .Replace("ÃŸ", "ß")
                    .Replace("￼", "");

                // Inside each matched three-character run, every '=' becomes '%'. For example,
                // "=3D" becomes "%3D".
                result = _charReplace.Replace(result, (match) => match.Value.Replace('=', '%').Replace('=', '\n').Replace('=', '\r'));
            }

            return result;
        }

        public static string ConvertWindowsToApple(object data, ContentEncoding sourceEncoding = ContentEncoding.UTF8, bool replaceInvalidChars = true)
        {
            var result = string.Empty;
            if (data is string)
            {
                data = Encoding.GetEncoding(GetCodepage(sourceEncoding)).GetBytes(data.ToString());
            }

            if (data is byte[])
            {
                // The bytes are always decoded as Windows-1252, whatever sourceEncoding was.
                result = Encoding.GetEncoding(1252).GetString(data as byte[]);
            }

            if (replaceInvalidChars)
            {
                result = result.Replace("é", "eÌ")
                    .Replace("ü", "uÌˆ")
                    .Replace("ö", "oÌˆ")
                    .Replace("ä", "aÌˆ")
                    .Replace("Ü", "UÌˆ")
                    .Replace("Ö", "OÌˆ")
                    .Replace("Ä", "AÌˆ")
                    .Replace("ß", "ÃŸ");

                result = _charReplace.Replace(result, (match) => match.Value.Replace('%', '=').Replace('\n', '=').Replace('\r', '='));
            }

            return result;
        }

        private static int GetCodepage(ContentEncoding encoding)
        {
            // The ContentEncoding values serve directly as code page numbers, but only for
            // QuotedPrintable and the range UTF1 through UTF8 inclusive. Every other value falls
            // back to the Windows1252 code page.
            if (encoding == ContentEncoding.QuotedPrintable || encoding >= ContentEncoding.UTF1 && encoding <= ContentEncoding.UTF8)
            {
                return (int)encoding;
            }

            return (int)ContentEncoding.Windows1252;
        }
    }
}
