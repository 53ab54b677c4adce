/*
 * Holds the backup page's saved preferences. Each property reads through the base GetValue with a
 * fallback default and writes through SetValue under its own property name. Grid column widths are
 * converted between DataGridLength and a plain double on the way in and out. The restore setters
 * keep RestoreNoReboot apart from RestoreSystem, RestoreSettings and RestoreApps by clearing the
 * other side whenever one is set to true.
 */
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Evrefen.Configuration
{
    /// <summary>
    /// All backup page settings properties are stored here.
    /// There are no exceptions handled, as if exception occurs in any place
    /// it should bubble up in View Model.
    /// </summary>
    public sealed class BackupPageSettings : BaseSettings
    {
        /// <summary>
        /// Gives the base class the container name for every value below, so all keys here are
        /// grouped under "BackupPage".
        /// </summary>
        protected override string ContainerName => "BackupPage";

        public string CustomBackupPath
        {
            get => GetValue(nameof(CustomBackupPath), default(string));
            set => SetValue(value, nameof(CustomBackupPath));
        }

        public string SortingValue
        {
            // The sort choice is stored as a string and reads back as "0" when nothing has been
            // stored.
            get => GetValue(nameof(SortingValue), "0");
            set => SetValue(value, nameof(SortingValue));
        }

        public bool IsDescendingSorting
        {
            get => GetValue(nameof(IsDescendingSorting), false);
            set => SetValue(value, nameof(IsDescendingSorting), false);
        }

        /// <summary>
        /// The getter defaults 0, 1 and 2 give the three grid columns distinct positions until
        /// other values are stored.
        /// </summary>
        public int CreateDateColumnIndex
        {
            get => GetValue(nameof(CreateDateColumnIndex), 0);
            set => SetValue(value, nameof(CreateDateColumnIndex), 0);
        }

        public int SizeColumnIndex
        {
            get => GetValue(nameof(SizeColumnIndex), 1);
            set => SetValue(value, nameof(SizeColumnIndex), 0);
        }

        public int BackupPathColumnIndex
        {
            get => GetValue(nameof(BackupPathColumnIndex), 2);
            set => SetValue(value, nameof(BackupPathColumnIndex), 0);
        }

        public DataGridLength CreateDateColumnWidth
        {
            // Only the numeric part of the width is stored (value.Value in the setter), so the
            // unit type is dropped and the getter always rebuilds an absolute width. With nothing
            // stored, this column reads 150, the size column 90 and the path column 480.
            get => new DataGridLength(GetValue(nameof(CreateDateColumnWidth), 150d));
            set => SetValue(value.Value, nameof(CreateDateColumnWidth), 0d);
        }

        public DataGridLength SizeColumnWidth
        {
            get => new DataGridLength(GetValue(nameof(SizeColumnWidth), 90d));
            set => SetValue(value.Value, nameof(SizeColumnWidth), 0d);
        }

        public DataGridLength BackupPathColumnWidth
        {
            get => new DataGridLength(GetValue(nameof(BackupPathColumnWidth), 480d));
            set => SetValue(value.Value, nameof(BackupPathColumnWidth), 0d);
        }

        public bool AutomaticBackup
        {
            get => GetValue(nameof(AutomaticBackup), false);
            set => SetValue(value, nameof(AutomaticBackup), false);
        }

        public bool IncrementalBackup
        {
            get => GetValue(nameof(IncrementalBackup), false);
            set => SetValue(value, nameof(IncrementalBackup), false);
        }

        public bool UseBackupPassword
        {
            get => GetValue(nameof(UseBackupPassword), false);
            set => SetValue(value, nameof(UseBackupPassword), false);
        }

        public string BackupPassword
        {
            get => GetValue(nameof(BackupPassword), default(string));
            set => SetValue(value, nameof(BackupPassword));
        }

        public int KeepNumberOfBackups
        {
            // Five backups are kept when no count has been stored.
            get => GetValue(nameof(KeepNumberOfBackups), 5);
            set => SetValue(value, nameof(KeepNumberOfBackups), 0);
        }

        public bool RestoreNoReboot
        {
            get => GetValue(nameof(RestoreNoReboot), false);
            // Setting true stores the value first, then clears the three selective restore flags.
            // Their setters receive false and return at once, so the calls never bounce back here.
            // Setting false only stores the value.
            set
            {
                SetValue(value, nameof(RestoreNoReboot), false);
                if (value == false)
                {
                    // Do nothing.
                    return;
                }

                RestoreSystem = false;
                RestoreSettings = false;
                RestoreApps = false;
            }
        }

        public bool RestoreSystem
        {
            get => GetValue(nameof(RestoreSystem), false);
            set
            {
                SetValue(value, nameof(RestoreSystem), false);
                // Only turning this flag on clears RestoreNoReboot. For example, setting it true
                // stores true, then RestoreNoReboot = false stores false and returns early without
                // touching RestoreSystem again.
                if (value == false)
                {
                    // Do nothing.
                    return;
                }

                RestoreNoReboot = false;
            }
        }

        public bool RestoreSettings
        {
            get => GetValue(nameof(RestoreSettings), false);
            set
            {
                SetValue(value, nameof(RestoreSettings), false);
                if (value == false)
                {
                    // Do nothing.
                    return;
                }

                RestoreNoReboot = false;
            }
        }

        public bool RestoreApps
        {
            get => GetValue(nameof(RestoreApps), false);
            set
            {
                // Like the other selective flags, true here clears RestoreNoReboot and leaves
                // RestoreSystem and RestoreSettings as they were.
                SetValue(value, nameof(RestoreApps), false);
                if (value == false)
                {
                    // Do nothing.
                    return;
                }

                RestoreNoReboot = false;
            }
        }

        public bool RestoreRemoveOld
        {
            get => GetValue(nameof(RestoreRemoveOld), false);
            set => SetValue(value, nameof(RestoreRemoveOld), false);
        }

        public string RestoreIpswFilePath
        {
            get => GetValue(nameof(RestoreIpswFilePath), default(string));
            set => SetValue(value, nameof(RestoreIpswFilePath));
        }

        /// <summary>
        /// Awaits the base ResetAsync without a catch, so any failure from the reset reaches the
        /// caller.
        /// </summary>
        public async Task ResetSettingsAsync()
        {
            await ResetAsync();
        }
    }
}
