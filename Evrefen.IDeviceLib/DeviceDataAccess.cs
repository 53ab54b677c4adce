/*
 * Keeps a local copy of a database file read from a device and hands out a SQLite data access over
 * that copy. Reading `Database` or `IsAccessible` first calls `EnsureInitialization`, which runs
 * `Initialize`. `Initialize` fetches the main file through `CheckAndDownloadDatabase`, either
 * copying a local `c:\` path, downloading from the device file system or copying from the device
 * backup. It then handles the extra paths, either downloading them alongside or wrapping them in
 * child instances. Flags set during the fetch feed `IsWriteable`, `IsBackupMode` and
 * `IsBackupAccessible`. `ClearCache` disposes the data access, may delete the copy and resets the
 * flags so the next read fetches again.
 */
namespace Evrefen.IDeviceLib
{
    using Serialization;
    using Evrefen.Common;
    using Evrefen.Web.Service.Contracts;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    using Communication = Web.Service.Contracts;
    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// Provide device database (sms.db, calendar caldav or address book access) for the local machine.
    /// </summary>
    [Serializable]
    public class DeviceDataAccess
    {
        #region private members

        /// <summary>
        /// Default backup domain returned by `BackupDomain`; derived classes can override that
        /// property to search another domain.
        /// </summary>
        private const string HOMEDOMAIN = "HomeDomain";

        /// <summary>
        /// Static, so every instance shares it; it guards creating a new data access in `Database`.
        /// </summary>
        [NonSerialized]
        private static readonly object _recycleLock = new object();

        /// <summary>
        /// Static, so downloads from all instances run one at a time, including child instances for
        /// additional files.
        /// </summary>
        [NonSerialized]
        private static readonly object _downloadLock = new object();

        /// <summary>
        /// Not serialized; after deserialization it is null and `Database` builds it again.
        /// </summary>
        [NonSerialized]
        private IDataAccess _dataAccess;

        /// <summary>
        /// Local path of the fetched copy, set by `Initialize`; null until the first
        /// initialization.
        /// </summary>
        private string _copyOfDatabaseFile;
        private readonly string _databaseFilePathOnDevice;
        private readonly string[] _additionalDatabaseFilePathOnDevice;
        private readonly string _tempPath;

        [NonSerialized]
        private readonly Device _device;

        [NonSerialized]
        private readonly List<DeviceDataAccess> _additionalDeviceDataAccess;

        private readonly DatabaseType _type;
        private bool _isBackupMode;
        private bool _isBackupAccessible;
        /// <summary>
        /// True when the local copy came from the device backup instead of the device itself, which
        /// makes `IsWriteable` false.
        /// </summary>
        private bool _isCopyFromBackup;
        private bool _isInitialized;
        /// <summary>
        /// Null means not yet checked; only a true result is kept, so a false result is checked
        /// again on the next read.
        /// </summary>
        private bool? _isAccessible;
        #endregion

        #region (additionally) protected/internal properties (for the derived classes)

        protected internal virtual string BackupDomain
        {
            get
            {
                return HOMEDOMAIN;
            }
        }

        /// <summary>
        /// Triggers initialization first, and reuses the current data access only while its Store,
        /// Serializer and Analyzer are all set; otherwise a new SQLite access is configured over
        /// the local copy under the shared lock.
        /// </summary>
        internal virtual IDataAccess Database
        {
            get
            {
                EnsureInitialization();
                if(IsInitialized)
                {
                    if(_dataAccess?.Store != null && _dataAccess?.Serializer != null && _dataAccess?.Analyzer != null)
                    {
                        return _dataAccess;
                    }
                }

                lock(_recycleLock)
                {
                    return _dataAccess = Manager.ConfigureForSQLite(CopyOfDatabaseFile, false);
                }
            }
        }

        internal virtual ReadOnlyCollection<DeviceDataAccess> AdditionalDeviceDataAccess
        {
            get
            {
                return _additionalDeviceDataAccess.AsReadOnly();
            }
        }
        #endregion

        #region public properties

        public bool IsBackupMode
        {
            get
            {
                return _isBackupMode;
            }
        }

        /// <summary>
        /// Forces `Database` to be built if no data access exists yet, because building it runs the
        /// download that sets `_isBackupAccessible`.
        /// </summary>
        public bool IsBackupAccessible
        {
            get
            {
                _dataAccess = LazyInitializer.EnsureInitialized(ref _dataAccess, () => _dataAccess = Database);
                return _isBackupAccessible;
            }
        }

