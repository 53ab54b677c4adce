/*
 * Loads the connected device's photo list into this view model, then filters and sorts it for
 * display and works out folders and file names for export. LoadPhotosWithProgress resolves the
 * device and a new provider, resets collections and progress, subscribes to FileImportProgress and
 * awaits the provider's LoadAsync on a worker task. Each progress event is pushed through
 * UpdateUi, mapped to an ImageModel and stored in _unfilteredImages by Id; the display is sorted
 * once, when the stored count reaches the viewport size. SortAndFilterPhotos rebuilds Images from
 * _unfilteredImages by chaining the filter predicates with a comparer chosen from settings. The
 * CreateFileNameAsync overloads, CreateDestinationFolders and DateFormat turn a
 * FileSavePatternModel into target folders and collision-free file names, reading the shared
 * Filter and _settings.
 */
namespace Evrefen.iDeviceManager.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    using Comparer;

    using CsvHelper;

    using Data;

    using IO;

    using MaterialDesignThemes.Wpf;

    using MobileDevice;

    using Models;

    using Unity;

    using global::Evrefen.App;

    using global::Evrefen.App.Extensions;

    using Orientation = Evrefen.iDeviceManager.Models.Orientation;

    using FileInfo = MobileDevice.FileInfo;

    /// <summary>The photos view model.</summary>
    public sealed partial class PhotosViewModel : ViewModelBase
    {
        #region Methods

        /// <summary>
        /// Queues thumbnail loading only for items whose IsLocalAvailable is false, meaning no
        /// non-empty cached thumbnail was found. The Where/Select query is deferred, so it is
        /// evaluated when it is enumerated, not at this call.
        /// </summary>
        internal void SetVisualItems(IEnumerable<ImageModel> items)
        {
            var notLocalImageIds = items.Where(i => !i.IsLocalAvailable).Select(i => i.Id);
            this._devicePhotoProvider.QueueThumbnailLoading(notLocalImageIds);
        }

        /// <summary>Loads the photos of the connected device.</summary>
        private async void LoadPhotosWithProgress()
        {
            // DeviceInfo is resolved first because GetOrCreateLocalThumbnailFileAsync uses its
            // UUID to pick the per-device thumbnail folder for every image loaded below.
            this._deviceInfo = this._container.Resolve<DeviceInfo>();

            // Cancels a copy or load that is still running before new token sources replace them.
            if (this._cancellationTokenSource != null && !this._cancellationTokenSource.IsCancellationRequested)
            {
                this._cancellationTokenSource?.Cancel(false);
            }

            this._cancellationTokenSource = new CancellationTokenSource();
            // The load has its own token source, so a later copy that replaces the shared source
            // does not stop the thumbnail loader.
            this._loadCancellationTokenSource?.Cancel(false);
            this._loadCancellationTokenSource = new CancellationTokenSource();
            // The token is copied into a local, so the Task.Run below keeps this load's token even
            // if a later call replaces the field.
            var loadToken = this._loadCancellationTokenSource.Token;

            // A new provider is resolved for each load, and its events are registered before
            // LoadAsync starts.
            this._devicePhotoProvider = this._container.Resolve<DevicePhotoProvider>();
            this.RegisterImageModelProviderLoadEvents();
            this.Cursor = Cursors.Wait;
            this.IsLoading = true;
            this.IsCoping = true;
            this.IsBackgroundLoading = false;
            // Both the keyed store and the displayed collection are emptied so earlier results do
            // not mix in. HasImages becomes false whether Images is empty or null.
            this._unfilteredImages.Clear();
            this.Images?.Clear();
            this.HasImages = this.Images?.Any() == true;
            this.FileCopyName = null;
            this.FileCopyValue = 0;
            // Progress restarts at 0 of 1 until the first event supplies the real Value and
            // Maximum.
            this.FileCopyMaximum = 1;

            try
            {
                // The handler captures this local and only ever raises it, so the filter's
                // MaxImageSize tracks the largest Length seen so far; lengths 2, 9, 5 arriving in
                // that order give 2, 9, 9.
                var maxFileSize = 0.0;
                // The viewport size is read once here, and the handler compares against this
                // snapshot rather than the current property.
                var viewportSize = this.ImagesForViewport;
                this._devicePhotoProvider.FileImportProgress += (sender, args) =>
                {
                    Logging.Debug(
                        $"PhotosViewModel.LoadPhotosWithProgress: Receive event {args.Value}/{args.Maximum}");

                    // All model building and property updates for the event are done inside
                    // UpdateUi.
                    this.UpdateUi(
                        async () =>
                        {
                            // The first progress event ends the preparation delay. The flag is
                            // cleared, and the timer from StartPreparationDelaying is stopped and
                            // dropped, so later ticks cannot set the flag again.
                            this.PreparationDelaying = false;
                            this._preparationDelayingTimer?.Stop();
                            this._preparationDelayingTimer = null;
                            var model = this._autoMapper.Map<PhotoFileInfo, ImageModel>(args.Data);
                            
                            // The display size comes from the single ImageSize setting, so
                            // thumbnails are laid out square.
                            model.DisplayHeight = this._settings.ImageSize;
                            model.DisplayWidth = this._settings.ImageSize;
                            
                            // Awaited before the model is stored, so IsLocalAvailable and FilePath
                            // are already set when the model reaches _unfilteredImages and,
                            // through it, SortAndFilterPhotos and SetVisualItems.
                            await this.SetLocalThumbnailPath(model, args.Data);
                            // Later metadata changes on the device record are copied onto the
                            // stored model found by the record's Id. Senders that are not a
                            // PhotoFileInfo, or Ids not in _unfilteredImages, are only logged and
                            // ignored.
                            args.Data.PropertyChanged += (o, eventArgs) =>
                            {
                                var fileInfo = o as PhotoFileInfo;
                                if (fileInfo == null
                                    || !this._unfilteredImages.TryGetValue(fileInfo.Id, out var pair))
                                {
                                    Logging.Debug(
                                        $"PhotosViewModel.LoadPhotosWithProgress: PhotoFileInfo '{fileInfo}' already found");

                                    return;
                                }

                                // CreateDateOnly is the short date string in the current culture,
                                // while CreateDateTime keeps the full value that the date filter
                                // compares against.
                                pair.Item1.CreateDateOnly = fileInfo.CreateDate.ToShortDateString();
                                pair.Item1.CreateDateTime = fileInfo.CreateDate;
                                pair.Item1.Properties.Duration = fileInfo.Duration;
                                // Height and Width are cast to uint for the model's properties.
                                pair.Item1.Properties.Height = (uint)fileInfo.Height;
                                pair.Item1.Properties.Width = (uint)fileInfo.Width;
                                pair.Item1.Properties.ImportedBy = fileInfo.ImportedBy;
                                pair.Item1.Properties.Latitude = fileInfo.Latitude;
                                pair.Item1.Properties.Longitude = fileInfo.Longitude;
                                pair.Item1.Properties.InAlbums = fileInfo.InAlbums;
                                pair.Item1.Properties.Is4KVideo = fileInfo.Is4KVideo;
                                pair.Item1.Properties.MarkedAsDeleted = fileInfo.MarkedAsDeleted;
                                pair.Item1.Properties.Orientation = this.ResolveOrientation(fileInfo.Orientation);
                                // Formatting is skipped for NaN or infinite durations, which
                                // TimeSpan.FromSeconds would reject. As a worked case, 75.4
                                // seconds formats as "00:01:15".
                                if (!double.IsInfinity(pair.Item1.Properties.Duration)
                                    && !double.IsNaN(pair.Item1.Properties.Duration))
                                {
                                    pair.Item1.Properties.DurationFormatted = TimeSpan
                                        .FromSeconds(pair.Item1.Properties.Duration).ToString("hh\\:mm\\:ss");
                                }
                            };
                            
                            // The model is stored together with its source record under the
                            // model's Id; the PropertyChanged handler above looks the pair up by
                            // that key.
                            this._unfilteredImages.AddIfNotExists(model.Id,
                                new Tuple<ImageModel, PhotoFileInfo>(model, args.Data));
                            // The event's Maximum and Value are cast to int for the progress
                            // properties.
                            this.FileCopyMaximum = (int)args.Maximum;
                            this.FileCopyValue = (int)args.Value;
                            // The status text resource is picked by media format: Jpg, Heif and
                            // Png records use one string and all other formats use the other. Each
                            // string gets the record's name without extension.
                            if (args.Data.MediaFormat == Data.MediaFormat.Jpg || args.Data.MediaFormat == Data.MediaFormat.Heif
                                                                         || args.Data.MediaFormat == Data.MediaFormat.Png)
                            {
                                this.FileCopyName =
                                    string.Format(
                                        this._photosResources.GetString("SynchronizeNewVideo"),
                                        args.Data.NameWithoutExtension);
                            }
                            else
                            {
                                this.FileCopyName =
                                    string.Format(
                                        this._photosResources.GetString("SynchronizeNewImage"),
                                        args.Data.NameWithoutExtension);
                            }

                            if (maxFileSize < model.Length)
                            {
                                maxFileSize = model.Length;
                            }

                            this.Filter.MaxImageSize = maxFileSize;
                            // During loading the title shows the unfiltered count passed in, for
                            // example the localized title followed by "(42)".
                            this.SetTitle(this._unfilteredImages.Count);

                            // The equality test means this handler sorts only once, on the event
                            // that brings the count to the snapshot size. It does not sort again
                            // for items that arrive later, and it never sorts if the snapshot is
                            // 0.
                            if (this._unfilteredImages.Count == viewportSize)
                            {
                                // we have enough temporary displayable items
                                this.SortAndFilterPhotos();
                            }
                        });
                };

                // LoadAsync runs on a thread-pool task that carries the load token, and the method
                // awaits it so the finally block logs the real end. If the token is already
                // cancelled, Task.Run returns a cancelled task, and the exception is caught below.
                await Task.Run(
                    async () =>
                    {
                        await this._devicePhotoProvider.LoadAsync(loadToken);
                        Logging.Debug(
                            $"PhotosViewModel.LoadPhotosWithProgress: {this._unfilteredImages.Count} unfiltered images found");
                    },
                    loadToken);
            }
            catch (Exception ex)
            {
                // The method is async void, so no caller can observe a failure; exceptions,
                // including cancellation of the load, are only logged here.
                Logging.Error(ex);
            }
            finally
            {
                Logging.Information("PhotosViewModel.LoadPhotosWithProgressAsync <=");
            }
        }

        /// <summary>
        /// The DispatcherTimer is bound to the calling thread's dispatcher and runs from creation.
        /// One second later it sets PreparationDelaying unless the first progress event in
        /// LoadPhotosWithProgress has stopped it.
        /// </summary>
        private void StartPreparationDelaying()
        {
            // The timer starts at once and flags the preparation as delayed on each tick.
            this._preparationDelayingTimer = new DispatcherTimer(
                TimeSpan.FromSeconds(1),
                DispatcherPriority.Normal,
                (sender, args) => { this.PreparationDelaying = true; },
                Dispatcher.CurrentDispatcher);
        }

        /// <summary>
        /// The model is marked local only when the cached thumbnail file exists and is not empty;
        /// in that case FilePath points to it, and otherwise FilePath is left unchanged.
        /// </summary>
        private async Task SetLocalThumbnailPath(ImageModel model, PhotoFileInfo photo)
        {
            var localThumbnailFile = await this.GetOrCreateLocalThumbnailFileAsync(photo.Thumbnail);
            model.IsLocalAvailable = await this.ExistsLocalFileAsync(localThumbnailFile);
            if (model.IsLocalAvailable)
            {
                model.FilePath = localThumbnailFile.FilePath;
            }
        }

        /// <summary>
        /// Maps the device thumbnail path under the per-device thumbnail folder. Forward slashes
        /// become backslashes and one leading backslash is removed, so "/DCIM/100APPLE" becomes the
        /// relative "DCIM\100APPLE", and the file takes the thumbnail's Name inside that folder.
        /// </summary>
        private async Task<StorageFile> GetOrCreateLocalThumbnailFileAsync(Data.FileInfo thumbnailFilePath)
        {
            var settingsFolder =
                await this._settings.GetOrCreateThumbnailFolderAsync(this._deviceInfo.UUID);
            var path = thumbnailFilePath.Path.Replace('/', '\\');
            if (path.StartsWith("\\"))
            {
                path = path.Remove(0, 1);
            }

            var thumbnailFileFolder = await settingsFolder.CreateFolderAsync(path, true);
            return await thumbnailFileFolder.CreateFileAsync(thumbnailFilePath.Name);
        }

        /// <summary>
        /// A null file counts as missing. Because &amp;&amp; short-circuits, the size is read only
        /// for a file that exists, and a zero-byte file also counts as missing.
        /// </summary>
        private async Task<bool> ExistsLocalFileAsync(StorageFile file)
        {
            var exists = file != null;
            if (exists)
            {
                exists = await file.ExistsAsync();
            }

            return exists && (await file.GetBasicPropertiesAsync()).Size > 0;
        }

        /// <summary>
        /// Maps device orientation values to the model enum with the same names; any value not
        /// listed maps to Undefined.
        /// </summary>
        private Orientation ResolveOrientation(Data.Orientation orientation)
        {
            switch (orientation)
            {
                case Data.Orientation.Top:
                    return Orientation.Top;
                case Data.Orientation.Right:
                    return Orientation.Right;
                case Data.Orientation.Bottom:
                    return Orientation.Bottom;
                case Data.Orientation.Left:
                    return Orientation.Left;
                case Data.Orientation.TopMirrored:
                    return Orientation.TopMirrored;
                case Data.Orientation.RightMirrored:
                    return Orientation.RightMirrored;
                case Data.Orientation.BottomMirrored:
                    return Orientation.BottomMirrored;
                case Data.Orientation.LeftMirrored:
                    return Orientation.LeftMirrored;
                default:
                    return Orientation.Undefined;
            }
        }

        /// <summary>
        /// Builds the album choices from the displayed Images, not the unfiltered set. Distinct is
        /// case-sensitive but ordering ignores case, so "Trip" and "trip" both appear next to each
        /// other. The localized "without album" entry is put first, and ImageAlbumFilter recognises
        /// it by the same resource string.
        /// </summary>
        private void SetAlbums()
        {
            this.UpdateUi(
                () =>
                    {
                        this.Filter.Albums.Clear();
                        this.Filter.Albums = new ObservableCollection<string>(
                            this.Images.SelectMany(i => i.Properties.InAlbums).Distinct().OrderBy(s => s, StringComparer.OrdinalIgnoreCase));
                        this.Filter.Albums.Insert(0, ResourceLoader.GetForCurrentView("PhotoFilter").GetString("PhotosWithoutAlbum"));
                    });
        }

        /// <summary>
        /// Builds the importer choices from the displayed Images, putting blank ImportedBy values
        /// under the localized default camera app name; ImageImportedByFilter maps that name back
        /// to blank values. Like SetAlbums, this runs through UpdateUi.
        /// </summary>
        private void SetImportedBy()
        {
            this.UpdateUi(
                () =>
                    {
                        var defaultCameraApp =
                            ResourceLoader.GetForCurrentView("PhotoFilter").GetString("DefaultCameraApp");
                        this.Filter.ImportedBy.Clear();
                        this.Filter.ImportedBy = new ObservableCollection<string>(
                            this.Images.Select(
                                i => string.IsNullOrWhiteSpace(i.Properties.ImportedBy)
                                         ? defaultCameraApp
                                         : i.Properties.ImportedBy).Distinct().OrderBy(s => s, StringComparer.OrdinalIgnoreCase));
                    });
        }

        /// <summary>
        /// An explicit count wins, as during loading. Otherwise the title uses the Images count,
        /// and when Images is null or empty it is the plain localized title.
        /// </summary>
        private void SetTitle(int? count = null)
        {
            if (count.HasValue)
            {
                this.Title = $"{this._photosResources.GetString("Title")} ({count.Value})";
                return;
            }

            if (this.Images?.Any() == true)
            {
                this.Title = $"{this._photosResources.GetString("Title")} ({this.Images.Count})";
                return;
            }

            this.Title = this._photosResources.GetString("Title");
        }

        /// <summary>
        /// DateTimeAsFileName formats CreateDate with the pattern and keeps the device file's
        /// extension; other save types keep the device name. When AutoHeifToJpg is set and the
        /// extension is in HighEfficiencyImageFormats (case-insensitive), the extension is replaced
        /// by the JPG extension. The overload below then settles name collisions.
        /// </summary>
        private async Task<StorageFileContainer> CreateFileNameAsync(
            FileSavePatternModel fileNamePattern,
            StorageFolder destinationFolder,
            FileInfo fileInfo)
        {
            string fileName;
            if (fileNamePattern.SaveType == FileSaveType.DateTimeAsFileName)
            {
                fileName = this.DateFormat(
                    fileNamePattern.Pattern,
                    fileInfo.CreateDate,
                    Path.GetExtension(fileInfo.Name));
            }
            else
            {
                fileName = fileInfo.Name;
            }

            if (fileNamePattern.AutoHeifToJpg && SupportedFiles.HighEfficiencyImageFormats.Any(
                    e => string.Equals(e, fileInfo.Extension, StringComparison.OrdinalIgnoreCase)))
            {
                // convert HEIF image file into JPG
                fileName = Path.GetFileNameWithoutExtension(fileName) + FileExtensions.JpgFileExtension;
            }
            
            return await this.CreateFileNameAsync(
                       fileNamePattern,
                       destinationFolder,
                       fileName,
                       fileInfo.Length);
        }

        /// <summary>
        /// If the name is taken and neither OverwriteSameFile nor IgnoreIfFileExists is set, a
        /// numbered name is searched for and FileExists is reset to false because the returned file
        /// is new. In the overwrite or ignore cases FileExists stays true for the caller to act on.
        /// </summary>
        private async Task<StorageFileContainer> CreateFileNameAsync(
            FileSavePatternModel fileNamePattern,
            StorageFolder destinationFolder,
            string fileName,
            ulong fileSize)
        {
            var file = await destinationFolder.CreateFileAsync(fileName);
            var fileExists = await file.ExistsAsync();
            if (fileExists && !fileNamePattern.OverwriteSameFile && !fileNamePattern.IgnoreIfFileExists)
            {
                // The first suffix is the count of files matching base*ext, so with "a.jpg" and
                // "a_1.jpg" present the first try is "a_2.jpg". Each candidate is still checked,
                // since the wildcard also counts names like "ab.jpg".
                var fileCount = await destinationFolder.GetFileCountAsync($"{file.NameWithoutExtension}*{file.Extension}", SearchOption.TopDirectoryOnly);
                var baseName = file.NameWithoutExtension;
                var extension = file.Extension;
                do
                {
                    fileName = $"{baseName}_{fileCount}{extension}";
                    file = await destinationFolder.CreateFileAsync(fileName);
                    fileCount++;
                }
                while (await file.ExistsAsync());

                fileExists = false;
            }

            return new StorageFileContainer { File = file, FileExists = fileExists };
        }

        /// <summary>
        /// This is an iterator, so it runs, and reads Filter.SelectedAlbums, only when the result
        /// is enumerated. In album mode it yields one folder per album under SelectedPath, narrowed
        /// to the selected albums if there are any; if none match, it yields nothing.
        /// </summary>
        private IEnumerable<string> CreateDestinationFolders(FileSavePatternModel fileNamePattern, FileInfo fileInfo, ICollection<string> albumNames)
        {
            if (fileNamePattern.PhotoInAlbum && albumNames.Any())
            {
                if (this.Filter.SelectedAlbums.Any())
                {
                    albumNames = albumNames.Where(a => this.Filter.SelectedAlbums.Contains(a)).ToArray();
                }

                foreach (var albumName in albumNames)
                {
                    var validAlbumName = albumName;
                    // Characters that are invalid in a file name become spaces, so an album name cannot
                    // break Path.Combine.
                    foreach (var c in Path.GetInvalidFileNameChars())
                    {
                        validAlbumName = validAlbumName.Replace(c, ' ');
                    }

                    // A name made only of dots and spaces, such as "..", could point at the
                    // current or parent folder, so its dots become underscores: ".." becomes "__".
                    if (validAlbumName.Length > 0 && validAlbumName.Trim().Trim('.').Length == 0)
                    {
                        validAlbumName = validAlbumName.Replace('.', '_');
                    }

                    var destinationFolderPath = Path.Combine(fileNamePattern.SelectedPath, validAlbumName);
                    yield return destinationFolderPath;
                }
            }
            else
            {
                string destinationFolderPath;
                if (fileNamePattern.SaveType == FileSaveType.FormattedDateTime)
                {
                    // Only the number of backslash-separated parts matters, not their text. Two
                    // parts give Year\Month and three give Year\Month\Day, each padded to two
                    // digits (month 3 becomes "03"). Any other count formats the whole pattern as
                    // one date string.
                    var destinationFolders = fileNamePattern.Pattern.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                    if (destinationFolders.Length == 0)
                    {
                        destinationFolderPath = Path.Combine(fileNamePattern.SelectedPath, fileInfo.CreateDate.ToString(fileNamePattern.Pattern));
                    }
                    else if (destinationFolders.Length == 2)
                    {
                        destinationFolderPath = Path.Combine(fileNamePattern.SelectedPath, fileInfo.CreateDate.Year.ToString("D2"), fileInfo.CreateDate.Month.ToString("D2"));
                    }
                    else if (destinationFolders.Length == 3)
                    {
                        destinationFolderPath = Path.Combine(fileNamePattern.SelectedPath, fileInfo.CreateDate.Year.ToString("D2"), fileInfo.CreateDate.Month.ToString("D2"), fileInfo.CreateDate.Day.ToString("D2"));
                    }
                    else
                    {
                        destinationFolderPath = Path.Combine(fileNamePattern.SelectedPath, fileInfo.CreateDate.ToString(fileNamePattern.Pattern));
                    }
                }
                else
                {
                    destinationFolderPath = fileNamePattern.SelectedPath;
                }

                yield return destinationFolderPath;
            }
        }

        /// <summary>
        /// Applies the same part-count rules as CreateDestinationFolders, but returns a relative
        /// path ending in the file name. Unlike that method, a pattern with no parts returns just
        /// the name, and DateTimeAsFileName goes through DateFormat.
        /// </summary>
        private string CreateFileNameAsync(
            FileSavePatternModel fileNamePattern,
            Evrefen.Net.FileInfo fileInfo)
        {
            // A missing CreateDate falls back to the current local clock time.
            var createDateTime = fileInfo.CreateDate?.DateTime ?? DateTimeOffset.Now.DateTime;
            switch (fileNamePattern.SaveType)
            {
                case FileSaveType.FormattedDateTime:
                    var destinationFolders = fileNamePattern.Pattern.Split(
                        new[] { '\\' },
                        StringSplitOptions.RemoveEmptyEntries);
                    if (destinationFolders.Length == 0)
                    {
                        return fileInfo.Name;
                    }

                    if (destinationFolders.Length == 2)
                    {
                        return Path.Combine(
                            createDateTime.Year.ToString("D2"),
                            createDateTime.Month.ToString("D2"),
                            fileInfo.Name);
                    }

                    if (destinationFolders.Length == 3)
                    {
                        return Path.Combine(
                            createDateTime.Year.ToString("D2"),
                            createDateTime.Month.ToString("D2"),
                            createDateTime.Day.ToString("D2"),
                            fileInfo.Name);
                    }

                    return Path.Combine(
                        createDateTime.ToString(fileNamePattern.Pattern),
                        fileInfo.Name);
                case FileSaveType.DateTimeAsFileName:
                    return this.DateFormat(
                        fileNamePattern.Pattern,
                        createDateTime,
                        Path.GetExtension(fileInfo.Name));
                default:
                    return fileInfo.Name;
            }
        }

        /// <summary>
        /// A leading "IMG_" is kept as literal text and only the rest is used as the format, so its
        /// letters are not read as specifiers (M would be a month). Formatting uses
        /// CurrentUICulture and appends the given extension unchanged.
        /// </summary>
        private string DateFormat(string datePattern, DateTime date, string fileExtension)
        {
            if (datePattern.StartsWith("IMG_"))
            {
                datePattern = datePattern.Remove(0, 4);
                return "IMG_" + date.ToString(datePattern, CultureInfo.CurrentUICulture) + fileExtension;
            }

            return date.ToString(datePattern, CultureInfo.CurrentUICulture) + fileExtension;
        }

        /// <summary>
        /// Each model must pass every predicate, and each predicate passes when Filter or the model
        /// is null. SortingValue "0" sorts by creation date and any other value sorts by name, with
        /// direction from IsDescendingSorting. Images is replaced with a new collection, and the
        /// cursor is reset in finally even if a filter throws.
        /// </summary>
        private void SortAndFilterPhotos()
        {
            try
            {
                this.Cursor = Cursors.Wait;
                Logging.Debug("PhotosViewModel.SortAndFilterPhotos =>");
                IEnumerable<ImageModel> filteredImages = this._unfilteredImages.Values.Select(t => t.Item1)
                                                             .Where(this.ImageDateFilter)
                                                             .Where(this.ImageDeletedFilter)
                                                             .Where(this.ImageAlbumFilter)
                                                             .Where(this.ImageMediaTypeFilter)
                                                             .Where(this.ImageImportedByFilter)
                                                             .Where(this.ImageLivePhotoFilter)
                                                             .Where(this.Image4KVideoFilter)
                                                             .Where(this.ImageSizeFilter)
                                                             .Where(this.NotCopiedOnlyFilter)
                                                             .Where(this.ImageNameFilter);

                if (this._settings.SortingValue == "0")
                {
                    this.Images = new ObservableRangeCollection<ImageModel>(
                        filteredImages.OrderBy(
                            i => i, new ImageModelCreateDateComparer(this._settings.IsDescendingSorting)));
                }
                else
                {
                    this.Images = new ObservableRangeCollection<ImageModel>(
                        filteredImages.OrderBy(
                            i => i, new ImageModelNameComparer(this._settings.IsDescendingSorting)));
                }
                
                this.HasImages = this.Images?.Any() == true;
                Logging.Debug(
                    $"PhotosViewModel.SortAndFilterPhotos: {this.Images?.Count} of {this._unfilteredImages.Values.Count} filtered images");

                this.SetTitle();
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
                Logging.Debug("PhotosViewModel.SortAndFilterPhotos <=");
            }
        }

        /// <summary>
        /// Only the calendar date of CreateDateTime is compared, and an empty selection lets every
        /// model through.
        /// </summary>
        private bool ImageDateFilter(ImageModel model)
        {
            var result = true;
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            if (this.Filter.SelectedDates.Any())
            {
                result &= this.Filter.SelectedDates.Contains(model.CreateDateTime.Date);
            }

            return result;
        }

        /// <summary>
        /// ShowDeleted switches modes: when it is on, only models marked as deleted pass, and when
        /// it is off, those models are hidden.
        /// </summary>
        private bool ImageDeletedFilter(ImageModel model)
        {
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            if (this.Filter.ShowDeleted)
            {
                return model.Properties.MarkedAsDeleted;
            }

            return !model.Properties.MarkedAsDeleted;
        }

        /// <summary>
        /// A model passes if it is in any selected album, or has no albums while the localized
        /// "without album" entry is selected. With {"Trips", that entry} selected, a model with no
        /// albums fails on "Trips" and then passes on the second entry.
        /// </summary>
        private bool ImageAlbumFilter(ImageModel model)
        {
            var result = true;
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            if (this.Filter.SelectedAlbums.Any())
            {
                var withoutAlbum = ResourceLoader.GetForCurrentView("PhotoFilter").GetString("PhotosWithoutAlbum");
                foreach (var s in Filter.SelectedAlbums)
                {
                    result = s.Equals(withoutAlbum) && model.Properties.InAlbums.Count == 0;
                    if (!result)
                    {
                        result = model.Properties.InAlbums.Contains(s);
                    }

                    if (result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Matches ImportedBy exactly and case-sensitively against each selected value; the
        /// localized default camera app entry matches blank values.
        /// </summary>
        private bool ImageImportedByFilter(ImageModel model)
        {
            var result = true;
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            if (this.Filter.SelectedImportedBy.Any())
            {
                var defaultCameraApp = ResourceLoader.GetForCurrentView("PhotoFilter").GetString("DefaultCameraApp");
                foreach (var s in Filter.SelectedImportedBy)
                {
                    result = s.Equals(defaultCameraApp) && string.IsNullOrWhiteSpace(model.Properties.ImportedBy);
                    if (!result)
                    {
                        result = model.Properties.ImportedBy == s;
                    }

                    if (result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Passes when the model's MediaFormat equals any selected media type, or when none is
        /// selected.
        /// </summary>
        private bool ImageMediaTypeFilter(ImageModel model)
        {
            var result = true;
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            if (this.Filter.SelectedMediaTypes.Any())
            {
                foreach (var mediaType in this.Filter.SelectedMediaTypes)
                {
                    result = model.Properties.MediaFormat == mediaType;
                    if (result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// When ShowLivePhotos is set, only live photos pass; when it is off, nothing is removed.
        /// </summary>
        private bool ImageLivePhotoFilter(ImageModel model)
        {
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            var result = true;
            if (this.Filter.ShowLivePhotos)
            {
                result = model.Properties.IsLivePhoto;
            }

            return result;
        }

        /// <summary>
        /// When Show4KVideos is set, only 4K videos pass; when it is off, nothing is removed.
        /// </summary>
        private bool Image4KVideoFilter(ImageModel model)
        {
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            var result = true;
            if (this.Filter.Show4KVideos)
            {
                result = model.Properties.Is4KVideo;
            }

            return result;
        }

        /// <summary>
        /// Keeps models whose Length is at least Filter.ImageSize; the MaxImageSize set during
        /// loading is not checked here.
        /// </summary>
        private bool ImageSizeFilter(ImageModel model)
        {
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            return model.Length >= this.Filter.ImageSize;
        }

        /// <summary>
        /// Only when ShowNotCopiedPhotosOnly is set does this remove models whose HasCopied is
        /// true.
        /// </summary>
        private bool NotCopiedOnlyFilter(ImageModel model)
        {
            if (this.Filter == null || model == null)
            {
                // No filter available
                return true;
            }

            if (!this.Filter.ShowNotCopiedPhotosOnly)
            {
                return true;
            }

            return !model.HasCopied;
        }

        #endregion
    }
}
