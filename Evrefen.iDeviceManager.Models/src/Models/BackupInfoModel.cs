/*
 * Holds the details of a device backup as properties; each accessor passes its own name through
 * nameof to the base class's GetValue and SetValue, so renaming a property also changes the key
 * its value is stored under.
 */
using Evrefen.App;

namespace Evrefen.iDeviceManager.Models
{
    public sealed class BackupInfoModel : NotifyPropertyChanged
    {
        public string BackupPath
        {
            get { return GetValue<string>(nameof(BackupPath)); }
            set { SetValue(value, nameof(BackupPath)); }
        }

        /// <summary>
        /// Size and date are kept as strings, so callers must format them before assigning.
        /// </summary>
        public string BackupSize
        {
            get { return GetValue<string>(nameof(BackupSize)); }
            set { SetValue(value, nameof(BackupSize)); }
        }

        public string CreateDate
        {
            get { return GetValue<string>(nameof(CreateDate)); }
            set { SetValue(value, nameof(CreateDate)); }
        }

        public bool FullBackup
        {
            get { return GetValue<bool>(nameof(FullBackup)); }
            set { SetValue(value, nameof(FullBackup)); }
        }

        /// <summary>
        /// Nothing here ties this flag to NumberOfBackups; callers set each one.
        /// </summary>
        public bool HasBackup
        {
            get { return GetValue<bool>(nameof(HasBackup)); }
            set { SetValue(value, nameof(HasBackup)); }
        }

        public int NumberOfBackups
        {
            get { return GetValue<int>(nameof(NumberOfBackups)); }
            set { SetValue(value, nameof(NumberOfBackups)); }
        }
    }
}
