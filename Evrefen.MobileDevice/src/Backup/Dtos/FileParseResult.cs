/*
 * Per-file progress: adds a total size and a name to the transferred progress.
 */
namespace Evrefen.MobileDevice.Backup.Dtos
{
    internal sealed class FileParseResult : TotalParseResult
    {
        internal Size Total { get; set; }

        internal string Name { get; set; }
    }
}
