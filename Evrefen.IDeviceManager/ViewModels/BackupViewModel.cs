using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Evrefen.App;
using Evrefen.App.Extensions;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Models;
using Evrefen.MobileDevice;
using Evrefen.MobileDevice.Backup;
using Unity;
using ViewModelLocator = Evrefen.iDeviceManager.MVVM.ViewModelLocator;

namespace Evrefen.iDeviceManager.ViewModels
{
    /// <summary>
    /// The backup page: lists the selected device's backups (custom backup path and the iTunes
    /// path), starts a new backup with the page settings, and copies, deletes or opens a backup.
    /// Created by the page's XAML, so the services come from the shared container.
    /// </summary>
    public class BackupViewModel : ViewModelBase
    {
        protected readonly IUnityContainer Container;
        
        private readonly IBackupInfoService _backupInfoService;
        private readonly IBackupService _backupService;
        private ICommand _openBackupPath;
        private ICommand _startBackup;
        private ICommand _copyBackup;
        private ICommand _deleteBackup;

        /// <summary>
        /// Parameterless so the page's XAML can create it; services come from the locator's
        /// container.
        /// </summary>
        public BackupViewModel() : this(ViewModelLocator.UnityContainer)
        {
        }

        private BackupViewModel(IUnityContainer container) : base(container.Resolve<ILogging>())
        {
            Container = container;
            Settings = container.Resolve<BackupPageSettings>();
            _backupInfoService = container.Resolve<IBackupInfoService>();
            _backupService = container.Resolve<IBackupService>();
            // Subscribed for the view model's lifetime; each progress report replaces Progress.
            _backupService.TotalProgress += (s, e) => Progress = e;
            Backups = new ObservableRangeCollection<BackupInfoModel>();
        }

        public BackupPageSettings Settings { get; }

        public ObservableRangeCollection<BackupInfoModel> Backups { get; }

        public BackupInfoModel SelectedBackupInfo
        {
            get => GetValue<BackupInfoModel>();
            set => SetValue(value);
        }

        public bool IsLoading
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IsBackupRunning
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public TotalProgressEventArgs Progress
        {
            get => GetValue<TotalProgressEventArgs>();
            set => SetValue(value);
        }

        public string ErrorMessage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Opens the selected backup's folder in the file manager.
        /// </summary>
        public ICommand OpenBackupPath => _openBackupPath ??= new RelayCommand(() =>
        {
            try
            {
                var path = GetBackupFolder(SelectedBackupInfo);
                if (path != null) Process.Start(path);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        });

        /// <summary>
        /// Runs a backup of the selected device with the page settings (BackupOptions Apply).
        /// </summary>
        public ICommand StartBackup => _startBackup ??= new RelayCommand(async () =>
        {
            var device = GetDevice();
            if (device == null) return;
            IsBackupRunning = true;
            try
            {
                // FullBackup is the inverse of the incremental setting.
                var result = await _backupService.StartAsync(device, new Evrefen.MobileDevice.Backup.BackupOptions
                {
                    CustomBackupPath = Settings.CustomBackupPath,
                    FullBackup = !Settings.IncrementalBackup,
                    Protected = Settings.UseBackupPassword,
                    BackupPassword = Settings.BackupPassword
                });
                ShowErrors(result);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
            finally
            {
                // Cleared before the reload, which runs whether the backup succeeded, failed or
                // threw.
                IsBackupRunning = false;
            }
            await LoadBackupsAsync();
        });

        /// <summary>
        /// Copies the selected backup folder into the folder given as parameter.
        /// </summary>
        public ICommand CopyBackup => _copyBackup ??= new RelayCommand<string>(async targetFolder =>
        {
            // Nothing happens without a selected backup, a device or a non-blank target.
            var source = GetBackupFolder(SelectedBackupInfo);
            if (source == null || string.IsNullOrWhiteSpace(targetFolder)) return;
            IsLoading = true;
            try
            {
                // Copies into a subfolder named like the source, e.g. target\<UUID>. Existing
                // files there are overwritten. The copy runs off the UI thread.
                await Task.Run(() => CopyDirectory(source, Path.Combine(targetFolder, Path.GetFileName(source))));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
                ErrorMessage = ex.Message;
            }
            finally
            {
                IsLoading = false;
            }
        });

        public ICommand DeleteBackup => _deleteBackup ??= new RelayCommand(async () =>
        {
            var path = GetBackupFolder(SelectedBackupInfo);
            if (path == null) return;
            try
            {
                // Deletes the whole backup folder recursively; the list is reloaded even when the
                // delete fails.
                await Task.Run(() => Directory.Delete(path, true));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
                ErrorMessage = ex.Message;
            }
            await LoadBackupsAsync();
        });

        protected override void OnLoaded()
        {
            // Fire and forget; LoadBackupsAsync catches and logs its own errors.
            _ = LoadBackupsAsync();
        }

        protected override void OnUnloaded()
        {
        }

        /// <summary>
        /// Reads the device's backups; each one found arrives through ReadBackupInfo.
        /// </summary>
        protected async Task LoadBackupsAsync()
        {
            var device = GetDevice();
            // With no device selected, the previous list stays as it was.
            if (device == null) return;
            IsLoading = true;
            void OnRead(object sender, BackupInfoEventArgs e) => UpdateUi(() => Backups.Add(new BackupInfoModel
            {
                BackupPath = e.BackupInfo.BackupPath,
                BackupSize = e.BackupInfo.TotalLength.ToFileSizeFormat(),
                CreateDate = e.BackupInfo.CreateDate.ToString("g"),
                HasBackup = true
            }));
            try
            {
                Backups.Clear();
                // The handler is attached only for this call and detached in finally, so repeated
                // loads never add each backup twice. Clear comes first, so the list then holds
                // only this run's results.
                _backupInfoService.ReadBackupInfo += OnRead;
                ShowErrors(await _backupInfoService.GetAsync(device, new DefaultOptions { CustomBackupPath = Settings.CustomBackupPath }));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
            finally
            {
                _backupInfoService.ReadBackupInfo -= OnRead;
                IsLoading = false;
            }
        }

        /// <summary>
        /// The device chosen in the main window (registered in the container on selection).
        /// </summary>
        protected DeviceInfo GetDevice()
        {
            // Null until a device has been registered in the container.
            return Container.IsRegistered<DeviceInfo>() ? Container.Resolve<DeviceInfo>() : null;
        }

        protected void ShowErrors(ServiceResult result)
        {
            // A null or successful result clears the message; otherwise all errors are shown one
            // per line.
            ErrorMessage = result == null || result.Success ? null : string.Join(Environment.NewLine, result.Errors.Values);
        }

        /// <summary>
        /// A backup lives in a folder named after the device's UUID below its backup root.
        /// </summary>
        protected string GetBackupFolder(BackupInfoModel backup)
        {
            var device = GetDevice();
            if (backup == null || device == null) return null;
            // E.g. a backup root of C:\Backups gives C:\Backups\<UUID>.
            return Path.Combine(backup.BackupPath, device.UUID);
        }

        /// <summary>
        /// Recursive: source\a\b.txt ends up as target\a\b.txt, and files already there are
        /// overwritten.
        /// </summary>
        private static void CopyDirectory(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            foreach (var directory in Directory.GetDirectories(source))
                CopyDirectory(directory, Path.Combine(target, Path.GetFileName(directory)));
        }
    }
}