        public bool IsWriteable
        {
            get
            {
                return IsAccessible && !_isCopyFromBackup;
            }
        }

        /// <summary>
        /// Accessible means the local copy exists and has more than zero bytes. A
        /// `DeviceIOException` from initialization is traced as a warning, and the last known
        /// value, or false, is returned.
        /// </summary>
        public virtual bool IsAccessible
        {
            get
            {
                try
                {
                    EnsureInitialization();
                    if(!string.IsNullOrWhiteSpace(CopyOfDatabaseFile))
                    {
                        if(_isAccessible != true)
                        {
                            FileInfo fileInfo = new FileInfo(CopyOfDatabaseFile);
                            _isAccessible = fileInfo.Exists && fileInfo.Length > 0;
                        }
                    }
                }
                catch(DeviceIOException exception)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, exception);
                }
                return _isAccessible ?? false;
            }
        }

        internal string DatabaseFilePathOnDevice
        {
            get
            {
                return _databaseFilePathOnDevice;
            }
        }

        public string CopyOfDatabaseFile
        {
            get
            {
                return _copyOfDatabaseFile;
            }
        }

        internal DatabaseType Type
        {
            get
            {
                return _type;
            }
        }

        protected internal Device Device
        {
            get
            {
                return _device;
            }
        }

        protected internal string TempPath
        {
            get
            {
                return _tempPath;
            }
        }

        protected internal virtual bool IsInitialized
        {
            get
            {
                return _isInitialized;
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// The device and a non-blank device path are required. A null `tempPath` falls back to the
        /// system temp folder, and the additional paths may be empty.
        /// </summary>
        internal DeviceDataAccess(DatabaseType type, Device device, string tempPath, string databaseFilePathOnDevice, params string[] additionalDatabaseFilePathOnDevice)
        {
            if(device == null)
                throw new ArgumentNullException(nameof(device));
            if(databaseFilePathOnDevice.IsNullOrTrimmedEmpty())
                throw new ArgumentException($"The argument '{nameof(databaseFilePathOnDevice)}' can not be null or empty.");

            _type = type;
            _additionalDeviceDataAccess = new List<DeviceDataAccess>();
            this._device = device;
            this._databaseFilePathOnDevice = databaseFilePathOnDevice;
            this._tempPath = tempPath ?? Path.GetTempPath();
            this._additionalDatabaseFilePathOnDevice = additionalDatabaseFilePathOnDevice;
        }
        #endregion

        #region overrides
        /// <summary>
        /// Reading `IsAccessible` here may start initialization and a download.
        /// </summary>
        public override string ToString()
        {
            return $"On device: {DatabaseFilePathOnDevice}; local copy: {CopyOfDatabaseFile}: is accessible: {IsAccessible}; is backup database: {IsBackupMode}";
        }
        #endregion

        #region public (and protected) methods
        /// <summary>
        /// Clears the initialized flag and initializes with reload, so the main file is fetched
        /// again even if a local copy exists.
        /// </summary>
        internal virtual string ReInitialize()
        {
            this._isInitialized = false;
            return Initialize(true);
        }

        /// <summary>
        /// Returns the local copy path, which can be null if the device path is blank. Additional
        /// paths are used only when they are non-blank, the device has a file system and the file
        /// exists there.
        /// </summary>
        internal virtual string Initialize(bool reload = false)
        {
            this._copyOfDatabaseFile = CheckAndDownloadDatabase(DatabaseFilePathOnDevice, reload);

            foreach(var additionalDatabase in _additionalDatabaseFilePathOnDevice)
            {
                if(!additionalDatabase.IsNullOrTrimmedEmpty() && Device.FileSystem != null && Device.FileSystem.Exists(additionalDatabase))
                {
                    // On reload, SQLite "-shm" and "-wal" side files are downloaded into the same
                    // temp folder as the main copy rather than getting their own instance.
                    if(reload && (additionalDatabase.EndsWith("-shm", StringComparison.OrdinalIgnoreCase) || additionalDatabase.EndsWith("-wal", StringComparison.OrdinalIgnoreCase)))
                    {
                        CheckAndDownloadDatabase(additionalDatabase, true);
                        continue;
                    }

                    // Other additional files get a child instance, built on reload or when none
                    // exists yet.
                    if(reload || AdditionalDeviceDataAccess.Count == 0)
                    {
                        _additionalDeviceDataAccess.Clear();
                        var additionalDataAccess = new DeviceDataAccess(this.Type, Device, this.TempPath, additionalDatabase);
                        additionalDataAccess.Initialize(reload);
                        _additionalDeviceDataAccess.Add(additionalDataAccess);
                    }
                }
            }

            _isInitialized = true;

            return _copyOfDatabaseFile;
        }

        /// <summary>
        /// Re-runs a full reload when the object was never initialized, has no copy path, or the
        /// local copy has been removed from disk.
        /// </summary>
        protected internal virtual void EnsureInitialization()
        {
            if(!_isInitialized || CopyOfDatabaseFile == null || !File.Exists(CopyOfDatabaseFile))
            {
                Initialize(true);
            }
        }

        /// <summary>
        /// Returns the local path the file was, or should have been, copied to. That file may still
        /// be missing if every source failed, so callers check existence separately.
        /// </summary>
        private string CheckAndDownloadDatabase(string databaseOnDevice, bool reload)
        {
            if(databaseOnDevice.IsNullOrTrimmedEmpty())
                return null;

            lock(_downloadLock)
            {
                var databaseFileName = GetFileNameFromPathOnDevice(databaseOnDevice);
                Trace.WriteLine(null, TraceLevel.Verbose, "Database file: " + databaseFileName);

                if(!Directory.Exists(TempPath))
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Create path " + TempPath + " =>");
                    Directory.CreateDirectory(TempPath);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Create path " + TempPath + " <=");
                }
                var databaseFileNameLocal = Path.Combine(TempPath, databaseFileName);

                Trace.WriteLine(null, TraceLevel.Verbose, "Database file local: " + databaseFileNameLocal);

                // A path starting with `c:\` is treated as a file on this machine and copied
                // directly, without touching the device or its backup.
                if(databaseOnDevice.StartsWith(@"c:\", StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(databaseOnDevice, databaseFileNameLocal, true);
                    _isBackupAccessible = File.Exists(databaseFileNameLocal);
                    _isBackupMode = !this.Device.IsJailbreak;

                    Trace.WriteLine(null, TraceLevel.Verbose, $"database backup file existing: {_isBackupMode}");
                    return databaseFileNameLocal;
                }

                var databaseFileNameLocalInfo = new FileInfo(databaseFileNameLocal);
                // If the usual local file is locked, a fresh temp name is used instead.
                // `Path.GetTempFileName` creates an empty file, so its zero length forces the
                // download below.
                if(databaseFileNameLocalInfo.IsFileInUse())
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Database file local is in use");
                    databaseFileNameLocal = Path.GetTempFileName();
                    Trace.WriteLine(null, TraceLevel.Verbose, "New database file local: " + databaseFileNameLocal);
                    databaseFileNameLocalInfo = new FileInfo(databaseFileNameLocal);
                }

                // Fetches when reload is asked, or the local copy is missing or empty; a non-empty
                // existing copy is reused as it is.
                if(reload || !databaseFileNameLocalInfo.Exists || databaseFileNameLocalInfo.Length <= 0)
                {
                    var downloaded = false;
                    _isCopyFromBackup = false;
                    if(this.Device.FileSystem.Exists(databaseOnDevice))
                    {
                        downloaded = this.Device.FileSystem.Download(databaseOnDevice, databaseFileNameLocal);
                        Trace.WriteLine(null, TraceLevel.Verbose, $"Database download state: {downloaded}");
                    }
                    else
                    {

                        Trace.WriteLine(null, TraceLevel.Verbose, "Database not existing on device");
                    }

                    // Falls back to the backup when the download failed or left no local file.
                    if(!downloaded || string.IsNullOrWhiteSpace(databaseFileNameLocal) || !File.Exists(databaseFileNameLocal))
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Try to get database from backup =>");
                        // The lookup uses the file name of the main device path together with
                        // `BackupDomain`.
                        var backupNode = GetDatabaseFromBackup(DatabaseFilePathOnDevice, BackupDomain);
                        Trace.WriteLine(null, TraceLevel.Verbose, $"Try to get database from backup <= node found: {backupNode != null}");

                        if(backupNode != null)
                        {
                            var isInUse = databaseFileNameLocal.IsFileInUse();
                            if(isInUse)
                            {
                                Trace.WriteLine(null, TraceLevel.Warning, "database backup file '" + databaseFileNameLocal + "' is in use");
                            }

                            // Copies only when the backup file exists and the target is not
                            // locked, and then marks the copy as coming from the backup.
                            if(File.Exists(backupNode.Path) && !isInUse)
                            {
                                File.Copy(backupNode.Path, databaseFileNameLocal, true);
                                _isCopyFromBackup = true;
                            }
                            Trace.WriteLine(null, TraceLevel.Verbose, "database backup file path: " + databaseFileNameLocal);
                        }
                    }
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Database file local existing");
                }

                // Both flags are set whatever the source was: accessible follows the local file's
                // existence, and backup mode is true on any non-jailbroken device.
                _isBackupAccessible = File.Exists(databaseFileNameLocal);
                _isBackupMode = !this.Device.IsJailbreak;

                Trace.WriteLine(null, TraceLevel.Verbose, $"database backup file existing: {_isBackupMode}");
                return databaseFileNameLocal;
            }
        }

        /// <summary>
        /// For example, "/var/mobile/Library/SMS/sms.db" yields "sms.db". If `Path.GetFileName`
        /// yields blank, the last '/'-separated segment is used.
        /// </summary>
        private string GetFileNameFromPathOnDevice(string filePathOnDevice)
        {
            var databaseFileName = Path.GetFileName(filePathOnDevice);
            if(databaseFileName.IsNullOrTrimmedEmpty() && filePathOnDevice.Split('/').Length > 0)
                databaseFileName = filePathOnDevice.Split('/')[filePathOnDevice.Split('/').Length - 1];
            return databaseFileName;
        }

        /// <summary>
        /// Returns null when the device has no backup, the backup is missing, or it is encrypted.
        /// Only the file name is searched, so the directory part of the path is ignored.
        /// </summary>
        private IBackupNode GetDatabaseFromBackup(string databaseFilePath, string domain = null)
        {
            if(!this.Device.HasBackup || !this.Device.Backup.Exists || this.Device.Backup.IsEncrypted)
                return null;

            return this.Device.Backup.FindBackupFile(domain, Path.GetFileName(databaseFilePath));
        }

        /// <summary>
        /// Each step traces its own exceptions and carries on, so one failure does not stop the
        /// rest of the cleanup.
        /// </summary>
        internal virtual void ClearCache()
        {
            Trace.WriteLine(null, TraceLevel.Info, $"DeviceDataAccess ClearCache =>");
            try
            {
                _dataAccess?.Dispose();
                // Setting it to null makes the next `Database` read configure a new data access.
                _dataAccess = null;
            }
            catch(Exception exception)
            {
                Trace.WriteLine(null, TraceLevel.Error, exception);
            }

            try
            {
                // The local copy is deleted only when `_isBackupAccessible` is false.
                if(!_isBackupAccessible && File.Exists(CopyOfDatabaseFile))
                    File.Delete(CopyOfDatabaseFile);
            }
            catch(IOException exception)
            {
                // supress exception
                Trace.WriteLine(null, TraceLevel.Error, exception);
            }

            foreach(var addDao in AdditionalDeviceDataAccess)
            {
                try
                {
                    if(addDao != null)
                        addDao.ClearCache();
                }
                catch(Exception exception)
                {
                    Trace.WriteLine(null, TraceLevel.Error, exception);
                }
            }

            // Resetting these makes the next read reinitialize and recheck accessibility.
            _isInitialized = false;
            _isAccessible = null;

            Trace.WriteLine(null, TraceLevel.Info, $"DeviceDataAccess ClearCache <=");
        }
        #endregion

        #region protected methods (relevant to database access in this library)
        /// <summary>
        /// A null response raises nothing. Success raises `OnItemSent` with a null exception, and
        /// failure wraps `ErrorReason` in a new `Exception`.
        /// </summary>
        protected void ItemSent(UploadFileResponse response)
        {
            if(response == null)
                return;

            if(response.Success)
                Device.OnItemSent(new EventArgs<Exception>(null));
            else
                Device.OnItemSent(new EventArgs<Exception>(new Exception(response.ErrorReason)));
        }
        #endregion
    }
}
