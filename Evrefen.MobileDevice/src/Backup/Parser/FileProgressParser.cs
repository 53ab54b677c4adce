using Evrefen.MobileDevice.Backup.Dtos;
using System.Text.RegularExpressions;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses iOS backup progress for an individual file from a log message.
    /// </summary>
    internal sealed class FileProgressParser
    {
        /// <summary>
        /// Expects lines like "[==  ] 42% (1.5 MB/3.2 GB)". The total unit must be exactly two
        /// characters, so "Bytes" totals fail to match and the line returns null.
        /// </summary>
        private static readonly Regex FilePercentageRegex = new Regex(
            @"^[\[=\]\s]+(?<Percentage>\d{1,3})% \(((?<SizeTransferredValue>\d{1,3}.\d{1,3})|(?<SizeTransferredValue>\d{1,3}))\s*(?<SizeTransferredUnit>[Bytes|GB|MB|KB]{2,5})/((?<SizeValue>\d{1,3}.\d{1,3})||(?<SizeValue>\d{1,3}))\s*(?<SizeUnit>[Bytes|GB|MB|KB]{2})",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Parses a log message to determine if an error on a file size and progress exists.
        /// </summary>
        /// <param name="message">The log message to parse.</param>
        /// <returns>File size and progress errors.</returns>
        internal FileParseResult Parse(string message)
        {
            // Null input and lines that do not match both give null.
            if (message is null)
            {
                return null;
            }

            message = message.Trim();

            var matches = FilePercentageRegex.Match(message);
            if (!matches.Success)
            {
                return null;
            }

            var percentageGroup = matches.Groups["Percentage"];
            var sizeTransferredValue = matches.Groups["SizeTransferredValue"];
            var sizeTransferredUnit = matches.Groups["SizeTransferredUnit"];
            var sizeValue = matches.Groups["SizeValue"];
            var sizeUnit = matches.Groups["SizeUnit"];

            // Name is never set here, and any unmatched group leaves its field null.
            var parseResult = new FileParseResult
            {
                Percentage = ValueParser.ParsePercentage(percentageGroup),
                Total = new Size
                {
                    Unit = ValueParser.ParseUnit(sizeUnit),
                    Value = ValueParser.ParseSize(sizeValue),
                },
                Transferred = new Size
                {
                    Unit = ValueParser.ParseUnit(sizeTransferredUnit),
                    Value = ValueParser.ParseSize(sizeTransferredValue),
                }
            };

            return parseResult;
        }
    }
}
