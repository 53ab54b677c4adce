/*
 * Extracts a percentage such as "45%" from one output line; blank input gives null, and a line
 * without a percentage gives a Reading result.
 */
using System.Text.RegularExpressions;
using Evrefen.MobileDevice.Backup.Dtos;

namespace Evrefen.MobileDevice.Backup.Parser
{
    // Download can have more progresses, so it performs independant on other progress results
    internal sealed class DownloadProgressParser
    {
        /// <summary>
        /// Allows up to three digits before the percent sign; the first occurrence in the line
        /// wins.
        /// </summary>
        private static readonly Regex PercentageRegex = new Regex(@"(?<Percentage>\d{1,3})%", RegexOptions.Compiled | RegexOptions.Singleline);

        private const string Percentage = "Percentage";

        internal PercentageResult Parse(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return null;
            }

            var result = new PercentageResult { Status = ParseResult.Reading };

            var match = PercentageRegex.Match(message);
            if (!match.Success)
            {
                return result;
            }

            result.Percentage = ValueParser.ParsePercentage(match.Groups[Percentage]);
            // Only exactly 100 marks completion; for "45%" the result stays Reading, with
            // Percentage set from ValueParser.ParsePercentage.
            if (result.Percentage == 100)
            {
                result.Completed = true;
                result.Status = ParseResult.Success;
            }

            return result;
        }
    }
}
