/*
 * Reads the overall progress line of the backup tool into a TotalParseResult with a percentage and
 * an optional transferred size. Lines that are null or don't match the pattern give null rather
 * than an empty result, so callers must test for null.
 */
using Evrefen.MobileDevice.Backup.Dtos;
using System.Text.RegularExpressions;

namespace Evrefen.MobileDevice.Backup.Parser
{
    /// <summary>
    /// Parses total back-up progress from an iOS log message.
    /// </summary>
    internal sealed class TotalProgressParser
    {
        /// <summary>
        /// Group names; nameof makes each value equal to its constant's name.
        /// </summary>
        private const string Percentage = nameof(Percentage);
        private const string SizeTransferredValue = nameof(SizeTransferredValue);
        private const string SizeTransferredUnit = nameof(SizeTransferredUnit);

        /// <summary>
        /// After Trim the line must begin with '[', ']', '=' or whitespace. For example, "[====   ]
        /// 45% Finished 1.2 MB" gives Percentage "45", SizeTransferredValue "1.2" and
        /// SizeTransferredUnit "MB". The size and unit are optional, and each unit is two to five
        /// characters drawn from the bracketed set.
        /// </summary>
        private static readonly Regex TotalPercentageRegex = new Regex(
            @"^[=\[\]\s]+(?<Percentage>\d{1,3})% Finished[/\s]*((?<SizeTransferredValue>\d{1,3}.\d{1,3})|(?<SizeTransferredValue>\d{1,3}))*\s*(?<SizeTransferredUnit>[Bytes|GB|MB|KB]{2,5})*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Parses the detailed progress output that is displayed by the backup utility.
        /// </summary>
        /// <param name="message">The log message to parse.</param>
        /// <returns>The parsed progress object.</returns>
        internal TotalParseResult Parse(string message)
        {
            if (message == null)
            {
                return null;
            }

            message = message.Trim();

            var matches = TotalPercentageRegex.Match(message);
            // A non-matching line, such as a status message, returns null.
            if (!matches.Success)
            {
                return null;
            }

            // When the line ends after "Finished", both size groups fail, and ValueParser turns
            // them into null Value and Unit.
            var percentageGroup = matches.Groups[Percentage];
            var sizeTransferredValue = matches.Groups[SizeTransferredValue];
            var sizeTransferredUnit = matches.Groups[SizeTransferredUnit];

            // The percentage is not range-checked, so any one- to three-digit value passes
            // through; Total is not set on this result.
            var parseResult = new TotalParseResult
            {
                Percentage = ValueParser.ParsePercentage(percentageGroup),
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
