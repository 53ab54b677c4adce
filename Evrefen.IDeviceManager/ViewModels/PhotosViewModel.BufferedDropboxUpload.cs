/*
 * Uploads one photo or video read from the device to Dropbox during a buffered upload run.
 * CopyToDropbox copies the file from its buffer into a temp file, refreshes the time estimate,
 * and, once the device read has finished, applies the daily limits of the non-pro edition. It then
 * optionally converts the file to JPG or MOV, adds any Live Photo video and raw companion, and
 * uploads the set to each target folder. After a successful upload it tags the files if asked and
 * marks the source as copied; failures are logged and the main file is recorded in reTryUpload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Evrefen.App;
using Evrefen.App.Extensions;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.Resources;
using Evrefen.IO;
using Evrefen.Media;
using Evrefen.MobileDevice;
using Evrefen.Net;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed partial class PhotosViewModel : ViewModelBase
    {
        // The Dropbox client of an upload run (see the run's state in PhotosViewModel.BufferedOneDriveUpload).
        private IStorageClient dropboxClient;

        /// <summary>
        /// Handles one buffered file from start to end; the temp file, converted copies and upload
        /// list all live only within this call. Shared run state is read and changed: the progress
        /// counters, photoLimit and videoLimit, transferredItems, transferredSize, reTryUpload and
        /// options. Any exception is logged and not rethrown, so the caller goes on with the next
        /// file.
        /// </summary>
        private async Task CopyToDropbox(BufferContainer container)
        {
            // The device file system hands each file in one buffer, so the temp file and its stream are the call's own.
            FileStream bufferStream = null;
            StorageFile tempTransferFile = null;
            try
            {
                // Both locals are still null at this point, so this block always creates a temp
                // file named after the source and opens it truncated, with the position at the
                // start.
                if (bufferStream == null || tempTransferFile == null)
                {
                    tempTransferFile =
                        await tempFolder.CreateFileAsync(container.Source.Name);
                    bufferStream = await tempTransferFile.OpenWriteAsync(FileMode.Truncate);
                    bufferStream.Seek(0L, SeekOrigin.Begin);
                }

                // container.Buffer is a path. The whole buffer file is appended to the temp stream
                // before any upload work begins.
                using (var buffer = System.IO.File.OpenRead(container.Buffer)) buffer.CopyTo(bufferStream);

                // Estimates remaining time as elapsed seconds per completed file times the files
                // left. For example, 120 s elapsed with 10 of 40 files done gives 120 / 10 * 30 =
                // 360 s. If FileCopyValue is zero, no estimate is made and zero is shown.
                var finishInSeconds = FileCopyValue <= 0 ? 0d :
                    DateTime.UtcNow.Subtract(startReading).TotalSeconds /
                    FileCopyValue * (FileCopyMaximum - FileCopyValue);
                UpdateUi(() =>
                {
                    // The mm format gives only the minutes part of the TimeSpan and hours are
                    // dropped. For example, 360 s shows as 06:00, and 3700 s shows as 01:40.
                    ProgressFileSummaryTime = $"{Messages.Scanning_FilesFinishIn} {TimeSpan.FromSeconds(finishInSeconds):mm}:{TimeSpan.FromSeconds(finishInSeconds).Seconds:00})";
                });

                // Upload work starts only after the device read of this file has finished. Until
                // then, only the buffer copy and the time estimate above take place.
                if (container.FileReadFinished)
                {
                    // Flushing to disk and closing the stream makes sure converters and
                    // CopyToNetFileInfo read the complete temp file.
                    bufferStream?.Flush(true);
                    bufferStream?.Dispose();
                    bufferStream = null;

                    // The file info is matched by name, and the first match wins. Without a match
                    // the file is only logged and not uploaded.
                    var photoFileInfo = photoFileInfos.FirstOrDefault(p => p.Name == container.Source.Name);

                    if (photoFileInfo == null)
                    {
                        Logging.Warning($"PhotosViewModel.CopyToDropbox File {container.Source.Name} no found in photoFileInfos.");
                    }
                    else
                    {
                        UpdateUi(() => ProgressFileStatus = $@"{Messages.File_UploadToCloud} {container.Source.GetFileNameForDisplay(50,20)}");

                        // Only the non-pro edition counts items. An image or video adds one to its
                        // limit's Transferred until it reaches MaxItemsPerDay. For example, with a
                        // limit of 50 and Transferred at 50, the flag is set instead.
                        if (!isProEdition)
                        {
                            if (SupportedFiles.ImageFormats.Any(e => string.Equals(e, container.Source.Extension, StringComparison.OrdinalIgnoreCase)))
                            {
                                if (photoLimit.Transferred >= photoLimit.MaxItemsPerDay)
                                {
                                    photoLimitReached = true;
                                }
                                else
                                {
                                    photoLimit.Transferred += 1;
                                }
                            }
                            else if (SupportedFiles.VideoFormats.Any(e => string.Equals(e, container.Source.Extension, StringComparison.OrdinalIgnoreCase)))
                            {
                                if (videoLimit.Transferred >= videoLimit.MaxItemsPerDay)
                                {
                                    videoLimitReached = true;
                                }
                                else
                                {
                                    videoLimit.Transferred += 1;
                                }
                            }
                        }

                        // The flags are fields of the run. Once either one is set, this file and
                        // every later file of both kinds is neither counted in transferredItems
                        // nor uploaded.
                        if (photoLimitReached || videoLimitReached)
                        {

                        }
                        else
                        {
                            transferredItems += 1;
                            Evrefen.Net.FileInfo netFileInfo;
                            // HEIF files are converted to a JPG temp file of the same base name.
                            // The JPG gets the source file times and is passed as both arguments
                            // to CopyToNetFileInfo.
                            if (fileNamePattern.AutoHeifToJpg && SupportedFiles.HighEfficiencyImageFormats.Any(e => string.Equals(e, container.Source.Extension, StringComparison.OrdinalIgnoreCase)))
                            {
                                var jpgFileName = $"{container.Source.NameWithoutExtension}{Constants.JpgFileExtension}";

                                var jpgFile =
                                    await tempFolder.CreateFileAsync(jpgFileName);
                                _highEfficiencyImageFileConverter.ToJpg(tempTransferFile.FilePath,
                                    jpgFile.FilePath);
                                await SetFileTime(container.Source, jpgFile);
                                netFileInfo = await CopyToNetFileInfo(jpgFile, jpgFile, fileNamePattern);
                                jpgFile = null;

                            }
                            else if (fileNamePattern.WindowsCompatibility && photoFileInfo.Is4KVideo &&
                                     SupportedFiles.VideoFormats.Any(e => string.Equals(e, container.Source.Extension, StringComparison.OrdinalIgnoreCase)))
                            {
                                var movFileName =
                                    $"{container.Source.NameWithoutExtension}-t{Constants.MovFileExtension}";

                                var movFile =
                                    await tempFolder.CreateFileAsync(movFileName);
                                var videoOptions = CreateVideoOptions();
                                await _videoConverter.ConvertAsync(tempTransferFile.FilePath, movFile.FilePath, videoOptions);
                                await SetFileTime(container.Source, movFile);

                                netFileInfo = await CopyToNetFileInfo(tempTransferFile, movFile, fileNamePattern);
                                movFile = null;
                            }
                            else
                            {
                                // Without a conversion, the temp file itself gets the source times
                                // and is uploaded.
                                await SetFileTime(container.Source, tempTransferFile);
                                netFileInfo = await CopyToNetFileInfo(tempTransferFile, tempTransferFile, fileNamePattern);
                            }

                            // Only the main file's content length is added. Live Photo and raw
                            // companions uploaded below do not count toward transferredSize.
                            transferredSize += (ulong)netFileInfo.Content.Length;

                            var netFileInfos = new List<Evrefen.Net.FileInfo> { netFileInfo };

                            // For a Live Photo, a clone of the source is renamed to the MOV
                            // extension, so the device copy fetches the companion video. The temp
                            // file takes its base name from the naming pattern plus an upper-case
                            // MOV extension.
                            if (photoFileInfo.IsLivePhoto && fileNamePattern.CopyLivePhotoFiles)
                            {
                                var movContainer = container.Source.Clone();
                                var movFileContainer =
                                    await CreateFileNameAsync(fileNamePattern, tempFolder, movContainer);
                                var movFile =
                                    await tempFolder.CreateFileAsync(
                                        $"{movFileContainer.File.NameWithoutExtension}{Constants.MovFileExtension.ToUpper()}");
                                movContainer.Name =
                                    $"{movContainer.NameWithoutExtension}{Constants.MovFileExtension.ToUpper()}";

                                await _fileSystem.CopyFileToAsync(
                                    _deviceInfo,
                                    movContainer, movFile.FilePath,
                                    _cancellationTokenSource.Token);

                                await SetFileTime(container.Source, movFile);

                                var livePhotoNetFileInfo = await CopyToNetFileInfo(movFile, movFile, fileNamePattern);
                                // A null result from CopyToNetFileInfo is left out of the upload
                                // list.
                                if (livePhotoNetFileInfo != null)
                                {
                                    netFileInfos.Add(livePhotoNetFileInfo);
                                }

                                movContainer = null;
                                movFile = null;
                            }

                            // The raw companion is fetched from the device under the source base
                            // name with the DNG extension. Its temp file keeps the extension of
                            // RawFilePath and the base name from the naming pattern.
                            if (photoFileInfo.HasRawImage && fileNamePattern.CopyRawPhotoFiles)
                            {
                                var movContainer = container.Source.Clone();
                                var movFileContainer =
                                    await CreateFileNameAsync(fileNamePattern, tempFolder, movContainer);
                                var movFile =
                                    await tempFolder.CreateFileAsync(
                                        $"{movFileContainer.File.NameWithoutExtension}{Path.GetExtension(photoFileInfo.RawFilePath)}");
                                movContainer.Name =
                                    $"{movContainer.NameWithoutExtension}{Constants.DngFileExtension}";


                                await _fileSystem.CopyFileToAsync(
                                    _deviceInfo,
                                    movContainer, movFile.FilePath,
                                    _cancellationTokenSource.Token);

                                await SetFileTime(container.Source, movFile);

                                var rawNetFileInfo = await CopyToNetFileInfo(movFile, movFile, fileNamePattern);
                                if (rawNetFileInfo != null)
                                {
                                    netFileInfos.Add(rawNetFileInfo);
                                }

                                movContainer = null;
                                movFile = null;
                            }

                            try
                            {
                                // By default the upload goes to destinationFolder only. With
                                // PhotoInAlbum, the album folders returned by
                                // GetOrCreateAlbumNameFolders replace it, and the same file list
                                // is uploaded to each one.
                                IEnumerable<Evrefen.Net.DirectoryInfo> directoryInfos = new[] { destinationFolder };

                                if (fileNamePattern.PhotoInAlbum)
                                {
                                    var photoFileInfo2 = photoFileInfos.FirstOrDefault(f => f.Name == container.Source.Name);
                                    directoryInfos = GetOrCreateAlbumNameFolders(dropboxClient, destinationFolder, photoFileInfo2);
                                }

                                foreach (var newDestinationFolder in directoryInfos)
                                {
                                    await dropboxClient.UploadFilesAsync(newDestinationFolder, netFileInfos, null, _cancellationTokenSource.Token).ContinueWith(
                                        task =>
                                        {
                                            // Waiting on the finished task rethrows any upload
                                            // failure inside the continuation. That failure then
                                            // reaches the catch below through the awaited
                                            // continuation.
                                            task.Wait();
                                            if (fileNamePattern != null && (fileNamePattern.MarkProcessedFilesAs == AppleFileSystemProcessedTag.Tag ||
                                                                           fileNamePattern.MarkProcessedFilesAs == AppleFileSystemProcessedTag.TagAndColor))
                                            {
                                                // Each uploaded result is paired with the local
                                                // entry that has the same Content but a different
                                                // FilePath. That entry's Tag, if not blank, is added
                                                // to the uploaded file's Dropbox metadata.
                                                foreach (var uploadedFiles in task.Result)
                                                {
                                                    var metadata = dropboxClient.GetMetadataAsync(uploadedFiles.FilePath).Result;

                                                    var fileInfo = netFileInfos.FirstOrDefault(f => f.Content == uploadedFiles.Content && f.FilePath != uploadedFiles.FilePath);
                                                    if (fileInfo != null && !string.IsNullOrWhiteSpace(fileInfo.Tag))
                                                    {
                                                        var autoAction = new NetFileInfoTag.AddTag(fileInfo.Tag);
                                                        autoAction.ExecuteAsync(dropboxClient, metadata).Wait();
                                                    }           
                                                }
                                            }
                                        }, cancellationToken:
                                        cancellationTokenSource.Token);
                                }

                                // The source item is matched by absolute path, ignoring case. This
                                // step is reached only if every folder upload and tagging step
                                // succeeded.
                                await SetImageAsCopiedAsync(
                                    sourceToCopy.FirstOrDefault(s =>
                                        string.Equals(s.SourcePath, container.Source.GetAbsoluteFilePath(), StringComparison.OrdinalIgnoreCase)),
                                    photoFileInfo, _cancellationTokenSource.Token);
                            }
                            catch (Exception e)
                            {
                                // On failure the main file info is recorded in reTryUpload and
                                // options.MaxDegreeOfParallelism is set to one. The source is then
                                // not marked as copied.
                                Logging.Warning($"PhotosViewModel.CopyToDropbox 1 file {container?.Source?.GetAbsoluteFilePath()}", e);
                                reTryUpload.Add(netFileInfo);
                                options.MaxDegreeOfParallelism = 1;
                            }

                            netFileInfo = null;
                            netFileInfos = null;
                        }

                        photoFileInfo = null;
                    }
                }
            }
            catch (Exception e)
            {
                // Catches failures outside the upload step, such as temp file creation, the buffer
                // copy or conversion. They are logged with the source path, and the call ends
                // normally.
                Logging.Warning($"PhotosViewModel.CopyToDropbox file {container?.Source?.GetAbsoluteFilePath()}", e);
            }
        }

    }
}
