using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Net
{
    /// <summary>
    /// An online storage (OneDrive, Dropbox): folders, files and uploads.
    /// </summary>
    public interface IStorageClient
    {
        Task<Quota> GetQuotaAsync(CancellationToken token = default);

        /// <summary>
        /// A null source lists the top level.
        /// </summary>
        Task<IReadOnlyCollection<DirectoryInfo>> GetFoldersAsync(DirectoryInfo source = null, CancellationToken token = default);

        Task<IReadOnlyCollection<FileInfo>> GetFilesAsync(DirectoryInfo folder, CancellationToken token = default);

        /// <summary>
        /// A null parent creates the folder at the top level.
        /// </summary>
        Task<DirectoryInfo> CreateFolderAsync(DirectoryInfo newFolder, DirectoryInfo parent = null, CancellationToken token = default);

        Task<DirectoryInfo> RenameFolderAsync(DirectoryInfo folder, string newName, CancellationToken token = default);

        Task<FileInfo> RenameFileAsync(FileInfo file, string newName, CancellationToken token = default);

        Task DeleteFolderAsync(DirectoryInfo folder, CancellationToken token = default);

        Task<FileInfo> UploadFileAsync(DirectoryInfo folder, FileInfo fileInfo, CancellationToken token = default);

        Task<IReadOnlyCollection<FileInfo>> UploadFilesAsync(DirectoryInfo folder, IEnumerable<FileInfo> fileInfos, Action<ProgressInfo> progress = null, CancellationToken token = default);
    }
}
