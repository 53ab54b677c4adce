/*
 * Copies the photos and videos selected in the gallery from the connected device to a Dropbox
 * folder, and holds the helpers used along that path. CopyToDropbox first fills shared fields such
 * as the source list, the daily limit records, the storage client, the destination folder and the
 * token sources. The device read callbacks then use these fields while groups of files run in
 * parallel. A free edition stops uploading an item type once its daily counter reaches the limit,
 * and these counters are saved after the copy. The other helpers set file dates, build video
 * options, mark records as copied, reset the progress state, name file types and find or create
 * album folders in a cache that is cleared before each copy.
 */
using MobileDevice = Evrefen.MobileDevice;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using FontAwesome.WPF;
using iMobileDevice;
using Evrefen.App;
using Evrefen.App.Extensions;
using Evrefen.App.Messaging;
using Evrefen.Configuration;
using Evrefen.IO;
using Evrefen.Lic;
using Evrefen.Media;
using Evrefen.Net;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Unity;
using File = System.IO.File;
using FileInfo = Evrefen.MobileDevice.FileInfo;
using DirectoryInfo = Evrefen.Net.DirectoryInfo;
using BasicProperties = Evrefen.IO.BasicProperties;

namespace Evrefen.iDeviceManager.ViewModels
{
    // Evrefen.Net (online storage files), not this program's Evrefen.iDeviceManager.Net.
    using Net = global::Evrefen.Net;

