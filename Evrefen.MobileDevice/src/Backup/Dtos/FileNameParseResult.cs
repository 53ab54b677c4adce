/*
 * Holds one parsed file name string and nothing else.
 */
namespace Evrefen.MobileDevice.Backup.Dtos
{
    internal sealed class FileNameParseResult
    {
        public string FileName { get; set; }
    }
}
