using System;
using System.IO;
using System.Linq;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// The feature databases of the device (photos, music, messages, notes, ...), each made on first
    /// use with the device's temp folder, and the device's backup on this computer.
    /// </summary>
    public partial class Device
    {
        private DeviceCalendar _calendar;
        private DeviceContact _contact;
        private DeviceBackup _backup;

        /// <summary>
        /// Raised when an item was sent to the server; the value is the error, or null on success.
        /// </summary>
        public event EventHandler<EventArgs<Exception>> ItemSent;

        public DeviceCalendar Calendar
        {
            get { return _calendar ?? (_calendar = new DeviceCalendar(this, TempPath)); }
        }

        public DeviceContact Contact
        {
            get { return _contact ?? (_contact = new DeviceContact(this, TempPath)); }
        }

        /// <summary>
        /// SMS needs a phone; the iMessage tables exist from iOS 5 on.
        /// </summary>
        public bool SupportsSMS
        {
            get { return ProductType == ProductType.iPhone; }
        }

        public bool SupportsiMessage
        {
            get { return ProductVersion.Major >= 5; }
        }

        public bool SupportVideoUpload
        {
            get { return ProductVersion.Major >= 5; }
        }

        /// <summary>
        /// The newest backup of this device in the backup folder, or null.
        /// </summary>
        public DeviceBackup Backup
        {
            get { return _backup ?? (_backup = GetBackups(false).Where(b => b.IsOfDevice(this)).OrderByDescending(b => b.LastBackupDate).FirstOrDefault()); }
        }

        public bool HasBackup
        {
            get { return Backup != null && Backup.Exists; }
        }

        /// <summary>
        /// True while a backup is being made.
        /// </summary>
        public bool IsBackupWorking { get; private set; }

        public DeviceBackup[] GetBackups(bool reload)
        {
            if (reload)
                _backup = null;
            return DeviceBackup.GetBackups(DeviceBackup.BackupRootPath);
        }

        /// <summary>
        /// Asks the device's backup service for a new backup in the backup folder and calls back when
        /// it has ended.
        /// </summary>
        public void CreateBackup(Action finished, Action<string> failed)
        {
            IsBackupWorking = true;
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    DeviceBackup.Create(this, DeviceBackup.BackupRootPath);
                    _backup = null;
                }
                catch (Exception ex)
                {
                    IsBackupWorking = false;
                    if (failed != null)
                        failed(ex.Message);
                    return;
                }
                IsBackupWorking = false;
                if (finished != null)
                    finished();
            });
        }

        /// <summary>
        /// Erasing the device is asked of its backup service (com.apple.mobilebackup2), which the
        /// device connection here does not serve.
        /// </summary>
        public void Erase()
        {
            throw new NotSupportedException("The device backup service is not available.");
        }

        internal void OnItemSent(EventArgs<Exception> e)
        {
            var handler = ItemSent;
            if (handler != null)
                handler(this, e);
        }
    }
}