    public sealed partial class PhotosViewModel : ViewModelBase
    {
        /// <summary>
        /// Reads each selected item from the device into a buffer, uploads it, and records the copy
        /// on its PhotoFileInfo. Failed uploads are gathered and sent once more at the end. The
        /// progress state is reset in the outer finally on every exit, including the early return.
        /// </summary>
        private async Task CopyToDropbox(DirectoryInfoModel directoryInfoModel, FileSavePatternModel fileNamePattern)
        {
            try
            {
                Logging.Information("PhotosViewModel.CopyToDropbox =>");

                // Without a destination or a selection nothing is copied, but the finally block
                // still resets the progress flags.
                if (directoryInfoModel == null || SelectedImages.Count == 0)
                {
                    return;
                }

                // The selection is copied into a new list so that changes to SelectedImages during
                // the copy do not alter what is processed.
                sourceToCopy = new List<ImageModel>(SelectedImages);
                this.fileNamePattern = fileNamePattern;

                ResetLoadingProgress();
                IsLoading = true;
                IsCoping = true;
                // The limit checks below run only when this is false, so a licensed program skips
                // every daily limit.
                isProEdition = _programLicense.LicenseStatus == LicenseStatus.Licensed;
                photoLimit = await _limitationRepository.ReadAsync<PhotoDownloadLimitation>();
                // A stored date one or more days old starts a new day. A record dated yesterday
                // gives 1 and is reset to zero, while a record dated today gives 0 and keeps its
                // total.
                if (DateTime.Today.Subtract(photoLimit.Date).TotalDays >= 1)
                {
                    photoLimit.Date = DateTime.Today;
                    photoLimit.Transferred = 0;
                }
                videoLimit = await _limitationRepository.ReadAsync<VideoDownloadLimitation>();
                if (DateTime.Today.Subtract(videoLimit.Date).TotalDays >= 1)
                {
                    videoLimit.Date = DateTime.Today;
                    videoLimit.Transferred = 0;
                }
                // Any earlier operation still running on this token source is cancelled before the
                // new source replaces it.
                if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
                {
                    _cancellationTokenSource?.Cancel();
                }

                _cancellationTokenSource = new CancellationTokenSource();
                // The storage client is resolved by its registered name, and the copy callbacks
                // read it through the field.
                dropboxClient = _container.Resolve<IStorageClient>(RegisteredNames.Dropbox);
                destinationFolder = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(directoryInfoModel);
                CopyToOneOnlineStorageFolderText = string.Format(_photosResources.GetString("CopyToOneOnlineStorageFolderText"), sourceToCopy.Count, _photosResources.GetString("CopyDropbox.Text"), directoryInfoModel.Name);
                startReading = DateTime.UtcNow;
                tempFolder = _systemConfiguration.TempFolder;
                var askForRating = true;

                // Returns the database records whose image model is in the selection. Contains on
                // the list is a linear scan for each record.
                static IEnumerable<PhotoFileInfo> GetDatabaseSources(IDictionary<Guid, Tuple<ImageModel, PhotoFileInfo>> images, ICollection<ImageModel> sourceToCopy)
                {
                    return from p in images where sourceToCopy.Contains(p.Value.Item1) select p.Value.Item2;
                }
                var databaseSourceToCopy = GetDatabaseSources(_unfilteredImages, sourceToCopy).ToList();
                photoFileInfos = databaseSourceToCopy;
                // The progress maximum is the number of matched records, which can differ from the
                // selection count shown in the text above.
                FileCopyMaximum = databaseSourceToCopy.Count;

                // The counters and retry list are shared by every parallel group and reset here
                // for each copy.
                reTryUpload = new List<Net.FileInfo>();
                photoLimitReached = false;
                videoLimitReached = false;
                transferredItems = 0;
                transferredSize = 0;
                cancellationTokenSource = new CancellationTokenSource();

                // Parallelism comes from settings, and cancelling _cancellationTokenSource stops
                // new groups from starting. The device copy itself is given the separate
                // cancellationTokenSource token.
                options = new ParallelOptions
                {
                    MaxDegreeOfParallelism = _settings.MaxDegreeOfDeviceAccessParallelism,
                    CancellationToken = _cancellationTokenSource.Token
                };
                Logging.Debug(string.Format("PhotosViewModel.CopyToDropbox copy; Parallelism:{0}; Token cancelled:{1}", options.MaxDegreeOfParallelism, options.CancellationToken.IsCancellationRequested));
                // The album folder cache is cleared so that folders found for an earlier
                // destination are not reused.
                _albumDestinationFolders.Clear();
                // Records are grouped by Path, and each group is read from the device in one call,
                // with groups running in parallel.
                await databaseSourceToCopy.GroupBy(p => p.Path).ParallelForEachAsync(options, async photoFileInfos =>
                {
                    // The group's records are mapped to device file descriptions for
                    // CopyFilesToAsync. When album, live photo or RAW handling is on, the
                    // CopyToDropbox method group is passed as the callback instead of the inline
                    // lambda.
                    var fileInfos = _autoMapper.Map<PhotoFileInfo[], FileInfo[]>(photoFileInfos.ToArray());
                    System.IO.FileStream bufferStream = null;
                    StorageFile tempTransferFile = null;
                    try
                    {
                        // Runs once per file read from the device. The temporary buffer is
                        // uploaded from container.Buffer. Album folders and live-photo and RAW
                        // companions are uploaded by the callback of PhotosViewModel.BufferedDropboxUpload.
                        await _fileSystem.CopyFilesToAsync(_deviceInfo, fileInfos, fileNamePattern.PhotoInAlbum || fileNamePattern.CopyLivePhotoFiles || fileNamePattern.CopyRawPhotoFiles ? CopyToDropbox : async container =>
                        {
                            // Static, so it changes only the item and limit passed in. It fills in
                            // the size and dates the same way a successful upload does, but it
                            // leaves CopiedDate unset.
                            static void HandleLimitation(uint size, Tuple<ImageModel, PhotoFileInfo> item, MobileDevice.BufferContainer container, string destinationFolderNameOrPath, LimitationBase limitation)
                            {
                                // A skipped item still gets its size and dates recorded.
                                // Its size is added to the limit, so skipped items also count
                                // toward the daily total.
                                item.Item1.FileSize = size.ToFileSizeFormat();
                                item.Item2.Length = size;
                                item.Item2.CreateDate = container.File.CreateDate;
                                item.Item2.ModifiedDate = container.File.ModifiedDate;
                                limitation.Transferred += size;
                            }
                            // The buffer is matched to a record of this group by file name. A
                            // buffer with no matching record is ignored and nothing is counted.
                            var item = _unfilteredImages.Values.FirstOrDefault(v => photoFileInfos.Contains(v.Item2) && v.Item1.Name == container.File.Name);
                            if (item == null)
                            {
                                return;
                            }
                            // Only images and videos are uploaded. The default case leaves other
                            // file types untouched and uncounted.
                            switch (container.File.FileType)
                            {
                                case MobileDevice.UnifiedFileType.Image:
                                    if (!isProEdition)
                                    {
                                        // Only the free edition is limited. The item is skipped if
                                        // the daily maximum is already reached.
                                        if (photoLimit.Transferred >= photoLimit.MaxItemsPerDay)
                                        {
                                            // Once the limit is hit, every later image of this run
                                            // takes this branch, because the counter only grows.
                                            HandleLimitation(container.File.Size, item, container, destinationFolder.Name, photoLimit);
                                            photoLimitReached = true;
                                            break;
                                        }
                                    }

                                    // The device buffer is opened read-only with shared read
                                    // access, and the stream becomes the upload content.
                                    bufferStream = new System.IO.FileStream(container.Buffer, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 4096);
                                    var fileInfo = _autoMapper.Map<FileInfo, Net.FileInfo>(container.File);
                                    fileInfo.Content = bufferStream;
                                    // The upload name comes from the chosen save pattern, not from
                                    // the device name.
                                    fileInfo.Name = CreateFileNameAsync(fileNamePattern, fileInfo);
                                    // The progress callback only logs. Cancellation uses the main
                                    // token source.
                                    var result = await dropboxClient.UploadFilesAsync(destinationFolder, new[] { fileInfo }, info =>
                                    Logging.Debug(string.Format("PhotosViewModel.CopyToOneDrive UploadFilesAsync; Progress info: Bytes sent:{0}; Total bytes:{1}; Progress:{2}; Token cancelled:{3}", info.Value, info.Max,
                                            info.Name, _cancellationTokenSource.IsCancellationRequested)), _cancellationTokenSource.Token);
                                    // A non-empty result means the upload succeeded. Only then are
                                    // the record, the run counters and the photo limit counter
                                    // updated.
                                    if (result.Count > 0)
                                    {
                                        item.Item2.CopiedDate = DateTime.UtcNow;
                                        item.Item2.Length = container.File.Size;
                                        item.Item2.CreateDate = container.File.CreateDate;
                                        item.Item2.ModifiedDate = container.File.ModifiedDate;
                                        ++transferredItems;
                                        transferredSize += container.File.Size;
                                        photoLimit.Transferred += container.File.Size;
                                        break;
                                    }
                                    else
                                    {
                                        reTryUpload.Add(fileInfo);
                                    }
                                    break;
                                case MobileDevice.UnifiedFileType.Video:
                                    if (!isProEdition)
                                    {
                                        if (videoLimit.Transferred >= videoLimit.MaxItemsPerDay)
                                        {
                                            HandleLimitation(container.File.Size, item, container, destinationFolder.Name, videoLimit);
                                            videoLimitReached = true;
                                            break;
                                        }
                                    }

                                    bufferStream = new System.IO.FileStream(container.Buffer, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 4096);
                                    var destinationNetFileInfo = _autoMapper.Map<FileInfo, Net.FileInfo>(container.File);
                                    destinationNetFileInfo.Content = bufferStream;
                                    destinationNetFileInfo.Name = CreateFileNameAsync(fileNamePattern, destinationNetFileInfo);
                                    // The converted video is written to the temp folder under its
                                    // destination name. The overwrite option from
                                    // CreateVideoOptions lets it replace an older file of that
                                    // name.
                                    tempTransferFile = await StorageFile.GetFileFromPathAsync(Path.Combine(tempFolder.Path, destinationNetFileInfo.Name));
                                    // Conversion reads the buffer file read from the device.
                                    await _videoConverter.ConvertAsync(container.Buffer, tempTransferFile.FilePath, CreateVideoOptions());
                                    // The upload content is switched from the raw buffer to the
                                    // converted file.
                                    destinationNetFileInfo.Content = await tempTransferFile.OpenReadAsync();
                                    destinationNetFileInfo.ModifiedDate = container.File.ModifiedDate;
                                    // As for images, only a successful upload updates the record
                                    // and the transfer counters; a failed video is queued for the
                                    // retry. The limit counter is raised either way.
                                    var videoResult = await dropboxClient.UploadFilesAsync(destinationFolder, new[] { destinationNetFileInfo }, info =>
                                            Logging.Debug(string.Format("Bytes sent: {0}; Total bytes: {1}; Progress: {2}; Token cancelled: {3}", info.Value, info.Max,
                                            info.Name, _cancellationTokenSource.IsCancellationRequested)), _cancellationTokenSource.Token);
                                    if (videoResult.Count > 0)
                                    {
                                        item.Item2.CopiedDate = DateTime.UtcNow;
                                        // The stored length is the size of the converted file,
                                        // while transferredSize below adds the size read from the
                                        // device.
                                        item.Item2.Length = (await tempTransferFile.GetBasicPropertiesAsync()).Size;
                                        item.Item2.CreateDate = container.File.CreateDate;
                                        item.Item2.ModifiedDate = container.File.ModifiedDate;
                                        transferredItems++;
                                        transferredSize += container.File.Size;
                                    }
                                    else
                                    {
                                        reTryUpload.Add(destinationNetFileInfo);
                                    }
                                    videoLimit.Transferred += container.File.Size;
                                    break;
                                default:
                                    break;
                            }
                        }, cancellationTokenSource.Token);
                    }
                    catch (Exception ex)
                    {
                        // A failure in one group is logged and stops only that group. It also
                        // turns off the rating prompt for the whole run.
                        Logging.Error(ex);
                        askForRating = false;
                    }
                    finally
                    {
                        // The converted temp file is removed whether or not conversion or upload
                        // succeeded.
                        if (tempTransferFile != null)
                        {
                            await tempTransferFile.DeleteAsync();
                        }
                    }
                });

                // One retry for every image or video upload that failed. Its outcome is not
                // checked further.
                await dropboxClient.UploadFilesAsync(destinationFolder, reTryUpload, info => { }, _cancellationTokenSource.Token);

                // Limit records are only written for the free edition, because only that edition
                // changes them in a way that matters.
                if (!isProEdition)
                {
                    await _limitationRepository.SaveAsync(photoLimit);
                    await _limitationRepository.SaveAsync(videoLimit);
                }
                // Reaching either limit sends a limit notice with how many of the matched records
                // were uploaded, and no rating prompt is shown.
                if (photoLimitReached || videoLimitReached)
                {
                    var model = new LimitationReachedModel
                    {
                        TotalItemsToTransfer = databaseSourceToCopy.Count,
                        TransferredItems = transferredItems
                    };

                    _messagingService.Send(new NotificationMessage<LimitationReachedModel>(model, Notification.PhotoFileLimitReached));
                }
                else
                {
                    // The prompt is skipped if any group threw. AskForRating also requires more
                    // than five selected items.
                    if (askForRating)
                    {
                        AskForRating(sourceToCopy.Count);
                    }
                }
            }
            finally
            {
                // Runs even after an exception, so the loading flags never stay set.
                ResetLoadingProgress();

                Logging.Information("PhotosViewModel.CopyToDropbox <=");
            }
        }

