using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Evrefen.Common.PList;
using Evrefen.Common.PList.Container;
using Evrefen.Common.PList.Primitives;
using Evrefen.IDeviceLib.Backup;
using Evrefen.Serialization;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// One device backup on this computer: a folder named by the device's id under the backup root,
    /// with Info.plist, Manifest.plist and the file index (Manifest.db from iOS 10, Manifest.mbdb
    /// before), each backed-up file stored under the SHA-1 of "domain-path".
    /// </summary>
    public class DeviceBackup
    {
        private static readonly string[] MobileDomains = { "HomeDomain", "MediaDomain", "CameraRollDomain" };
        private IBackupFileRecord[] _records;
        private PListDict _info;

        /// <summary>
        /// Where backups are kept (iTunes' MobileSync\Backup folder in the roaming profile).
        /// </summary>
        public static string BackupRootPath { get; set; }

        static DeviceBackup()
        {
            BackupRootPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Apple Computer", "MobileSync", "Backup");
        }

        public DeviceBackup(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; private set; }

        public bool Exists
        {
            get { return Directory.Exists(FullPath) && (File.Exists(ManifestDbPath) || File.Exists(ManifestMbdbPath)); }
        }

        public string UniqueDeviceId
        {
            get { return GetInfo("Unique Identifier") ?? Path.GetFileName(FullPath); }
        }

        public string ShortDisplayName
        {
            get { return GetInfo("Device Name") ?? Path.GetFileName(FullPath); }
        }

        public DateTime LastBackupDate
        {
            get
            {
                var info = Info;
                IPListElement date;
                if (info != null && info.TryGetValue("Last Backup Date", out date) && date is PListDate)
                    return ((PListDate)date).Value;
                return Directory.Exists(FullPath) ? Directory.GetLastWriteTime(FullPath) : DateTime.MinValue;
            }
        }

        public bool IsEncrypted
        {
            get
            {
                var manifest = Path.Combine(FullPath, "Manifest.plist");
                if (!File.Exists(manifest))
                    return false;
                var root = PlistRoot.Load(manifest).Root as PListDict;
                IPListElement value;
                return root != null && root.TryGetValue("IsEncrypted", out value) && value is PListBool && ((PListBool)value).Value;
            }
        }

        private string ManifestDbPath
        {
            get { return Path.Combine(FullPath, "Manifest.db"); }
        }

        private string ManifestMbdbPath
        {
            get { return Path.Combine(FullPath, "Manifest.mbdb"); }
        }

        private PListDict Info
        {
            get
            {
                var infoPath = Path.Combine(FullPath, "Info.plist");
                if (_info == null && File.Exists(infoPath))
                    _info = PlistRoot.Load(infoPath).Root as PListDict;
                return _info;
            }
        }

        private string GetInfo(string key)
        {
            var info = Info;
            IPListElement value;
            return info != null && info.TryGetValue(key, out value) && value is PListString ? ((PListString)value).Value : null;
        }

        /// <summary>
        /// The file records of the backup, read once.
        /// </summary>
        internal IBackupFileRecord[] Records
        {
            get
            {
                if (_records != null)
                    return _records;
                if (File.Exists(ManifestDbPath))
                {
                    // Read-only without the WAL journal mode ConfigureForSQLite(path, true) sets: switching an
                    // index to WAL is a write, which a read-only connection refuses.
                    using (var dataAccess = Manager.ConfigureForSQLite(new System.Data.SQLite.SQLiteConnectionStringBuilder { DataSource = ManifestDbPath, ReadOnly = true }))
                        _records = IOS10BackupFileRecord.Deserialize(dataAccess, FullPath);
                }
                else if (File.Exists(ManifestMbdbPath))
                    _records = MDBBackupReader.Read(ManifestMbdbPath);
                else
                    _records = new IBackupFileRecord[0];
                return _records;
            }
        }

        internal bool IsOfDevice(Device device)
        {
            return device != null && string.Equals(UniqueDeviceId, device.UniqueDeviceId, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The backed-up file of that name in the domain (any domain when null), or null.
        /// </summary>
        public IBackupNode FindBackupFile(string domain, string fileName)
        {
            var record = Records.FirstOrDefault(r => (domain == null || string.Equals(r.Domain, domain, StringComparison.OrdinalIgnoreCase))
                                                     && r.PathOnDevice != null
                                                     && string.Equals(Path.GetFileName(r.PathOnDevice), fileName, StringComparison.OrdinalIgnoreCase));
            return record == null ? null : new BackupNode(record.Domain, record.PathOnDevice, Path.GetFileName(record.PathOnDevice), record.LocalPath, false);
        }

        /// <summary>
        /// The domains of the backup as trees of folders and files; with a search text only the files
        /// whose path holds it (case-insensitive) are taken.
        /// </summary>
        public IBackupNode[] Find(string searchText, bool caseSensitive)
        {
            var domains = new Dictionary<string, BackupNode>();
            foreach (var record in Records)
            {
                if (record.PathOnDevice.IsNullOrTrimmedEmpty())
                    continue;
                if (searchText != null && record.PathOnDevice.IndexOf(searchText, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                BackupNode node;
                if (!domains.TryGetValue(record.Domain ?? string.Empty, out node))
                    domains.Add(record.Domain ?? string.Empty, node = new BackupNode(record.Domain, string.Empty, record.Domain, null, true));
                var parts = record.PathOnDevice.Split('/');
                for (var i = 0; i < parts.Length - 1; i++)
                    node = node.GetOrAddFolder(parts[i]);
                // Folders have records of their own, but no local file.
                if (File.Exists(record.LocalPath))
                    node.Add(new BackupNode(record.Domain, record.PathOnDevice, parts[parts.Length - 1], record.LocalPath, false));
                else
                    node.GetOrAddFolder(parts[parts.Length - 1]);
            }
            return domains.Values.Cast<IBackupNode>().ToArray();
        }

        public void Delete()
        {
            if (Directory.Exists(FullPath))
                Directory.Delete(FullPath, true);
        }

        /// <summary>
        /// The device's backup service (com.apple.mobilebackup2) is not served here, so the backed-up
        /// files are written back over the device's file connection: those of the domains kept under
        /// /var/mobile (others are skipped; without a jailbreak only its Media folder is reached).
        /// An encrypted backup needs the backup service.
        /// </summary>
        public void Restore()
        {
            if (IsEncrypted)
                throw new NotSupportedException("An encrypted backup is restored only by the device backup service.");
            var device = Device.GetInstance();
            foreach (var record in Records.Where(r => MobileDomains.Contains(r.Domain) && !r.PathOnDevice.IsNullOrTrimmedEmpty() && File.Exists(r.LocalPath)))
            {
                var path = "/var/mobile/" + record.PathOnDevice;
                if (!device.IsJailbreak && !path.StartsWith("/var/mobile/Media/"))
                    continue;
                device.FileSystem.Upload(record.LocalPath, device.IsJailbreak ? path : path.Substring("/var/mobile/Media".Length));
            }
        }

        /// <summary>
        /// Changing the password goes through the device's backup service, which the device
        /// connection here does not serve.
        /// </summary>
        public void ChangePassword(string currentPassword, string newPassword)
        {
            throw new NotSupportedException("The device backup service is not available.");
        }

        /// <summary>
        /// The backups in the folder (each subfolder holding an index).
        /// </summary>
        public static DeviceBackup[] GetBackups(string rootPath)
        {
            if (rootPath.IsNullOrTrimmedEmpty() || !Directory.Exists(rootPath))
                return new DeviceBackup[0];
            return Directory.GetDirectories(rootPath).Select(path => new DeviceBackup(path)).Where(b => b.Exists).ToArray();
        }

        /// <summary>
        /// A new backup is made by the device's backup service (com.apple.mobilebackup2), which the
        /// device connection here does not serve.
        /// </summary>
        internal static void Create(Device device, string rootPath)
        {
            Trace.WriteLine(null, TraceLevel.Warning, "The device backup service is not available.");
            throw new NotSupportedException("The device backup service is not available.");
        }

        public override string ToString()
        {
            return ShortDisplayName;
        }
    }
}
