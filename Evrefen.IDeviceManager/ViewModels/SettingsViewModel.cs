/*
 * Backs a settings screen whose values are read and written through the base class's GetValue and
 * SetValue, with most setters also writing straight into an injected page or connectivity settings
 * object. A master reset flag and ten per-page reset flags keep each other consistent, and
 * CanResetSettings is derived from the page flags. The ResetSettings command runs the selected
 * resets and then sends a restart notification. The remaining commands clear the thumbnail cache
 * and photo database, request an update check, or launch a repair tool and shut down. On load it
 * finds the thumbnail main folder, totals the size and count of its image files, and arms a
 * FileSystemWatcher whose change events trigger a rescan; unloading only mutes that watcher.
 * Connection state comes from the device info at construction and then from connect and disconnect
 * notifications, and it decides whether clearing photo storage also empties the photo repository.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Evrefen.App;
using Evrefen.App.Messaging;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.IO;
using Evrefen.MobileDevice;
using Unity;
using Evrefen.App.Extensions;

namespace Evrefen.iDeviceManager.ViewModels
{
    /// <summary>
    /// Each instance subscribes itself to notification messages in its constructor and creates at
    /// most one FileSystemWatcher, on its first load.
    /// </summary>
    public sealed class SettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Page settings objects. The bindable properties below write each change straight into
        /// these, so a toggle in the UI reaches the settings object at once rather than on a save
        /// step.
        /// </summary>
        private readonly PhotosPageSettings _photosPageSettings;
        private readonly FileExplorerPageSettings _fileExplorerPageSettings;
        private readonly SettingsPageSettings _settingsPageSettings;
        private readonly DropboxSettings _dropboxSettings;
        private readonly RecordingsPageSettings _recordingsPageSettings;
        private readonly TonesPageSettings _tonesPageSettings;
        private readonly ContactsPageSettings _contactsPageSettings;
        private readonly MainPageSettings _mainPageSettings;
        private readonly UploadPageSettings _uploadPageSettings;
        private readonly ConnectivitySettings _connectivitySettings;
        /// <summary>
        /// Used only to resolve the photo repository when the photo database is cleared.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Used both for the connection subscription and for sending the reload, update-check and
        /// restart notifications.
        /// </summary>
        private readonly IMessagingService _messagingService;

        /// <summary>
        /// Null until the first LoadAsync and reused by every later load. OnUnloaded checks it for
        /// null, but ClearThumbnailCacheAndReloadAsync dereferences it directly, so that command
        /// relies on a load having run first.
        /// </summary>
        private FileSystemWatcher _watcher;
        /// <summary>
        /// Byte total of the current scan. Its value after the scan also decides whether the file
        /// count is forced to zero.
        /// </summary>
        private ulong _totalFilesSize;
        /// <summary>
        /// Raised and lowered only by the per-page reset setters, in try/finally; the master setter
        /// reads it but never writes it.
        /// </summary>
        private bool _toggleReset;
        /// <summary>
        /// Counts failed retries of the photo storage clear; the retry loop stops once it reaches
        /// 4.
        /// </summary>
        private int _reTryCleanThumbnails;
        private bool _isConnected;
        /// <summary>
        /// Command backing fields, each created on first access of its property and returned
        /// unchanged afterwards.
        /// </summary>
        private ICommand _clearPhotoStorage;
        private ICommand _resetSettings;
        private ICommand _searchUpdate;
        private ICommand _startAmdRepair;

        /// <summary>
        /// Fields must be assigned before the properties that use them. The two seeding assignments
        /// below each run a setter that dereferences a settings field, so each has to follow its
        /// field's assignment. deviceInfo is read only here to set the initial connection state and
        /// is not kept.
        /// </summary>
        public SettingsViewModel(PhotosPageSettings photosPageSettings,
            FileExplorerPageSettings fileExplorerPageSettings,
            SettingsPageSettings settingsPageSettings,
            DropboxSettings dropboxSettings,
            RecordingsPageSettings recordingsPageSettings,
            TonesPageSettings tonesPageSettings,
            ContactsPageSettings contactsPageSettings,
            BackupPageSettings backupPageSettings,
            MainPageSettings mainPageSettings,
            UploadPageSettings uploadPageSettings,
            ConnectivitySettings connectivitySettings,
            IUnityContainer container,
            IMessagingService messagingService,
            DeviceInfo deviceInfo,
            ILogging logging) : base(logging)
        {
            _photosPageSettings = photosPageSettings;
            // Runs the AutoHeifToJpg setter, which stores the value for binding and writes the
            // same value back into _photosPageSettings; it depends on the assignment just above,
            // since _photosPageSettings is still null before it.
            AutoHeifToJpg = _photosPageSettings.AutoHeifToJpg;
            _fileExplorerPageSettings = fileExplorerPageSettings;
            _settingsPageSettings = settingsPageSettings;
            _dropboxSettings = dropboxSettings;
            _recordingsPageSettings = recordingsPageSettings;
            _tonesPageSettings = tonesPageSettings;
            _contactsPageSettings = contactsPageSettings;
            _mainPageSettings = mainPageSettings;
            _uploadPageSettings = uploadPageSettings;
            _connectivitySettings = connectivitySettings;
            // Stored through the bindable property instead of a private field; ResetSettings reads
            // it back from there for both the backup and restore resets.
            BackupPageSettings = backupPageSettings;
            _container = container;
            _messagingService = messagingService;
            // The device counts as connected only when its identifier is non-empty; a null
            // deviceInfo yields disconnected. Connect and disconnect notifications keep this flag
            // current afterwards.
            _isConnected = !string.IsNullOrEmpty(deviceInfo?.UUID);
            // Seeds both call options at once. The setter stores the persisted Skype flag, stores
            // its inverse for UsePhoneForCalls and writes the flag back; it relies on
            // _contactsPageSettings having been set earlier.
            UseSkypeForCalls = _contactsPageSettings.SkypeForCalls;

            // The subscription receives every notification message, but only the two connection
            // notifications change state here.
            messagingService.Subscribe(this, (NotificationMessage message) =>
            {
                try
                {
                    if (message.Notification == Notification.DeviceDisconnected)
                    {
                        _isConnected = false;
                    }
                    else if (message.Notification == Notification.DeviceConnected)
                    {
                        _isConnected = true;
                    }
                }
                catch (Exception e)
                {
                    Logging.Error(e);
                }
            }, true);
        }

        /// <summary>
        /// Clears thumbnails, then the photo database, then tells the Photos view to reload. An
        /// IOException from either step starts the retry loop; any other exception is only logged.
        /// The true argument makes the RelayCommand keep its target alive rather than holding it
        /// weakly.
        /// </summary>
        public ICommand ClearPhotoStorage => _clearPhotoStorage ?? (_clearPhotoStorage = new RelayCommand(async () =>
        {
            try
            {
                // The retry counter is shared by all invocations of the command and is zeroed at
                // the start, so each click gets a fresh set of retries.
                if (_reTryCleanThumbnails > 0)
                {
                    _reTryCleanThumbnails = 0;
                }

                // The thumbnail clear runs first. If it throws, the database step is skipped, and
                // the retry loop then repeats both steps, including the thumbnail clear.
                await ClearThumbnailCacheAndReloadAsync();
                await ClearPhotoDatabaseAsync();

                // Update thumbnails in Photos view
                _messagingService.Send(new NotificationMessage(Notification.ReloadPhotosView));
            }
            catch (IOException)
            {
                // Trace with the counter at 0: each failed retry adds 1, so after the fourth
                // failure the counter is 4 and the condition 4 < 4 ends the loop. That gives at
                // most four retries, each preceded by a one-second wait, and the first success
                // breaks out early.
                do
                {
                    try
                    {
                        await Task.Delay(TimeSpan.FromSeconds(1));
                        await ClearThumbnailCacheAndReloadAsync();
                        await ClearPhotoDatabaseAsync();

                        // Update thumbnails in Photos view
                        _messagingService.Send(new NotificationMessage(Notification.ReloadPhotosView));
                        break;
                    }
                    catch (Exception)
                    {
                        // Any exception type is counted here, not only IOException, and none of
                        // them is logged, so a run that fails all four retries ends silently.
                        _reTryCleanThumbnails++;
                    }
                } while (_reTryCleanThumbnails < 4);
            }
            catch (Exception e)
            {
                // Reached only for a non-IO failure on the first attempt; no retry is made in that
                // case.
                Logging.Error(e);
            }
            finally
            {
                // Restores the cursor that ClearThumbnailCacheAndReloadAsync set to Wait, whether
                // the clear succeeded, was retried or failed.
                Cursor = System.Windows.Input.Cursors.Arrow;
            }   
        }, true));

        /// <summary>
        /// Ticked flags are handled one after another in a fixed order, each reset awaited before
        /// the next starts; unticked flags are skipped. The Wait cursor stays up for the whole
        /// sequence.
        /// </summary>
        public ICommand ResetSettings => _resetSettings ?? (_resetSettings = new RelayCommand(async () =>
        {
            try
            {
                Cursor = System.Windows.Input.Cursors.Wait;

                // The global reset runs first and on its own; the per-page flags below are
                // evaluated independently, so ticking everything runs both the global reset and
                // each page's reset.
                if (ResetAllViews)
                {
                    // The only synchronous reset in the list; it finishes before any per-page
                    // reset starts.
                    _settingsPageSettings.ResetSettings();
                }

                if (ResetFileExplorerView)
                {
                    await _fileExplorerPageSettings.ResetSettingsAsync();
                }

                if (ResetDropboxSettings)
                {
                    await _dropboxSettings.ResetSettingsAsync();
                }

                if (ResetPhotoView)
                {
                    await _photosPageSettings.ResetSettingsAsync();
                }

                if (ResetRecordingsView)
                {
                    await _recordingsPageSettings.ResetSettingsAsync();
                }

                if (ResetRingtonesView)
                {
                    await _tonesPageSettings.ResetSettingsAsync();
                }

                if (ResetContactsView)
                {
                    await _contactsPageSettings.ResetSettingsAsync();
                }

                if (ResetBackupView)
                {
                    await BackupPageSettings.ResetSettingsAsync();
                }

                // The restore flag resets the same backup settings object as the backup flag, so
                // with both ticked that reset runs twice.
                if (ResetRestoreView)
                {
                    await BackupPageSettings.ResetSettingsAsync();
                }

                if (ResetMainView)
                {
                    await _mainPageSettings.ResetSettingsAsync();
                }

                if (ResetUploadView)
                {
                    await _uploadPageSettings.ResetSettingsAsync();
                }

                // Restarts only after every selected reset has been awaited. An exception in any
                // reset skips the restart and leaves the later resets undone.
                Restart();
            }
            catch (Exception e)
            {
                Logging.Error(e);
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }, true));

        /// <summary>
        /// Wait and Arrow are set within the same synchronous call, so the Wait cursor lasts only
        /// as long as Send takes to return.
        /// </summary>
        public ICommand SearchUpdate => _searchUpdate ?? (_searchUpdate = new RelayCommand(() =>
        {
            try
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                _messagingService.Send(new NotificationMessage(Notification.CheckForUpdatesReload));
            }
            catch (Exception e)
            {
                Logging.Error(e);
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }, true));

        /// <summary>
        /// Unlike ResetSettings, this sends no restart notification; it shuts the application down
        /// itself once the launcher call has returned.
        /// </summary>
        public ICommand StartAmdRepair => _startAmdRepair ?? (_startAmdRepair = new RelayCommand(() =>
        {
            try
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                // The repair launcher is started before the application shuts down; if launching
                // throws, the application keeps running and the error is logged.
                LauncherService.StartAmdRepair();
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception e)
            {
                Logging.Error(e);
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }, true));

        /// <summary>
        /// Formatted text of _totalFilesSize, written at the start of each scan, after each counted
        /// file and once more after the scan.
        /// </summary>
        public string StorageUsageValue
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        
        /// <summary>
        /// Incremented once per counted file during a scan. Each increment is a read through
        /// GetValue followed by a write through SetValue.
        /// </summary>
        public uint StorageFileCount
        {
            get => GetValue<uint>();
            set => SetValue(value);
        }

        /// <summary>
        /// Set to true for the duration of a scan by ReadFilesInfoRecursiveAsync and back to false
        /// at its end.
        /// </summary>
        public bool IsLoading
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Setting this fans the value out to every per-page flag, unless the change comes from one
        /// of those flags' setters. In that case _toggleReset suppresses the fan-out so the master
        /// can track them without resetting them.
        /// </summary>
        public bool ResetAllViews
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);

                if (_toggleReset)
                {
                    return;
                }

                // Trace of ticking the master with every page flag off: each page setter stores
                // true, raises _toggleReset and finds not all ten set, until the tenth. That
                // setter takes its all-true branch and sets the master to true again, and because
                // _toggleReset is raised this causes no second fan-out. Unticking the master
                // clears the flags the same way, and the last page setter computes
                // CanResetSettings as false.
                ResetPhotoView = value;
                ResetFileExplorerView = value;
                ResetDropboxSettings = value;
                ResetRecordingsView = value;
                ResetRingtonesView = value;
                ResetContactsView = value;
                ResetBackupView = value;
                ResetRestoreView = value;
                ResetMainView = value;
                ResetUploadView = value;
            }
        }

        /// <summary>
        /// Never set by the master setter. Each per-page setter recomputes it from the other nine
        /// flags plus its own new value, so it follows the last page flag changed.
        /// </summary>
        public bool CanResetSettings
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Each per-page setter keeps three rules. CanResetSettings is true if any page flag is
        /// set. The master is ticked when all flags become true. The master is cleared when any
        /// flag becomes false.
        /// </summary>
        public bool ResetPhotoView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    // Raised only after this flag's own value is stored, so the master's setter,
                    // when triggered below, skips its fan-out. The finally block always lowers it
                    // again.
                    _toggleReset = true;

                    // Example: with only Contacts ticked, unticking Photo gives (false || ... ||
                    // true) || false, which is true, so the reset button stays enabled. Unticking
                    // the last ticked flag gives false.
                    CanResetSettings = (ResetFileExplorerView 
                                        || ResetDropboxSettings 
                                        || ResetRecordingsView
                                        || ResetRingtonesView
                                        || ResetContactsView
                                        || ResetBackupView
                                        || ResetRestoreView
                                        || ResetMainView
                                        || ResetUploadView) || value;

                    // Unticking one flag while all the others are still ticked clears the master
                    // without propagating. The others are then re-set to true, which keeps them
                    // ticked and leaves only this one cleared.
                    if (!value && ResetFileExplorerView
                        && ResetDropboxSettings 
                        && ResetRecordingsView 
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        // Each of these nested setters clears _toggleReset in its own finally
                        // block. Any master update after the first nested call here would
                        // therefore fan out again.
                        ResetFileExplorerView = true;
                        // This flag is already stored as false, so none of these nested setters
                        // finds all ten flags true, and none of them ticks the master again.
                        ResetDropboxSettings = true;
                        ResetRecordingsView = true;
                        ResetRingtonesView = true;
                        ResetContactsView = true;
                        ResetBackupView = true;
                        ResetRestoreView = true;
                        ResetMainView = true;
                        ResetUploadView = true;

                        return;
                    }

                    // When this flag completes the set, the master is ticked without re-applying
                    // the value to every page.
                    if (value && ResetFileExplorerView 
                        && ResetDropboxSettings 
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    // Reached when this flag is cleared while at least one other flag is already
                    // off. The master is cleared, and no other page flag changes.
                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the file explorer flag in its place among the
        /// ten.
        /// </summary>
        public bool ResetFileExplorerView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetPhotoView
                                        || ResetDropboxSettings 
                                        || ResetRecordingsView
                                        || ResetRingtonesView
                                        || ResetContactsView
                                        || ResetBackupView
                                        || ResetRestoreView
                                        || ResetMainView
                                        || ResetUploadView) || value;

                    if (!value && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        ResetPhotoView = true;
                        ResetDropboxSettings = true;
                        ResetRecordingsView = true;
                        ResetRingtonesView = true;
                        ResetContactsView = true;
                        ResetBackupView = true;
                        ResetRestoreView = true;
                        ResetMainView = true;
                        ResetUploadView = true;

                        return;
                    }

                    if (value && ResetPhotoView 
                        && ResetDropboxSettings 
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the Dropbox flag in its place.
        /// </summary>
        public bool ResetDropboxSettings
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetFileExplorerView 
                                        || ResetPhotoView 
                                        || ResetRecordingsView
                                        || ResetRingtonesView
                                        || ResetContactsView
                                        || ResetBackupView
                                        || ResetRestoreView
                                        || ResetMainView
                                        || ResetUploadView) || value;

                    if (!value && ResetFileExplorerView 
                        && ResetPhotoView 
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        ResetFileExplorerView = true;
                        ResetPhotoView = true;
                        ResetRecordingsView = true;
                        ResetRingtonesView = true;
                        ResetContactsView = true;
                        ResetBackupView = true;
                        ResetRestoreView = true;
                        ResetMainView = true;
                        ResetUploadView = true;

                        return;
                    }

                    if (value && ResetFileExplorerView 
                        && ResetPhotoView 
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the recordings flag in its place.
        /// </summary>
        public bool ResetRecordingsView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetFileExplorerView
                                        || ResetPhotoView
                                        || ResetDropboxSettings 
                                        || ResetRingtonesView
                                        || ResetContactsView
                                        || ResetBackupView
                                        || ResetRestoreView
                                        || ResetMainView
                                        || ResetUploadView) || value;

                    if (!value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        ResetFileExplorerView = true;
                        ResetPhotoView = true;
                        ResetDropboxSettings = true;
                        ResetRingtonesView = true;
                        ResetContactsView = true;
                        ResetBackupView = true;
                        ResetRestoreView = true;
                        ResetMainView = true;
                        ResetUploadView = true;

                        return;
                    }

                    if (value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the ringtones flag in its place.
        /// </summary>
        public bool ResetRingtonesView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetFileExplorerView
                                        || ResetPhotoView
                                        || ResetDropboxSettings 
                                        || ResetRecordingsView
                                        || ResetContactsView
                                        || ResetBackupView
                                        || ResetRestoreView
                                        || ResetMainView
                                        || ResetUploadView) || value;

                    if (!value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        ResetFileExplorerView = true;
                        ResetPhotoView = true;
                        ResetDropboxSettings = true;
                        ResetRecordingsView = true;
                        ResetContactsView = true;
                        ResetBackupView = true;
                        ResetRestoreView = true;
                        ResetMainView = true;
                        ResetUploadView = true;

                        return;
                    }

                    if (value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the contacts flag in its place.
        /// </summary>
        public bool ResetContactsView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetFileExplorerView
                                        || ResetPhotoView
                                        || ResetDropboxSettings 
                                        || ResetRecordingsView
                                        || ResetRingtonesView
                                        || ResetBackupView
                                        || ResetRestoreView
                                        || ResetMainView
                                        || ResetUploadView) || value;

                    if (!value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        ResetFileExplorerView = true;
                        ResetPhotoView = true;
                        ResetDropboxSettings = true;
                        ResetRecordingsView = true;
                        ResetRingtonesView = true;
                        ResetBackupView = true;
                        ResetRestoreView = true;
                        ResetMainView = true;
                        ResetUploadView = true;

                        return;
                    }

                    if (value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the backup flag in its place. Ticking it and
        /// the restore flag both lead ResetSettings to reset the same backup settings object.
        /// </summary>
        public bool ResetBackupView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetFileExplorerView
                                        || ResetPhotoView
                                        || ResetDropboxSettings 
                                        || ResetRecordingsView
                                        || ResetRingtonesView
                                        || ResetContactsView
                                        || ResetRestoreView
                                        || ResetMainView
                                        || ResetUploadView) || value;

                    if (!value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        ResetFileExplorerView = true;
                        ResetPhotoView = true;
                        ResetDropboxSettings = true;
                        ResetRecordingsView = true;
                        ResetRingtonesView = true;
                        ResetContactsView = true;
                        ResetRestoreView = true;
                        ResetMainView = true;
                        ResetUploadView = true;

                        return;
                    }

                    if (value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetRestoreView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the restore flag in its place.
        /// </summary>
        public bool ResetRestoreView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetFileExplorerView
                                        || ResetPhotoView
                                        || ResetDropboxSettings 
                                        || ResetRecordingsView
                                        || ResetRingtonesView
                                        || ResetContactsView
                                        || ResetBackupView
                                        || ResetMainView
                                        || ResetUploadView) || value;

                    if (!value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        ResetFileExplorerView = true;
                        ResetPhotoView = true;
                        ResetDropboxSettings = true;
                        ResetRecordingsView = true;
                        ResetRingtonesView = true;
                        ResetContactsView = true;
                        ResetBackupView = true;
                        ResetMainView = true;
                        ResetUploadView = true;

                        return;
                    }

                    if (value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetMainView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the main view flag in its place.
        /// </summary>
        public bool ResetMainView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetFileExplorerView
                                        || ResetPhotoView
                                        || ResetDropboxSettings
                                        || ResetRecordingsView
                                        || ResetRingtonesView
                                        || ResetContactsView
                                        || ResetBackupView
                                        || ResetRestoreView
                                        || ResetUploadView) || value;

                    if (!value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetUploadView)
                    {
                        ResetAllViews = false;
                        ResetFileExplorerView = true;
                        ResetPhotoView = true;
                        ResetDropboxSettings = true;
                        ResetRecordingsView = true;
                        ResetRingtonesView = true;
                        ResetContactsView = true;
                        ResetBackupView = true;
                        ResetRestoreView = true;
                        ResetUploadView = true;

                        return;
                    }

                    if (value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetUploadView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        /// <summary>
        /// Same three rules as ResetPhotoView, with the upload flag in its place. Its all-true
        /// check lists the main and restore flags in the other order, which makes no difference to
        /// the result.
        /// </summary>
        public bool ResetUploadView
        {
            get => GetValue<bool>();
            set
            {
                try
                {
                    SetValue(value);
                    _toggleReset = true;

                    CanResetSettings = (ResetFileExplorerView
                                        || ResetPhotoView
                                        || ResetDropboxSettings
                                        || ResetRecordingsView
                                        || ResetRingtonesView
                                        || ResetContactsView
                                        || ResetBackupView
                                        || ResetRestoreView
                                        || ResetMainView) || value;

                    if (!value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetRestoreView
                        && ResetMainView)
                    {
                        ResetAllViews = false;
                        ResetFileExplorerView = true;
                        ResetPhotoView = true;
                        ResetDropboxSettings = true;
                        ResetRecordingsView = true;
                        ResetRingtonesView = true;
                        ResetContactsView = true;
                        ResetBackupView = true;
                        ResetRestoreView = true;
                        ResetMainView = true;

                        return;
                    }

                    if (value && ResetFileExplorerView
                        && ResetPhotoView
                        && ResetDropboxSettings
                        && ResetRecordingsView
                        && ResetRingtonesView
                        && ResetContactsView
                        && ResetBackupView
                        && ResetMainView
                        && ResetRestoreView)
                    {
                        ResetAllViews = true;
                        return;
                    }

                    if (!value)
                    {
                        ResetAllViews = false;
                    }
                }
                finally
                {
                    _toggleReset = false;
                }
            }
        }

        #region PhotosPageSettings

        public bool AutoHeifToJpg
        {
            // Reads fall back to the persisted page setting until a value has been set through
            // this view model.
            get => GetValue(nameof(AutoHeifToJpg), _photosPageSettings.AutoHeifToJpg);
            set
            {
                SetValue(value);
                _photosPageSettings.AutoHeifToJpg = value;
            }
        }

        /// <summary>
        /// Same write-through pattern as AutoHeifToJpg: the getter falls back to the photo page
        /// setting, and the setter updates both the bound value and that setting.
        /// </summary>
        public bool WindowsCompatibility
        {
            get => GetValue(nameof(WindowsCompatibility), _photosPageSettings.WindowsCompatibility);
            set
            {
                SetValue(value);
                _photosPageSettings.WindowsCompatibility = value;
            }
        }

        /// <summary>
        /// Same write-through pattern as AutoHeifToJpg.
        /// </summary>
        public bool CopyLivePhotoFiles
        {
            get => GetValue(nameof(CopyLivePhotoFiles), _photosPageSettings.CopyLivePhotoFiles);
            set
            {
                SetValue(value);
                _photosPageSettings.CopyLivePhotoFiles = value;
            }
        }

        /// <summary>
        /// Same write-through pattern as AutoHeifToJpg.
        /// </summary>
        public bool CopyRawPhotoFiles
        {
            get => GetValue(nameof(CopyRawPhotoFiles), _photosPageSettings.CopyRawPhotoFiles);
            set
            {
                SetValue(value);
                _photosPageSettings.CopyRawPhotoFiles = value;
            }
        }

        #endregion PhotosPageSettings

        #region ContactsPageSettings

        public bool UseSkypeForCalls
        {
            get => GetValue(nameof(UseSkypeForCalls), _contactsPageSettings.SkypeForCalls);
            set
            {
                SetValue(value);
                // Calling via Skype and calling via the phone are mutually exclusive views of one
                // stored flag, so both bound values are updated together to keep the two options
                // in sync.
                SetValue(!value, nameof(UsePhoneForCalls));
                _contactsPageSettings.SkypeForCalls = value;
            }
        }

        /// <summary>
        /// Mirror of UseSkypeForCalls. Example: choosing the phone (true) stores SkypeForCalls as
        /// false and shows the Skype option as unticked. Before any set, the getter shows the
        /// inverse of the stored Skype flag.
        /// </summary>
        public bool UsePhoneForCalls
        {
            get => GetValue(nameof(UsePhoneForCalls), !_contactsPageSettings.SkypeForCalls);
            set
            {
                SetValue(value);
                SetValue(!value, nameof(UseSkypeForCalls));
                _contactsPageSettings.SkypeForCalls = !value;
            }
        }

        public bool ReuseLastSource
        {
            get => GetValue(nameof(ReuseLastSource), _contactsPageSettings.ReuseLastSource);
            set
            {
                // Passes the stored value along with the new one, unlike the other setters here;
                // what SetValue does with it is defined in the base class.
                SetValue(value, nameof(ReuseLastSource), _contactsPageSettings.ReuseLastSource);
                _contactsPageSettings.ReuseLastSource = value;
            }
        }

        #endregion ContactsPageSettings

        #region BackupPageSettings

        /// <summary>
        /// The settings object itself is the bound value, and ResetSettings calls its reset method
        /// through this property.
        /// </summary>
        public BackupPageSettings BackupPageSettings
        {
            get => GetValue<BackupPageSettings>();
            set => SetValue(value);
        }

        #endregion BackupPageSettings

        #region UploadPageSettings

        /// <summary>
        /// Write-through to the connectivity settings, with the stored AllowWireless value as the
        /// fallback on read.
        /// </summary>
        public bool AllowWirelessConnections
        {
            get => GetValue(nameof(AllowWirelessConnections), _connectivitySettings.AllowWireless);
            set
            {
                SetValue(value);
                _connectivitySettings.AllowWireless = value;
            }
        }

        #endregion UploadPageSettings

        /// <summary>
        /// Only mutes events. The watcher instance and its Changed handler are kept, so the next
        /// LoadAsync re-enables the same watcher rather than creating another.
        /// </summary>
        protected override void OnUnloaded()
        {
            if (_watcher != null)
            {
                _watcher.EnableRaisingEvents = false;
            }
        }

        /// <summary>
        /// Runs as async void from the view's load hook, so every failure has to be caught and
        /// logged here; an exception escaping an async void method would go to the dispatcher and
        /// could bring the application down.
        /// </summary>
        protected override async void OnLoaded()
        {
            try
            {
                await LoadAsync();
            }
            catch (Exception e)
            {
                Logging.Error(e);
            }
        }

        /// <summary>
        /// Resolves the thumbnail main folder, creates the watcher on the first call only, rescans
        /// the folder and then enables events. ClearThumbnailCacheAndReloadAsync also calls it to
        /// rebuild the totals after a clear.
        /// </summary>
        private async Task LoadAsync()
        {
            var folder = await _photosPageSettings.GetOrCreateThumbnailMainFolderAsync();
            var currentFolder = folder;

            if (_watcher == null)
            {
                // Only the Changed event is subscribed below. Creations, deletions and renames
                // raise other FileSystemWatcher events, and those trigger no rescan here.
                _watcher = new FileSystemWatcher(currentFolder.Path)
                {
                    NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite,
                    Filter = "*.*",
                    IncludeSubdirectories = true
                };
                // The handler captures the folder from the first load. Later loads reuse this
                // watcher and never re-point it, so if the thumbnail main folder path ever
                // changed, the watcher would keep observing the old one.
                _watcher.Changed += async (sender, args) =>
                {
                    try
                    {
                        await ReadFilesInfoRecursiveAsync(currentFolder);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(e);
                    }
                };
            }

            await ReadFilesInfoRecursiveAsync(currentFolder);
            // Events are enabled only after the first full scan has started and finished, so the
            // initial count is not interleaved with change notifications from the same folder.
            _watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Recomputes the byte total and file count of image files under the folder and its
        /// subfolders. A call made while another scan is running returns at once without waiting
        /// for it.
        /// </summary>
        private async Task ReadFilesInfoRecursiveAsync(StorageFolder storageFolder)
        {
            // Acts as a re-entrancy gate. A burst of watcher events while a scan is running is
            // dropped rather than queued, so the totals shown come from the one scan in progress
            // and are not rebuilt several times at once.
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;

            // The whole enumeration happens inside this awaited task, so the final updates after
            // it run only once every file has been visited.
            await Task.Factory.StartNew(() =>
            {
                // Get storage size
                var jpgFiles = Directory.EnumerateFiles(storageFolder.Path, "*" + Constants.JpgFileExtension.ToUpper(), SearchOption.AllDirectories);
                var pngFiles = Directory.EnumerateFiles(storageFolder.Path, "*" + Constants.PngFileExtension.ToUpper(), SearchOption.AllDirectories);
                // The trailing wildcard lets each of these two patterns match every extension that
                // begins with its letters.
                var heicImages = Directory.EnumerateFiles(storageFolder.Path, "*.HEI*", SearchOption.AllDirectories);
                var heicSequencesImages = Directory.EnumerateFiles(storageFolder.Path, "*.HEC*", SearchOption.AllDirectories);
                // The counters are reset before enumeration because each scan recomputes
                // everything from scratch. Without this, successive watcher events would keep
                // adding onto the previous totals.
                _totalFilesSize = 0;
                StorageFileCount = 0;
                StorageUsageValue = _totalFilesSize.ToFileSizeFormat();

                // Taken once per scan and used for every per-file update; it requires
                // Application.Current to be set.
                var dispatcher = System.Windows.Application.Current.Dispatcher;

                // Get files from folders and sub-folders for all known file types
                foreach (var file in jpgFiles.Concat(pngFiles).Concat(heicImages).Concat(heicSequencesImages))
                {
                    // EnumerateFiles already yields full paths. Path.Combine returns its second
                    // argument unchanged when that argument is rooted, so the combine has no
                    // effect on the path.
                    var fi = new System.IO.FileInfo(Path.Combine(storageFolder.Path, file));

                    // In case all file were generated meantime, but previous enumeration is old
                    if (fi.Exists)
                    {
                        // The running totals and the bound properties are changed only on the UI
                        // thread. Invoke is synchronous, so each file's size is added before the
                        // next file is examined, and the displayed size grows file by file.
                        dispatcher.Invoke(() =>
                        {
                            // double check that file exists in case multi-threads invoked at different times
                            if (!fi.Exists)
                            {
                                return;
                            }

                            // For example, three files of 10 240, 20 480 and 4 096 bytes give 34
                            // 816 bytes and a count of 3, formatted for display by
                            // ToFileSizeFormat.
                            _totalFilesSize += (ulong)fi.Length;
                            StorageFileCount++;
                            StorageUsageValue = _totalFilesSize.ToFileSizeFormat();
                        });
                    }
                }

            });

            // In case there is not available storage, set files count to zero
            if (_totalFilesSize < 1)
            {
                StorageFileCount = 0;
            }


            // Formats the final total once more after the task has completed, covering the case
            // where no file was counted and no per-file update ran.
            StorageUsageValue = _totalFilesSize.ToFileSizeFormat();
            // Cleared only on the success path. If enumeration throws, IsLoading stays true and
            // every later scan returns at the guard above.
            IsLoading = false;
        }

        /// <summary>
        /// Only sends the RestartApp notification; what the restart does is decided by whoever
        /// handles that message.
        /// </summary>
        private void Restart()
        {
            _messagingService.Send(new NotificationMessage(Notification.RestartApp));
        }

        /// <summary>
        /// Order matters: stop watching, delete, then rescan and re-arm the watcher. The Wait
        /// cursor set here is restored by the caller's finally block.
        /// </summary>
        private async Task ClearThumbnailCacheAndReloadAsync()
        {
            Cursor = System.Windows.Input.Cursors.Wait;
            // Watcher events are muted before the folders are deleted so the deletions do not each
            // start a rescan; LoadAsync turns events back on after its own rescan.
            _watcher.EnableRaisingEvents = false;

            // Awaited to completion before the rescan, so LoadAsync counts only what is left after
            // the deletion.
            await _photosPageSettings.ClearThumbnailAllFoldersAsync();
            await LoadAsync();
        }

        /// <summary>
        /// The stored photo index is only cleared while a device is connected; otherwise this
        /// returns without touching the repository.
        /// </summary>
        private async Task ClearPhotoDatabaseAsync()
        {
            // device is not connected or there is no way access device
            if (!_isConnected)
            {
                return;
            }

            // The token source is never cancelled, so load and delete always run to completion; it
            // exists only to satisfy the repository signatures.
            var cTokenSource = new CancellationTokenSource();
            
            // Resolved from the container on each call rather than injected; whether that is a new
            // instance depends on the container's registration.
            var photoRepository = _container.Resolve<IPhotoRepository>();
            // Every stored entry is loaded and then all of them are deleted in one call, so an
            // empty result set passes an empty collection to DeleteAsync.
            var results = await photoRepository.LoadAsync(cTokenSource.Token);
            // Awaited before ClearPhotoStorage sends its reload notification, so when connected,
            // the Photos view reloads after the repository has been emptied.
            await photoRepository.DeleteAsync(results, cTokenSource.Token);
        }
    }
}
