using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dropbox.Api;
using Dropbox.Api.Files;

namespace Evrefen.Net.Dropbox
{
    /// <summary>
    /// The Dropbox storage: a Dropbox API client (signed in with the access token) behind <see cref="IStorageClient"/>.
    /// Folders and files are addressed by their Dropbox path; the root is the empty path.
    /// </summary>
    public class DropboxClient : IStorageClient, IDisposable
    {
        /// <summary>
        /// global:: is needed because this class has the same name as the Dropbox API client.
        /// </summary>
        private readonly global::Dropbox.Api.DropboxClient _client;

        public DropboxClient(IAuthenticationInfo authenticationInfo)
            : this(authenticationInfo.AccessToken, new DropboxClientConfig(authenticationInfo.AppName))
        {
        }

        public DropboxClient(string accessToken, DropboxClientConfig config)
        {
            _client = new global::Dropbox.Api.DropboxClient(accessToken, config);
        }

        /// <summary>
        /// Exposes the API's user routes directly, bypassing IStorageClient.
        /// </summary>
        public global::Dropbox.Api.Users.UsersUserRoutes Users => _client.Users;

        async Task<Quota> IStorageClient.GetQuotaAsync(CancellationToken token)
        {
            var usage = await _client.Users.GetSpaceUsageAsync().ConfigureAwait(false);
            return new Quota
            {
                Used = usage.Used,
                Total = usage.Allocated,
                Remaining = usage.Allocated > usage.Used ? usage.Allocated - usage.Used : 0
            };
        }

        async Task<IReadOnlyCollection<DirectoryInfo>> IStorageClient.GetFoldersAsync(DirectoryInfo source, CancellationToken token)
        {
            // A null source, or one with a null path, lists the root, which is the empty path.
            var result = await _client.Files.ListFolderAsync(source?.Path ?? string.Empty).ConfigureAwait(false);
            // Only the first page of entries returned by ListFolder is read.
            return result.Entries.Where(e => e.IsFolder).Select(e => CreateDirectoryInfo(e.AsFolder)).ToList();
        }

