/*
 * A progress result adding the amount transferred to the percentage.
 */
namespace Evrefen.MobileDevice.Backup.Dtos
{
    internal class TotalParseResult : PercentageResult
    {
        internal Size Transferred { get; set; }
    }
}