        /// <summary>
        /// These overloads take the dates from a device or database file description and pass them
        /// to the DateTime overload for a local file.
        /// </summary>
        private async Task SetFileTime(FileInfo source, StorageFile targetFile)
        {
            await SetFileTime(source.CreateDate, source.ModifiedDate, targetFile);
        }

        private async Task SetFileTime(Data.FileInfo source, StorageFile targetFile)
        {
            await SetFileTime(source.CreateDate, source.ModifiedDate, targetFile);
        }

        /// <summary>
        /// modifiedDate is converted by ToDateTimeOffset with an argument built from createDate,
        /// which is itself converted with DateTime.Now. ItemDate takes createDate as it is.
        /// </summary>
        private async Task SetFileTime(DateTime createDate, DateTime modifiedDate, StorageFile targetFile)
        {
            BasicProperties properties = new BasicProperties
            {
                DateModified = modifiedDate.ToDateTimeOffset(createDate.ToDateTimeOffset(DateTime.Now).DateTime),
                ItemDate = createDate
            };
            await targetFile.SetBasicPropertiesAsync(properties);
        }

        /// <summary>
        /// Like the local overloads, these pass the dates on to the DateTime overload for an online
        /// storage file.
        /// </summary>
        private async Task SetFileTime(FileInfo source, Net.FileInfo targetFile)
        {
            await SetFileTime(source.CreateDate, source.ModifiedDate, targetFile);
        }

