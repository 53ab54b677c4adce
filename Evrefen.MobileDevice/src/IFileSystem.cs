using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// The file system of a device.
    /// </summary>
    public interface IFileSystem
    {
        /// <summary>
        /// Raised by SearchFilesAsync for each matching file, with its device path.
        /// </summary>
        event EventHandler<ItemFoundEventArgs> FileFound;

        Task<IEnumerable<DirectoryInfo>> GetDirectoriesAsync(DeviceInfo device, DirectoryInfo directory, int depth, CancellationToken token);

        Task<IEnumerable<FileInfo>> GetFilesAsync(DeviceInfo device, DirectoryInfo directory, CancellationToken token);

        Task<IEnumerable<FileInfo>> SearchFilesAsync(DeviceInfo device, DirectoryInfo directory, string[] extensions, CancellationToken token);

        /// <summary>
        /// Returns null when nothing exists at the path.
        /// </summary>
        Task<FileInfo> FindItemOfTypeAsync(DeviceInfo device, string path, Type type);

        Task<bool> ExistsFileAsync(DeviceInfo device, FileInfo item, CancellationToken token);

        /// <summary>
        /// The destination is a local file path; an existing file there is replaced.
        /// </summary>
        Task CopyFileToAsync(DeviceInfo device, FileInfo source, string destination, CancellationToken token);

        /// <summary>
        /// The callback receives one local copy of each file at a time.
        /// </summary>
        Task CopyFilesToAsync(DeviceInfo device, IEnumerable<FileInfo> sources, Func<BufferContainer, Task> fileRead, CancellationToken token);

        Task<bool> SaveFileAsync(DeviceInfo device, string source, FileInfo destination, CancellationToken token);
    }
}
