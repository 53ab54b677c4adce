/*
 * Drives a file explorer over a connected mobile device. It resolves the current device, fills a
 * directory tree and lists the files of the chosen directory, then copies selected files or whole
 * directory trees to a local folder. Listings come from IFileSystem, sorted by name ignoring case,
 * and the mapper converts them between device types and view models. Loading and copying flags
 * feed one derived CopingEnabled value, and ResetLoadingProgress clears them together with the
 * progress counters. Multi-file copies without a pro license are capped by a per-day counter kept
 * in the limitation repository. LoadAsync runs when the view loads and again on each
 * DeviceSelected message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Command;
using Evrefen.App;
using IMapper = Evrefen.Core.IMapper;
using Evrefen.App.Messaging;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Media;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.UserControls;
using Evrefen.Lic;
using Evrefen.MobileDevice;
using Evrefen.IO;
using Microsoft.Win32;
using Unity;
using DeviceInfo = Evrefen.MobileDevice.DeviceInfo;
using FileInfo = Evrefen.MobileDevice.FileInfo;
using DirectoryInfo = Evrefen.MobileDevice.DirectoryInfo;
using Evrefen.App.Extensions;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed class FileExplorerViewModel : ViewModelBase
    {
        /// <summary>
        /// Token source used by directory listings, file listings and the parallel copy loops.
        /// LoadFilesWithProgressAsync replaces it on every run, so a copy started after a listing
        /// uses the newest instance.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Token source for the current file listing only. It is cancelled when a new listing
        /// starts, so a slower earlier load does not keep running next to the new one.
        /// </summary>
        private CancellationTokenSource _filesCancellationTokenSource;
        private readonly IFileSystem _fileSystem;
        private DeviceInfo _deviceInfo;
        private readonly IUnityContainer _container;
        private readonly IconExtractor _iconExtractor;
        private readonly IMapper _autoMapper;
        private readonly IMessagingService _messagingService;
        private readonly FileExplorerPageSettings _settings;
        private readonly IProgramLicense _programLicense;
        private readonly ILimitationRepository _limitationRepository;
        private readonly ResourceLoader _globalResourceLoader;
        /// <summary>
        /// Directory last chosen through DirectorySelected. CopySelectedDirectory copies this
        /// directory, and LoadAsync sets it back to null when a device is reloaded.
        /// </summary>
        private DirectoryInfoModel _selectedDirectory;
        /// <summary>
        /// Last destination chosen for a copy. CopyFileAsync opens its save dialog here, and uses
        /// the personal folder while this is null.
        /// </summary>
        private string _savePickerSelectedPath;
        private ICommand _copySelectedFiles;
        private ICommand _directorySelected;
        private ICommand _copySelectedDirectory;
        private ICommand _directoryExpanding;
        private ICommand _fileSelected;

        public ObservableRangeCollection<DirectoryInfoModel> Directories { get => GetValue<ObservableRangeCollection<DirectoryInfoModel>>(); set => SetValue(value); }

        public ObservableRangeCollection<FileInfoModel> Files { get => GetValue<ObservableRangeCollection<FileInfoModel>>(); set => SetValue(value); }

        /// <summary>
        /// Mirror of the list selection, kept up to date by FileSelected. The three flag setters
        /// call SelectedFiles.Any(), so this must be assigned before any of them runs.
        /// </summary>
        public ObservableCollection<FileInfoModel> SelectedFiles
        {
            get => GetValue<ObservableCollection<FileInfoModel>>();
            set
            {
                SetValue(value);
                if (value != null)
                {
                    // The handler goes on each collection assigned here, so CopingEnabled is
                    // recomputed on every add or remove and the copy action follows the selection.
                    value.CollectionChanged += (sender, args) =>
                    {
                        CopingEnabled = !IsCoping && !IsFilesLoading && !IsFoldersLoading && SelectedFiles.Any();
                    };
                }
            }
        }

        /// <summary>
        /// Full listing of the current directory. SearchText filters from this list into Files, so
        /// it must always hold the last loaded listing and never the filtered one.
        /// </summary>
        private List<FileInfoModel> UnfilteredFiles { get; }

        /// <summary>
        /// Derived value that is true only when no folder load, file load or copy is running and at
        /// least one file is selected. Each flag setter recomputes it, using its own new value in
        /// place of its getter.
        /// </summary>
        public bool CopingEnabled { get => GetValue<bool>(); set => SetValue(value); }

        public bool IsFoldersLoading
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);
                // Example: setting IsFoldersLoading to false while nothing else runs and two files
                // are selected gives true && true && true && true, so copying becomes enabled.
                CopingEnabled = !value && !IsCoping && !IsFilesLoading && SelectedFiles.Any();
            }
        }

        public bool IsFilesLoading
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);
                CopingEnabled = !value && !IsCoping && !IsFoldersLoading && SelectedFiles.Any();
            }
        }

        public bool IsCoping
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);
                CopingEnabled = !value && !IsFoldersLoading && !IsFilesLoading && SelectedFiles.Any();
            }
        }

        /// <summary>
        /// Progress counters for the copy loops. The maximum is the number of files to copy, the
        /// value rises by one as each file starts, and the name holds a formatted status line.
        /// </summary>
        public int FileCopyMaximum { get => GetValue<int>(); set => SetValue(value); }
        public int FileCopyValue { get => GetValue<int>(); set => SetValue(value); }
        public string FileCopyName { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Set to true when the folder dialog in CopyFilesAsync throws ArgumentException.
        /// </summary>
        public bool ShowPathNotFoundDialog { get => GetValue<bool>(); set => SetValue(value); }

        public string SearchText
        {
            get => GetValue<string>();
            set
            {
                // Assigning the same text again returns early, so Files is not rebuilt for no
                // reason.
                if (SearchText == value)
                {
                    return;
                }

                SetValue(value);
                // A file stays in the list when the text appears, ignoring case, in its name,
                // extension, formatted length or formatted creation date. For example, "jpg" keeps
                // "IMG_1.JPG". An empty string is contained in every string, so it shows all files
                // again.
                Files = new ObservableRangeCollection<FileInfoModel>(UnfilteredFiles.Where(f =>
                    f.Name.Contains(value, StringComparison.OrdinalIgnoreCase) ||
                    f.Extension.Contains(value, StringComparison.OrdinalIgnoreCase) ||
                    f.LengthFormatted.Contains(value, StringComparison.OrdinalIgnoreCase) ||
                    f.CreateDateFormatted.Contains(value, StringComparison.OrdinalIgnoreCase)));
            }
        }

        public ICommand DirectorySelected
        {
            get
            {
                // Selection first lists the directory's files. It then loads the child directories
                // only when the model does not report any yet, and appends them to SubDirectories.
                return _directorySelected ?? (_directorySelected = new RelayCommand<DirectoryInfoModel>(async model =>
                {
                    try
                    {
                        IsFoldersLoading = true;
                        Cursor = Cursors.Wait;
                        _selectedDirectory = model;
                        // When the model is null, LoadFilesAsync returns an empty list, so the
                        // file list is emptied and no child load is attempted.
                        await LoadFilesWithProgressAsync(_selectedDirectory);
                        if (model != null && !model.HasSubdirectories)
                        {
                            var dirs = await LoadDirectoriesAsync(model);
                            model.SubDirectories.AddRange(dirs);
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Error(e);
                    }
                    finally
                    {
                        Cursor = Cursors.Arrow;
                        IsFoldersLoading = false;
                    }
                }));
            }
        }

        public ICommand DirectoryExpanding
        {
            get
            {
                // Loads children the same way as selection but leaves the file list as it is. The
                // early return for null or already-filled models still runs the finally block,
                // which resets the cursor and flag.
                return _directoryExpanding ?? (_directoryExpanding = new RelayCommand<DirectoryInfoModel>(async model =>
                {
                    try
                    {
                        IsFoldersLoading = true;
                        Cursor = Cursors.Wait;
                        if (model == null || model.HasSubdirectories)
                        {
                            return;
                        }

                        var dirs = await LoadDirectoriesAsync(model);
                        model.SubDirectories.AddRange(dirs);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(e);
                    }
                    finally
                    {
                        Cursor = Cursors.Arrow;
                        IsFoldersLoading = false;
                    }
                }));
            }
        }

        public ICommand FileSelected
        {
            get
            {
                // Turns list SelectionChangedEventArgs into changes to SelectedFiles, adding items
                // first and then removing them. Each item is cast to FileInfoModel, so an item of
                // another type throws and is logged. Every change recomputes CopingEnabled through
                // the collection handler.
                return _fileSelected ?? (_fileSelected = new RelayCommand<SelectionChangedEventArgs>(args =>
                {
                    try
                    {
                        if (args == null)
                        {
                            return;
                        }

                        if (args.AddedItems != null)
                        {
                            foreach (FileInfoModel fileInfoModel in args.AddedItems)
                            {
                                if (fileInfoModel != null)
                                {
                                    SelectedFiles.Add(fileInfoModel);
                                }
                            }
                        }

                        if (args.RemovedItems != null)
                        {
                            foreach (FileInfoModel fileInfoModel in args.RemovedItems)
                            {
                                if (fileInfoModel != null)
                                {
                                    SelectedFiles.Remove(fileInfoModel);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Error(e);
                    }
                }));
            }
        }

        public ICommand CopySelectedDirectory
        {
            get
            {
                // Copies _selectedDirectory, not the command parameter. Nothing happens until a
                // directory has been selected.
                return _copySelectedDirectory ?? (_copySelectedDirectory = new RelayCommand<DirectoryInfoModel>(async args =>
                {
                    try
                    {
                        if (_selectedDirectory == null)
                        {
                            return;
                        }

                        await CopyDirectoryAsync(_selectedDirectory);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(e);
                    }
                }));
            }
        }

        public ICommand CopySelectedFiles
        {
            get
            {
                // A single selected file goes through a save-file dialog where the user can rename
                // it. Any other count goes through the folder dialog and the license cap, and with
                // zero files CopyFilesAsync returns without showing a dialog. Progress is reset
                // both before and after the copy.
                return _copySelectedFiles ?? (_copySelectedFiles = new RelayCommand<IEnumerable<FileInfoModel>>(async (args) =>
                {
                    try
                    {
                        ResetLoadingProgress();
                        if (SelectedFiles.Count == 1)
                        {
                            await CopyFileAsync(SelectedFiles.First());
                        }
                        else
                        {
                            await CopyFilesAsync(SelectedFiles);
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Error(e);
                    }
                    finally
                    {
                        ResetLoadingProgress();
                    }
                }));
            }
        }

        public FileExplorerViewModel(
            IFileSystem fileSystem,
            IUnityContainer container, 
            IconExtractor iconExtractor, 
            IMapper autoMapper, 
            IMessagingService messagingService,
            FileExplorerPageSettings settings,
            ILogging logging, 
            IProgramLicense programLicense, 
            ILimitationRepository limitationRepository) : base (logging)
        {
            _fileSystem = fileSystem;
            _container = container;
            _iconExtractor = iconExtractor;
            _autoMapper = autoMapper;
            _messagingService = messagingService;
            _settings = settings;
            _programLicense = programLicense;
            _limitationRepository = limitationRepository;
            Directories = new ObservableRangeCollection<DirectoryInfoModel>();
            Files = new ObservableRangeCollection<FileInfoModel>();
            // SelectedFiles is assigned before any loading flag is set, because each flag setter
            // reads SelectedFiles.
            SelectedFiles = new ObservableCollection<FileInfoModel>();
            UnfilteredFiles = new List<FileInfoModel>();
            _cancellationTokenSource = new CancellationTokenSource();
            // Localized strings for the copy status line and the file type names come from this
            // "Resources" loader.
            _globalResourceLoader = ResourceLoader.GetForCurrentView("Resources");
            // Every DeviceSelected notification reloads the whole view for the newly resolved
            // device.
            messagingService.Subscribe<DeviceInfo>(this, async (notification) =>
            {
                // Only DeviceSelected triggers a reload; other notifications for DeviceInfo are
                // ignored.
                if (notification.Notification == Notification.DeviceSelected)
                {
                    await LoadAsync();
                }
            });
        }

        /// <summary>
        /// Loads or reloads the view
        /// </summary>
        protected override async void OnLoaded()
        {
            try
            {
                // OnLoaded is async void and nothing awaits it, so errors must be caught and
                // logged here.
                await LoadAsync();
            }
            catch (Exception e)
            {
                Logging.Error(e);
            }
        }

        /// <summary>
        /// Unloads the view
        /// </summary>
        protected override void OnUnloaded()
        {
        }

        /// <summary>
        /// Loads or reloads the view
        /// </summary>
        private async Task LoadAsync()
        {
            try
            {
                // The current device is taken from the container. Without one, the view is left as
                // it is.
                _deviceInfo = _container.Resolve<DeviceInfo>();
                if (_deviceInfo == null)
                {
                    return;
                }

                // Old entries are cleared before listing, so entries from a previous device never
                // mix with the new ones.
                ResetView();
                ResetLoadingProgress();

                _selectedDirectory = null;
                IsFoldersLoading = true;
                Cursor = Cursors.Wait;
                // Listing runs on a worker thread, and collection assignments go through UpdateUi.
                // The first directory in sorted order gets its files listed; with no directories
                // it is null and Files stays empty.
                await Task.Run(async () =>
                {
                    var dirs = await LoadDirectoriesAsync();
                    UpdateUi(() =>
                    {
                        Directories = new ObservableRangeCollection<DirectoryInfoModel>(dirs);
                    });
                    var rootDir = dirs.FirstOrDefault();
                    await LoadFilesWithProgressAsync(rootDir);
                });
            }
            catch (Exception e)
            {
                Logging.Error(e);
            }
            finally
            {
                // Clears IsFoldersLoading and the wait cursor set above, whether loading succeeded
                // or failed.
                ResetLoadingProgress();
            }
        }

        /// <summary>
        /// A null source stands for the root "/". The call passes the fixed argument 1 and the
        /// shared token, then sorts the results by name ignoring case before mapping them to
        /// models.
        /// </summary>
        private async Task<List<DirectoryInfoModel>> LoadDirectoriesAsync(DirectoryInfoModel source = null)
        {
            if (source == null)
            {
                source = new DirectoryInfoModel() { Name = "/" };
            }

            var dirInfo = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(source);
            var directoryInfos = await _fileSystem.GetDirectoriesAsync(_deviceInfo, dirInfo, 1, _cancellationTokenSource.Token);
            var sortedDirs = directoryInfos.OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase);
            return _autoMapper.Map<IEnumerable<DirectoryInfo>, List<DirectoryInfoModel>>(sortedDirs);
        }

        /// <summary>
        /// A null source gives an empty list. Without an explicit token, the shared source's token
        /// is used.
        /// </summary>
        private async Task<List<FileInfoModel>> LoadFilesAsync(DirectoryInfoModel source, CancellationToken? token = null)
        {
            var fileList = new List<FileInfoModel>();

            if (source == null)
            {
                return fileList;
            }

            var dirInfo = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(source);
            var files = await _fileSystem.GetFilesAsync(_deviceInfo, dirInfo, token ?? _cancellationTokenSource.Token);
            var sortedFiles = files.OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase);
            // Icons are fetched one file at a time in sorted order. Entries that map to null are
            // skipped, so the result can be shorter than the device listing.
            foreach (var fileInfo in sortedFiles)
            {
                var fileInfoModel = _autoMapper.Map<FileInfo, FileInfoModel>(fileInfo);
                if (fileInfoModel != null)
                {
                    fileInfoModel.Icon = (BitmapSource)await _iconExtractor.GetFileIconImage(fileInfoModel.Name);
                    fileList.Add(fileInfoModel);
                }
            }

            return fileList;
        }

        /// <summary>
        /// Copies the directory tree
        /// </summary>
        private async Task CopyDirectoryAsync(DirectoryInfoModel source, StorageFolder storageFolder = null)
        {
            // A top-level call passes no folder and asks the user for one, starting at the
            // Desktop. Recursive calls pass the folder created one level up, so the local tree
            // mirrors the device tree.
            if (source == null)
            {
                return;
            }

            try
            {
                if (storageFolder == null)
                {
                    var dialog = new FolderBrowseDialog { RootFolder = Environment.SpecialFolder.Desktop };
                    if (!dialog.ShowDialog(Application.Current.MainWindow))
                    {
                        return;
                    }

                    storageFolder = await StorageFolder.GetFolderFromPathAsync(dialog.SelectedPath);
                    if (storageFolder != null)
                    {
                        _savePickerSelectedPath = storageFolder.Path;
                    }
                }

                if (storageFolder == null)
                {
                    return;
                }

                // A subfolder named after the source directory is created inside the target
                // folder, and this level's files and child directories go into it.
                var destinationFolder = await storageFolder.CreateFolderAsync(source.Name, true);
                var files = await LoadFilesAsync(source);
                // Counters restart for each directory level. Example: directory A with 3 files and
                // child B with 2 shows a maximum of 3, then a reset, then a maximum of 2.
                ResetLoadingProgress();
                FileCopyMaximum = files.Count;
                IsCoping = true;
                Cursor = Cursors.Wait;
                ulong transferredSize = 0;
                var parallelOptions = new ParallelOptions
                {
                    MaxDegreeOfParallelism = _settings.MaxDegreeOfParallelism,
                    CancellationToken = _cancellationTokenSource.Token
                };

                // Files run in parallel up to the configured degree and stop on the shared token.
                // Each file is mapped back to a device FileInfo, described in the status line with
                // its type, name, target path and running total size, then created and written.
                await files.ParallelForEachAsync(parallelOptions, async fileInfoModel =>
                {
                    var fileInfo = _autoMapper.Map<FileInfoModel, FileInfo>(fileInfoModel);
                    transferredSize += fileInfoModel.Length;
                    FileCopyValue += 1;
                    FileCopyName = string.Format(_globalResourceLoader.GetString("CopyFileWithoutSizeTo"),
                        GetFileTypeName(fileInfo.Name), fileInfoModel.Name, storageFolder.Path,
                        transferredSize.ToFileSizeFormat());
                    var storageFile = await destinationFolder.CreateFileAsync(fileInfoModel.Name);
                    await WriteFileAsync(storageFile, fileInfo);
                });

                // Child directories are listed after this level's files and copied one at a time,
                // in sorted order.
                var directories = await LoadDirectoriesAsync(source);
                foreach (var model in directories)
                {
                    await CopyDirectoryAsync(model, destinationFolder);
                }
            }
            finally
            {
                // Each recursion level resets progress in its own finally block, so the flags are
                // cleared after every directory and not only at the end.
                ResetLoadingProgress();
            }
        }

        private async Task CopyFilesAsync(ICollection<FileInfoModel> source)
        {
            try
            {
                StorageFolder storageFolder = null;
                // An empty source skips the dialog and leaves storageFolder null, so the method
                // returns at once.
                if (source.Any())
                {
                    var dialog = new FolderBrowseDialog { RootFolder = Environment.SpecialFolder.Personal };
                    try
                    {
                        if (dialog.ShowDialog(Application.Current.MainWindow))
                        {
                            storageFolder = await StorageFolder.GetFolderFromPathAsync(dialog.SelectedPath);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // A failed path lookup shows the not-found dialog. storageFolder stays
                        // null, so no copy follows.
                        ShowPathNotFoundDialog = true;
                    }
                }

                if (storageFolder == null)
                {
                    return;
                }

                _savePickerSelectedPath = storageFolder.Path;
                FileCopyMaximum = source.Count;
                FileCopyName = null;
                IsCoping = true;
                Cursor = Cursors.Wait;
                var downloadFiles = new List<FileInfoModel>();
                // A pro license copies every selected file. Any other status is capped by the
                // daily limit.
                var isProEdition = _programLicense.LicenseStatus == LicenseStatus.ProLicense;
                var explorerLimit = await _limitationRepository.ReadAsync<FileExplorerLimitation>();
                // The stored counter resets when its date is at least a day before today. Example:
                // a date of yesterday gives TotalDays of 1, so Transferred goes back to 0.
                if (DateTime.Today.Subtract(explorerLimit.Date).TotalDays >= 1)
                {
                    explorerLimit.Date = DateTime.Today;
                    explorerLimit.Transferred = 0;
                }

                if (isProEdition)
                {
                    downloadFiles.AddRange(source);
                }
                else
                {
                    // Example: with MaxItemsPerDay 20, Transferred 15 and 8 selected files,
                    // Take(5) copies the first five and Transferred becomes 20.
                    downloadFiles.AddRange(source.Take(Convert.ToInt32(explorerLimit.MaxItemsPerDay - explorerLimit.Transferred)));
                    explorerLimit.Transferred += (uint)downloadFiles.Count;
                }

                ulong transferredSize = 0;
                var parallelOptions = new ParallelOptions
                {
                    MaxDegreeOfParallelism = _settings.MaxDegreeOfParallelism,
                    CancellationToken = _cancellationTokenSource.Token
                };
                await downloadFiles.ParallelForEachAsync(parallelOptions, async fileInfoModel =>
                {
                    var fileInfo = _autoMapper.Map<FileInfoModel, FileInfo>(fileInfoModel);
                    transferredSize += fileInfoModel.Length;
                    FileCopyValue += 1;
                    FileCopyName = string.Format(_globalResourceLoader.GetString("CopyFileWithoutSizeTo"), GetFileTypeName(fileInfo.Name), fileInfoModel.Name, storageFolder.Path, transferredSize.ToFileSizeFormat());
                    var storageFile = await storageFolder.CreateFileAsync(fileInfo.Name);
                    await WriteFileAsync(storageFile, fileInfo);
                });

                // The counter is saved only for non-pro licenses, and only after the copy loop
                // returns.
                if (!isProEdition)
                {
                    await _limitationRepository.SaveAsync(explorerLimit);
                }

                // Example: 8 selected but 5 copied sends the limit message with 8 and 5. When
                // nothing was cut off, more than five files send the finished message instead.
                if (source.Count > downloadFiles.Count)
                {
                    var data = new LimitationReachedModel
                    {
                        TotalItemsToTransfer = source.Count,
                        TransferredItems = (uint) downloadFiles.Count
                    };
                    _messagingService.Send(new NotificationMessage<LimitationReachedModel>(data, Notification.FileExplorerLimitReached));
                }
                else if (source.Count > 5)
                {
                    _messagingService.Send(new NotificationMessage(Notification.FilesCopyingFinished));
                }
            }
            finally
            {
                ResetLoadingProgress();
            }
        }

        private string GetFileTypeName(string filePath)
        {
            // A null path is reported as an unknown file.
            if (filePath == null)
            {
                return _globalResourceLoader.GetString("UnknownFile");
            }

            // Path.GetExtension includes the leading dot. The upper-cased result must equal an
            // entry exactly, checked first against contact formats, then video, then image;
            // anything else is unknown.
            var extension = System.IO.Path.GetExtension(filePath).ToUpper();
            if (SupportedFiles.ContactsFormats.Any(f => f.Equals(extension)))
            {
                return _globalResourceLoader.GetString("ContactFile");
            }

            if (SupportedFiles.VideoFormats.Any(f => f.Equals(extension)))
            {
                return _globalResourceLoader.GetString("VideoFile");
            }

            return SupportedFiles.ImageFormats.Any(f => f.Equals(extension)) ? _globalResourceLoader.GetString("ImageFile") : _globalResourceLoader.GetString("UnknownFile");
        }

        /// <summary>
        /// Copies the selected file from the device
        /// </summary>
        private async Task CopyFileAsync(FileInfoModel source)
        {
            // The dialog opens at the last used path or the personal folder. It suggests the
            // source name and uses the extension as both filter label and pattern; AddExtension is
            // off, so the name is kept as typed.
            var saveFilePicker = new SaveFileDialog
            {
                InitialDirectory = _savePickerSelectedPath ?? Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                FileName = source.Name,
                AddExtension = false,
                Filter = $"{source.Extension}|{source.Extension}"
            };
            // ShowDialog returns a nullable bool, and null is treated as a cancel.
            if (!saveFilePicker.ShowDialog(Application.Current.MainWindow).GetValueOrDefault())
            {
                return;
            }

            var storageFile = await StorageFile.GetFileFromPathAsync(saveFilePicker.FileName);
            if (storageFile == null)
            {
                return;
            }

            // The chosen file path is remembered as the start location for the next save dialog.
            _savePickerSelectedPath = storageFile.Path;
            var fileInfo = _autoMapper.Map<FileInfoModel, FileInfo>(source);
            await WriteFileAsync(storageFile, fileInfo);
        }

        private async Task WriteFileAsync(StorageFile storageFile, FileInfo fileInfo)
        {
            // The copy is called with CancellationToken.None, so a single file write is not bound
            // to either token source.
            await _fileSystem.CopyFileToAsync(_deviceInfo, fileInfo, storageFile.FilePath, CancellationToken.None);
            await Task.Delay(TimeSpan.FromMilliseconds(300));
            // DateModified is ModifiedDate converted with the converted creation date as its
            // argument. That creation date is itself converted with DateTime.Now as its argument,
            // and ItemDate takes the creation date directly.
            var basicProperties = new BasicProperties
            {
                DateModified = fileInfo.ModifiedDate.ToDateTimeOffset(fileInfo.CreateDate.ToDateTimeOffset(DateTime.Now).DateTime),
                ItemDate = fileInfo.CreateDate
            };
            await storageFile.SetBasicPropertiesAsync(basicProperties);
        }

        private async Task LoadFilesWithProgressAsync(DirectoryInfoModel source)
        {
            try
            {
                // Only the previous file list load is cancelled; a running copy keeps its token.
                if (_filesCancellationTokenSource != null && !_filesCancellationTokenSource.IsCancellationRequested)
                {
                    _filesCancellationTokenSource.Cancel(false);
                }

                _filesCancellationTokenSource = new CancellationTokenSource();
                var filesToken = _filesCancellationTokenSource.Token;

                // Each file load gets a new token source. The copy calls after it use this
                // source's token.
                _cancellationTokenSource = new CancellationTokenSource();
                // The loading flag is raised and an empty Files collection is set on the UI thread
                // before the listing starts, so the old files vanish right away.
                UpdateUi(() =>
                {
                    IsFilesLoading = true;
                    Files.Clear();
                    Files = new ObservableRangeCollection<FileInfoModel>();
                });
                try
                {
                    // The listing uses the new files token, so a later call can cancel it. Errors
                    // are logged and leave Files empty.
                    var fileInfos = await LoadFilesAsync(source, filesToken);
                    UpdateUi(() =>
                    {
                        Files = new ObservableRangeCollection<FileInfoModel>(fileInfos);
                        UnfilteredFiles.Clear();
                    });
                    // UnfilteredFiles is refilled from the same results, so later SearchText
                    // filtering works on this listing.
                    UnfilteredFiles.AddRange(fileInfos);
                }
                catch (Exception e)
                {
                    Logging.Error(e);
                }
            }
            finally
            {
                // Clears the loading flag even if the outer steps fail.
                IsFilesLoading = false;
            }
        }

        /// <summary>
        /// Clears the counters and restores the arrow cursor. The three flags are set false last,
        /// so afterwards CopingEnabled is true exactly when SelectedFiles is not empty.
        /// </summary>
        private void ResetLoadingProgress()
        {
            FileCopyValue = 0;
            FileCopyMaximum = 0;
            FileCopyName = null;
            Cursor = Cursors.Arrow;
            IsFilesLoading = false;
            IsCoping = false;
            IsFoldersLoading = false;
        }

        /// <summary>
        /// Empties the four collections in place rather than replacing them; the null checks let it
        /// run even when one is not set yet.
        /// </summary>
        private void ResetView()
        {
            Files?.Clear();
            Directories?.Clear();
            SelectedFiles?.Clear();
            UnfilteredFiles?.Clear();
        }
    }
}
