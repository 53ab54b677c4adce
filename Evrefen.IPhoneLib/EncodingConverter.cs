using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Evrefen.IPhoneLib.Data;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// Convert Apple encoded strings into .Net/Windows NT <see cref="String"/>.
    /// </summary>
    static public class EncodingConverter
    {
        #region Member fields
        private static readonly Regex _charReplace;

        static EncodingConverter()
        {
            _charReplace = new Regex(@"(?<CHAR>[=0-7a-fA-F]{3})",
                RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled |
                RegexOptions.CultureInvariant);
        }
        #endregion

        #region Encoding methods
        /// <summary>
        /// Converts an Apple string (data) into a Windows NT compatible string. 
        /// This method is helpful when strings in base64 or quoted printable strings returned from 
        /// database where searched with an <see cref="System.Data.OleDb.OleDbDataReader"/>.
        /// </summary>
        /// <param name="data">Apple encoded string</param>
        /// <param name="encoding">The data encoding, default is <see cref="ContentEncoding.UTF8"/>.</param>
        /// <param name="replaceInvalidChars">True:Replace invalid apple chars; False:Do only decode without any editing</param>
        /// <returns>Windows NT <see cref="String"/> encoded string, if argument data is NULL reurn value is also NULL.</returns>
        static public string ConvertAppleToWindows(Object data,
			ContentEncoding encoding = ContentEncoding.UTF8, bool replaceInvalidChars = true)
        {
            // Stays null for inputs that are neither byte[] nor string. Such values, null
            // included, reach UrlDecode as null.
            string output = null;
            
            if (data is byte[])
            {
                int uiEncoding;
                switch (encoding)
                {
					// These three enum values are passed on unchanged as code page numbers. Any
					// other value falls back to code page 1252.
					case ContentEncoding.UTF7:
					case ContentEncoding.UTF8:
					case ContentEncoding.QuotedPrintable:
                        uiEncoding = (int)encoding;
                        break;
                    default:
						// Encoding = windows-1252 Western European (Windows)
						uiEncoding = 1252;
                        break;
                }

                output = Encoding.GetEncoding(uiEncoding).GetString(data as byte[]);
            }

            if (data is string)
            {
                output = data.ToString();
            }

            // The replacements run before URL decoding, so the matched sequences are rewritten
            // first.
            if (replaceInvalidChars && output != null)
            {
                output = output
                    .Replace("eÌ", "é")
                    .Replace("uÌˆ", "ü")
                    .Replace("oÌˆ", "ö")
                    .Replace("aÌˆ", "ä")
                    .Replace("UÌˆ", "Ü")
                    .Replace("OÌˆ", "Ö")
                    .Replace("AÌˆ", "Ä");
                // Any three characters from "=" and hex digits have "=" turned into "%". For
                // example "=C3" becomes "%C3", which UrlDecode then turns into bytes.
                output = _charReplace.Replace(output, match => match.Value
                    .Replace('=', '%')
                    .Replace('=', '\n')
                    .Replace('=', '\r'));
            }

			// This runs even when replaceInvalidChars is false. A literal "+" in the text
			// therefore becomes a space, and "%xx" sequences are decoded.
			output = HttpUtility.UrlDecode(output, Encoding.GetEncoding(
				encoding == ContentEncoding.UTF7 || encoding == ContentEncoding.UTF8 ||
				encoding == ContentEncoding.QuotedPrintable ? (int)encoding : 1252));

            return output;
        }
        #endregion
    }
}