        private async Task SetFileTime(Data.FileInfo source, Net.FileInfo targetFile)
        {
            await SetFileTime(source.CreateDate, source.ModifiedDate, targetFile);
        }

        /// <summary>
        /// The same dates as for a local file, set on a file uploaded to an online storage.
        /// </summary>
        private async Task SetFileTime(DateTime createDate, DateTime modifiedDate, Net.FileInfo targetFile)
        {
            await targetFile.SetBasicPropertiesAsync(new Net.BasicProperties
            {
                DateModified = modifiedDate.ToDateTimeOffset(createDate.ToDateTimeOffset(DateTime.Now).DateTime),
                ItemDate = createDate
            });
        }

        /// <summary>
        /// A new options object is built on each call. It asks for H264 output and allows
        /// overwriting an existing target.
        /// </summary>
        private static global::Evrefen.Media.VideoOptions CreateVideoOptions()
        {
            return new global::Evrefen.Media.VideoOptions
            {
                EncoderType = VideoEncoderType.H264,
                Quality = 20,
                OverwriteIfExists = true,
            };
        }

        /// <summary>
        /// The name and metadata come from sourceFile, but the bytes come from sourceToRead, so
        /// content from a different file, such as a converted one, can be sent under the source's
        /// details. The read stream is rewound and disposed here, while the Content stream set by
        /// the mapping stays open for the caller.
        /// </summary>
        private async Task<Net.FileInfo> CopyToNetFileInfo(StorageFile sourceFile, StorageFile sourceToRead, FileSavePatternModel fileNamePattern)
        {
            var netFileInfo = _autoMapper.Map<StorageFile, Net.FileInfo>(sourceFile);

            netFileInfo.Name = CreateFileNameAsync(fileNamePattern, netFileInfo);

            using var readStream = await sourceToRead.OpenReadAsync();
            readStream.Position = 0;
            readStream.CopyTo(netFileInfo.Content);

            return netFileInfo;
        }

