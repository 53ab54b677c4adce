/*
 * Turns one "Sending 'name' (size unit" line of restore output into a FileParseResult with the
 * file name and size; null input or any other line gives null.
 */
using System.Text.RegularExpressions;
using Evrefen.MobileDevice.Backup.Dtos;

namespace Evrefen.MobileDevice.Backup.Parser
{
    internal sealed class RestoreFileProgressParser
    {
        /// <summary>
        /// The closing parenthesis is not required, and SizeValue accepts decimals such as 1.5.
        /// </summary>
        private static readonly Regex FileNameRegEx = new Regex(@"Sending '(?<FileName>.+)' \((?<SizeValue>[\d.]+) (?<SizeUnit>\w{1,5})", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        private const string FileName = "FileName";
        private const string SizeValue = "SizeValue";
        private const string SizeUnit = "SizeUnit";

        internal FileParseResult Parse(string message)
        {
            if (message == null)
            {
                return null;
            }

            // Example: Sending 'Backup/<device id>/<file>.mdinfo' (82 bytes)
            var match = FileNameRegEx.Match(message.Trim());
            if (!match.Success)
            {
                return null;
            }

            var fileNameGroup = match.Groups[FileName];
            var sizeValueGroup = match.Groups[SizeValue];
            var sizeUnitGroup = match.Groups[SizeUnit];

            // Total and Transferred are built from the same groups, so for "(82 bytes)" both hold
            // 82 with the unit ValueParser.ParseUnit returns for "bytes".
            var result = new FileParseResult
            {
                Name = fileNameGroup.Value,
                Total = new Size { Unit = ValueParser.ParseUnit(sizeUnitGroup), Value = ValueParser.ParseSize(sizeValueGroup) },
                Transferred = new Size { Unit = ValueParser.ParseUnit(sizeUnitGroup), Value = ValueParser.ParseSize(sizeValueGroup) }
            };

            return result;
        }
    }
}
