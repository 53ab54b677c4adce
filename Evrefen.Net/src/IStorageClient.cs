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

        /// <summary>
        /// Uploads the local file <paramref name="sourceFilePath"/> into <paramref name="folder"/> under the name of
        /// <paramref name="fileInfo"/>. A file of that name already there is kept and the upload fails
        /// (<paramref name="failIfExists"/>) or gets another name (<paramref name="renameIfExists"/>); otherwise it is
        /// replaced. Null when the upload did not succeed.
        /// </summary>
        Task<FileInfo> UploadFileAsync(DirectoryInfo folder, string sourceFilePath, FileInfo fileInfo, IProgress<ProgressInfo> progress, CancellationToken token, bool failIfExists, bool renameIfExists);

        /// <summary>
        /// Sets the created and modified dates of an uploaded file.
        /// </summary>
        Task SetBasicPropertiesAsync(FileInfo file, BasicProperties properties, CancellationToken token = default);

        /// <summary>
        /// The file at the full path <paramref name="filePath"/> of the storage.
        /// </summary>
        Task<FileInfo> GetMetadataAsync(string filePath, CancellationToken token = default);

        /// <summary>
        /// Marks the file with the tag.
        /// </summary>
        Task AddTagAsync(FileInfo file, string tag, CancellationToken token = default);
    }
}