        async Task<IReadOnlyCollection<FileInfo>> IStorageClient.GetFilesAsync(DirectoryInfo folder, CancellationToken token)
        {
            // Unlike GetFoldersAsync, a null folder is rejected here rather than treated as the
            // root.
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder));
            }

            var result = await _client.Files.ListFolderAsync(folder.Path ?? string.Empty).ConfigureAwait(false);
            return result.Entries.Where(e => e.IsFile).Select(e => CreateFileInfo(e.AsFile)).ToList();
        }

        async Task<DirectoryInfo> IStorageClient.CreateFolderAsync(DirectoryInfo newFolder, DirectoryInfo parent, CancellationToken token)
        {
            if (newFolder == null)
            {
                throw new ArgumentNullException(nameof(newFolder));
            }

            // A null parent creates the folder at the root: Combine(null, "Photos") gives
            // "/Photos".
            var result = await _client.Files.CreateFolderV2Async(Combine(parent?.Path, newFolder.Name)).ConfigureAwait(false);
            return CreateDirectoryInfo(result.Metadata);
        }

        async Task<DirectoryInfo> IStorageClient.RenameFolderAsync(DirectoryInfo folder, string newName, CancellationToken token)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder));
            }

            // Renaming keeps the parent folder: "/a/b" renamed to "c" becomes "/a/c".
            var result = await _client.Files.MoveV2Async(folder.Path, Combine(GetParentPath(folder.Path), newName)).ConfigureAwait(false);
            return CreateDirectoryInfo(result.Metadata.AsFolder);
        }

        async Task<FileInfo> IStorageClient.RenameFileAsync(FileInfo file, string newName, CancellationToken token)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            var result = await _client.Files.MoveV2Async(file.Path, Combine(GetParentPath(file.Path), newName)).ConfigureAwait(false);
            return CreateFileInfo(result.Metadata.AsFile);
        }

        async Task IStorageClient.DeleteFolderAsync(DirectoryInfo folder, CancellationToken token)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder));
            }

            await _client.Files.DeleteV2Async(folder.Path).ConfigureAwait(false);
        }

        async Task<FileInfo> IStorageClient.UploadFileAsync(DirectoryInfo folder, FileInfo fileInfo, CancellationToken token)
        {
            // Goes through the batch path, so an existing file is overwritten. A file whose
            // Content is null is skipped, and the result is then null.
            var result = await UploadFilesAsync(folder, new[] { fileInfo }, null, token).ConfigureAwait(false);
            return result.FirstOrDefault();
        }

        Task<IReadOnlyCollection<FileInfo>> IStorageClient.UploadFilesAsync(DirectoryInfo folder, IEnumerable<FileInfo> fileInfos, Action<ProgressInfo> progress, CancellationToken token)
            => UploadFilesAsync(folder, fileInfos, progress, token);

        async Task<FileInfo> IStorageClient.UploadFileAsync(DirectoryInfo folder, string sourceFilePath, FileInfo fileInfo, IProgress<ProgressInfo> progress, CancellationToken token, bool failIfExists, bool renameIfExists)
        {
            // Reported once, before the upload, as a single finished step.
            progress?.Report(new ProgressInfo { Name = fileInfo.Name, Value = 1, Max = 1, Min = 0 });
            using (var content = System.IO.File.OpenRead(sourceFilePath))
            {
                // Add keeps a file of the same name: the upload fails, or with autorename gets another name.
                var metadata = await _client.Files.UploadAsync(
                    Combine(folder.Path, fileInfo.Name),
                    failIfExists || renameIfExists ? WriteMode.Add : WriteMode.Overwrite,
                    renameIfExists,
                    fileInfo.ModifiedDate?.UtcDateTime,
                    content).ConfigureAwait(false);
                var file = CreateFileInfo(metadata);
                if (file != null)
                {
                    // Storage is set only on this upload path.
                    file.Storage = this;
                }

                return file;
            }
        }

        /// <summary>
        /// Dropbox takes a file's modified date only with its upload (<see cref="FileInfo.ModifiedDate"/>).
        /// </summary>
        Task IStorageClient.SetBasicPropertiesAsync(FileInfo file, BasicProperties properties, CancellationToken token)
            => throw new NotSupportedException("Dropbox sets a file's dates only when the file is uploaded.");

        async Task<FileInfo> IStorageClient.GetMetadataAsync(string filePath, CancellationToken token)
        {
            var metadata = await _client.Files.GetMetadataAsync(filePath).ConfigureAwait(false);
            return CreateFileInfo(metadata?.AsFile);
        }

        /// <summary>
        /// The tag is added by FilePath, which CreateFileInfo fills with the display path.
        /// </summary>
        Task IStorageClient.AddTagAsync(FileInfo file, string tag, CancellationToken token)
            => _client.Files.TagsAddAsync(file.FilePath, tag);

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// Uploads one file after the other (overwriting a file of the same name); progress counts files.
        /// </summary>
        private async Task<IReadOnlyCollection<FileInfo>> UploadFilesAsync(DirectoryInfo folder, IEnumerable<FileInfo> fileInfos, Action<ProgressInfo> progress, CancellationToken token)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder));
            }

            if (fileInfos == null)
            {
                throw new ArgumentNullException(nameof(fileInfos));
            }

            // Null entries and files without Content are dropped silently, so the result can hold
            // fewer files than were given.
            var files = fileInfos.Where(f => f?.Content != null).ToList();
            var result = new List<FileInfo>();
            // Cancelling stops before the next file and returns the uploads done so far, without
            // throwing.
            for (var i = 0; i < files.Count && !token.IsCancellationRequested; i++)
            {
                // Reported before each upload, with Value running from 1 to Count.
                progress?.Invoke(new ProgressInfo { Name = files[i].Name, Value = i + 1, Max = files.Count, Min = 0 });
                var metadata = await _client.Files.UploadAsync(
                    Combine(folder.Path, files[i].Name),
                    WriteMode.Overwrite,
                    false,
                    files[i].ModifiedDate?.UtcDateTime,
                    files[i].Content).ConfigureAwait(false);
                result.Add(CreateFileInfo(metadata));
            }

            return result;
        }

        private static string Combine(string folderPath, string name)
        {
            // "/Photos/" plus "a.jpg" gives "/Photos/a.jpg"; a null folder path gives "/a.jpg".
            return (folderPath ?? string.Empty).TrimEnd('/') + "/" + name;
        }

        private static string GetParentPath(string path)
        {
            var index = (path ?? string.Empty).LastIndexOf('/');
            // "/a/b" gives "/a"; "/a" and a path without a slash give the root "".
            return index <= 0 ? string.Empty : path.Substring(0, index);
        }

        private static DirectoryInfo CreateDirectoryInfo(FolderMetadata metadata)
        {
            if (metadata == null)
            {
                return null;
            }

            // Every folder is marked as having subfolders; that is not checked.
            return new DirectoryInfo
            {
                Id = metadata.Id,
                Name = metadata.Name,
                Path = metadata.PathDisplay,
                HasSubdirectories = true
            };
        }

        private static FileInfo CreateFileInfo(FileMetadata metadata)
        {
            if (metadata == null)
            {
                return null;
            }

            return new FileInfo
            {
                Id = metadata.Id,
                Name = metadata.Name,
                Path = metadata.PathDisplay,
                FilePath = metadata.PathDisplay,
                Length = metadata.Size,
                ModifiedDate = metadata.ClientModified
            };
        }
    }
}
