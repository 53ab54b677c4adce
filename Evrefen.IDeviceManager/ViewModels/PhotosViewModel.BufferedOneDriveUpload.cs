/*
 * Handles one buffer of a file read from the device during a OneDrive copy: it writes the buffer
 * into a temp file, refreshes the remaining-time estimate, and once the file is fully read,
 * uploads it. Before uploading, it applies the daily photo and video limits outside the pro
 * edition and may convert HEIF to JPEG or a 4K video to MOV. It also adds live-photo and raw
 * companion files before uploading to the destination or album folders. The run-state fields below
 * carry counters and limit flags across calls. A failed upload puts the main file on the retry
 * list and drops the shared parallelism to one. OnFilesUploaded runs as the continuation of each
 * upload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Controls;
using CsvHelper;
using CsvHelper.Configuration;
using FontAwesome.WPF;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Evrefen.App.Extensions;
using Evrefen.Configuration;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Models;
using Evrefen.IO;
using Evrefen.Media;
using Evrefen.MobileDevice;
using Evrefen.Net;
using Unity;
using Evrefen.iDeviceManager.Resources;
using Evrefen.App;
using CancellationTokenSource = System.Threading.CancellationTokenSource;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed partial class PhotosViewModel : ViewModelBase
    {
        // The state of an upload run, which CopyToOneDrive and CopyToDropbox (PhotosViewModel.CopyToLocalAndOneDrive/.CopyToDropbox) set up and their
        // buffer callbacks here and in PhotosViewModel.BufferedDropboxUpload read and count on.
        private List<ImageModel> sourceToCopy;
        private FileSavePatternModel fileNamePattern;
        private List<PhotoFileInfo> photoFileInfos;
        private StorageFolder tempFolder;
        private DateTime startReading;
        private bool isProEdition;
        private PhotoDownloadLimitation photoLimit;
        private VideoDownloadLimitation videoLimit;
        private bool photoLimitReached;
        private bool videoLimitReached;
        private uint transferredItems;
        private ulong transferredSize;
        private IStorageClient oneDriveClient;
        private Evrefen.Net.DirectoryInfo destinationFolder;
        private List<Evrefen.Net.FileInfo> reTryUpload;
        private System.Threading.Tasks.ParallelOptions options;
        private CancellationTokenSource cancellationTokenSource;

        private async Task CopyToOneDrive(BufferContainer container)
        {
            // The device file system hands each file in one buffer, so the temp file and its stream are the call's own.
            FileStream bufferStream = null;
            StorageFile tempTransferFile = null;
            try
            {
                // Die Daten werden in temporäre Dateien geschrieben.
                if (bufferStream is null || tempTransferFile is null)
                {
                    // Both locals start null, so this branch runs on every call: the temp file
                    // takes the source's name and is opened with truncation, discarding any
                    // earlier content under that name.
                    tempTransferFile = await tempFolder.CreateFileAsync(container.Source.Name);
                    bufferStream = await tempTransferFile.OpenWriteAsync(FileMode.Truncate);
                    bufferStream.Seek(0, SeekOrigin.Begin);
                }

                // The container's buffer is a file path; its whole content is appended to the temp
                // stream.
                using (var buffer = System.IO.File.OpenRead(container.Buffer)) buffer.CopyTo(bufferStream);
                var elapsedSeconds = DateTime.UtcNow.Subtract(startReading).TotalSeconds;
                // Remaining time is the average seconds per copied item times the items left, e.g.
                // 30 s elapsed with 10 of 50 done gives 30 / 10 * 40 = 120 s. With FileCopyValue
                // at zero the result is infinite or NaN, which the UI step skips.
                var finishInSeconds = elapsedSeconds / FileCopyValue * (FileCopyMaximum - FileCopyValue);
                UpdateUi(() =>
                {
                    if (!double.IsInfinity(finishInSeconds) && !double.IsNaN(finishInSeconds))
                    {
                        if (finishInSeconds > 60)
                        {
                            // Called whenever the estimate exceeds one minute, e.g. the 120 s
                            // above.
                            StartCopyToOnlineStorageDelaying();
                        }

                        var timeString =
                            TimeSpan.FromSeconds(finishInSeconds).ToDynamicString(CultureInfo.CurrentUICulture);
                        RestCopyRuntime = string.Format(_photosResources.GetString(nameof(PhotosResources.FinishIn))!,
                            timeString);
                    }
                });

                // Der aktuelle Lese-Puffer wurde gelesen.
                // Starte die Konvertierung
                if (container.FileReadFinished)
                {
                    // Flushing to disk and closing the stream comes before the converter,
                    // SetFileTime or CopyToNetFileInfo read the temp file.
                    bufferStream?.Flush(true);
                    bufferStream?.Dispose();
                    bufferStream = null;

                    PhotoFileInfo photoFileInfo = photoFileInfos.FirstOrDefault(p => p.Name == container.Source.Name);
                    // A file with no matching info is logged and dropped before any limit or
                    // counter is touched.
                    if (photoFileInfo is null)
                    {
                        Logging.Warning(
                            $"PhotosViewModel.CopyToOneDrive File {container.Source.Name} no found in photoFileInfos.");
                        return;
                    }

                    if (!isProEdition)
                    {
                        if (SupportedFiles.ImageFormats.Any(e =>string.Equals(e, container.Source.Extension, StringComparison.OrdinalIgnoreCase)))
                        {
                            // When Transferred equals MaxItemsPerDay, e.g. 10 of 10, the file is
                            // refused rather than counted. Files of neither image nor video
                            // extension pass uncounted.
                            if (photoLimit.Transferred >= photoLimit.MaxItemsPerDay)
                            {
                                photoLimitReached = true;
                            }
                            else
                            {
                                photoLimit.Transferred++;
                            }
                        }
                        else if (SupportedFiles.VideoFormats.Any(e =>string.Equals(e, container.Source.Extension, StringComparison.OrdinalIgnoreCase)))
                        {
                            if (videoLimit.Transferred >= videoLimit.MaxItemsPerDay)
                            {
                                videoLimitReached = true;
                            }
                            else
                            {
                                videoLimit.Transferred++;
                            }
                        }
                    }

                    // The flags are fields, so once either limit is hit, every later file of the
                    // run returns here, videos included after a photo limit.
                    if (photoLimitReached || videoLimitReached)
                    {
                        return;
                    }

                    // Counted before the upload, so a file that later fails to upload still
                    // counts.
                    transferredItems++;

                    Evrefen.Net.FileInfo uploadFile;
                    if (fileNamePattern.AutoHeifToJpg &&
                        SupportedFiles.HighEfficiencyImageFormats.Any(e => string.Equals(e, container.Source.Extension, StringComparison.OrdinalIgnoreCase)))
                    {
                        // The JPEG takes the source's base name, and the converter reads the temp
                        // copy written above.
                        var jpgFile = await tempFolder.CreateFileAsync(
                            container.Source.NameWithoutExtension + Evrefen.App.Constants.JpgFileExtension);
                        _highEfficiencyImageFileConverter.ToJpg(tempTransferFile.FilePath, jpgFile.FilePath);
                        await SetFileTime(container.Source, jpgFile);
                        uploadFile = await CopyToNetFileInfo(jpgFile, jpgFile, fileNamePattern);
                    }
                    else if (fileNamePattern.WindowsCompatibility && photoFileInfo.Is4KVideo &&
                             SupportedFiles.VideoFormats.Any(e => string.Equals(e, container.Source.Extension, StringComparison.OrdinalIgnoreCase)))
                    {
                        // The "-t" suffix keeps the converted file's name apart from the temp
                        // copy, which carries the source name.
                        var movFile = await tempFolder.CreateFileAsync(
                            container.Source.NameWithoutExtension + "-t" + Evrefen.App.Constants.MovFileExtension);
                        var videoOptions = CreateVideoOptions();
                        await _videoConverter.ConvertAsync(tempTransferFile.FilePath, movFile.FilePath, videoOptions);
                        await SetFileTime(container.Source, movFile);
                        uploadFile = await CopyToNetFileInfo(tempTransferFile, movFile, fileNamePattern);
                    }
                    else
                    {
                        await SetFileTime(container.Source, tempTransferFile);
                        uploadFile = await CopyToNetFileInfo(tempTransferFile, tempTransferFile, fileNamePattern);
                    }

                    // Only the main file's size is added; live and raw companions added below are
                    // not counted.
                    transferredSize += (ulong)uploadFile.Content.Length;
                    var uploadFiles = new List<Evrefen.Net.FileInfo> { uploadFile };

                    if (photoFileInfo.IsLivePhoto && fileNamePattern.CopyLivePhotoFiles)
                    {
                        var liveSource = container.Source.Clone();
                        var fileNameContainer = await CreateFileNameAsync(fileNamePattern, tempFolder, liveSource);
                        var liveFile = fileNameContainer.File;
                        // The companion's temp name comes from the naming pattern's base name with
                        // the upper-case MOV extension, while the cloned source is renamed to the
                        // source base name with that extension so the device copy fetches the
                        // companion video.
                        liveFile = await tempFolder.CreateFileAsync(
                            liveFile.NameWithoutExtension + Evrefen.App.Constants.MovFileExtension.ToUpper());
                        liveSource.Name = liveSource.NameWithoutExtension + Evrefen.App.Constants.MovFileExtension.ToUpper();
                        await _fileSystem.CopyFileToAsync(_deviceInfo, liveSource, liveFile.FilePath, _cancellationTokenSource.Token);
                        await SetFileTime(container.Source, liveFile);
                        var liveUploadFile = await CopyToNetFileInfo(liveFile, liveFile, fileNamePattern);
                        // A companion whose conversion to an upload file yields null is left out
                        // of the upload set.
                        if (liveUploadFile != null)
                        {
                            uploadFiles.Add(liveUploadFile);
                        }
                    }

                    if (photoFileInfo.HasRawImage && fileNamePattern.CopyRawPhotoFiles)
                    {
                        var rawSource = container.Source.Clone();
                        var fileNameContainer = await CreateFileNameAsync(fileNamePattern, tempFolder, rawSource);
                        var rawFile = fileNameContainer.File;
                        // The temp file keeps the raw file's own extension, but the device file is
                        // looked up under the source base name with the DNG extension.
                        rawFile = await tempFolder.CreateFileAsync(
                            rawFile.NameWithoutExtension + System.IO.Path.GetExtension(photoFileInfo.RawFilePath));
                        rawSource.Name = rawSource.NameWithoutExtension + Evrefen.App.Constants.DngFileExtension;
                        await _fileSystem.CopyFileToAsync(_deviceInfo, rawSource, rawFile.FilePath, _cancellationTokenSource.Token);
                        await SetFileTime(container.Source, rawFile);
                        var rawUploadFile = await CopyToNetFileInfo(rawFile, rawFile, fileNamePattern);
                        if (rawUploadFile != null)
                        {
                            uploadFiles.Add(rawUploadFile);
                        }
                    }

                    try
                    {
                        IEnumerable<Evrefen.Net.DirectoryInfo> folders = new[] { destinationFolder };
                        // This repeats the name lookup made for photoFileInfo, so albumPhoto is
                        // that same entry.
                        if (fileNamePattern.PhotoInAlbum)
                        {
                            var albumPhoto = photoFileInfos.FirstOrDefault(f => f.Name == container.Source.Name);
                            folders = GetOrCreateAlbumNameFolders(oneDriveClient, destinationFolder, albumPhoto);
                        }

                        // Folders are uploaded one after another, with the same set of files going
                        // to each.
                        foreach (var folder in folders)
                        {
                            // The await is on the continuation, so an exception raised in
                            // OnFilesUploaded, or a cancelled continuation token, lands in the
                            // catch below. The upload uses _cancellationTokenSource, while the
                            // continuation uses this file's cancellationTokenSource field.
                            await oneDriveClient.UploadFilesAsync(folder, uploadFiles, null, _cancellationTokenSource.Token)
                                .ContinueWith(OnFilesUploaded, cancellationTokenSource.Token);
                        }

                        // Reached only after every folder upload succeeded, so a failure leaves
                        // the image unmarked.
                        await SetImageAsCopiedAsync(sourceToCopy.FirstOrDefault(i => i.Name == photoFileInfo.Name),
                            photoFileInfo, _cancellationTokenSource.Token);
                    }
                    catch (Exception ex)
                    {
                        Logging.Warning($"PhotosViewModel.CopyToOneDrive 1 file {container.Source?.GetAbsoluteFilePath()}", ex);
                        // Only the main file is queued for retry; its live or raw companions are
                        // not.
                        reTryUpload.Add(uploadFile);
                        options.MaxDegreeOfParallelism = 1;
                    }
                }
            }
            catch (Exception e)
            {
                // Any other failure is logged and swallowed, so this buffer callback does not
                // throw back to its caller.
                Logging.Warning($"PhotosViewModel.CopyToOneDrive file {container?.Source?.GetAbsoluteFilePath()}", e);
            }
        }

        /// <summary>
        /// Reading the result rethrows a failed upload, so CopyToOneDrive queues the file for another try.
        /// </summary>
        private void OnFilesUploaded(Task<IReadOnlyCollection<Evrefen.Net.FileInfo>> task)
        {
            // The continuation runs after the upload task has finished, so reading Result does not
            // wait; it logs each returned file name at debug level.
            foreach (var file in task.Result)
            {
                Logging.Debug($"PhotosViewModel.CopyToOneDrive uploaded {file.Name}");
            }
        }
    }
}
