using Evrefen.IO;

namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// The target file a copy writes to, and whether it was there already.
    /// </summary>
    public class StorageFileContainer
    {
        public StorageFile File { get; set; }

        public bool FileExists { get; set; }
    }
}
