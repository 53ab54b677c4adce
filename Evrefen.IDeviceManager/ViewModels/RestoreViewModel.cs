using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Evrefen.MobileDevice.Backup;
using Unity;

namespace Evrefen.iDeviceManager.ViewModels
{
    /// <summary>
    /// The restore page: the backup list of the backup page, plus restoring the selected backup to
    /// the device and a factory reset (latest firmware, or the IPSW file given).
    /// </summary>
    public class RestoreViewModel : BackupViewModel
    {
        private readonly IRestoreService _restoreService;
        private readonly IFactoryResetService _factoryResetService;
        private ICommand _restore;
        private ICommand _factoryReset;

        public RestoreViewModel()
        {
            _restoreService = Container.Resolve<IRestoreService>();
            _factoryResetService = Container.Resolve<IFactoryResetService>();
            _restoreService.TotalProgress += (s, e) => Progress = e;
            _factoryResetService.TotalProgress += (s, e) => Progress = e;
        }

        public bool IsRestoreRunning
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Restores the selected backup with the page settings (RestoreOptions Apply).
        /// </summary>
        public ICommand Restore => _restore ??= new RelayCommand(async () =>
        {
            var device = GetDevice();
            if (device == null || SelectedBackupInfo == null) return;
            IsRestoreRunning = true;
            try
            {
                ShowErrors(await _restoreService.StartAsync(device, new RestoreOptions
                {
                    CustomBackupPath = SelectedBackupInfo.BackupPath,
                    NoReboot = Settings.RestoreNoReboot,
                    RestoreSystem = Settings.RestoreSystem,
                    Settings = Settings.RestoreSettings,
                    RestoreApps = Settings.RestoreApps,
                    RemoveOld = Settings.RestoreRemoveOld,
                    BackupPassword = Settings.UseBackupPassword ? Settings.BackupPassword : null
                }));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
            finally
            {
                IsRestoreRunning = false;
            }
        });

        /// <summary>
        /// Erases the device and installs firmware: the IPSW file given as parameter, else the
        /// latest one.
        /// </summary>
        public ICommand FactoryReset => _factoryReset ??= new RelayCommand<string>(async ipswFile =>
        {
            var device = GetDevice();
            if (device == null) return;
            IsRestoreRunning = true;
            try
            {
                if (!string.IsNullOrWhiteSpace(ipswFile)) Settings.RestoreIpswFilePath = ipswFile;
                ShowErrors(await _factoryResetService.StartAsync(device, new FactoryResetOptions
                {
                    CustomIPSWFilePath = ipswFile,
                    UseLatest = string.IsNullOrWhiteSpace(ipswFile),
                    Erase = true
                }));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
            finally
            {
                IsRestoreRunning = false;
            }
        });
    }
}
