/*
 * Resolves the application's temporary, per-user local, roaming and machine-wide storage folders,
 * and reports free space on the drive holding the roaming folder. The constructor builds each
 * folder once from the entry assembly's title; RoamingQuota queries the drive again on every read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Evrefen.IO;

namespace Evrefen.Configuration
{
    public class SystemConfiguration
    {
        #region Public propeties

        public string MainSettingsDirectoryName { get; }

        public StorageFolder TempFolder { get; }

        public StorageFolder LocalFolder { get; }

        public StorageFolder RoamingFolder { get; }

        public StorageFolder SharedLocalFolder { get; }

        /// <summary>
        /// Despite the name, this is the drive's free space, not a per-folder limit.
        /// </summary>
        public UInt64 RoamingQuota => GetDriveQuota(RoamingFolder);

        #endregion

        #region Constructor

        public SystemConfiguration()
        {
            // A missing AssemblyTitleAttribute leaves title null, which makes Path.Combine below
            // throw, so the entry assembly must carry one.
            var title = (Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute)).SingleOrDefault() as AssemblyTitleAttribute)?.Title;
            // With a title "Editor" this gives "Evrefen\Editor" on Windows.
            MainSettingsDirectoryName = Path.Combine("Evrefen", title);
            // Unlike the other folders, this is the shared system temp directory with no
            // application subfolder.
            TempFolder = new StorageFolder(Path.GetTempPath());
            LocalFolder = new StorageFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), MainSettingsDirectoryName));
            RoamingFolder = new StorageFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), MainSettingsDirectoryName));
            SharedLocalFolder = new StorageFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), MainSettingsDirectoryName));
        }

        #endregion

        #region Private methods

        private UInt64 GetDriveQuota(StorageFolder folder)
        {
            if (folder == null) { throw new ArgumentNullException(nameof(folder)); }
            // For a roaming path under C:\Users, the root is C:\, so the whole drive's free bytes
            // are returned.
            return Convert.ToUInt64(new DriveInfo(Directory.GetDirectoryRoot(folder.Path)).TotalFreeSpace);
        }

        #endregion
    }
}