        /// <summary>
        /// The record is saved through a newly resolved repository. HasCopied is set only after the
        /// save returns, so a failed save leaves the model unmarked.
        /// </summary>
        private async Task SetImageAsCopiedAsync(ImageModel model, PhotoFileInfo photoFileInfo, CancellationToken token)
        {
            photoFileInfo.CopiedDate = DateTime.UtcNow;
            Logging.Debug($"Set {model.Name} image as copied");

            var repository = _container.Resolve<IPhotoRepository>();
            await repository.SaveAsync(photoFileInfo, token);
            Logging.Debug($"Save {model.Name} image");
            model.HasCopied = true;
        }

        /// <summary>
        /// Loads the records by model id, stamps them, and saves them in one call. Every model
        /// passed in is then marked as copied, even if fewer records were loaded.
        /// </summary>
        private async Task SetImagesAsCopiedAsync(ICollection<ImageModel> models, IPhotoRepository repository, CancellationToken token)
        {
            var modelIds = models.Select(m => m.Id);
            var listToChange = await repository.LoadAsync(modelIds, token);

            Logging.Debug($"Set {listToChange.Count} images as copied to {DateTime.UtcNow:G} =>");
            foreach (var photoFileInfo in listToChange)
            {
                // DateTime.UtcNow is read again for each record, so stamps within one batch can
                // differ slightly.
                photoFileInfo.CopiedDate = DateTime.UtcNow;
            }
            Logging.Debug($"Set {listToChange.Count} images as copied <=");
            Logging.Debug($"Save {listToChange.Count} images =>");
            await repository.SaveAsync(listToChange, token);
            Logging.Debug($"Save {listToChange.Count} images <=");
            foreach (var model in models)
            {
                model.HasCopied = true;
            }
        }

        /// <summary>
        /// Returns at once if the flag is already set. Otherwise it sets the flag through UpdateUi.
        /// </summary>
        private void StartCopyToOnlineStorageDelaying()
        {
            if (IsCopingToOnlineStorage)
            {
                return;
            }

            void action()
            {
                IsCopingToOnlineStorage = true;
            }
            UpdateUi(action);
        }

