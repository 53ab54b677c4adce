/*
 * Scans fixed photo folders on a connected device and builds a PhotoFileInfo for each media item,
 * keyed by a Guid derived from the file's absolute path, then reconciles those items with a local
 * photo repository. LoadAsync stores the cancellation token, restarts the background thumbnail
 * loop if it has finished, and runs LoadImagesAsync. That method reads the cached repository
 * records, searches each folder while raising progress events, and fills _photoFileInfos. It then
 * merges the device's photo database into the cached records, deletes those not found on the
 * device, and saves the rest. The background loop polls the queue that QueueThumbnailLoading
 * fills, downloads and crops those thumbnails in parallel, and raises ThumbnailLoaded for each one
 * that arrives non-empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Evrefen.App;
using Evrefen.App.Extensions;
using Evrefen.Caching;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.IO;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Mapper;
using Evrefen.Media;
using Evrefen.MobileDevice;
using Claunia.PropertyList;
using Unity;
using FileInfo = Evrefen.MobileDevice.FileInfo;
using DirectoryInfo = Evrefen.MobileDevice.DirectoryInfo;
using Orientation = Evrefen.iDeviceManager.Data.Orientation;

namespace Evrefen.iDeviceManager
{
    public sealed partial class DevicePhotoProvider
    {
        private readonly IUnityContainer _container;
        private readonly ILogging _logging;
        private readonly IImageCrop _imageCrop;
        /// <summary>
        /// Pending thumbnail requests keyed by device thumbnail path; the loop snapshots the values
        /// and later removes them by the same key.
        /// </summary>
        private readonly IDictionary<string, PhotoFileInfo> _thumbnailsPriorityLoad = new ConcurrentDictionary<string, PhotoFileInfo>();
        /// <summary>
        /// Every item from the current scan, keyed by id. QueueThumbnailLoading resolves ids
        /// through it, and UpdateLocalPhotoDatabase treats cached records whose ids are absent from
        /// it as deleted.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, PhotoFileInfo> _photoFileInfos = new ConcurrentDictionary<Guid, PhotoFileInfo>();
        /// <summary>
        /// Starts with its count at 1 of a maximum of 1. QueueThumbnailLoading blocks on its
        /// AvailableWaitHandle, which is signaled only while the count is above zero.
        /// </summary>
        private readonly SemaphoreSlim _thumbnailPriorityLoadLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Set by LoadAsync and read fresh on each use, so a token passed to a later load also
        /// governs the already running loop. Until the first load it holds the default token, which
        /// cannot be cancelled.
        /// </summary>
        private CancellationToken _cancellationToken;
        private Task _thumbnailLoaderTask;
        private DeviceInfo _deviceInfo;
        private PhotosPageSettings _photosPageSettings;
        private ICache _memoryCache;
        private IFileSystem _fileSystem;

        public event EventHandler<EventArgs> Loading;

        public event EventHandler<EventArgs> Loaded;

        public event EventHandler<Progress2EventArgs<string>> FolderImportProgress;

        public event EventHandler<Progress2EventArgs<PhotoFileInfo>> FileImportProgress;

        public event EventHandler<EventArgs<PhotoFileInfo>> ThumbnailLoaded;

        public event EventHandler<EventArgs> DatabaseUpdated;

        public event EventHandler<EventArgs<string>> Searching;

        /// <summary>
        /// The loop starts at once, but _photoFileInfos is empty until a load has run.
        /// QueueThumbnailLoading therefore queues nothing before then, and the loop only idles
        /// until LoadImagesAsync has resolved the settings, cache and file system it uses.
        /// </summary>
        public DevicePhotoProvider(IUnityContainer container, ILogging logging)
        {
            _container = container;
            _logging = logging;
            _imageCrop = container.Resolve<IImageCrop>();

            // start in background
            _thumbnailLoaderTask = Task.Run(ThumbnailLoaderAsync);
        }

        /// <summary>
        /// The loop ends once a token is cancelled. It is restarted here only if it has completed,
        /// so repeated loads keep a single loop. The returned task also covers the database update.
        /// </summary>
        public async Task LoadAsync(CancellationToken token)
        {
            _cancellationToken = token;
            if (_thumbnailLoaderTask.IsCompleted)
            {
                _thumbnailLoaderTask = Task.Run(ThumbnailLoaderAsync);
            }

            await LoadImagesAsync();
        }

        /// <summary>
        /// Ids are walked in reverse, and an id that is not in the current scan is skipped.
        /// </summary>
        public void QueueThumbnailLoading(IEnumerable<Guid> ids)
        {
            _thumbnailPriorityLoadLock.AvailableWaitHandle.WaitOne();
            foreach (var id in ids.Reverse())
            {
                if (_photoFileInfos.TryGetValue(id, out var photo))
                {
                    _thumbnailsPriorityLoad.AddIfNotExists(photo.Thumbnail.Path, photo);
                }
            }
        }

        #region Events

        private void OnLoading(EventArgs e) => Loading?.Invoke(this, e);

        private void OnLoaded(EventArgs e) => Loaded?.Invoke(this, e);

        private void OnThumbnailLoaded(EventArgs<PhotoFileInfo> e) => ThumbnailLoaded?.Invoke(this, e);

        private void OnDatabaseUpdated(EventArgs e) => DatabaseUpdated?.Invoke(this, e);

        private void OnFileImportProgress(Progress2EventArgs<PhotoFileInfo> e) => FileImportProgress?.Invoke(this, e);

        private void OnFolderImportProgress(Progress2EventArgs<string> e) => FolderImportProgress?.Invoke(this, e);

        private void OnSearching(EventArgs<string> e) => Searching?.Invoke(this, e);

        #endregion Events

        /// <summary>
        /// Loading is raised first. Loaded is raised in the finally block only when not cancelled,
        /// even if the scan threw. The database update comes after that.
        /// </summary>
        private async Task LoadImagesAsync()
        {
            OnLoading(EventArgs.Empty);
            // Stays null if resolving services or reading the repository throws, and
            // UpdateLocalPhotoDatabase then returns without changing the database.
            IDictionary<Guid, PhotoFileInfo> cachedPhotoFileInfos = null;
            try
            {
                _fileSystem = _container.Resolve<IFileSystem>();
                // Forwards each search hit as a Searching event while the folders are scanned. It
                // is detached in the finally block.
                _fileSystem.FileFound += FileSystemOnFileFound;
                _photosPageSettings = _container.Resolve<PhotosPageSettings>();
                _memoryCache = _container.Resolve<ICache>();

                _deviceInfo = _container.Resolve<DeviceInfo>();
                // Cached records are read before the scan so their stored dates and metadata can
                // be carried onto the freshly built items.
                cachedPhotoFileInfos = await LoadLocalPhotoFileInfos();

                var directories = GetPhotoDirectoriesAsync();
                var directoryCount = directories.Length;
                var thumbnailBaseFileInfo = await GetThumbnailFileNameAsync();
                var allPhotoFiles = new List<FileInfo>();
                // load all photos
                for (var directoryIndex = 0; directoryIndex < directoryCount; directoryIndex++)
                {
                    var directory = directories[directoryIndex];
                    // Folder progress is 1-based, for example 1 of 3 for /DCIM, and carries the
                    // folder name without slashes.
                    var progress = new Progress2EventArgs<string>(directoryIndex + 1, directoryCount, 0)
                    {
                        Data = directory.Name.Trim('/')
                    };
                    OnFolderImportProgress(progress);
                    allPhotoFiles.AddRange(await GetPhotoFilesAsync(directory));
                }

                // Files are sorted newest first and grouped by folder plus base name, so an image
                // and a video sharing a base name in one folder become one item. LINQ GroupBy
                // keeps the order of first occurrence, so the groups stay newest first.
                var normalizedPhotoFiles = allPhotoFiles
                    .OrderByDescending(p => p.CreateDate)
                    .GroupBy(i => $"{i.Path}/{i.NameWithoutExtension}")
                    .ToArray();
                var fileCount = normalizedPhotoFiles.Length;
                var fileIndex = 0;
                foreach (var photoFileInfos in normalizedPhotoFiles)
                {
                    fileIndex++;
                    // Files in a group are sorted by extension and the first one is the item's
                    // primary file. For example, with HEIC and MOV the HEIC comes first and the
                    // MOV is checked as the live-photo video. Only the second file is checked.
                    var fileInfos = photoFileInfos.OrderBy(i => i.Extension).ToArray();
                    var photoFile = fileInfos.First();
                    var isLivePhoto = photoFileInfos.Count() > 1 && IsVideoOfLivePhoto(photoFile, fileInfos.Skip(1).First());

                    // Each item gets its own clone of the base thumbnail descriptor. Its path is
                    // the V2 thumbnail root followed by the primary file's absolute path, so each
                    // photo maps to its own thumbnail location.
                    var thumbnailFile = (Data.FileInfo)thumbnailBaseFileInfo.Clone();
                    thumbnailFile.Path = "/PhotoData/Thumbnails/V2" + photoFile.GetAbsoluteFilePath();

                    // The same path-derived id is the key into cachedPhotoFileInfos and
                    // _photoFileInfos, which is how a device file is matched with its stored
                    // record.
                    var id = photoFile.GetAbsoluteFilePath().ToGuid();
                    var createDate = photoFile.CreateDate;
                    var modifiedDate = photoFile.ModifiedDate;
                    // A cached record overrides the device's create and modified dates. Without
                    // one, the metadata below falls back to zero, false, null and a top-left
                    // orientation.
                    if (cachedPhotoFileInfos.TryGetValue(id, out var photoInfo))
                    {
                        createDate = photoInfo.CreateDate;
                        modifiedDate = photoInfo.ModifiedDate;
                    }

                    var photoFileInfo = new PhotoFileInfo
                    {
                        Id = id,
                        Name = photoFile.Name,
                        Length = photoFile.Length,
                        Path = photoFile.Path,
                        CreateDate = createDate,
                        ModifiedDate = modifiedDate,
                        MediaFormat = ParseMediaFormatType(photoFile),
                        Thumbnail = thumbnailFile,
                        IsLivePhoto = isLivePhoto,

                        Height = photoInfo?.Height ?? 0,
                        Width = photoInfo?.Width ?? 0,
                        Orientation = photoInfo?.Orientation ?? Orientation.ImageROW1LEFTCOL1TOP,
                        CopiedDate = photoInfo?.CopiedDate,
                        Duration = photoInfo?.Duration ?? 0,
                        ImportedBy = photoInfo?.ImportedBy,
                        Latitude = photoInfo?.Latitude ?? 0,
                        Longitude = photoInfo?.Longitude ?? 0,
                        RawFilePath = photoInfo?.RawFilePath,
                        HasRawImage = photoInfo?.HasRawImage ?? false,
                        MarkedAsDeleted = photoInfo?.MarkedAsDeleted ?? false
                    };
                    if (photoInfo?.InAlbums != null)
                    {
                        foreach (var inAlbum in photoInfo.InAlbums)
                        {
                            photoFileInfo.InAlbums.Add(inAlbum);
                        }
                    }

                    try
                    {
                        // Checked once per file. Breaking here leaves the remaining files out of
                        // _photoFileInfos, and because the token is cancelled, both Loaded and the
                        // database update are skipped.
                        if (_cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        // Makes sure a local thumbnail file exists under the per-device folder.
                        // Whether it already has content is only logged here; the download happens
                        // later in the thumbnail loop.
                        var localThumbnailFile = await GetOrCreateLocalThumbnailFileAsync(thumbnailFile);
                        var localExists = await ExistsLocalFileAsync(localThumbnailFile);
                        _logging.Debug($"DevicePhotoProvider.LoadImagesAsync thumbnail:{photoFileInfo.Thumbnail}; local exists:{localExists}; local path:{localThumbnailFile.FilePath}");

                        // A repeated id replaces the earlier entry. A file whose processing throws
                        // is still added in the catch below, so the database sync keeps its
                        // entry.
                        _photoFileInfos.AddOrUpdate(id, photoFileInfo, (guid, info) => photoFileInfo);
                        var progress = new Progress2EventArgs<PhotoFileInfo>(fileIndex, fileCount, 0) { Data = photoFileInfo };
                        OnFileImportProgress(progress);
                    }
                    catch (Exception e)
                    {
                        _logging.Error(e);
                        // A file is kept even when thumbnail preparation failed. Otherwise its
                        // cached record would count as deleted in UpdateLocalPhotoDatabase.
                        _photoFileInfos.AddOrUpdate(id, photoFileInfo, (guid, info) => photoFileInfo);
                    }
                }
            }
            catch (Exception e)
            {
                _logging.Error(e);
            }
            finally
            {
                // Detaches the handler so a later load does not forward search hits twice.
                _fileSystem.FileFound -= FileSystemOnFileFound;
                if (!_cancellationToken.IsCancellationRequested)
                {
                    OnLoaded(EventArgs.Empty);
                }
            }

            // update local database
            await UpdateLocalPhotoDatabase(cachedPhotoFileInfos);
        }

        private void FileSystemOnFileFound(object sender, ItemFoundEventArgs e)
        {
            OnSearching(new EventArgs<string>(e.ItemName));
        }

        /// <summary>
        /// A pair is a live photo when both files have the same base name and the second file's
        /// extension equals the MOV extension, compared case-insensitively.
        /// </summary>
        private static bool IsVideoOfLivePhoto(FileInfo imgFile, FileInfo movFile)
        {
            if (imgFile.NameWithoutExtension != movFile.NameWithoutExtension)
            {
                return false;
            }

            return string.Equals(movFile.Extension, FileExtensions.MovFileExtension, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Returns three fixed roots in this order: /DCIM, /PhotoData/CPLAssets and
        /// /PhotoData/CMMAssets. The string arrays paired with them are dropped by the final
        /// Select, so the "Apple" entry has no effect on the search.
        /// </summary>
        private DirectoryInfo[] GetPhotoDirectoriesAsync()
        {
            var dirs = new List<Tuple<DirectoryInfo, string[]>>();

            var dcim = new DirectoryInfo
            {
                Name = "/DCIM"
            };
            dirs.Add(new Tuple<DirectoryInfo, string[]>(dcim, new[] { "Apple" }));

            var cplAssets = new DirectoryInfo
            {
                Name = "/PhotoData/CPLAssets"
            };
            dirs.Add(new Tuple<DirectoryInfo, string[]>(cplAssets, default));

            var cmmAssets = new DirectoryInfo
            {
                Name = "/PhotoData/CMMAssets"
            };
            dirs.Add(new Tuple<DirectoryInfo, string[]>(cmmAssets, default));

            return dirs.Select(o => o.Item1).ToArray();
        }

        private async Task<IList<FileInfo>> GetPhotoFilesAsync(DirectoryInfo directory)
        {
            var allPhotoFiles = new List<FileInfo>();

            // One search per folder covers every supported image and video format, and it honours
            // the load's cancellation token.
            var searchPhotoFileTask = _fileSystem.SearchFilesAsync(_deviceInfo, directory, SupportedFiles.ImageFormats.Concat(SupportedFiles.VideoFormats).ToArray(), _cancellationToken);

            allPhotoFiles.AddRange(await searchPhotoFileTask);

            return allPhotoFiles;
        }

        /// <summary>
        /// The extension is lower-cased and compared ordinally with each constant. JPEG and JPG
        /// both give jpg, and a null or unknown extension gives unset.
        /// </summary>
        private static MediaFormat ParseMediaFormatType(FileInfo photo)
        {
            var extension = photo.Extension?.ToLower();
            if (string.Equals(extension, FileExtensions.GifFileExtension))
            {
                return MediaFormat.gif;
            }

            if (string.Equals(extension, FileExtensions.HeicFileExtension))
            {
                return MediaFormat.heic;
            }

            if (string.Equals(extension, FileExtensions.JpegFileExtension))
            {
                return MediaFormat.jpg;
            }

            if (string.Equals(extension, FileExtensions.JpgFileExtension))
            {
                return MediaFormat.jpg;
            }

            if (string.Equals(extension, FileExtensions.Mp4FileExtension))
            {
                return MediaFormat.mp4;
            }

            if (string.Equals(extension, FileExtensions.PngFileExtension))
            {
                return MediaFormat.png;
            }

            if (string.Equals(extension, FileExtensions.MovFileExtension))
            {
                return MediaFormat.mov;
            }

            if (string.Equals(extension, FileExtensions.AviFileExtension))
            {
                return MediaFormat.avi;
            }

            if (string.Equals(extension, FileExtensions.DngFileExtension))
            {
                return MediaFormat.dng;
            }

            if (string.Equals(extension, FileExtensions.RawFileExtension))
            {
                return MediaFormat.raw;
            }

            if (string.Equals(extension, FileExtensions.HevcFileExtension))
            {
                return MediaFormat.hevc;
            }

            return MediaFormat.unset;
        }

        /// <summary>
        /// While no requests are pending, the loop sleeps half a second between checks. Cancelling
        /// during that delay throws, which is logged, after which the while condition ends the
        /// loop.
        /// </summary>
        private async Task ThumbnailLoaderAsync()
        {
            while (!_cancellationToken.IsCancellationRequested)
            {
                var processingQueue = new Queue<PhotoFileInfo>();
                try
                {
                    // The current values are copied into a local queue, so requests added while
                    // this batch loads are not part of it.
                    if (_thumbnailsPriorityLoad.Any())
                    {
                        foreach (var photo in _thumbnailsPriorityLoad.Values)
                        {
                            processingQueue.Enqueue(photo);
                        }
                    }
                    else
                    {
                        await Task.Delay(TimeSpan.FromSeconds(0.5), _cancellationToken);
                        continue;
                    }

                    await LoadThumbnailsAsync(processingQueue);
                }
                catch (Exception e)
                {
                    _logging.Error(e);
                    // On cancellation, the removal below is skipped and the next while check
                    // exits.
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        continue;
                    }
                }

                // Only the items taken in this pass are removed, by thumbnail path, also when the
                // pass failed, unless loading was cancelled. Requests queued while the batch was
                // loading remain for the next pass.
                foreach (var photo in processingQueue)
                {
                    _thumbnailsPriorityLoad.Remove(photo.Thumbnail.Path);
                }
            }
        }

        private async Task LoadThumbnailsAsync(IEnumerable<PhotoFileInfo> models)
        {
            // Concurrency is limited by the page setting for device access, and the load's token
            // cancels the batch.
            var parallelOptions = new ParallelOptions
            {
                MaxDegreeOfParallelism = _photosPageSettings.MaxDegreeOfDeviceAccessParallelism,
                CancellationToken = _cancellationToken
            };

            await models.ParallelForEachAsync(parallelOptions, LoadThumbnailAsync);
        }

        /// <summary>
        /// The cache holds only thumbnails that were recently not found. A hit means the photo
        /// failed within the last minute, so no copy is attempted.
        /// </summary>
        private async Task LoadThumbnailAsync(PhotoFileInfo photo)
        {
            var cacheKey = CreateCacheKey(photo);
            var cachedThumbnailNotExists = await _memoryCache.GetAsync<PhotoFileInfo>(cacheKey);
            if (cachedThumbnailNotExists != null)
            {
                return;
            }

            // Copies the thumbnail from the device and crops it before its presence is checked.
            var localThumbFile = await DownloadThumbnailAsync(photo);

            var exists = await ExistsLocalFileAsync(localThumbFile);
            if (exists)
            {
                OnThumbnailLoaded(new EventArgs<PhotoFileInfo>(photo));
            }
            else
            {
                // 1 minutes
                await _memoryCache.PutAsync(cacheKey, photo, DateTimeOffset.Now.AddMinutes(1));
            }
        }

        /// <summary>
        /// Copies the device thumbnail into the local file, crops it in place, and then fetches the
        /// file again by path so the result reflects the copied and cropped content.
        /// </summary>
        private async Task<StorageFile> DownloadThumbnailAsync(PhotoFileInfo photo)
        {
            var localThumbnailFile = await GetOrCreateLocalThumbnailFileAsync(photo.Thumbnail);
            var mobileFile = new FileInfo
            {
                Path = photo.Thumbnail.Path,
                Name = photo.Thumbnail.Name
            };
            await _fileSystem.CopyFileToAsync(_deviceInfo, mobileFile, localThumbnailFile.FilePath, _cancellationToken);
            await CropThumbnailAsync(localThumbnailFile, _cancellationToken);

            return await StorageFile.GetFileFromPathAsync(localThumbnailFile.FilePath);
        }

        /// <summary>
        /// The device path is turned into a relative Windows path and created as nested folders
        /// under the device's thumbnail folder, which is chosen by UUID. For example, /a/b becomes
        /// a\b, and the file inside is named after the thumbnail.
        /// </summary>
        private async Task<StorageFile> GetOrCreateLocalThumbnailFileAsync(Data.FileInfo thumbnailFilePath)
        {
            var folder = await _photosPageSettings.GetOrCreateThumbnailFolderAsync(_deviceInfo.UUID);

            var path = thumbnailFilePath.Path.Replace('/', '\\');
            if (path.StartsWith("\\"))
            {
                path = path.Remove(0, 1);
            }

            var thumbFolder = await folder.CreateFolderAsync(path, true);
            return await thumbFolder.CreateFileAsync(thumbnailFilePath.Name);
        }

        /// <summary>
        /// A null file, a missing file or a file of size zero all count as absent, so an empty
        /// placeholder is not mistaken for a downloaded thumbnail.
        /// </summary>
        private async Task<bool> ExistsLocalFileAsync(StorageFile file)
        {
            if (file == null || !await file.ExistsAsync())
            {
                return false;
            }

            // if file is exists and file size == 0 chek was invalid!!!
            var properties = await file.GetBasicPropertiesAsync();
            if (properties.Size == 0)
            {
                return false;
            }

            return true;
        }

        private string CreateCacheKey(PhotoFileInfo model)
        {
            // The key uses the string form of the thumbnail descriptor, so it matches only items
            // whose thumbnails format the same way.
            return $"DevicePhotoProvider~ThbNotFound~{model.Thumbnail}";
        }

        /// <summary>
        /// Crops to 320 by 240. Errors are logged and swallowed, so a failed crop still leaves the
        /// copied file in place.
        /// </summary>
        private async Task CropThumbnailAsync(StorageFile localThumbnailFile, CancellationToken token)
        {
            try
            {
                if (!File.Exists(localThumbnailFile.FilePath))
                {
                    return;
                }

                var cropSize = new Size(320, 240);

                await _imageCrop.CropAsync(localThumbnailFile.FilePath, cropSize, token);
            }
            catch (Exception e)
            {
                _logging.Error(e);
            }
        }

        /// <summary>
        /// Keyed by id, so only one record per id survives even if the repository returns
        /// duplicates.
        /// </summary>
        private async Task<IDictionary<Guid, PhotoFileInfo>> LoadLocalPhotoFileInfos()
        {
            var repository = _container.Resolve<IPhotoRepository>();

            var databasePhotosDict = new Dictionary<Guid, PhotoFileInfo>();
            var localPhotos = await repository.LoadAsync(_cancellationToken);
            foreach (var photoFileInfo in localPhotos)
            {
                databasePhotosDict.AddIfNotExists(photoFileInfo.Id, photoFileInfo);
            }

            return databasePhotosDict;
        }

        /// <summary>
        /// Device database records update the cached records with the same id through
        /// PhotoFileInfoMerger. Cached records whose id was not found in this scan are deleted, and
        /// the remaining cached records are saved, so items found only on the device are not saved
        /// here. DatabaseUpdated is raised on every path, including early returns and errors.
        /// </summary>
        private async Task UpdateLocalPhotoDatabase(IDictionary<Guid, PhotoFileInfo> cachedPhotoFileInfos)
        {
            try
            {
                if (cachedPhotoFileInfos == null)
                {
                    return;
                }

                if (_cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // After three failed attempts this returns an empty list. Nothing is merged then,
                // but deletion and saving still run.
                var mobilePhotos = await LoadMobilePhotoFileInfosAsync();

                var repository = _container.Resolve<IPhotoRepository>();

                var photoFileInfoMerger = new PhotoFileInfoMerger();
                foreach (var mobilePhoto in mobilePhotos)
                {
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    if (cachedPhotoFileInfos.TryGetValue(mobilePhoto.Id, out var localPhoto))
                    {
                        photoFileInfoMerger.Merge(mobilePhoto, localPhoto);
                    }
                }

                var itemsToDelete = new List<PhotoFileInfo>();
                // A cancellation here stops the scan partway, so only the stale records found so
                // far are deleted.
                foreach (var cachedPhotoInfo in cachedPhotoFileInfos)
                {
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    if (!_photoFileInfos.ContainsKey(cachedPhotoInfo.Key))
                    {
                        itemsToDelete.Add(cachedPhotoInfo.Value);
                    }
                }

                await repository.DeleteAsync(itemsToDelete, _cancellationToken);
                await repository.SaveAsync(cachedPhotoFileInfos.Values.Except(itemsToDelete), _cancellationToken);
            }
            catch (Exception e)
            {
                _logging.Error(e);
            }
            finally
            {
                OnDatabaseUpdated(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Makes up to three attempts, with retry indexes 0, 1 and 2. A failed attempt adds
        /// nothing, because results are appended only after the facade returns.
        /// </summary>
        private async Task<IEnumerable<PhotoFileInfo>> LoadMobilePhotoFileInfosAsync(int reTryIndex = 0)
        {
            var mobilePhotos = new List<PhotoFileInfo>();
            try
            {
                _logging.Debug("PhotoViewModel.LoadPhotosWithProgressAsync download photos database");
                var databaseFactory = _container.Resolve<IMobileDeviceDatabaseFactory>();
                var databaseFile = await databaseFactory.CreateAsync(_deviceInfo, MobileDeviceDatabaseName.Photos, _cancellationToken);
                // The downloaded database file is registered as a named container instance before
                // the facade is resolved and used.
                _container.RegisterInstance("MobilePhotosSqliteDatabaseFile", databaseFile);
                _logging.Debug("PhotoViewModel.LoadPhotosWithProgressAsync download done");

                var mobilePhotoFacade = _container.Resolve<IMobilePhotoFacade>();
                _logging.Debug("PhotoViewModel.LoadPhotosWithProgressAsync load photos");
                var photoFileInfos = await mobilePhotoFacade.LoadPhotosAsync(_deviceInfo, _cancellationToken);
                _logging.Debug("PhotoViewModel.LoadPhotosWithProgressAsync build photos dict");
                mobilePhotos.AddRange(photoFileInfos);
            }
            catch (Exception e)
            {
                _logging.Error(e);
                if (reTryIndex < 2)
                {
                    var currentReTryIndex = ++reTryIndex;
                    var tempList = await LoadMobilePhotoFileInfosAsync(currentReTryIndex);
                    mobilePhotos.AddRange(tempList);
                }
            }

            return mobilePhotos;
        }
    }
}
