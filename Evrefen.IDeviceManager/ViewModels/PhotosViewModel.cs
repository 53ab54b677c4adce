/*
 * Backs the photos page of a device manager. It holds the bindable state for images read from a
 * connected device: the list and selection, sorting and filtering, thumbnail size, copy progress
 * and search counts. Its commands load, select, sort, mark as copied and copy images to a local
 * folder or to online storage. Settings flow into SavePattern when the model is built and each
 * time the page loads, and the SavePattern PropertyChanged handler writes edits back to the
 * settings. Messaging subscriptions reset or reload the view, and they route online-storage
 * replies into the save dialog. Provider events push progress, sorting and album refreshes through
 * UpdateUi.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using MaterialDesignThemes.Wpf;
using Evrefen.App.Messaging;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.IO;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.Mapper;
using Evrefen.Lic;
using Evrefen.Media;
using Evrefen.MobileDevice;
using Evrefen.Net;
using Unity;
using Evrefen.App;
using IMapper = Evrefen.Core.IMapper;

// ReSharper disable StringLiteralTypo

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed partial class PhotosViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Created in the constructor and cancelled when OnLoaded fails, so work holding its token
        /// stops after a failed page load.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private CancellationTokenSource _loadCancellationTokenSource;

        private readonly IFileSystem _fileSystem;

        private DeviceInfo _deviceInfo;
        private readonly IMapper _autoMapper;
        private readonly MainPageSettings _mainPageSettings;
        private readonly PhotosPageSettings _settings;
        private readonly ResourceLoader _photosResources;
        private readonly ResourceLoader _globalResourceLoader;
        private readonly SystemConfiguration _systemConfiguration;
        private readonly IUnityContainer _container;
        private readonly IMessagingService _messagingService;
        private readonly IHighEfficiencyImageFileConverter _highEfficiencyImageFileConverter;
        private readonly ILimitationRepository _limitationRepository;
        private readonly IProgramLicense _programLicense;
        private readonly IVideoConverter _videoConverter;
        /// <summary>
        /// RegisterImageModelProviderLoadEvents dereferences this field, so it must be assigned
        /// before that method runs.
        /// </summary>
        private DevicePhotoProvider _devicePhotoProvider;
        /// <summary>
        /// Replaced on every ImageSize change; only the most recent timer is kept, so resizing is
        /// debounced.
        /// </summary>
        private DispatcherTimer _imageSizeDelayUpdateTimer;
        /// <summary>
        /// The FolderImportProgress handler checks this timer and calls StartPreparationDelaying
        /// only when it is null or no longer enabled.
        /// </summary>
        private DispatcherTimer _preparationDelayingTimer;
        /// <summary>
        /// Set by the DirectoryInfoModel subscription and read and cleared by
        /// ImageFileSavePatternApply. When it is null, applying the save pattern copies to a local
        /// folder.
        /// </summary>
        private NotificationMessage<DirectoryInfoModel> _transferToOnlineStorageNotification;

        /// <summary>
        /// The two glyphs mark sort direction. Sort flips between them and derives
        /// IsDescendingSorting from the glyph shown before the click.
        /// </summary>
        private const PackIconKind ChevronDown = PackIconKind.ChevronDown;
        private const PackIconKind ChevronUp = PackIconKind.ChevronUp;

        /// <summary>
        /// Keyed by image Id and built as a ConcurrentDictionary in the constructor.
        /// ThumbnailLoaded looks thumbnails up here and ignores ids that are not present.
        /// </summary>
        private readonly IDictionary<Guid, Tuple<ImageModel, PhotoFileInfo>> _unfilteredImages;
        private readonly Dictionary<string, Dictionary<Type, Evrefen.Net.DirectoryInfo>> _albumDestinationFolders = new Dictionary<string, Dictionary<Type, Evrefen.Net.DirectoryInfo>>();

        #endregion

        #region Properties

        public ObservableRangeCollection<ImageModel> Images
        {
            get
            {
                return GetValue<ObservableRangeCollection<ImageModel>>();
            }

            set
            {
                SetValue(value);
            }
        }

        public bool IsLoading
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Get-only, so the same list instance lives for the model's lifetime. ImageSelected clears
        /// and refills it in place, and SetCopied and the copy methods receive this same reference.
        /// </summary>
        public List<ImageModel> SelectedImages { get; }

        public bool HasSelectedImages
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        public bool CopingEnabled
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Stored through the base GetValue/SetValue; the setter also recomputes CopingEnabled so
        /// the copy button follows the image count.
        /// </summary>
        public bool HasImages
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
                // Copying is enabled only when no copy is running and images exist, for example
                // IsCoping false and value true gives true.
                CopingEnabled = !IsCoping && value;
            }
        }

        public int FileCopyMaximum
        {
            get
            {
                return GetValue<int>();
            }

            set
            {
                SetValue(value);
            }
        }

        public int FileCopyValue
        {
            get
            {
                return GetValue<int>();
            }

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Mirrors the HasImages setter: setting IsCoping to true forces CopingEnabled false, and
        /// setting it back to false re-enables it only when images exist.
        /// </summary>
        public bool IsCoping
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
                CopingEnabled = !value && HasImages;
            }
        }

        public string FileCopyName
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                // The name is passed through Normalize.Name before it is stored, so bindings read
                // the normalized form and not the raw text.
                SetValue(Normalize.Name(value));
            }
        }

        public PackIconKind SortByDateGlyph
        {
            get
            {
                return GetValue<PackIconKind>();
            }

            set
            {
                SetValue(value);
            }
        }

        public bool SortByDateVisible
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        public PackIconKind SortByNameGlyph
        {
            get
            {
                return GetValue<PackIconKind>();
            }

            set
            {
                SetValue(value);
            }
        }

        public bool SortByNameVisible
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// The setter stores the size, persists it to settings and updates thumbnail dimensions
        /// after a 200 ms pause rather than on every change.
        /// </summary>
        public double ImageSize
        {
            get
            {
                return GetValue<double>();
            }

            set
            {
                SetValue(value);
                _settings.ImageSize = value;
                // Stopping the previous timer means only the last value in a burst applies. For
                // slider steps 100, 110, 120 inside 200 ms, only the timer that captured 120
                // fires.
                _imageSizeDelayUpdateTimer?.Stop();

                // This DispatcherTimer constructor starts the timer at once. It runs on the
                // dispatcher of the thread that sets ImageSize, and the constructor sets it too.
                _imageSizeDelayUpdateTimer = new DispatcherTimer(
                    TimeSpan.FromMilliseconds(200),
                    DispatcherPriority.Render,
                    (sender, args) =>
                    {
                        if (Images == null)
                        {
                            return;
                        }

                        // Null entries in Images are skipped, so a partly filled collection does
                        // not throw here.
                        foreach (var image in Images.Where(i => i != null))
                        {
                            image.DisplayHeight = value;
                            image.DisplayWidth = value;
                        }

                        // The callback stops its own timer; without this the sizes would be
                        // reapplied every 200 ms.
                        _imageSizeDelayUpdateTimer?.Stop();
                    },
                    Dispatcher.CurrentDispatcher);
            }
        }

        public bool IsCopingToOnlineStorage
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        public string CopyToOneOnlineStorageFolderText
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                SetValue(value);
            }
        }

        public string RestCopyRuntime
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                SetValue(value);
            }
        }

        public string ProgressFileSummaryTime
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                SetValue(value);
            }
        }

        public string ProgressFileStatus
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                SetValue(value);
            }
        }

        public PhotoFilterModel Filter
        {
            get
            {
                return GetValue<PhotoFilterModel>();
            }
            set
            {
                SetValue(value);
            }
        }


        public bool IsFilterExpanded
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
                // The expanded state is persisted on every set, including the constructor's
                // initial assignment from the same settings.
                _settings.IsFilterExpanded = value;
            }
        }

        public FileSavePatternModel SavePattern
        {
            get
            {
                return GetValue<FileSavePatternModel>();
            }

            set
            {
                SetValue(value);
            }
        }

        public bool AreFilesNotFound
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        public string FilesNotFoundDialogMessage
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                SetValue(value);
            }
        }

        public bool HasNoSelection
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// The getter is private: the view can push the list size in, but only this class reads it.
        /// </summary>
        public Size ImageListSize
        {
            private get
            {
                return GetValue<Size>();
            }

            set
            {
                SetValue(value);
            }
        }

        public bool IsBackgroundLoading
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        public string BackgroundLoadingText
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                SetValue(value);
            }
        }

        public bool PreparationDelaying
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Estimates how many square thumbnails fit the window by comparing areas and keeping 90
        /// percent. For a 1000 by 800 window and an image size of 100: 800000 / 10000 = 80, times
        /// 0.9 = 72. ImageSize must be positive; with 0 the quotient is infinite and
        /// Convert.ToInt32 throws OverflowException.
        /// </summary>
        private int ImagesForViewport
        {
            get
            {
                var imageSize = _settings.ImageSize;
                var imageSquareSize = imageSize * imageSize;
                var windowSize = _mainPageSettings.WindowSize;
                var listWindowSize = windowSize.Height * windowSize.Width;
                var imageCount = Convert.ToInt32(listWindowSize / imageSquareSize * 0.9);

                return imageCount;
            }
        }

        public string FoundPhotosText
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                SetValue(value);
            }
        }

        public string FoundVideosText
        {
            get
            {
                return GetValue<string>();
            }

            set
            {
                SetValue(value);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Lazily created once. CanExecute is false while copying or loading. The trailing true is
        /// MvvmLight's keepTargetAlive flag, so the command keeps a strong reference to its
        /// closure. Exceptions are logged and not rethrown.
        /// </summary>
        public ICommand Load =>
            _loadRelayCommand ?? (_loadRelayCommand = new RelayCommand(
                () =>
                {
                    try
                    {
                        LoadPhotosWithProgress();
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                },
                () => IsCoping is false && IsLoading is false,
                true));

        /// <summary>
        /// The view passes all currently selected items. A null argument leaves the previous
        /// selection untouched, while any other argument replaces the whole selection.
        /// </summary>
        public ICommand ImageSelected =>
            _imageSelected ?? (_imageSelected = new RelayCommand<IEnumerable<object>>(
                args =>
                {
                    try
                    {
                        if (args == null)
                        {
                            return;
                        }

                        SelectedImages.Clear();
                        // Every item must be an ImageModel; Cast throws InvalidCastException
                        // otherwise, and the catch below logs it.
                        SelectedImages.AddRange(args.Cast<ImageModel>());
                        HasSelectedImages = SelectedImages.Any();
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                },
                p => IsCoping is false && IsLoading is false,
                true));

        /// <summary>
        /// An argument of "1" sorts by name and any other value sorts by date. The argument is
        /// stored in settings before the branch.
        /// </summary>
        public ICommand Sort =>
            _sortRelayCommand ?? (_sortRelayCommand = new RelayCommand<string>(
                args =>
                {
                    try
                    {
                        _settings.SortingValue = args;

                        if (args != "1")
                        {
                            // The direction is derived from the glyph before it flips. A
                            // ChevronDown glyph gives descending true and then becomes ChevronUp;
                            // the next click gives false and returns to ChevronDown.
                            _settings.IsDescendingSorting =
                                SortByDateGlyph != ChevronUp;

                            SortByDateGlyph = SortByDateGlyph == ChevronDown ? ChevronUp : ChevronDown;
                            // Only the clicked column shows its glyph; the other column's glyph is
                            // hidden but keeps its last direction.
                            SortByDateVisible = true;
                            SortByNameVisible = false;
                        }
                        else
                        {
                            _settings.IsDescendingSorting =
                                SortByNameGlyph != ChevronUp;

                            SortByNameGlyph = SortByNameGlyph == ChevronDown ? ChevronUp : ChevronDown;
                            SortByNameVisible = true;
                            SortByDateVisible = false;
                        }

                        SortAndFilterPhotos();
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                },
                p => IsCoping is false && IsLoading is false,
                true));

        /// <summary>
        /// An async void lambda, so every failure has to be caught inside it. Setting IsLoading
        /// true makes the CanExecute checks of the other commands return false while marking runs.
        /// </summary>
        public ICommand SetCopied =>
            _setCopiedCommand ?? (_setCopiedCommand = new RelayCommand(
                async () =>
                {
                    try
                    {
                        Cursor = Cursors.Wait;
                        IsLoading = true;

                        // Task.Run with an async lambda returns the inner task. This await
                        // finishes when the copy marks are written, so ResetLoadingProgress runs
                        // after SetImagesAsCopiedAsync completes.
                        await Task.Run(async () =>
                        {
                            // The repository is resolved from the container on the worker thread
                            // for each run, and not kept in a field.
                            var photoRepository = _container.Resolve<IPhotoRepository>();
                            // The live SelectedImages list is passed by reference, not as a
                            // snapshot.
                            await SetImagesAsCopiedAsync(SelectedImages, photoRepository, CancellationToken.None);
                        });
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                    finally
                    {
                        // Runs on success and on failure, so the wait cursor and loading flag do
                        // not stay set after an exception.
                        ResetLoadingProgress();
                    }
                },
                () => IsCoping is false && IsLoading is false,
                true));

        /// <summary>
        /// With nothing selected, this raises HasNoSelection and stops. Otherwise it opens the
        /// save-pattern dialog with the directory picker. The copy itself starts in
        /// ImageFileSavePatternApply, which sees no pending online-storage notification and copies
        /// locally.
        /// </summary>
        public ICommand CopyLocal =>
            _copyLocal ??
            (_copyLocal = new RelayCommand(() =>
                {
                    if (HasSelectedImages is false)
                    {
                        HasNoSelection = true;
                        return;
                    }

                    HasNoSelection = false;
                    SavePattern.ShowDirectoryPicker = true;
                    SavePattern.IsOpen = true;
                },
                () => IsCoping is false && IsLoading is false,
                true));

        /// <summary>
        /// This command does not copy itself. It asks the OneDrive page, through a
        /// TransferToOnlineStorage message, to choose a target. The reply arrives as a
        /// DirectoryInfoModel notification handled in the constructor. Here keepTargetAlive is
        /// false and there is no CanExecute.
        /// </summary>
        public ICommand CopyOneDrive =>
            _copyOneDrive ?? (_copyOneDrive = new RelayCommand(() =>
                {
                    try
                    {
                        if (HasSelectedImages is false)
                        {
                            HasNoSelection = true;
                            return;
                        }

                        HasNoSelection = false;
                        _messagingService
                            .Send(new NotificationMessage<string>(
                                this,
                                "OneDrivePage",
                                Notification.TransferToOnlineStorage));
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                },
                false));

        /// <summary>
        /// Same flow as CopyOneDrive, addressed to the Dropbox page, but with keepTargetAlive true.
        /// </summary>
        public ICommand CopyDropbox =>
            _copyDropBox ?? (_copyDropBox = new RelayCommand(() =>
                {
                    try
                    {
                        if (HasSelectedImages is false)
                        {
                            HasNoSelection = true;
                            return;
                        }

                        HasNoSelection = false;
                        _messagingService
                            .Send(new NotificationMessage<string>(
                                this,
                                "DropboxPage",
                                Notification.TransferToOnlineStorage));
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                },
                true));

        /// <summary>
        /// Chooses the copy target from the pending notification. A null notification copies
        /// locally, ApplyTargetDirectory copies to OneDrive, and SyncOnlineStorageLink copies to
        /// Dropbox. Any other notification copies nothing but is still cleared.
        /// </summary>
        public ICommand ImageFileSavePatternApply =>
            _imageFileSavePatternApply ?? (_imageFileSavePatternApply = new RelayCommand(async () =>
                {
                    try
                    {
                        if (_transferToOnlineStorageNotification is null)
                        {
                            await CopyToLocalAsync(SelectedImages, SavePattern);
                        }
                        else if (_transferToOnlineStorageNotification.Notification == Notification.ApplyTargetDirectory)
                        {
                            await CopyToOneDrive(_transferToOnlineStorageNotification.Content, SavePattern);
                        }
                        else if (_transferToOnlineStorageNotification.Notification == Notification.SyncOnlineStorageLink)
                        {
                            await CopyToDropbox(_transferToOnlineStorageNotification.Content, SavePattern);
                        }

                        // Clearing the notification makes the next apply default to a local copy
                        // unless a new online-storage reply arrives first.
                        _transferToOnlineStorageNotification = null;
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                },
                true));

        #endregion

        #region Commands fields

        private ICommand _loadRelayCommand;
        private ICommand _imageSelected;
        private ICommand _sortRelayCommand;
        private ICommand _setCopiedCommand;
        private ICommand _copyLocal;
        private ICommand _copyOneDrive;
        private ICommand _copyDropBox;
        private ICommand _imageFileSavePatternApply;

        #endregion

        #region Constructors

        /// <summary>
        /// Every dependency is injected; only the base class receives logging.
        /// </summary>
        public PhotosViewModel(IFileSystem fileSystem,
            IMapper autoMapper,
            MainPageSettings mainPageSettings,
            PhotosPageSettings settings,
            SystemConfiguration systemConfiguration,
            IUnityContainer container,
            IMessagingService messagingService,
            IHighEfficiencyImageFileConverter highEfficiencyImageFileConverter,
            ILogging logging,
            ILimitationRepository limitationRepository,
            IProgramLicense programLicense,
            IVideoConverter videoConverter)
            : base(logging)
        {
            _fileSystem = fileSystem;
            _autoMapper = autoMapper;
            _mainPageSettings = mainPageSettings;
            _settings = settings;
            _systemConfiguration = systemConfiguration;
            _container = container;
            _messagingService = messagingService;
            _highEfficiencyImageFileConverter = highEfficiencyImageFileConverter;
            _limitationRepository = limitationRepository;
            _programLicense = programLicense;
            _videoConverter = videoConverter;

            _cancellationTokenSource = new CancellationTokenSource();
            // A thread-safe dictionary, so entries can be added and read from more than one
            // thread.
            _unfilteredImages = new ConcurrentDictionary<Guid, Tuple<ImageModel, PhotoFileInfo>>();

            Images = new ObservableRangeCollection<ImageModel>();
            SelectedImages = new List<ImageModel>();
            // Starts with the name column visible and ChevronDown, so the first name-sort click
            // sorts descending.
            SortByDateGlyph = ChevronDown;
            SortByDateVisible = false;
            SortByNameGlyph = ChevronDown;
            SortByNameVisible = true;

            FileCopyMaximum = 0;
            FileCopyValue = 0;

            IsFilterExpanded = settings.IsFilterExpanded;

            Filter = new PhotoFilterModel();
            // Changes to Albums, Album and MaxImageSize do not re-sort here; every other filter
            // property re-runs SortAndFilterPhotos. The handler is attached only to this Filter
            // instance, so replacing Filter drops it.
            Filter.PropertyChanged += (sender, args) =>
            {
                try
                {
                    if (args.PropertyName == nameof(Filter.Albums))
                    {
                        return;
                    }

                    if ((args.PropertyName != nameof(Filter.Album)) &&
                        (args.PropertyName != nameof(Filter.MaxImageSize)))
                    {
                        SortAndFilterPhotos();
                    }
                }
                catch (Exception exc)
                {
                    Logging.Error(exc);
                }
            };

            // Seeded from persisted settings, with SaveType stored as an int and cast back to the
            // enum. The write-back handler is attached in OnLoaded, so this initialization does
            // not write to settings.
            SavePattern = new FileSavePatternModel
            {
                AutoHeifToJpg = _settings.AutoHeifToJpg,
                WindowsCompatibility = _settings.WindowsCompatibility,
                CopyLivePhotoFiles = _settings.CopyLivePhotoFiles,
                CopyRawPhotoFiles = _settings.CopyRawPhotoFiles,
                PhotoInAlbum = _settings.PhotoInAlbum,
                OverwriteSameFile = _settings.OverwriteSameFile,
                SelectedPath = _settings.SelectedPath,
                SaveType = (FileSaveType) _settings.SaveType,
                Pattern = _settings.Pattern,
                IgnoreIfFileExists = _settings.IgnoreIfFileExists
            };
            // Assigned after Images exists, so the debounce timer it starts finds an empty
            // collection rather than null.
            ImageSize = _settings.ImageSize;

            // The Photos resource set supplies the progress and found-count strings used by the
            // provider event handlers.
            _photosResources = ResourceLoader.GetForCurrentView("Photos");
            _globalResourceLoader = ResourceLoader.GetForCurrentView();

            SetTitle();

            // Receives the reply to an online-storage transfer request. The target folder is
            // remote, so the dialog opens without the directory picker. The stored notification
            // later tells ImageFileSavePatternApply which service to copy to.
            messagingService.Subscribe<DirectoryInfoModel>(this,
                notification =>
                {
                    SavePattern.ShowDirectoryPicker = false;
                    SavePattern.IsOpen = true;
                    _transferToOnlineStorageNotification = notification;
                },
                true);

            // ReSharper disable once EventSubscriptionSource
            messagingService.Subscribe(this,
                message =>
                {
                    try
                    {
                        // ResetView and DevicesConnectionAborted are handled the same way; other
                        // notifications are ignored.
                        if (message.Notification == Notification.ResetView)
                        {
                            ResetView();
                            return;
                        }

                        if (message.Notification == Notification.DevicesConnectionAborted)
                        {
                            ResetView();
                        }
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                },
                true);

            // The Wi-Fi handshake (MainViewModel) announces the device with the iManager app's info.
            _messagingService.Subscribe<Evrefen.Shared.Data.DeviceInfo>(this,
                message =>
                {
                    try
                    {
                        // Only DeviceFound matters. The view is reset before loading so images
                        // from a previous device are cleared first.
                        if (message.Notification == Notification.DeviceFound)
                        {
                            ResetView();
                            LoadPhotosWithProgress();
                        }
                    }
                    catch (Exception exc)
                    {
                        Logging.Error(exc);
                    }
                },
                true);

        }

        #endregion

        #region Events

        /// <summary>
        /// Each time the page loads, SavePattern is reloaded from settings, so it reflects values
        /// saved since the last visit.
        /// </summary>
        protected override void OnLoaded()
        {
            try
            {
                // SavePattern is recreated if it was set to null before the settings are copied
                // onto it.
                SavePattern ??= new FileSavePatternModel();
                SavePattern.AutoHeifToJpg = _settings.AutoHeifToJpg;
                SavePattern.WindowsCompatibility = _settings.WindowsCompatibility;
                SavePattern.CopyLivePhotoFiles = _settings.CopyLivePhotoFiles;
                SavePattern.CopyRawPhotoFiles = _settings.CopyRawPhotoFiles;
                SavePattern.PhotoInAlbum = _settings.PhotoInAlbum;
                SavePattern.OverwriteSameFile = _settings.OverwriteSameFile;
                SavePattern.SelectedPath = _settings.SelectedPath;
                SavePattern.SaveType = (FileSaveType) _settings.SaveType;
                SavePattern.Pattern = _settings.Pattern;
                SavePattern.IgnoreIfFileExists = _settings.IgnoreIfFileExists;
                // Attached here and detached in OnUnloaded, so balanced load and unload calls
                // never stack handlers.
                SavePattern.PropertyChanged += SavePatternNotification_PropertyChanged;

                // Photos load only when none are present, so returning to the page keeps the
                // existing list.
                if ((Images == null) || (Images.Count == 0))
                {
                    LoadPhotosWithProgress();
                }
            }
            catch (Exception exc)
            {
                Logging.Error(exc);
                // Cancels the shared token without throwing on the first callback error, so a
                // failed load also stops work tied to that token.
                _cancellationTokenSource?.Cancel(throwOnFirstException: false);
            }
        }

        protected override void OnUnloaded()
        {
            if (SavePattern != null)
            {
                SavePattern.PropertyChanged -= SavePatternNotification_PropertyChanged;
            }
        }

        /// <summary>
        /// Copies each changed SavePattern option into settings so it persists. Properties without
        /// a case, such as IsOpen and ShowDirectoryPicker, are not persisted.
        /// </summary>
        private void SavePatternNotification_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            try
            {
                switch (args.PropertyName)
                {
                    case nameof(SavePattern.AutoHeifToJpg):
                        _settings.AutoHeifToJpg = SavePattern.AutoHeifToJpg;
                        break;
                    case nameof(SavePattern.WindowsCompatibility):
                        _settings.WindowsCompatibility = SavePattern.WindowsCompatibility;
                        break;
                    case nameof(SavePattern.CopyLivePhotoFiles):
                        _settings.CopyLivePhotoFiles = SavePattern.CopyLivePhotoFiles;
                        break;
                    case nameof(SavePattern.CopyRawPhotoFiles):
                        _settings.CopyRawPhotoFiles = SavePattern.CopyRawPhotoFiles;
                        break;
                    case nameof(SavePattern.PhotoInAlbum):
                        _settings.PhotoInAlbum = SavePattern.PhotoInAlbum;
                        break;
                    case nameof(SavePattern.OverwriteSameFile):
                        _settings.OverwriteSameFile = SavePattern.OverwriteSameFile;
                        break;
                    case nameof(SavePattern.SelectedPath):
                        _settings.SelectedPath = SavePattern.SelectedPath;
                        break;
                    case nameof(SavePattern.SaveType):
                        // Settings store the save type as an int; the constructor and OnLoaded
                        // cast it back to FileSaveType.
                        _settings.SaveType = (int) SavePattern.SaveType;
                        break;
                    case nameof(SavePattern.Pattern):
                        _settings.Pattern = SavePattern.Pattern;
                        break;
                    case nameof(SavePattern.IgnoreIfFileExists):
                        _settings.IgnoreIfFileExists = SavePattern.IgnoreIfFileExists;
                        break;
                }
            }
            catch (Exception exc)
            {
                Logging.Error(exc);
            }
        }

        /// <summary>
        /// Hooks the provider's events to UI updates. The two counters are locals captured by the
        /// closures, so they are shared by Loading and Searching and survive between events.
        /// Calling this twice for the same provider would attach every handler twice.
        /// </summary>
        private void RegisterImageModelProviderLoadEvents()
        {
            int photosFoundCount = 0, videosFoundCount = 0;

            _devicePhotoProvider
                .Loading += (sender, args) =>
                {
                    UpdateUi(() =>
                    {
                        photosFoundCount = 0;
                        videosFoundCount = 0;
                        // Setting maximum and value to 1 fills the progress bar while the search
                        // starts and no real totals exist yet.
                        FileCopyMaximum = 1;
                        FileCopyValue = 1;
                        FileCopyName = _photosResources.GetString("SearchForPhotosStarted");
                    });
                };

            _devicePhotoProvider.Loaded += (sender, args) =>
            {
                UpdateUi(() =>
                {
                    // When loading ends, progress is cleared before the final sort, filter and
                    // album refresh.
                    ResetLoadingProgress();
                    SortAndFilterPhotos();
                    SetAlbums();
                    SetImportedBy();
                });
            };

            _devicePhotoProvider
                .FolderImportProgress += (sender, args) => UpdateUi(() =>
                                                                        {
                                                                            // The provider's Maximum and Value are cast to int,
                                                                            // which truncates any fractional part.
                                                                            FileCopyMaximum = (int) args.Maximum;
                                                                            FileCopyValue = (int) args.Value;
                                                                            // Reads _deviceInfo.Name, so _deviceInfo must be set
                                                                            // before folder progress arrives.
                                                                            var fileCopyName = _photosResources.GetString("SearchForPhotosAndVideos", args.Data, _deviceInfo.Name);
                                                                            FileCopyName = fileCopyName;

                                                                            if ((_preparationDelayingTimer == null) || !_preparationDelayingTimer.IsEnabled)
                                                                            {
                                                                                StartPreparationDelaying();
                                                                            }

                                                                            // The list is re-sorted and re-filtered on every
                                                                            // progress tick, so found images appear during the
                                                                            // import instead of only at the end.
                                                                            SortAndFilterPhotos();
                                                                        });

            _devicePhotoProvider
                .ThumbnailLoaded += (sender, args) => UpdateUi(async () =>
                                                                   {
                                                                       // An id that is not in _unfilteredImages is ignored,
                                                                       // so its thumbnail path is never set.
                                                                       if (_unfilteredImages.TryGetValue(args.Value.Id, out var tuple) is false)
                                                                       {
                                                                           return;
                                                                       }

                                                                       await SetLocalThumbnailPath(tuple.Item1, args.Value);
                                                                   });

            _devicePhotoProvider
                .DatabaseUpdated += (sender, args) => UpdateUi(() =>
                                                                   {
                                                                       SetAlbums();
                                                                       SetImportedBy();
                                                                   });

            // Unlike the other handlers, this one does not go through UpdateUi. The extension is
            // upper-cased before matching, so "IMG_0001.heic" is checked as ".HEIC". Files that
            // are neither photos nor videos are not counted.
            _devicePhotoProvider.Searching += (sender, args) =>
            {
                try
                {
                    var extension = Path.GetExtension(args.Value);

                    if (SupportedFiles.ImageFormats.Contains(extension.ToUpper()))
                    {
                        photosFoundCount++;
                    }
                    else if (SupportedFiles.VideoFormats.Contains(extension.ToUpper()))
                    {
                        videosFoundCount++;
                    }
                }
                catch (Exception exc)
                {
                    // A failed extension check, for example a null path that makes ToUpper throw,
                    // is logged at debug level and leaves both counts unchanged.
                    Logging.Debug(exc.Message, exc);
                }

                // Set outside the try, so both texts refresh on every search event, even when
                // nothing was counted.
                FoundPhotosText = _photosResources.GetString("FoundPhotosText", photosFoundCount);
                FoundVideosText = _photosResources.GetString("FoundVideosText", videosFoundCount);
            };

        }

        #endregion
    }
}
