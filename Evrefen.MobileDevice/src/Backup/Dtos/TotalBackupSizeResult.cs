/*
 * A finish result reporting a backup's total size as a Size.
 */
namespace Evrefen.MobileDevice.Backup.Dtos
{
    internal sealed class TotalBackupSizeResult : FinishResult
    {
        internal Size Size { get; set; }
    }
}
