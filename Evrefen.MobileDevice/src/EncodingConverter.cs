namespace Evrefen.MobileDevice;

using System;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Static helper that turns device text into readable Windows text and back. It works on either a
/// string or a raw byte array.
/// </summary>
internal static class EncodingConverter
{
	private static readonly Regex CharReplace;

	/// <summary>
	/// Initializes static members of the <see cref="EncodingConverter"/> class.
	/// </summary>
	static EncodingConverter()
	{
		// Matches any run of three characters drawn from '=', digits 0-7 and hex letters. The
		// match is case-insensitive and the pattern is compiled once for the whole process.
		CharReplace = new Regex(pattern: "(?<CHAR>[=0-7a-fA-F]{3})", options: RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.CultureInvariant);
	}

	/// <summary>
	/// converts the apple char codes to the windows char codes
	/// </summary>
	/// <param name="data">
	/// the content to convert
	/// </param>
	/// <param name="sourceEncoding">
	/// the encoding of the given data
	/// </param>
	/// <param name="replaceInvalidChars">
	/// set it to true if you want to replace the invalid special characters otherwise false
	/// </param>
	/// <returns>
	/// the converted data as string
	/// </returns>
	public static string ConvertAppleToWindows(object data, ContentEncoding sourceEncoding = ContentEncoding.Windows1252, bool replaceInvalidChars = true)
	{
		var result = string.Empty;

		// A string input is first turned back into bytes using the code page of the source
		// encoding. The bytes are then read again as UTF-8 below.
		if (data is string)
		{
			data = Encoding.GetEncoding(codepage: GetCodepage(encoding: sourceEncoding))
					?.GetBytes(s: data.ToString());
		}

		// Any input that is neither a string nor a byte array leaves result empty. Null input
		// gives an empty string, not null.
		if (data is byte[])
		{
			result = Encoding.GetEncoding(codepage: 65001)
							?.GetString(bytes: data as byte[]);
		}

		// The replacements below undo text that was UTF-8 but got read as code page 1252.
		if (replaceInvalidChars)
		{
			// commonly used chars...
			result = result?.Replace(oldValue: "eÌ", newValue: "é")
							.Replace(oldValue: "uÌˆ", newValue: "ü")
							.Replace(oldValue: "oÌˆ", newValue: "ö")
							.Replace(oldValue: "aÌˆ", newValue: "ä")
							.Replace(oldValue: "UÌˆ", newValue: "Ü")
							.Replace(oldValue: "OÌˆ", newValue: "Ö")
							.Replace(oldValue: "AÌˆ", newValue: "Ä")
							.Replace(oldValue: "ÃŸ", newValue: "ß")
							.Replace(oldValue: "￼", newValue: string.Empty);

			// replace the other invalid chars using regex and the regexMatch evaluator
			result = CharReplace.Replace(input: result, evaluator: match => match.Value.Replace(oldChar: '=', newChar: '%')
																			.Replace(oldChar: '=', newChar: '\n')
																			.Replace(oldChar: '=', newChar: '\r'));
		}

		return result;
	}

	/// <summary>
	/// converts the windows char codes to the apple char codes
	/// </summary>
	/// <param name="data">
	/// the content to convert
	/// </param>
	/// <param name="sourceEncoding">
	/// the encoding of the given data
	/// </param>
	/// <param name="replaceInvalidChars">
	/// set it to true if you want to replace the invalid special characters otherwise false
	/// </param>
	/// <returns>
	/// the converted data as string
	/// </returns>
	public static string ConvertWindowsToApple(object data, ContentEncoding sourceEncoding = ContentEncoding.UTF8, bool replaceInvalidChars = true)
	{
		// Input that is neither a string nor a byte array returns an empty string.
		var result = string.Empty;

		if (data is string)
		{
			data = Encoding.GetEncoding(codepage: GetCodepage(encoding: sourceEncoding))
					?.GetBytes(s: data.ToString());
		}

		// This is the mirror of ConvertAppleToWindows. The bytes are read as code page 1252 here
		// instead of UTF-8.
		if (data is byte[])
		{
			result = Encoding.GetEncoding(codepage: 1252)
							?.GetString(bytes: data as byte[]);
		}

		if (replaceInvalidChars)
		{
			// commonly used chars...
			result = result?.Replace(oldValue: "é", newValue: "eÌ")
							.Replace(oldValue: "ü", newValue: "uÌˆ")
							.Replace(oldValue: "ö", newValue: "oÌˆ")
							.Replace(oldValue: "ä", newValue: "aÌˆ")
							.Replace(oldValue: "Ü", newValue: "UÌˆ")
							.Replace(oldValue: "Ö", newValue: "OÌˆ")
							.Replace(oldValue: "Ä", newValue: "AÌˆ")
							.Replace(oldValue: "ß", newValue: "ÃŸ");

			// replace the other invalid chars using regex and the regexMatch evaluator
			result = CharReplace.Replace(input: result, evaluator: match => match.Value.Replace(oldChar: '%', newChar: '=')
																			.Replace(oldChar: '\n', newChar: '=')
																			.Replace(oldChar: '\r', newChar: '='));
		}

		return result;
	}

	/// <summary>
	/// Only QuotedPrintable, 65000 and 65001 pass through as their own code page. Every other
	/// encoding value falls back to 1252.
	/// </summary>
	private static int GetCodepage(ContentEncoding encoding) => encoding == ContentEncoding.QuotedPrintable
																	|| (int)encoding is 65000 or 65001
			? (int)encoding
			: 1252;
}
