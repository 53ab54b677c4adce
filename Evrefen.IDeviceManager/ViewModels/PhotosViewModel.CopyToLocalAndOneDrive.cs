/*
 * Copies selected photos and videos from a connected device into local folders or into a OneDrive
 * folder, and filters images by name. Both copy methods cancel any running copy, load today's
 * download limits, and match the selection to its stored PhotoFileInfo entries. They then run
 * those entries through ParallelForEachAsync, with the device-access parallelism from settings.
 * Each file is copied from the device into a temp file, may be converted (HEIF to JPG, or 4K video
 * under Windows compatibility), and is written or uploaded. It then gets its dates, brings along
 * live-photo and raw companions, and is marked as copied. Afterwards unlicensed counters are
 * saved, and a limit notice or a rating prompt follows; the local copy may instead show a
 * not-found dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.IO;
using Evrefen.Lic;
using Evrefen.MobileDevice;
using Evrefen.Net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Unity;
using Evrefen.App.Messaging;
using Evrefen.App.Extensions;
using Evrefen.Media;
using Evrefen.App;

namespace Evrefen.iDeviceManager.ViewModels
{
	// Evrefen.Net (online storage files), not this program's Evrefen.iDeviceManager.Net.
	using Net = global::Evrefen.Net;

	public sealed partial class PhotosViewModel
	{
		/// <summary>
		/// Keeps every image when there is no filter, no model or a blank ImageName; otherwise the
		/// name must contain the filter text. string.Contains is ordinal and case-sensitive, so
		/// "IMG" matches "IMG_0042.JPG" but "img" does not.
		/// </summary>
		private bool ImageNameFilter(ImageModel model)
		{
			if ((Filter == null) || (model == null) || string.IsNullOrWhiteSpace(Filter.ImageName)) return true;
			return model.Name.Contains(Filter.ImageName);
		}

		/// <summary>
		/// Copies the given images into one or more local folders chosen by fileNamePattern. A null
		/// or empty collection returns at once, and the finally block resets the progress state
		/// even when a step throws.
		/// </summary>
		private async Task CopyToLocalAsync(ICollection<ImageModel> images, FileSavePatternModel fileNamePattern)
		{
			Logging.Information("PhotosViewModel.CopyToLocal =>");
			try
			{
				if ((images == null) || !images.Any()) return;
				// A copy still holding the shared token source is cancelled before a new source
				// replaces it, so that earlier run is asked to stop.
				if ((_cancellationTokenSource != null) && !_cancellationTokenSource.IsCancellationRequested) _cancellationTokenSource?.Cancel();
				_cancellationTokenSource = new CancellationTokenSource();
				ResetLoadingProgress();
				// Snapshot of the selection, so later changes to the passed collection do not
				// affect this run.
				var sourceToCopy = new List<ImageModel>(images);
				ulong transferredSize = 0;
				IsLoading = true;
				IsCoping = true;
				// Limitations
				var isProEdition = _programLicense.LicenseStatus == LicenseStatus.Confirmed;
				// Daily counter reset: a stored date at least one full day before today starts a
				// new count. For example, a date of yesterday gives TotalDays 1, so Date becomes
				// today and Transferred becomes 0. A date of today keeps the count.
				var photoLimit = await _limitationRepository.ReadAsync<PhotoDownloadLimitation>();
				if ((DateTime.Today.Subtract(photoLimit.Date).TotalDays) >= 1)
				{
					photoLimit.Date = DateTime.Today;
					photoLimit.Transferred = 0;
				}
				// The video counter follows the same daily reset as the photo counter.
				var videoLimit = await _limitationRepository.ReadAsync<VideoDownloadLimitation>();
				if ((DateTime.Today.Subtract(videoLimit.Date).TotalDays) >= 1)
				{
					videoLimit.Date = DateTime.Today;
					videoLimit.Transferred = 0;
				}
				CopyToOneOnlineStorageFolderText = string.Format(_photosResources.GetString("CopyToLocalFolderText"), sourceToCopy.Count, fileNamePattern.SelectedPath);
				var startReading = DateTime.UtcNow;
				var askForRating = true;
				// Maps each selected ImageModel to its stored PhotoFileInfo by matching Item1 of
				// the _unfilteredImages values. Selected images without an entry there are not
				// copied, and FileCopyMaximum counts only the matched entries.
				var databaseSourceToCopy = _unfilteredImages.Where(x => sourceToCopy.Contains(x.Value.Item1)).Select(p => p.Value.Item2).ToList();
				var photoLimitReached = false;
				var videoLimitReached = false;
				uint transferredItems = 0;
				// The parallel copies below count and show progress through this lock, so no
				// increment of another copy is lost.
				var countersLock = new object();
				FileCopyMaximum = databaseSourceToCopy.Count;
				try
				{
					// ParallelOptions caps concurrent device reads at the configured degree and
					// hands the run's token to ParallelForEachAsync.
					var options = new ParallelOptions
					{
						MaxDegreeOfParallelism = _settings.MaxDegreeOfDeviceAccessParallelism,
						CancellationToken = _cancellationTokenSource.Token
					};
					Logging.Debug($"PhotosViewModel.CopyToLocalAsync copy; Parallelism:{options.MaxDegreeOfParallelism}; Token cancelled:{options.CancellationToken.IsCancellationRequested}");
					await databaseSourceToCopy.ParallelForEachAsync(options,
						async sourceFileInfo =>
						{
							try
							{
								var fileInfo = _autoMapper.Map<PhotoFileInfo, MobileDevice.FileInfo>(sourceFileInfo);
								// Remaining time is elapsed seconds per counted file times the
								// files left. With 30 s elapsed, FileCopyValue 10 and
								// FileCopyMaximum 40, it is 30 / 10 * 30 = 90 s; that is above 60,
								// so StartCopyToOnlineStorageDelaying is called too. Before the
								// first file is counted FileCopyValue is 0, the division gives
								// infinity or NaN, and no estimate is shown.
								var restime = DateTime.UtcNow.Subtract(startReading).TotalSeconds / FileCopyValue * (FileCopyMaximum - FileCopyValue);
								if (!(double.IsInfinity(restime) || double.IsNaN(restime)))
								{
									if (restime > 60)
									{
										StartCopyToOnlineStorageDelaying();
									}
									var timeremaining = TimeSpan.FromSeconds(restime).ToDynamicString(CultureInfo.CurrentUICulture);
									RestCopyRuntime = string.Format(_photosResources.GetString("FinishIn"), timeremaining);
								}
								// CreateDestinationFolders may return several folders, built from
								// the pattern and the albums the file is in. Each folder gets its
								// own target name, temp copy and write.
								var destinationFolders = CreateDestinationFolders(fileNamePattern, fileInfo, sourceFileInfo.InAlbums);
								foreach (var destinationFolder in destinationFolders)
								{
									var destinationFolderStorage = await StorageFolder.GetFolderFromPathAsync(destinationFolder);
									// A folder that yields no StorageFolder is logged and skipped,
									// and the file is not counted as transferred for it.
									if (destinationFolderStorage == null)
									{
										Logging.Debug($"Could not create StorageFolder from destination folder '{destinationFolder}'");
										continue;
									}
									// CreateFileNameAsync picks the target file and reports
									// whether it already exists.
									var targetFileInfo = await CreateFileNameAsync(fileNamePattern, destinationFolderStorage, fileInfo);
									var targetFile = targetFileInfo.File;
									// FileCopyValue advances once per destination folder, under
									// the shared lock.
									lock (countersLock) FileCopyValue++;
									FileCopyName = string.Format(_photosResources.GetString("CopyFileWithSizeTo"), GetFileTypeName(targetFile.FilePath), targetFile.DisplayName, destinationFolder, transferredSize.ToFileSizeFormat(2), FileCopyValue, FileCopyMaximum);
									if (targetFileInfo.FileExists)
									{
										// An existing target is skipped when overwriting is off or
										// IgnoreIfFileExists is set. It still counts as
										// transferred, so it does not show up in the not-found
										// dialog. Only OverwriteSameFile on with
										// IgnoreIfFileExists off lets the file be replaced.
										if (!fileNamePattern.OverwriteSameFile || fileNamePattern.IgnoreIfFileExists)
										{
											lock (countersLock) transferredItems++;
											Logging.Debug($"Same file '{targetFileInfo.File.FilePath}' already exists");
											continue;
										}
									}
									// The device file is first copied into a temp file named like
									// the source, and the target is written from there by
									// conversion or plain copy.
									var tempTransferFile = await _systemConfiguration.TempFolder.CreateFileAsync(sourceFileInfo.Name);
									await _fileSystem.CopyFileToAsync(_deviceInfo, fileInfo, tempTransferFile.FilePath, _cancellationTokenSource.Token);
									var props = await tempTransferFile.GetBasicPropertiesAsync();
									// A zero-size or missing temp file means the device gave no
									// data. It is only logged and not counted, which is how it
									// ends up in the not-found dialog.
									if ((props.Size != 0) && await tempTransferFile.ExistsAsync())
									{
										// Only unlicensed runs count against daily limits.
										// Extensions are compared case-insensitively, and files
										// that are neither photo nor video are not counted. With a
										// limit of 10 and 10 photos already counted, the 11th
										// photo sets photoLimitReached instead of raising the
										// count.
										if (!isProEdition)
										{
											if (SupportedFiles.ImageFormats.Any(e => string.Equals(e, sourceFileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
											{
												if (photoLimit.Transferred >= photoLimit.MaxItemsPerDay) photoLimitReached = true;
												else photoLimit.Transferred++;
											}
											else
											{
												if (SupportedFiles.VideoFormats.Any(e => string.Equals(e, sourceFileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
												{
													if (videoLimit.Transferred >= videoLimit.MaxItemsPerDay) videoLimitReached = true;
													else videoLimit.Transferred++;
												}
											}
										}
										// Once either flag is set, this file and every later file
										// of either kind is not written, although its temp copy
										// was made.
										if (!photoLimitReached && !videoLimitReached)
										{
											lock (countersLock) transferredItems++;
											// HEIF sources become JPG when AutoHeifToJpg is set.
											// 4K videos go through the video converter with
											// CreateVideoOptions when WindowsCompatibility is set.
											// Everything else is a plain copy of the temp file.
											if (fileNamePattern.AutoHeifToJpg && SupportedFiles.HighEfficiencyImageFormats.Any(e => string.Equals(e, sourceFileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
											{
												_highEfficiencyImageFileConverter.ToJpg(tempTransferFile.FilePath, targetFile.FilePath);
											}
											else if (fileNamePattern.WindowsCompatibility && sourceFileInfo.Is4KVideo && SupportedFiles.VideoFormats.Any(e => string.Equals(e, sourceFileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
											{
												var videoOptions = CreateVideoOptions();
												await _videoConverter.ConvertAsync(tempTransferFile.FilePath, targetFile.FilePath, videoOptions);
											}
											else
											{
												tempTransferFile.CopyTo(targetFile.FilePath, true);
											}
											// DateModified comes from the device's modified date,
											// with the creation date (itself converted against the
											// current time) passed to ToDateTimeOffset. ItemDate
											// is the creation date. The same properties are
											// applied to the live-photo and raw companions.
											var properties = new IO.BasicProperties
											{
												DateModified = sourceFileInfo.ModifiedDate.ToDateTimeOffset(sourceFileInfo.CreateDate.ToDateTimeOffset(DateTime.Now).DateTime),
												ItemDate = sourceFileInfo.CreateDate
											};
											await targetFile.SetBasicPropertiesAsync(properties);
											await SetFileTime(sourceFileInfo, targetFile);
											// The live-photo movie goes straight from the device
											// into the destination folder, without a temp file.
											// Both its device name and its target name are a base
											// name plus the upper-cased MOV extension constant.
											if (sourceFileInfo.IsLivePhoto && fileNamePattern.CopyLivePhotoFiles)
											{
												var movFileName = targetFile.NameWithoutExtension + Constants.MovFileExtension.ToUpper();
												var movTargetFile = await destinationFolderStorage.CreateFileAsync(movFileName);
												var movFileInfo = fileInfo.Clone();
												movFileInfo.Name = fileInfo.NameWithoutExtension + Constants.MovFileExtension.ToUpper();
												await _fileSystem.CopyFileToAsync(_deviceInfo, movFileInfo, movTargetFile.FilePath, _cancellationTokenSource.Token);
												await movTargetFile.SetBasicPropertiesAsync(properties);
												await SetFileTime(sourceFileInfo, movTargetFile);
											}
											if (sourceFileInfo.HasRawImage && fileNamePattern.CopyRawPhotoFiles)
											{
												// The raw companion keeps the raw file's extension
												// but takes the target's base name. The source name
												// is built from the device name with that extension.
												var rawImageFileName = targetFile.NameWithoutExtension + Path.GetExtension(sourceFileInfo.RawFilePath);
												var rawImageTargetFile = await destinationFolderStorage.CreateFileAsync(rawImageFileName);
												var rawImageFileInfo = fileInfo.Clone();
												rawImageFileInfo.Name = fileInfo.NameWithoutExtension + Path.GetExtension(sourceFileInfo.RawFilePath).ToUpper();
												await _fileSystem.CopyFileToAsync(_deviceInfo, rawImageFileInfo, rawImageTargetFile.FilePath, _cancellationTokenSource.Token);
												await rawImageTargetFile.SetBasicPropertiesAsync(properties);
												await SetFileTime(sourceFileInfo, rawImageTargetFile);
											}
											// Marks the matching selected image as copied;
											// FirstOrDefault passes null when no selected model
											// has this Id.
											await SetImageAsCopiedAsync(sourceToCopy.FirstOrDefault(i => i.Id == sourceFileInfo.Id), sourceFileInfo, _cancellationTokenSource.Token);
										}
										// The temp file's size is added for every nonempty copy,
										// including one the limit kept from being written.
										lock (countersLock) transferredSize += props.Size;
									}
									else
									{
										Logging.Information($"PhotosViewModel.CopyToLocalAsync: File {tempTransferFile.FilePath} could not found or is empty. Maybe not found on {_deviceInfo}");
									}
									// The temp file is deleted for each destination folder. An
									// IOException here is only logged, so the copy goes on.
									try
									{
										await tempTransferFile.DeleteAsync();
									}
									catch (IOException e)
									{
										Logging.Error("PhotosViewModel.CopyToLocalAsync IOException", e);
									}
								}
							}
							catch (MobileDeviceException e)
							{
								// Device errors are caught inside the item's lambda, so other
								// items continue, and the shared options are set to a parallelism
								// of one.
								Logging.Error("PhotosViewModel.CopyToLocalAsync MobileDeviceException", e);
								options.MaxDegreeOfParallelism = 1;
							}
							catch (Exception e)
							{
								Logging.Error("PhotosViewModel.CopyToLocalAsync", e);
							}
						});
				}
				catch (Exception e)
				{
					// An exception leaving the parallel loop is logged and only suppresses the
					// rating prompt; the counters are still saved and the result branches below
					// still run.
					Logging.Error(e);
					askForRating = false;
				}
				// Unlicensed runs save the updated counters even after an error, so files already
				// counted stay counted for today.
				if (!isProEdition)
				{
					await _limitationRepository.SaveAsync(photoLimit);
					await _limitationRepository.SaveAsync(videoLimit);
				}
				// Exactly one outcome is shown: a limit notice with total and transferred counts,
				// else a not-found dialog when fewer files were transferred than matched, else the
				// rating prompt. For example, 12 matched and 10 transferred report 2 of 12 not
				// found on the device.
				if (photoLimitReached | videoLimitReached)
				{
					var arguments = new LimitationReachedModel
					{
						TotalItemsToTransfer = databaseSourceToCopy.Count,
						TransferredItems = transferredItems
					};
					_messagingService.Send(new NotificationMessage<LimitationReachedModel>(arguments, Notification.DownloadLimitReached));
				}
				else if (transferredItems < (ulong)databaseSourceToCopy.Count)
				{
					FilesNotFoundDialogMessage = string.Format(_photosResources.GetString("TransferFilesNotFoundDialogMessage"), databaseSourceToCopy.Count - transferredItems,
						databaseSourceToCopy.Count, _deviceInfo.Name);
					AreFilesNotFound = true;
				}
				else if (askForRating)
				{
					AskForRating(sourceToCopy.Count);
				}
			}
			finally
			{
				ResetLoadingProgress();
				Logging.Information("PhotosViewModel.CopyToLocal <=");
			}
		}

		/// <summary>
		/// Uploads the current SelectedImages, not a passed list, to the OneDrive folder given by
		/// directoryInfoModel. It returns at once when there is no folder or no selection. Unlike
		/// CopyToLocalAsync, the run state lives in instance fields, so it outlives the call and
		/// each new call overwrites it.
		/// </summary>
		private async Task CopyToOneDrive(DirectoryInfoModel directoryInfoModel, FileSavePatternModel fileNamePattern)
		{
			Logging.Information("PhotosViewModel.CopyToOneDrive =>");
			try
			{
				if ((directoryInfoModel == null) || (SelectedImages.Count == 0)) return;
				sourceToCopy = new List<ImageModel>(SelectedImages);
				this.fileNamePattern = fileNamePattern;
				ResetLoadingProgress();
				IsLoading = true;
				IsCoping = true;
				// Limitations
				isProEdition = _programLicense.LicenseStatus == LicenseStatus.Confirmed;
				// Same daily counter reset as in CopyToLocalAsync.
				photoLimit = await _limitationRepository.ReadAsync<PhotoDownloadLimitation>();
				if ((DateTime.Today.Subtract(photoLimit.Date).TotalDays) >= 1)
				{
					photoLimit.Date = DateTime.Today;
					photoLimit.Transferred = 0;
				}
				videoLimit = await _limitationRepository.ReadAsync<VideoDownloadLimitation>();
				if ((DateTime.Today.Subtract(videoLimit.Date).TotalDays) >= 1)
				{
					videoLimit.Date = DateTime.Today;
					videoLimit.Transferred = 0;
				}
				// An earlier copy still holding the shared token source is cancelled before the
				// new source replaces it.
				if ((_cancellationTokenSource != null) && !_cancellationTokenSource.IsCancellationRequested) _cancellationTokenSource?.Cancel();
				_cancellationTokenSource = new CancellationTokenSource();
				// The OneDrive storage client is resolved from the Unity container by its
				// registered name.
				oneDriveClient = _container.Resolve<IStorageClient>(RegisteredNames.OneDrive);
				destinationFolder = _autoMapper.Map<DirectoryInfoModel, Net.DirectoryInfo>(directoryInfoModel);
				CopyToOneOnlineStorageFolderText = string.Format(_photosResources.GetString("CopyToOneOnlineStorageFolderText"), sourceToCopy.Count, _photosResources.GetString("CopyOneDrive.Text"), directoryInfoModel.Name);
				startReading = DateTime.UtcNow;
				tempFolder = _systemConfiguration.TempFolder;
				var askForRating = true;
				// Same matching of selected models to stored PhotoFileInfo entries as in
				// CopyToLocalAsync.
				var databaseSourceToCopy = _unfilteredImages.Where(x => sourceToCopy.Contains(x.Value.Item1)).Select(p => p.Value.Item2).ToList();
				photoFileInfos = databaseSourceToCopy;
				FileCopyMaximum = databaseSourceToCopy.Count;
				reTryUpload = new List<Net.FileInfo>();
				photoLimitReached = false;
				videoLimitReached = false;
				transferredItems = 0;
				transferredSize = 0;
				// A second source, cancellationTokenSource, is created here and used only for the
				// album-mode device copy; every other step uses _cancellationTokenSource.
				cancellationTokenSource = new CancellationTokenSource();
				options = new ParallelOptions
				{
					MaxDegreeOfParallelism = _settings.MaxDegreeOfDeviceAccessParallelism,
					CancellationToken = _cancellationTokenSource.Token
				};
				Logging.Debug($"PhotosViewModel.CopyToOneDrive copy; Parallelism:{options.MaxDegreeOfParallelism}; Token cancelled:{options.CancellationToken.IsCancellationRequested}");
				// _albumDestinationFolders is emptied so that folders from an earlier run are not
				// reused.
				_albumDestinationFolders.Clear();
				// Entries are grouped by Path, and only the first entry of each group is handled,
				// so three entries sharing a path lead to one upload.
				await databaseSourceToCopy.GroupBy(p => p.Path).ParallelForEachAsync(options,
					async group =>
					{
						try
						{
							var sourceFileInfo = group.FirstOrDefault();
							if (sourceFileInfo == null) return;
							var fileInfo = _autoMapper.Map<PhotoFileInfo, MobileDevice.FileInfo>(sourceFileInfo);
							// Into the album folders of the photo: the callback of PhotosViewModel.BufferedOneDriveUpload.
							if (fileNamePattern.PhotoInAlbum)
							{
								// In album mode the file is handed to CopyFilesToAsync with the
								// CopyToOneDrive overload as callback, and nothing else in this
								// lambda runs for it.
								await _fileSystem.CopyFilesToAsync(_deviceInfo, new[] { fileInfo }, CopyToOneDrive, cancellationTokenSource.Token);
								return;
							}
							// Same estimate as in CopyToLocalAsync; before the first counted file
							// the result is infinity or NaN and no estimate is shown.
							var restime = DateTime.UtcNow.Subtract(startReading).TotalSeconds / FileCopyValue * (FileCopyMaximum - FileCopyValue);
							if (!(double.IsInfinity(restime) || double.IsNaN(restime)))
							{
								if (restime > 60)
								{
									StartCopyToOnlineStorageDelaying();
								}
								var timeremaining = TimeSpan.FromSeconds(restime).ToDynamicString(CultureInfo.CurrentUICulture);
								RestCopyRuntime = string.Format(_photosResources.GetString("FinishIn"), timeremaining);
							}
							// The temp name is the source base name, an underscore, the GUID's 32
							// hex digits without dashes and the zip extension constant, so
							// parallel items get distinct temp files.
							var tempLocalCopy = await tempFolder.CreateFileAsync($"{Path.GetFileNameWithoutExtension(sourceFileInfo.Name)}_{Guid.NewGuid().ToString().Replace("-", "")}{Constants.ZipFileExtension}");
							await _fileSystem.CopyFileToAsync(_deviceInfo, fileInfo, tempLocalCopy.FilePath, _cancellationTokenSource.Token);
							var props = await tempLocalCopy.GetBasicPropertiesAsync();
							// An empty or missing temp copy is only logged; this method raises no
							// not-found dialog.
							if ((props.Size != 0L) && await tempLocalCopy.ExistsAsync())
							{
								// Same unlicensed daily counting as in CopyToLocalAsync, checked
								// before any upload.
								if (!isProEdition)
								{
									if (SupportedFiles.ImageFormats.Any(e => string.Equals(e, sourceFileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
									{
										if (photoLimit.Transferred >= photoLimit.MaxItemsPerDay) photoLimitReached = true;
										else photoLimit.Transferred++;
									}
									else
									{
										if (SupportedFiles.VideoFormats.Any(e => string.Equals(e, sourceFileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
										{
											if (videoLimit.Transferred >= videoLimit.MaxItemsPerDay) videoLimitReached = true;
											else videoLimit.Transferred++;
										}
									}
								}
								if (!photoLimitReached && !videoLimitReached)
								{
									ICollection<Net.FileInfo> targetFiles;
									if (fileNamePattern.AutoHeifToJpg && SupportedFiles.HighEfficiencyImageFormats.Any(e => string.Equals(e, sourceFileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
									{
										// The converted JPG goes into the target name list and is
										// what the upload below reads.
										var tempLocalConvertedCopy = await _systemConfiguration.TempFolder.CreateFileAsync(Path.GetFileNameWithoutExtension(sourceFileInfo.Name) + Constants.JpgFileExtension);
										_highEfficiencyImageFileConverter.ToJpg(tempLocalCopy.FilePath, tempLocalConvertedCopy.FilePath);
										targetFiles = new[] { await CopyToNetFileInfo(tempLocalConvertedCopy, tempLocalConvertedCopy, fileNamePattern) };
										tempLocalCopy = tempLocalConvertedCopy;
									}
									else
									{
										if (fileNamePattern.WindowsCompatibility && sourceFileInfo.Is4KVideo && SupportedFiles.VideoFormats.Any(e => string.Equals(e, sourceFileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
										{
											var videoOptions = CreateVideoOptions();
											var tempLocalConvertedCopy = await _systemConfiguration.TempFolder.CreateFileAsync(Path.GetFileNameWithoutExtension(sourceFileInfo.Name) + Constants.Mp4FileExtension);
											await _videoConverter.ConvertAsync(tempLocalCopy.FilePath, tempLocalConvertedCopy.FilePath, videoOptions);
											targetFiles = new[] { await CopyToNetFileInfo(tempLocalConvertedCopy, tempLocalConvertedCopy, fileNamePattern) };
											tempLocalCopy = tempLocalConvertedCopy;
										}
										else
										{
											targetFiles = new[] { await CopyToNetFileInfo(tempLocalCopy, tempLocalCopy, fileNamePattern) };
										}
									}
									// targetFiles holds exactly one entry in every branch above.
									// The loop body covers the upload, the dates, the companions
									// and marking the file as copied.
									foreach (var targetFile in targetFiles)
									{
										// transferredItems grows before the upload, so a target
										// that fails and goes to the retry list still counts.
										transferredItems++;
										// Each upload reports its file's position in the batch, so
										// the progress bar counts files of that upload.
										// transferredSize grows by the file's length once it is sent.
										var progress = new Progress<ProgressInfo>(info =>
										{
											FileCopyMaximum = info.Max;
											FileCopyValue = info.Value;
											if (FileCopyValue >= FileCopyMaximum)
											{
												transferredSize +=
													targetFile.Length;
											}
										});
										// CheckBeginInvokeOnUI runs the status update on the UI
										// thread, directly when already there and queued
										// otherwise. The text shows the device base name, the
										// target path, the bytes so far and the count.
										DispatcherHelper.CheckBeginInvokeOnUI(() =>
										{
											FileCopyName = $"'{fileInfo.NameWithoutExtension}' => '{targetFile.Path}' ({transferredSize.ToFileSizeFormat()}) ({transferredItems} / {FileCopyMaximum})";
										});
										// The bar restarts at 0 of 1 before each upload; the
										// progress callback then replaces both values with those
										// reported by the upload.
										FileCopyValue = 0;
										FileCopyMaximum = 1;
										var newTargetFile = await oneDriveClient.UploadFileAsync(destinationFolder, tempLocalCopy.FilePath, targetFile, progress,
											_cancellationTokenSource.Token, false, !fileNamePattern.OverwriteSameFile);
										// A null result from UploadFileAsync puts the target into
										// reTryUpload, and continue skips the dates, the
										// companions and marking as copied for it.
										if (newTargetFile is null)
										{
											reTryUpload.Add(targetFile);
											continue;
										}
										var properties = new Net.BasicProperties
										{
											DateModified = sourceFileInfo.ModifiedDate.ToDateTimeOffset(sourceFileInfo.CreateDate.ToDateTimeOffset(DateTime.Now).DateTime),
											ItemDate = sourceFileInfo.CreateDate
										};
										await newTargetFile.SetBasicPropertiesAsync(properties);
										await SetFileTime(sourceFileInfo, newTargetFile);
										if (sourceFileInfo.IsLivePhoto && fileNamePattern.CopyLivePhotoFiles)
										{
											// The live-photo movie is looked up on the device by
											// the photo's path with the MOV extension. It is
											// uploaded only if an entry is found and it is not a
											// directory.
											var movFileInfo = await _fileSystem.FindItemOfTypeAsync(_deviceInfo, Path.ChangeExtension(fileInfo.GetAbsoluteFilePath(), Constants.MovFileExtension.ToUpper()), typeof(PhotoFileInfo));
											if ((movFileInfo != null) && !movFileInfo.IsDirectory)
											{
												var movTargetFile = targetFile;
												var movProgress = new Progress<ProgressInfo>(info =>
												{
													FileCopyMaximum = info.Max;
													FileCopyValue = info.Value;
													if (FileCopyValue >= FileCopyMaximum)
													{
														transferredSize +=
															targetFile.Length;
													}
												});
												// The movie is copied from the device into a temp
												// file and uploaded under the target name plus the
												// upper-cased MOV extension.
												var movTempTransferFile = await _systemConfiguration.TempFolder.CreateFileAsync(movFileInfo.Name);
												await _fileSystem.CopyFileToAsync(_deviceInfo, movFileInfo, movTempTransferFile.FilePath, _cancellationTokenSource.Token);
												movTargetFile = await CopyToNetFileInfo(movTempTransferFile, movTempTransferFile, fileNamePattern);
												movTargetFile.Name = targetFile.Name + Constants.MovFileExtension.ToUpper();
												var movFile = await oneDriveClient.UploadFileAsync(destinationFolder, movTempTransferFile.FilePath, movTargetFile,
													movProgress, _cancellationTokenSource.Token, false, !fileNamePattern.OverwriteSameFile);
												// A failed movie upload is queued for retry, and
												// continue skips the raw companion and marking as
												// copied.
												if (movFile is null)
												{
													reTryUpload.Add(movTargetFile);
													continue;
												}
												await movFile.SetBasicPropertiesAsync(properties);
												await SetFileTime(movFileInfo, movFile);
											}
										}
										if (sourceFileInfo.HasRawImage && fileNamePattern.CopyRawPhotoFiles)
										{
											// The raw companion is found on the device by
											// RawFilePath and uploaded under the target name plus
											// the raw file's upper-cased extension. A failed
											// upload is queued and skips marking as copied.
											var oldFileInfo = await _fileSystem.FindItemOfTypeAsync(_deviceInfo, sourceFileInfo.RawFilePath, typeof(PhotoFileInfo));
											if ((oldFileInfo != null) && !oldFileInfo.IsDirectory)
											{
												var oldTargetFile = targetFile;
												var oldProgress = new Progress<ProgressInfo>(info =>
												{
													FileCopyMaximum = info.Max;
													FileCopyValue = info.Value;
													if (FileCopyValue >= FileCopyMaximum)
													{
														transferredSize +=
															targetFile.Length;
													}
												});
												var oldTempTransferFile = await _systemConfiguration.TempFolder.CreateFileAsync(oldFileInfo.Name);
												await _fileSystem.CopyFileToAsync(_deviceInfo, oldFileInfo, oldTempTransferFile.FilePath, _cancellationTokenSource.Token);
												oldTargetFile = await CopyToNetFileInfo(oldTempTransferFile, oldTempTransferFile, fileNamePattern);
												oldTargetFile.Name = targetFile.Name + Path.GetExtension(sourceFileInfo.RawFilePath).ToUpper();
												var newOldTargetFile = await oneDriveClient.UploadFileAsync(destinationFolder, oldTempTransferFile.FilePath, oldTargetFile,
													oldProgress, _cancellationTokenSource.Token, false, !fileNamePattern.OverwriteSameFile);
												if (newOldTargetFile is null)
												{
													reTryUpload.Add(oldTargetFile);
													continue;
												}
												await newOldTargetFile.SetBasicPropertiesAsync(properties);
												await SetFileTime(sourceFileInfo, newOldTargetFile);
											}
										}
										// Reached only after every upload for this target returned
										// a file.
										await SetImageAsCopiedAsync(sourceToCopy.FirstOrDefault(i => i.Id == sourceFileInfo.Id), sourceFileInfo, _cancellationTokenSource.Token);
									}
								}
							}
							else
							{
								Logging.Information($"PhotosViewModel.CopyToOneDrive: File {fileInfo.Path} could not found or is empty. Maybe not found on {_deviceInfo}");
							}
						}
						catch (MobileDeviceException e)
						{
							Logging.Error("PhotosViewModel.CopyToOneDrive MobileDeviceException", e);
							// As in the local copy, the error stays inside this item's lambda and
							// the shared options drop to a parallelism of one.
							options.MaxDegreeOfParallelism = 1;
						}
						catch (Exception e)
						{
							Logging.Error("PhotosViewModel.CopyToOneDrive", e);
						}
					});
				// Retry
				await oneDriveClient.UploadFilesAsync(destinationFolder, reTryUpload, info =>
				{
				}, _cancellationTokenSource.Token);
				// Limitations
				if (!isProEdition)
				{
					// After the queued uploads are retried in one UploadFilesAsync call with an
					// empty progress callback, unlicensed runs save their counters.
					await _limitationRepository.SaveAsync(photoLimit);
					await _limitationRepository.SaveAsync(videoLimit);
				}
				// Without a limit hit the rating prompt follows, since askForRating stays true in
				// this method.
				if (photoLimitReached | videoLimitReached)
				{
					var arguments = new LimitationReachedModel
					{
						TotalItemsToTransfer = databaseSourceToCopy.Count,
						TransferredItems = transferredItems
					};
					_messagingService.Send(new NotificationMessage<LimitationReachedModel>(arguments, Notification.DownloadLimitReached));
				}
				else if (askForRating)
				{
					AskForRating(sourceToCopy.Count);
				}
			}
			finally
			{
				// Runs on every exit, including the early return, so the loading state never stays
				// set.
				ResetLoadingProgress();
				Logging.Information("PhotosViewModel.CopyToOneDrive <=");
			}
		}
	}
}
