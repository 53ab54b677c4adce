/*
 * A finish result adding a percentage, which is null when none was parsed.
 */
namespace Evrefen.MobileDevice.Backup.Dtos
{
    internal class PercentageResult : FinishResult
    {
        internal int? Percentage { get; set; }
    }
}