        /// <summary>
        /// The flags and counters are cleared through UpdateUi, and the cursor is set directly on
        /// the calling thread.
        /// </summary>
        private void ResetLoadingProgress()
        {
            void action()
            {
                IsBackgroundLoading = false;
                IsCopingToOnlineStorage = false;
                IsLoading = false;
                IsCoping = false;
                FileCopyName = null;
                FileCopyValue = 0;
                FileCopyMaximum = 0;
            }

            UpdateUi(action);
            Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Asks for a rating only above five files. For example, 5 sends nothing and 6 sends the
        /// request.
        /// </summary>
        private void AskForRating(int copiedFilesCount)
        {
            if (copiedFilesCount > 5)
            {
                _messagingService.Send(new NotificationMessage(Notification.AskForRating));
            }
        }

        /// <summary>
        /// A null path gives the unknown label. Otherwise the first list that holds the extension
        /// decides, checked in the order contacts, video, image.
        /// </summary>
        private string GetFileTypeName(string filePath)
        {
            if (filePath == null)
            {
                return _globalResourceLoader.GetString("UnknownFile");
            }

            // The extension includes its dot and is upper-cased, so "clip.mov" is compared as
            // ".MOV" with exact, case-sensitive Equals.
            var fileExtension = Path.GetExtension(filePath).ToUpper();
            if (SupportedFiles.ContactsFormats.Any(f => f.Equals(fileExtension)))
            {
                return _globalResourceLoader.GetString("ContactFile");
            }
            if (SupportedFiles.VideoFormats.Any(f => f.Equals(fileExtension)))
            {
                return _globalResourceLoader.GetString("VideoFile");
            }
            if (SupportedFiles.ImageFormats.Any(f => f.Equals(fileExtension)))
            {
                return _globalResourceLoader.GetString("ImageFile");
            }
            return _globalResourceLoader.GetString("UnknownFile");
        }

        /// <summary>
        /// Cancels running work, empties the collections, clears the title, stops both timers and
        /// resets the progress state.
        /// </summary>
        private void ResetView()
        {
            _cancellationTokenSource.Cancel();
            Images?.Clear();
            SelectedImages?.Clear();

            SetTitle(null);
            _imageSizeDelayUpdateTimer?.Stop();
            _preparationDelayingTimer?.Stop();

            ResetLoadingProgress();
        }

        /// <summary>
        /// An iterator, so folders are looked up or created only as the caller enumerates it, and
        /// each album it yields costs a blocking storage call unless that album is already cached.
        /// </summary>
        private IEnumerable<DirectoryInfo> GetOrCreateAlbumNameFolders(IStorageClient client, DirectoryInfo destinationFolder, PhotoFileInfo photoFile)
        {
            // A missing record, or one in no album, uploads into the chosen destination itself.
            if (photoFile is null || !photoFile.InAlbums.Any())
            {
                yield return destinationFolder;
            }
            else
            {
                var executionDestinationFolder = destinationFolder;
                // With albums selected in the filter, only those albums of the photo get folders.
                // Without a selection, every album of the photo does.
                var inAlbums = Filter.SelectedAlbums.Any()
                    ? photoFile.InAlbums.Where(a => Filter.SelectedAlbums.Contains(a))
                    : photoFile.InAlbums;
                foreach (var sourceAlbumName in inAlbums)
                {
                    DirectoryInfo newDirectory;
                    // The cache is keyed first by album name and then by the client's type, so
                    // different storage clients keep separate folders for the same album.
                    if (_albumDestinationFolders.TryGetValue(sourceAlbumName, out var clientFolders) && clientFolders.TryGetValue(client.GetType(), out executionDestinationFolder))
                    {
                        yield return (executionDestinationFolder);
                    }
                    else
                    {
                        executionDestinationFolder = null;
                        newDirectory = new DirectoryInfo
                        {
                            Name = sourceAlbumName
                        };
                        // Existing subfolders are listed only when the destination reports that it
                        // has some, and the first with the exact album name is reused.
                        if (destinationFolder.HasSubdirectories)
                        {
                            var subfolders = client.GetFoldersAsync(destinationFolder, _cancellationTokenSource.Token).ConfigureAwait(false).GetAwaiter().GetResult();
                            executionDestinationFolder = subfolders.FirstOrDefault(f => f.Name == newDirectory.Name);
                        }
                        // A folder is created when no match was found, or when the lookup returned
                        // the destination itself.
                        if (executionDestinationFolder is null || executionDestinationFolder == destinationFolder)
                        {
                            executionDestinationFolder = client.CreateFolderAsync(newDirectory, destinationFolder, _cancellationTokenSource.Token).ConfigureAwait(false).GetAwaiter().GetResult();
                        }
                        // The inner dictionary is made once per album name. Adding the same client
                        // type twice for one album would throw, so the cache lookup above has to
                        // run first.
                        if (!_albumDestinationFolders.ContainsKey(newDirectory.Name))
                        {
                            _albumDestinationFolders.Add(newDirectory.Name, new Dictionary<Type, DirectoryInfo>());
                        }
                        _albumDestinationFolders[newDirectory.Name].Add(client.GetType(), executionDestinationFolder);
                        // A photo in albums "A" and "B" with no filter yields two folders. A later
                        // photo in "A" for the same client type gets the cached folder.
                        yield return executionDestinationFolder;
                    }
                }
            };
        }
    }
}
