using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace

namespace Evrefen.Net.OneDrive
{
    using Graph = Microsoft.Graph;
    using OneDrive = Microsoft.OneDrive.Sdk;

    /// <summary>
    /// Represents the OneDrive client to manage storage elementy.
    /// </summary>
    public class OneDriveClient : IStorageClient
    {
        private const string BaseUrl = "https://api.onedrive.com/v1.0";

        private readonly Graph.IAuthenticationProvider _authenticationProvider;

        /// <summary>
        /// Creates a new instance of type <see cref="OneDriveClient"/>.
        /// </summary>
        /// <param name="authenticationProvider">
        /// The authentication privider to provide authentication operations for accessing the OneDrive data.
        /// </param>
        public OneDriveClient(Graph.IAuthenticationProvider authenticationProvider)
        {
            _authenticationProvider = authenticationProvider ??
                                      throw new ArgumentNullException(nameof(authenticationProvider));
        }

        /// <summary>
        /// Gets the informations about the quota - lengths in bytes.
        /// </summary>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the informations about the quota - lengths in bytes.</returns>
        async Task<Quota> IStorageClient.GetQuotaAsync(CancellationToken token)
        {
            // A new SDK client is built for every call, while the authentication provider is
            // shared across all calls.
            var oneDriveClient = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);
            var drive = await oneDriveClient.Drive
                .Request()
                .GetAsync(token)
                .ConfigureAwait(false);

            return new Quota
            {
                Remaining = (ulong?)(drive.Quota.Remaining < 0 ? 0 : drive.Quota.Remaining) ?? 0,
                Total = (ulong?)(drive.Quota.Total < 0 ? 0 : drive.Quota.Total) ?? 0,
                Used = (ulong?)(drive.Quota.Used < 0 ? 0 : drive.Quota.Used) ?? 0
            };
        }

        /// <summary>
        /// Gets the folders in the given source folder.
        /// </summary>
        /// <param name="source">The folder to get the folder infos from.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the informations about the folders.</returns>
        async Task<IReadOnlyCollection<DirectoryInfo>> IStorageClient.GetFoldersAsync(DirectoryInfo source, CancellationToken token)
        {
            var client = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);
            // A null source lists the top level of the drive.
            var id = "root";
            if (source != null)
            {
                id = source.Id;
            }
            var result = await client.Drive.Items[id].Children
                .Request()
                .GetAsync(token)
                .ConfigureAwait(false);

            var folders = new List<DirectoryInfo>();
            if (result == null) return folders;

            var folderItems = (await GetAllChildrenAsync(result, token).ConfigureAwait(false)).Where(i => i.Folder != null);
            foreach (var item in folderItems)
            {
                // Cancellation during the enumeration returns a partial list rather than throwing.
                if (token.IsCancellationRequested)
                {
                    break;
                }

                // Items without a name are left out of the result.
                if (item.Name == null) continue;

                var newFolder = CreateDirectoryInfo(item);
                if (newFolder == null) continue;

                folders.Add(newFolder);
            }

