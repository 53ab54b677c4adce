/*
 * A finish result with optional free and required space amounts.
 */
namespace Evrefen.MobileDevice.Backup.Dtos
{
    internal sealed class NotEnoughDiskSpaceResult : FinishResult
    {
        internal decimal? Free { get; set; }

        internal decimal? Required { get; set; }
    }
}