            return folders;
        }

        /// <summary>
        /// Gets the files in the given folder.
        /// </summary>
        /// <param name="folder">The folder to get the file infos from.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the informations about the files.</returns>
        async Task<IReadOnlyCollection<FileInfo>> IStorageClient.GetFilesAsync(DirectoryInfo folder, CancellationToken token)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder), $"The given {nameof(folder)} object can not be null.");
            }

            var client = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);

            var result = await client.Drive.Items[folder.Id].Children
                .Request()
                .GetAsync(token)
                .ConfigureAwait(false);

            var files = new List<FileInfo>();
            if (result == null) return files;
            var fileItems = (await GetAllChildrenAsync(result, token).ConfigureAwait(false)).Where(i => i.File != null);

            foreach (var item in fileItems)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                if (item.Name == null) continue;
                var newFile = CreateFileInfo(item);
                if (newFile == null) continue;

                files.Add(newFile);
            }

            return files;
        }

        /// <summary>
        /// Creates a new folder in the given the given parent folder.
        /// </summary>
        /// <param name="newFolder">The new folder to create.</param>
        /// <param name="parent">The parenmt folder for the new folder.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the newly created folder info.</returns>
        async Task<DirectoryInfo> IStorageClient.CreateFolderAsync(DirectoryInfo newFolder, DirectoryInfo parent, CancellationToken token)
        {
            if (newFolder == null)
            {
                throw new ArgumentNullException(nameof(newFolder), "The given new folder object can not be null.");
            }

            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent), "The given parent folder object can not be null.");
            }
            var client = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);

            var item = await client.Drive.Items[parent.Id]
                .ItemWithPath(newFolder.Name).Request()
                .CreateAsync(
                    new OneDrive.Item
                    {
                        Folder = new OneDrive.Folder()
                    }, token)
                .ConfigureAwait(false);

            // The created item is mapped back to a folder info, giving the caller the new folder's
            // Id.
            return CreateDirectoryInfo(item);
        }

        /// <summary>
        /// Renames the given folder.
        /// </summary>
        /// <param name="folder">The folder to rename.</param>
        /// <param name="newName">The new name for the folder.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the newly drenamed folder info.</returns>
        async Task<DirectoryInfo> IStorageClient.RenameFolderAsync(DirectoryInfo folder, string newName, CancellationToken token)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder), $"The given {nameof(folder)} object can not be null.");
            }
            // The renamed item returned by the service is mapped to a new folder info, so the
            // caller gets fresh metadata instead of the passed-in object.
            return CreateDirectoryInfo(await RenameAsync(folder.Id, newName, token));
        }

        /// <summary>
        /// Renames the given file.
        /// </summary>
        /// <param name="file">The folder to file.</param>
        /// <param name="newName">The new name for the file.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the newly drenamed file info.</returns>
        async Task<FileInfo> IStorageClient.RenameFileAsync(FileInfo file, string newName, CancellationToken token)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file), $"The given {nameof(file)} object can not be null.");
            }
            return CreateFileInfo(await RenameAsync(file.Id, newName, token));
        }

        /// <summary>
        /// Deletes the given folder.
        /// </summary>
        /// <param name="folder">The folder to delete.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>An awaitable task.</returns>
        async Task IStorageClient.DeleteFolderAsync(DirectoryInfo folder, CancellationToken token)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder), $"The given {nameof(folder)} object can not be null.");
            }

            var client = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);

            // The folder is deleted by its Id.
            await client.Drive.Items[folder.Id].Request()
                .DeleteAsync(token)
                .ConfigureAwait(false);
        }


        /// <summary>
        /// Adds a new file to the given folder.
        /// </summary>
        /// <param name="folder">The folder to add the file to.</param>
        /// <param name="fileInfo">The file info to add</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the added file.</returns>
        async Task<FileInfo> IStorageClient.UploadFileAsync(DirectoryInfo folder, FileInfo fileInfo, CancellationToken token)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder), $"The given {nameof(folder)} object can not be null.");
            }

            // fileInfo itself is not checked for null here, so a null argument fails on this
            // access.
            if (fileInfo.Content == null)
            {
                throw new ArgumentException($"The content of the given file info object must be a stream.", nameof(fileInfo));
            }

            var result = await UploadFilesAsync(folder, new[] { fileInfo }, null, token);
            // This is null when the upload failed after all retries.
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Adds a new file to the given folder.
        /// </summary>
        /// <param name="folder">The folder to add the file to.</param>
        /// <param name="fileInfos">The file info to add</param>
        /// <param name="progress">An action that will get the informations about the upload progress.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the added file.</returns>
        async Task<IReadOnlyCollection<FileInfo>> IStorageClient.UploadFilesAsync(DirectoryInfo folder, IEnumerable<FileInfo> fileInfos, Action<ProgressInfo> progress, CancellationToken token)
            => await UploadFilesAsync(folder, fileInfos, progress, token);

        /// <summary>
        /// Adds the local file to the given folder under the name of the given file info.
        /// </summary>
        /// <param name="folder">The folder to add the file to.</param>
        /// <param name="sourceFilePath">The local file to upload.</param>
        /// <param name="fileInfo">The file info to add.</param>
        /// <param name="progress">Gets the informations about the upload progress.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <param name="failIfExists">An existing file of the same name fails the upload.</param>
        /// <param name="renameIfExists">An existing file of the same name is kept and the new one renamed.</param>
        /// <returns>A task with the added file, null when the upload failed after all retries.</returns>
        async Task<FileInfo> IStorageClient.UploadFileAsync(DirectoryInfo folder, string sourceFilePath, FileInfo fileInfo, IProgress<ProgressInfo> progress, CancellationToken token, bool failIfExists, bool renameIfExists)
        {
            if (fileInfo == null)
            {
                throw new ArgumentNullException(nameof(fileInfo), $"The given {nameof(fileInfo)} object can not be null.");
            }

            using (var content = File.OpenRead(sourceFilePath))
            {
                var upload = new FileInfo { Name = fileInfo.Name, Content = content };
                var conflictBehavior = failIfExists ? "fail" : renameIfExists ? "rename" : "replace";
                var result = await ChunkedFileUploadAsync(folder, new[] { upload }, progress == null ? null : (Action<ProgressInfo>)progress.Report, token, conflictBehavior);
                var file = result.FirstOrDefault();
                if (file != null)
                {
                    file.Storage = this;
                }

                return file;
            }
        }

        /// <summary>
        /// Sets the created and modified dates of the given file.
        /// </summary>
        /// <param name="file">The uploaded file.</param>
        /// <param name="properties">The dates to set.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>An awaitable task.</returns>
        async Task IStorageClient.SetBasicPropertiesAsync(FileInfo file, BasicProperties properties, CancellationToken token)
        {
            var client = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);

            await client.Drive.Items[file.Id].Request()
                .UpdateAsync(new OneDrive.Item
                {
                    FileSystemInfo = new OneDrive.FileSystemInfo
                    {
                        CreatedDateTime = properties.ItemDate,
                        LastModifiedDateTime = properties.DateModified
                    }
                }, token)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the file at the given path of the drive.
        /// </summary>
        /// <param name="filePath">The path of the file from the root of the drive.</param>
        /// <param name="token">A cancellation token to cancel the request if supported.</param>
        /// <returns>A task with the file info.</returns>
        async Task<FileInfo> IStorageClient.GetMetadataAsync(string filePath, CancellationToken token)
        {
            var client = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);

            return CreateFileInfo(await client.Drive.Items["root"].ItemWithPath(filePath).Request()
                .GetAsync(token)
                .ConfigureAwait(false));
        }

        /// <summary>
        /// OneDrive files have no tags.
        /// </summary>
        Task IStorageClient.AddTagAsync(FileInfo file, string tag, CancellationToken token)
            => throw new NotSupportedException("OneDrive files have no tags.");

        private static DirectoryInfo CreateDirectoryInfo(OneDrive.Item item)
        {
            if (item == null)
            {
                return null;
            }
            return new DirectoryInfo
            {
                Id = item.Id,
                Name = item.Name,
                CreateDate = item.CreatedDateTime,
                ModifiedDate = item.LastModifiedDateTime,
                HasSubdirectories = item.Children == null || item.Children.Count > 0
            };
        }

        private static FileInfo CreateFileInfo(OneDrive.Item item)
        {
            if (item == null)
            {
                return null;
            }
            return new FileInfo
            {
                Id = item.Id,
                Name = item.Name,
                CreateDate = item.CreatedDateTime,
                ModifiedDate = item.LastModifiedDateTime,
                Length = item.Size == null ? 0 : Convert.ToUInt64(item.Size),
                Content = item.Content,
                IsAudio = item.Audio != null,
                IsImage = item.Image != null,
                IsVideo = item.Video != null
            };
        }

        private static async Task<List<OneDrive.Item>> GetAllChildrenAsync(OneDrive.IItemChildrenCollectionPage page, CancellationToken token)
        {
            var items = new List<OneDrive.Item>();
            while (page != null)
            {
                items.AddRange(page);
                page = page.NextPageRequest == null
                    ? null
                    : await page.NextPageRequest.GetAsync(token).ConfigureAwait(false);
            }
            return items;
        }

        private async Task<OneDrive.Item> RenameAsync(string itemId, string newName, CancellationToken token)
        {
            // Whitespace-only names are rejected, as are null and empty ones.
            if (string.IsNullOrWhiteSpace(newName))
            {
                throw new ArgumentException($"The new name can not be null or empty.", nameof(newName));
            }

            var client = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);

            // Only the name is set, so the update request changes just the name.
            var updateItem = new OneDrive.Item { Name = newName };

            return await client.Drive.Items[itemId].Request()
                .UpdateAsync(updateItem, token)
                .ConfigureAwait(false);
        }

        private async Task<IReadOnlyCollection<FileInfo>> UploadFilesAsync(DirectoryInfo folder, IEnumerable<FileInfo> fileInfos, Action<ProgressInfo> progress, CancellationToken token)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder), $"The given {nameof(folder)} object can not be null.");
            }

            if (fileInfos == null) {
                throw new ArgumentNullException(nameof(fileInfos), $"The given {nameof(fileInfos)} can not be null.");
            }

            // The arguments are checked again inside the chunked upload, so that method also
            // rejects null input when called on its own.
            return await ChunkedFileUploadAsync(folder, fileInfos, progress, token);
        }

        private async Task<IReadOnlyCollection<FileInfo>> ChunkedFileUploadAsync(DirectoryInfo folder, IEnumerable<FileInfo> fileInfos, Action<ProgressInfo> progress, CancellationToken token, string conflictBehavior = null)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(nameof(folder), $"The given {nameof(folder)} object can not be null.");
            }

            if (fileInfos == null) {
                throw new ArgumentNullException(nameof(fileInfos), $"The given {nameof(fileInfos)} can not be null.");
            }

            var resultList = new List<FileInfo>();
            // The sequence is copied once, so a lazy enumerable runs only once and the count used
            // for progress matches the files actually iterated.
            var fileInfoCopy = new List<FileInfo>(fileInfos);
            if (fileInfoCopy.Count == 0) {
                return resultList;
            }

            var client = new OneDrive.OneDriveClient(BaseUrl, _authenticationProvider);

            for (var i = 0; i < fileInfoCopy.Count; i ++) 
            {
                // Cancellation stops the loop between files and returns the files uploaded so far
                // instead of throwing.
                if (token.IsCancellationRequested) 
                {
                    break;
                }

                var fileInfo = fileInfoCopy[i];

                // Null entries are skipped but still take up a position, so progress can jump, for
                // example from 1 of 3 to 3 of 3.
                if (fileInfo == null) continue;

                var item = await ChunkedFileUploadWithRetryAsync(folder, progress, token, fileInfo, i + 1, fileInfoCopy.Count, client, conflictBehavior: conflictBehavior);
                // A file whose upload never succeeded, or whose content is null, produces no
                // entry. The result can therefore be shorter than the input and does not keep
                // positions.
                var result = CreateFileInfo(item);
                if (result != null)
                {
                    resultList.Add(result);
                }
            }

            return resultList;
        }

        private static async Task<OneDrive.Item> ChunkedFileUploadWithRetryAsync(DirectoryInfo folder, Action<ProgressInfo> progress, CancellationToken token, FileInfo fileInfo, int progressValue, int progressMax, OneDrive.OneDriveClient client, uint retry = 1, string conflictBehavior = null)
        {
            // Progress is reported before each attempt, so a retried file reports the same Value
            // again. Value is the 1-based position of the file in the batch, for example 2 of 5,
            // not a byte count.
            progress?.Invoke(new ProgressInfo
            {
                Name = fileInfo.Name,
                Value = progressValue,
                Max = progressMax,
                Min = 0
            });

            if (fileInfo.Content == null) return null;
            // A retry must re-read the stream from the start. A non-seekable stream stays where
            // the previous attempt left it, so a retry of such a stream starts mid-way or at the
            // end.
            if (fileInfo.Content.CanSeek)
            {
                fileInfo.Content.Seek(0, SeekOrigin.Begin);
            }

            // A 12 MB file gives three chunk requests under this limit: 5 MB, 5 MB and 2 MB.
            const int maxChunkSize = 5*1024*1024; // 5MB

            var uploadSessionRequest = await client.Drive.Items[folder.Id]
                .ItemWithPath(fileInfo.Name).CreateSession(conflictBehavior == null ? null : new OneDrive.ChunkedUploadSessionDescriptor
                {
                    Name = fileInfo.Name,
                    AdditionalData = new Dictionary<string, object> { { "@name.conflictBehavior", conflictBehavior } }
                })
                .Request()
                .PostAsync(token);

            var provider = new OneDrive.Helpers.ChunkedUploadProvider(uploadSessionRequest, client, fileInfo.Content, maxChunkSize);

            var chunkRequests = provider.GetUploadChunkRequests();
            var readBuffer = new byte[maxChunkSize];
            var trackedExceptions = new List<Exception>();
            OneDrive.Item item = null;

            foreach (var request in chunkRequests)
            {
                // The read buffer and the exception list are shared by every chunk of this
                // attempt. Only the chunk that completes the upload yields an item, so item stays
                // null unless the last response succeeded.
                var result = await provider.GetChunkRequestResponseAsync(request, readBuffer, trackedExceptions);

                if (result.UploadSucceeded)
                {
                    item = result.ItemResponse;
                }
            }

            // Retries run only when no chunk reported success; retry starts at 1, so the limit of
            // 4 gives at most three extra attempts, four in all. Each attempt opens a new upload
            // session and seeks the stream back to the start, but it does not check the
            // cancellation token first.
            if (item == null && retry < 4)
            {
                item = await ChunkedFileUploadWithRetryAsync(folder, progress, token, fileInfo, progressValue, progressMax, client, retry + 1, conflictBehavior);
            }
            return item;
        }
    }
}
