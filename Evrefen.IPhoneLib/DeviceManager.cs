/*
 * Gives a desktop program file access to one iOS device and to copies of its system databases,
 * using native MobileDevice calls. Notification callbacks registered by the constructor store the
 * device handle and drive ConnectToDevice, which pairs, starts a session, opens an AFC file
 * connection and finally sets IsConnected; Exists, GetFiles, GetFileInfo and similar operations
 * throw while that flag is false. Device paths are resolved against CurrentDirectory by FullPath,
 * and transfers in both directions stream through buffers sized by CreateOptimizedBuffer. The
 * media, mail, address book, photo and SMS databases are downloaded to the local temp folder,
 * opened as SQLite data-access objects under one shared lock, and some edits upload the changed
 * copy back. Events fire around connects, deletes, renames and moves, and each handler is
 * marshalled to its owner's thread when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Timers;
using ID3Lib;
using Microsoft.VisualBasic.Devices;
using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.IPhoneLib.Data;
using Evrefen.IPhoneLib.Data.iOS4;
using Evrefen.IPhoneLib.Data.iOS5;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using Evrefen.Serialization.Helper;
using Manager = Evrefen.Serialization.Manager;
using Path = System.IO.Path;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// The constructor calls LicenseManager.Validate with this provider, so creating an instance
    /// throws LicenseException when no valid license is granted.
    /// </summary>
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    public class DeviceManager : IDisposable
    {
        /// <summary>
        /// OpenAsync reports through this delegate. It receives null when opening failed, because
        /// OpenAsyncWorker_DoWork logs the error and leaves the worker result unset.
        /// </summary>
        public delegate void AsyncOpenCallback(DeviceFile iphoneFile);

        /// <summary>
        /// Packs the path and access mode into the single argument object that
        /// BackgroundWorker.RunWorkerAsync accepts.
        /// </summary>
        private struct AsyncOpenStruct
        {
            public string IPhoneFilePath;
            public FileAccess FileAccess;
        }

        /// <summary>
        /// Separator for device paths, kept apart from the local platform's separator. FullPath,
        /// the copy and move code and Upload all split or join on it.
        /// </summary>
        private const char PATH_SEPERATOR = '/';
        /// <summary>
        /// Throttles progress reports for files over 107374182 bytes. The chunk counter climbs to
        /// this value before a report fires, so such files report on the 21st chunk and every 21
        /// chunks after that (see Download).
        /// </summary>
        private const byte LARGE_FILESIZE_MODULATOR = 20;
        /// <summary>
        /// Age in minutes after which CheckAndDownloadDatabase fetches a database again instead of
        /// reusing the local copy.
        /// </summary>
        private const int DATABASE_RENEW_TOTALMINUTES_INTERVAL = 2;

        /// <summary>
        /// Static, so ConnectToDevice calls from every manager instance in the process serialize on
        /// this one lock.
        /// </summary>
        private static readonly object _connectingLock = new object();
        /// <summary>
        /// Static lock that guards the database copies and data-access objects. C# locks are
        /// reentrant, so a getter that already holds it can call ReloadDatabases, which takes it
        /// again, without deadlocking.
        /// </summary>
        private static readonly object _recycleLock = new object();

        /// <summary>
        /// Dispose sets this first. NotifyCallback, the recovery callbacks and ReadSystemVersion
        /// check it and return early once it is set.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Native code keeps calling these delegates after subscription, so they are held in
        /// fields. A delegate referenced only by a local could be collected by the garbage
        /// collector while the native side still calls it.
        /// </summary>
        private DeviceNotificationCallback _notifyCallback;

        /// <summary>
        /// DFU connect, recovery connect, DFU disconnect and recovery disconnect handlers, in the
        /// order AMRestoreRegisterForDeviceNotifications receives them.
        /// </summary>
        private DeviceRestoreNotificationCallback _drn1;
        private DeviceRestoreNotificationCallback _drn2;
        private DeviceRestoreNotificationCallback _drn3;
        private DeviceRestoreNotificationCallback _drn4;

        /// <summary>
        /// Becomes true only after both native subscriptions succeed. While it is set,
        /// TrySubcribeNotificationService returns at once.
        /// </summary>
        private bool _isNotificationSubscribed;

        /// <summary>
        /// Native AFC connection from AFCConnectionOpen. Every file and directory call in this
        /// class passes it.
        /// </summary>
        internal unsafe void* _hAFC;
        /// <summary>
        /// Service connection returned by DeviceStartService. AFCConnectionOpen wraps it into
        /// _hAFC.
        /// </summary>
        internal unsafe void* _hService;
        /// <summary>
        /// Device handle from the most recent Connected notification. Pairing, session, value
        /// queries and disconnect all use it.
        /// </summary>
        internal unsafe void* _deviceHandle;

        /// <summary>
        /// True when the afc2 service started instead of the plain afc service. IsJailbreak answers
        /// true from this flag alone, without touching the device.
        /// </summary>
        private bool _wasAFC2;

        /// <summary>
        /// Created on first use through the OpenAsyncWorker property.
        /// </summary>
        private BackgroundWorker _openAsyncWorker;
        /// <summary>
        /// The worker's completion handler invokes this callback. OpenAsync replaces it on every
        /// call.
        /// </summary>
        private AsyncOpenCallback _openedDelegate;
        private ITunes _iTunes;

        /// <summary>
        /// ReadSystemVersion sets this field. The SystemVersion property substitutes an empty
        /// instance while it is null.
        /// </summary>
        private SystemVersion _systemVersion;

        /// <summary>
        /// The manager that most recently ran TrySubcribeNotificationService; GetInstance returns
        /// it.
        /// </summary>
        private static DeviceManager _instance;
        /// <summary>
        /// Cached after the first read. Later reads of ActivationState do not query the device
        /// again.
        /// </summary>
        private string _activationState;

        /// <summary>
        /// Photo database sequence rows, loaded lazily by PhotoSequences. ReloadDatabases does not
        /// clear this field, so the loaded rows outlive database reloads.
        /// </summary>
        private IPhotoSequence[] _sequences;

        /// <summary>
        /// Created with a two-minute interval when notification subscription runs. Its Elapsed
        /// handler calls ReloadDatabases.
        /// </summary>
        private Timer _databaseRecycleTimer;

        /// <summary>
        /// Local temp paths of the downloaded database copies. Null means the copy was never
        /// requested or ReloadDatabases dropped it.
        /// </summary>
        private string _copyOfLibraryDatabase;
        private string _copyOfLocationDatabase;
        private string _copyOfDynamicDatabase;
        private string _copyOfMailDatabase;
        private string _copyOfMail4ProtectedDatabase;
        private string _copyOfSMSDatabase;
        private string _copyOfAddressbookDatabase;
        private string _copyOfPhotoDatabase;

        /// <summary>
        /// SQLite data-access objects over the copies above. The matching properties create them
        /// lazily while holding _recycleLock.
        /// </summary>
        private IDataAccess _mediaLibDataAccess;
        private IDataAccess _mediaLocationDataAccess;
        private IDataAccess _mediaDynDataAccess;
        private IDataAccess _mailDataAccess;
        private IDataAccess _mailProtectedDataAccess;
        private IDataAccess _addessbookDataAccess;
        private IDataAccess _photoDataAccess;
        private IDataAccess _smsDataAccess;

        private RingtoneManager _ringtoneManager;
        /// <summary>
        /// Set only when the constructor gets past its install check. Otherwise TempPath falls back
        /// to the system temp folder.
        /// </summary>
        private readonly string _tempPath;

        /// <summary>
        /// Creates the worker and attaches its two handlers only once, so repeated OpenAsync calls
        /// reuse the same instance and handlers.
        /// </summary>
        private BackgroundWorker OpenAsyncWorker
        {
            get
            {
                if (_openAsyncWorker == null)
                {
                    _openAsyncWorker = new BackgroundWorker();
                    _openAsyncWorker.DoWork += OpenAsyncWorker_DoWork;
                    _openAsyncWorker.RunWorkerCompleted += OpenAsyncWorker_RunWorkerCompleted;
                }
                return _openAsyncWorker;
            }
        }

        public ITunes ITunesChecker
        {
            // Creates an instance lazily when none is held. The constructor normally supplies one.
            get { return _iTunes ?? (_iTunes = ITunes.CreateInstance()); }
        }

        public SystemVersion SystemVersion
        {
            // Returns a new empty instance each time the field is null, without storing it.
            // Callers therefore never get null, but they also never get a shared placeholder.
            get { return _systemVersion ?? new SystemVersion(); }
            private set { _systemVersion = value; }
        }

        public unsafe String ActivationState
        {
            get
            {
                // Queried from the current device handle on first access and kept afterwards. A
                // Connected notification must have set the handle before the first read.
                return _activationState ??
                       (_activationState =
                        MobileDevice.AMDeviceCopyValue(_deviceHandle, MobileDevice.DeviceInfo.ActivationState));
            }
        }

        public unsafe void* AFCHandle
        {
            get { return _hAFC; }
        }

        /// <summary>
        /// Base for relative device paths. Notification subscription resets it to "/", and
        /// SetCurrentDirectory changes it.
        /// </summary>
        public String CurrentDirectory { get; set; }

        public unsafe void* Device
        {
            get { return _deviceHandle; }
        }

        /// <summary>
        /// Set to true at the end of a successful ConnectToDevice and to false on a Disconnected
        /// notification.
        /// </summary>
        public Boolean IsConnected { get; private set; }


        public Boolean IsJailbreak
        {
            get
            {
                // An afc2 connection is enough to answer true.
                if (_wasAFC2)
                    return true;
                // Exists throws while the manager is not connected, so the fallback probe runs
                // only on a live connection.
                if (!IsConnected)
                    return false;
                // As a fallback, the answer is whether the /Applications directory is visible
                // through the file service.
                return Exists("/Applications");
            }
        }

        public String TempPath
        {
            get
            {
                // Uses the configured folder, or the system temp folder when none was set, and
                // creates the directory on demand on every read.
                var path = _tempPath.IsNullOrTrimmedEmpty() ? Path.GetTempPath() : _tempPath;
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                return path;
            }
        }

        /// <summary>
        /// Checks the arguments and the license, then subscribes to device notifications. The
        /// connection itself starts later, when a Connected notification reaches NotifyCallback.
        /// </summary>
        public DeviceManager(ITunes iTunesObject, String tempPath)
        {
            if (iTunesObject == null)
                throw new ArgumentNullException("iTunesObject",
                                                "The parameter 'iTunesObject' can not be null.");
            if (tempPath == null)
                throw new ArgumentNullException("tempPath",
                                                "The parameter 'tempPath' can not be null.");
            LicenseManager.Validate(GetType(), this);
            _iTunes = iTunesObject;
            // When neither ITunesIsInstalled nor MobileSupportIsInstalled is true, the constructor
            // returns here. tempPath is not stored, no notifications are registered, and no
            // connection will follow.
            if (!iTunesObject.ITunesIsInstalled && !iTunesObject.MobileSupportIsInstalled)
                return;
            _tempPath = tempPath;
            Exception ex;
            // A failed subscription is only reported through the discarded exception.
            // ConnectToDevice tries to subscribe again on each attempt.
            TrySubcribeNotificationService(out ex);
        }

        private void OpenAsyncWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "OpenAsyncWorker_RunWorkerCompleted");
            // Runs after DoWork finishes. Result is null when the open failed, and the `as` cast
            // turns anything that is not a DeviceFile into null as well.
            _openedDelegate.Invoke(e.Result as DeviceFile);
        }

        private void OpenAsyncWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Unboxes the argument passed by OpenAsync.
            var data = (AsyncOpenStruct) e.Argument;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose,
                                string.Format("OpenAsyncWorker_DoWork file: {0}", data.IPhoneFilePath));
                // Any exception is logged and swallowed, which leaves e.Result null for the
                // completion handler.
                e.Result = DeviceFile.Open(this, data.IPhoneFilePath, data.FileAccess);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void RecoveryConnectCallback(ref AMRecoveryDevice callback)
        {
            // Recovery notifications are ignored once the manager is disposed.
            if (_isDisposed)
                return;
            OnRecoveryModeEnter(new DeviceNotificationEventArgs(callback));
        }

        private void RecoveryDisconnectCallback(ref AMRecoveryDevice callback)
        {
            if (_isDisposed)
                return;
            OnRecoveryModeLeave(new DeviceNotificationEventArgs(callback));
        }

        /// <summary>
        /// Connects to _deviceHandle, checks pairing, starts a session and opens the file service.
        /// Returns true only when the AFC connection is open. The first check skips the lock on the
        /// common path. The second check, inside the lock, stops two notifications from connecting
        /// twice.
        /// </summary>
        private unsafe Boolean ConnectToDevice()
        {
            if (IsConnected)
                return IsConnected;
            lock (_connectingLock)
            {
                if (IsConnected)
                    return IsConnected;
                try
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "ConnectToDevice =>");
                    Exception subscribeException;
                    // Subscription is retried on each connect attempt. A failure is logged as a
                    // warning and does not stop the connect.
                    if (!TrySubcribeNotificationService(out subscribeException))
                        Trace.WriteLine(null, TraceLevel.Warning, subscribeException);
                    // A result of 1 raises an exception. The catch below logs it, and the method
                    // then returns false.
                    if (MobileDevice.AMDeviceConnect(_deviceHandle) == 1)
                        throw new Exception("Phone in recovery mode, support not yet implemented");

                    // Each pairing or session failure returns false with IsConnected still false.
                    // The finally block still writes its closing trace.
                    if (MobileDevice.AMDeviceIsPaired(_deviceHandle) == 0)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "AMDeviceIsPaired false");
                        return false;
                    }
                    if (MobileDevice.AMDeviceValidatePairing(_deviceHandle) != 0)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "AMDeviceValidatePairing false");
                        return false;
                    }
                    if (MobileDevice.AMDeviceStartSession(_deviceHandle) == 1)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "AMDeviceStartSession false");
                        return false;
                    }
                    // In this code, DeviceStartService returning true means it did not start the
                    // service. The plain afc service is then tried, and the connect gives up only
                    // when both fail.
                    if (MobileDevice.DeviceStartService(ITunesChecker, _deviceHandle, "com.apple.afc2", ref _hService, null))
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "AMDeviceStartService com.apple.afc2 false");
                        if (
                            MobileDevice.DeviceStartService(ITunesChecker, _deviceHandle, "com.apple.afc",
                                                              ref _hService, null))
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "AMDeviceStartService com.apple.afc false");
                            return false;
                        }
                        Trace.WriteLine(null, TraceLevel.Verbose, "wasAFC2 false");
                        _wasAFC2 = false;
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "wasAFC2 true");
                        _wasAFC2 = true;
                    }
                    // Wraps the started service into the AFC connection used by all file calls. A
                    // non-zero status means no connection.
                    if (MobileDevice.AFCConnectionOpen(_hService, 0, ref _hAFC) != 0)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "AFCConnectionOpen false");
                        return false;
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "connected");
                    // IsConnected is still false at this point, so IsJailbreak reports only the
                    // afc2 flag and does not probe the device.
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("jailbreak {0}", IsJailbreak));

                    // Must be set before ReadSystemVersion, because the file operations of this
                    // class throw while IsConnected is false.
                    IsConnected = true;

                    // This call also raises SystemDetected, so subscribers get the version before
                    // ConnectToDevice returns and before the Connect event fires.
                    ReadSystemVersion();

                    return true;
                }
                catch (Exception ex)
                {
                    // Exceptions, including the recovery-mode one, are logged. Control then leaves
                    // the lock and reaches the final return false.
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
                finally
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "ConnectToDevice <=");
                }
            }
            return false;
        }

        private void DfuConnectCallback(ref AMRecoveryDevice callback)
        {
            // Wraps the native device record in event arguments and raises DfuConnect.
            OnDfuConnect(new DeviceNotificationEventArgs(callback));
        }

        private void DfuDisconnectCallback(ref AMRecoveryDevice callback)
        {
            OnDfuDisconnect(new DeviceNotificationEventArgs(callback));
        }

        /// <summary>
        /// Registers the device and restore notification callbacks for this manager. Returns true
        /// when subscribed; otherwise it returns false and hands back the failure through
        /// exception. Every call first records this manager as the static instance, even when it
        /// returns early.
        /// </summary>
        private unsafe Boolean TrySubcribeNotificationService(out Exception exception)
        {
            exception = null;
            _instance = this;
            // After one success the rest of the method is skipped, so CurrentDirectory is reset
            // only by the call that actually subscribes.
            if (_isNotificationSubscribed)
                return _isNotificationSubscribed;
            // Every attempt that reaches this line builds a new timer. The interval is two minutes
            // in milliseconds.
            _databaseRecycleTimer = new Timer(2 * 60 * 1000);
            _databaseRecycleTimer.Elapsed += DatabaseRecycleTimer_Elapsed;

            _notifyCallback = NotifyCallback;

            _drn1 = DfuConnectCallback;
            _drn2 = RecoveryConnectCallback;
            _drn3 = DfuDisconnectCallback;
            _drn4 = RecoveryDisconnectCallback;
            try
            {
                void* notifyHandle;
                // A non-zero status becomes an exception so that the catch records it. In that
                // case the restore registration is not attempted.
                UInt32 ret = MobileDevice.AMDeviceNotificationSubscribe(_notifyCallback, 0, 0, 0, out notifyHandle);
                if (ret != 0)
                    throw new Exception("AMDeviceNotificationSubscribe failed with error " + ret);
                ret = MobileDevice.AMRestoreRegisterForDeviceNotifications(_drn1, _drn2, _drn3, _drn4, 0, null);
                if (ret != 0)
                    throw new Exception("AMRestoreRegisterForDeviceNotifications failed with error " + ret);
                _isNotificationSubscribed = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
                exception = ex;
            }
            finally
            {
                // Runs whether or not subscription succeeded, so a failed attempt also moves
                // CurrentDirectory back to the root.
                CurrentDirectory = "/";
            }
            // The flag is taken from the exception rather than from the assignment inside the try,
            // so any failure leaves it false.
            _isNotificationSubscribed = exception == null;
            return _isNotificationSubscribed;
        }

        /// <summary>
        /// Joins a base path and a relative or absolute device path into a normalized absolute
        /// path. An absolute path2 ignores path1, and a relative path1 gets a leading '/'. Empty
        /// segments and "." are dropped, and ".." pops one segment. Example:
        /// FullPath("/var/mobile", "../root/./x") splits into "", var, mobile, .., root, ., x; the
        /// stack ends as var, root, x, giving "/var/root/x".
        /// </summary>
        internal String FullPath(String path1, String path2)
        {
            // Null or empty inputs become "/". For example, FullPath(null, null) splits "/" into
            // two empty parts, keeps nothing, and returns "/".
            if (String.IsNullOrEmpty(path1))
                path1 = PATH_SEPERATOR.ToString(CultureInfo.InvariantCulture);
            if (String.IsNullOrEmpty(path2))
                path2 = PATH_SEPERATOR.ToString(CultureInfo.InvariantCulture);
            String[] parts;
            if (path2[0] == PATH_SEPERATOR)
            {
                parts = path2.Split(new[] {PATH_SEPERATOR});
            }
            else if (path1[0] == PATH_SEPERATOR)
            {
                parts = (path1 + PATH_SEPERATOR + path2).Split(new[] {PATH_SEPERATOR});
            }
            else
            {
                var s = PATH_SEPERATOR + path1 + PATH_SEPERATOR + path2;
                parts = s.Split(new[] {PATH_SEPERATOR});
            }
            // Each part adds at most one entry, so parts.Length is enough capacity for the stack.
            var stack = new String[parts.Length];
            var top = 0;

            foreach (string part in parts)
            {
                // ".." at the root, where top is 0, is ignored, so a path can never climb above
                // "/".
                if (part == "..")
                {
                    if (top > 0)
                        top--;
                }
                else if (!part.Equals(".")
                         && !String.IsNullOrEmpty(part))
                {
                    stack[top++] = part;
                }
            }

            // With an empty stack the result is just "/".
            return PATH_SEPERATOR +
                   String.Join(PATH_SEPERATOR.ToString(CultureInfo.InvariantCulture), stack, 0, top);
        }

        /// <summary>
        /// Indexes the info dictionary directly. GetFileInfo returns an empty dictionary for a path
        /// it cannot open, so a missing path throws KeyNotFoundException here.
        /// </summary>
        private String Get_st_ifmt(String path)
        {
            return GetFileInfo(path)["st_ifmt"];
        }

        /// <summary>
        /// Deletes the files of a directory through DeleteFile, recurses into subdirectories when
        /// asked, and then removes the directory itself. Any exception is logged and ends work at
        /// that level, leaving the remaining entries in place.
        /// </summary>
        private void DeleteDirectoryInternal(String path, Boolean recursive)
        {
            try
            {
                // The children are listed through the path as passed (GetFiles and GetDirectories
                // resolve it against CurrentDirectory), but each child is deleted by an absolute
                // path built from this resolved form.
                var fullpath = FullPath(CurrentDirectory, path);
                // delete all files in directory
                var files = GetFiles(path);
                foreach (var file in files)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose,
                                    string.Format("InternalDeleteDirectory file: {0}", file));
                    // Goes through the public DeleteFile, so DeletingFile and DeletedFile fire for
                    // every file, and each call checks IsConnected again.
                    DeleteFile(String.Format("{0}{1}{2}", fullpath, PATH_SEPERATOR, file));
                }
                // delete all sub directories in directory
                if (recursive)
                {
                    var directories = GetDirectories(path);
                    foreach (
                        var strDirectory in directories.Select(finfo => String.Format("{0}{1}{2}", fullpath, PATH_SEPERATOR, finfo)))
                    {
                        // The subdirectory path is absolute, so FullPath inside the recursion
                        // ignores CurrentDirectory.
                        DeleteDirectoryInternal(strDirectory, true);
                    }
                }

                // delete current directory
                Trace.WriteLine(null, TraceLevel.Verbose,
                                string.Format("InternalDeleteDirectory dir: {0}", path));
                // Runs last, after the directory was emptied. When recursive is false and
                // subdirectories remain, DeleteDirectory only logs the native result.
                DeleteDirectory(path);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Handles the native connect and disconnect messages. Other message kinds are ignored.
        /// </summary>
        private unsafe void NotifyCallback(ref AMDeviceNotificationCallbackInfo callback)
        {
            if (_isDisposed)
                return;
            if (callback.Message == NotificationMessage.Connected)
            {
                // The handle is stored on every Connected message, even when already connected,
                // because the assignment comes before the early return.
                _deviceHandle = callback.dev;
                if (IsConnected)
                    return;
                // Connect is raised only after ConnectToDevice succeeded. A failed attempt raises
                // no event and waits for the next notification or an explicit OpenConnect.
                if (ConnectToDevice())
                    OnConnect(new ConnectEventArgs(callback));
            }
            else if (callback.Message == NotificationMessage.Disconnected)
            {
                // Only the flag is cleared. The native handles are not closed here.
                IsConnected = false;
                OnDisconnect(new ConnectEventArgs(callback));
            }
        }

        /// <summary>
        /// Reads the device version and logs its parts, logging any failure as well. SystemDetected
        /// is raised either way with the current SystemVersion, which is an empty instance when
        /// none could be read.
        /// </summary>
        private void ReadSystemVersion()
        {
            try
            {
                // This return sits inside the try and there is no finally, so a disposed manager
                // raises no SystemDetected.
                if (_isDisposed)
                    return;
                // Stored through the private setter. From then on the getter returns this object
                // instead of an empty placeholder.
                SystemVersion = SystemVersion.Deserialize(this);
                if (SystemVersion != null)
                {
                    Trace.WriteLine(null, TraceLevel.Info, "Detected iOS Name {0}".FormatPlaceHolders(SystemVersion.ProductName));
                    Trace.WriteLine(null, TraceLevel.Info, "Detected iOS Build {0}".FormatPlaceHolders(SystemVersion.ProductBuildVersion));
                    Trace.WriteLine(null, TraceLevel.Info, "Detected iOS Version {0}".Format(SystemVersion.ProductVersion));
                    Trace.WriteLine(null, TraceLevel.Info, "Detected product type {0}".Format(SystemVersion.ProductType));
                    Trace.WriteLine(null, TraceLevel.Info, "Detected model number {0}".FormatPlaceHolders(SystemVersion.ModelNumber));
                    Trace.WriteLine(null, TraceLevel.Info, "Detected system product name {0}".FormatPlaceHolders(SystemVersion.SystemProductName));
                    Trace.WriteLine(null, TraceLevel.Info, "Detected device name {0}".FormatPlaceHolders(SystemVersion.DeviceName));
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Info, "DetectSystemVersion_RunWorkerCompleted -> SystemVersion is null");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            OnSystemDetected(new EventArgs<SystemVersion>(SystemVersion));
        }

        /// <summary>
        /// Chooses a transfer buffer size from the file length, then caps it at 40% of free
        /// physical memory. Lengths under 102400000 bytes get 128000. Above 2147483647 the later
        /// test overrides the 4 GB one and gives 1024000. Lengths in between keep the 16384
        /// default. Examples: 50 MB gives 128000, 500 MB gives 16384, 5 GB gives 1024000.
        /// </summary>
        private static Byte[] CreateOptimizedBuffer(Int64 fileStreamSize)
        {
            Int32 size = 16384;
            if (fileStreamSize > 4294967295) // 4gb
            {
                size = 2048000;
            }
            if (fileStreamSize > 2147483647) // 2gb
            {
                size = 1024000;
            }
            if (fileStreamSize < 102400000)
            {
                size = 128000;
            }
            try
            {
                var computerInfo = new ComputerInfo();
                // AvailablePhysicalMemory is a ulong that is scaled to a double. Math.Min keeps
                // the smaller value, and the cast to Int32 gives the array length.
                return new Byte[(Int32)Math.Min(size, computerInfo.AvailablePhysicalMemory * 0.4)];
            }
            catch (Exception ex)
            {
                // When the memory query fails, the uncapped size from above is used.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return new Byte[size];
        }

        /// <summary>
        /// Copies sourceDir as a new child of destinationDir and recurses through its
        /// subdirectories. With move set, it deletes each source file after copying it and then
        /// removes the emptied source directories. Returns false without changes when either
        /// directory is missing or the child cannot be created. Example: sourceDir "/a/b" and
        /// destinationDir "/c" create "/c/b" and fill it.
        /// </summary>
        private Boolean CopyMoveDirectoryInternal(String sourceDir, String destinationDir, Boolean move)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            if (!ExistsDirectory(sourceDir))
            {
                Trace.WriteLine(null, TraceLevel.Verbose,
                                "sourceDir: {0} does not exists".FormatPlaceHolders(sourceDir));
                return false;
            }
            if (!ExistsDirectory(destinationDir))
            {
                Trace.WriteLine(null, TraceLevel.Verbose,
                                "destinationDir: {0} does not exists".FormatPlaceHolders(destinationDir));
                return false;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "MoveDirectory: started");
            Trace.WriteLine(null, TraceLevel.Verbose,
                            "MoveDirectory: {0} to {1}".FormatPlaceHolders(sourceDir, destinationDir));
            var sourceDirName = sourceDir;
            // The part after the last '/' names the new child. LastIndexOf returns -1 when there
            // is no slash, so posShort becomes 0 and the whole string is used.
            var posShort = sourceDir.LastIndexOf(PATH_SEPERATOR) + 1;
            if (posShort > -1 && posShort < sourceDir.Length)
                sourceDirName = sourceDir.Substring(posShort);
            destinationDir = FullPath(destinationDir, sourceDirName);
            // The child directory must be created before any file is copied. A failed creation
            // stops the whole operation.
            if (!CreateDirectoryInternal(destinationDir))
                return false;
            var files = GetFiles(sourceDir);
            foreach (var file in files)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Coping file: {0}".FormatPlaceHolders(file));
                OnMoving(new EventArgs<String>(FullPath(sourceDir, file)));
                // Copies on the device through the static CopyFile, without a round trip through
                // the local disk.
                CopyFile(this, FullPath(sourceDir, file), FullPath(destinationDir, file));
                Trace.WriteLine(null, TraceLevel.Verbose, "Copied file: {0}".FormatPlaceHolders(file));
                if (move)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Deleting source file: {0}".FormatPlaceHolders(file));
                    // The source file is deleted only after its copy finished. A copy that throws
                    // leaves the file in place and ends the whole operation through the exception.
                    DeleteFileInternal(FullPath(sourceDir, file));
                    Trace.WriteLine(null, TraceLevel.Verbose, "Deleted source file: {0}".FormatPlaceHolders(file));
                }
            }
            var directories = GetDirectories(sourceDir);
            foreach (var directory in directories)
            {
                var sourceDirName2 = FullPath(sourceDir, directory);
                // The recursive call receives the parent destination, because it appends the
                // subdirectory's own name again and creates that child itself.
                var result = CopyMoveDirectoryInternal(sourceDirName2, destinationDir, move);
                // The recursive call has already removed its own source directory at its end, so
                // DeleteDirectory here finds no directory and only writes a trace.
                if (result && move)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose,
                                    "Removing dir {0}".FormatPlaceHolders(sourceDirName2));
                    DeleteDirectory(sourceDirName2);
                    Trace.WriteLine(null, TraceLevel.Verbose,
                                    "Removed dir: {0}".FormatPlaceHolders(sourceDirName2));
                }
            }
            if (move)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Removing dir {0}".FormatPlaceHolders(sourceDir));
                // Removes the source directory, which is empty now that its files and
                // subdirectories were moved.
                DeleteDirectory(sourceDir);
                Trace.WriteLine(null, TraceLevel.Verbose, "Removed dir: {0}".FormatPlaceHolders(sourceDir));
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "MoveDirectory: end");
            return true;
        }

        /// <summary>
        /// Copies one device file into destinationDir under the same name and deletes the source
        /// afterwards when move is set. The source is probed by Exists exactly as given, while
        /// ExistsDirectory resolves the destination against CurrentDirectory.
        /// </summary>
        private Boolean CopyMoveFileInternal(String sourceFile, String destinationDir, Boolean move)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            if (!Exists(sourceFile))
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "sourceFile: {0} does not exists".FormatPlaceHolders(sourceFile));
                return false;
            }
            if (!ExistsDirectory(destinationDir))
            {
                Trace.WriteLine(null, TraceLevel.Verbose,
                                "destinationDir: {0} does not exists".FormatPlaceHolders(destinationDir));
                return false;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "MoveFile: started");
            Trace.WriteLine(null, TraceLevel.Verbose, "MoveFile: {0} to {1}".FormatPlaceHolders(sourceFile, destinationDir));
            Trace.WriteLine(null, TraceLevel.Verbose, "Coping file: {0}".FormatPlaceHolders(sourceFile));
            OnMoving(new EventArgs<String>(sourceFile));
            // On Windows, Path.GetFileName also accepts '/' as a separator, so this returns the
            // last segment of the device path.
            var fileName = Path.GetFileName(sourceFile);
            CopyFile(this, sourceFile, FullPath(destinationDir, fileName));
            Trace.WriteLine(null, TraceLevel.Verbose, "Copied file: {0}".FormatPlaceHolders(sourceFile));
            if (move)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Deleting source file: {0}".FormatPlaceHolders(sourceFile));
                DeleteFileInternal(sourceFile);
                Trace.WriteLine(null, TraceLevel.Verbose, "Deleted source file: {0}".FormatPlaceHolders(sourceFile));
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "MoveFile: end");
            return true;
        }

        /// <summary>
        /// Returns the manager that last ran TrySubcribeNotificationService, or null before any
        /// manager did.
        /// </summary>
        public static DeviceManager GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Streams a device file into a local file, replacing it, and returns false when the source
        /// does not exist. IOExceptions are logged and rethrown. Each chunk that does not report
        /// sets createBackup, so files up to 107374182 bytes report on every second chunk. For
        /// larger files countForComparing rises by one per chunk up to 20, and a report fires only
        /// at a multiple of 20: first on the 21st chunk, then every 21 chunks.
        /// </summary>
        public Boolean Download(String sourceFileOnDevice, String destinationFile, Action<String, ProgressEventArgs> progress = null)
        {
            if (!Exists(sourceFileOnDevice))
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "file does not exists on iPhone");
                return false;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "file exists on iPhone");
            try
            {
                using (var sourceFile = DeviceFile.OpenRead(this, sourceFileOnDevice))
                {
                    if (!sourceFile.CanRead)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose,
                                        "Can not read source file {0}".FormatPlaceHolders(sourceFileOnDevice));
                        throw new IOException("Can not read source file {0}".FormatPlaceHolders(sourceFileOnDevice));
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "file open to read");
                    // FileShare.Read lets other readers open the partial file while it is being
                    // written.
                    using (FileStream fileStream = File.Open(destinationFile, FileMode.Create,
                                                                           FileAccess.Write,
                                                                           FileShare.Read))
                    {
                        if (!fileStream.CanWrite)
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose,
                                            "Can not write target file {0}".FormatPlaceHolders(destinationFile));
                            throw new IOException("Can not write target file {0}".FormatPlaceHolders(destinationFile));
                        }
                        Trace.WriteLine(null, TraceLevel.Verbose, "file write");
                        var sourceFileSize = sourceFile.Length;
                        // The buffer size depends on the source length; see CreateOptimizedBuffer.
                        var buff = CreateOptimizedBuffer(sourceFileSize);
                        var createBackup = false;
                        byte countForComparing = 0;
                        var readDataLength = sourceFile.Read(buff, 0, buff.Length);
                        while (readDataLength > 0)
                        {
                            var progressReported = false;
                            if (progress != null)
                            {
                                // Reports only when the previous chunk set createBackup and the
                                // counter is at a multiple of 20. Zero qualifies, so small files,
                                // whose counter stays 0, report on every second chunk.
                                if (createBackup && countForComparing%LARGE_FILESIZE_MODULATOR == 0)
                                {
                                    progressReported = true;
                                    try
                                    {
                                        countForComparing = 0;
                                        createBackup = false;
                                        // Lengths up to Int32.MaxValue use the Int32 constructor.
                                        // Larger ones use the Int64 form with a trailing 0.
                                        if (sourceFileSize <= Int32.MaxValue)
                                            progress(sourceFileOnDevice,
                                                     new ProgressEventArgs(Convert.ToInt32(fileStream.Position),
                                                                           Convert.ToInt32(sourceFileSize)));
                                        else
                                            progress(sourceFileOnDevice,
                                                     new ProgressEventArgs(fileStream.Position, sourceFileSize, 0));
                                    }
                                    catch (Exception ex)
                                    {
                                        // A progress callback that throws is logged and does not
                                        // stop the transfer.
                                        createBackup = false;
                                        Trace.WriteLine(null, TraceLevel.Error, ex);
                                    }
                                }
                            }
                            if (!progressReported)
                            {
                                // Only files over 107374182 bytes advance the counter. It stops at
                                // 20 until a report resets it to 0.
                                if (sourceFile.Length > 107374182 && countForComparing < LARGE_FILESIZE_MODULATOR)
                                    countForComparing++;
                                createBackup = true;
                            }

                            fileStream.Write(buff, 0, readDataLength);
                            // Read returns 0 at the end of the source, which ends the loop.
                            readDataLength = sourceFile.Read(buff, 0, buff.Length);
                        }
                        // The final (1, 1) report marks completion, however many reports fired
                        // before it.
                        if (progress != null)
                            progress(sourceFileOnDevice, new ProgressEventArgs(1, 1));
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "file written");
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "file downloaded");
                return true;
            }
            catch (IOException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex,
                                "Can not read source file '{0}'".FormatPlaceHolders(sourceFileOnDevice));
                throw;
            }
        }

        /// <summary>
        /// Uses the same transfer and progress throttling as the file overload, but collects the
        /// whole file into a MemoryStream. Returns null when the source does not exist.
        /// </summary>
        public Stream Download(String sourceFileOnDevice, Action<String, ProgressEventArgs> progress = null)
        {
            if (!Exists(sourceFileOnDevice))
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "file does not exists on iPhone");
                return null;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "file exists on iPhone");
            try
            {
                using (var sourceFile = DeviceFile.OpenRead(this, sourceFileOnDevice))
                {
                    if (!sourceFile.CanRead)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose,
                                        "Can not read source file {0}".FormatPlaceHolders(sourceFileOnDevice));
                        throw new IOException("Can not read source file {0}".FormatPlaceHolders(sourceFileOnDevice));
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "file open to read");
                    var memoryStream = new MemoryStream();
                    if (!memoryStream.CanWrite)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Can not write source file into stream");
                        throw new IOException("Can not write source file into stream");
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "file write");
                    var sourceFileSize = sourceFile.Length;
                    // The buffer size follows the source length, but the whole file still ends up
                    // in memory.
                    var buff = CreateOptimizedBuffer(sourceFileSize);
                    var createBackup = false;
                    byte countForComparing = 0;
                    var readDataLength = sourceFile.Read(buff, 0, buff.Length);
                    while (readDataLength > 0)
                    {
                        var progressReported = false;
                        if (progress != null)
                        {
                            if (createBackup && countForComparing%LARGE_FILESIZE_MODULATOR == 0)
                            {
                                progressReported = true;
                                try
                                {
                                    countForComparing = 0;
                                    createBackup = false;
                                    if (sourceFileSize <= Int32.MaxValue)
                                        progress(sourceFileOnDevice,
                                                 new ProgressEventArgs(Convert.ToInt32(memoryStream.Position),
                                                                       Convert.ToInt32(sourceFileSize)));
                                    else
                                        progress(sourceFileOnDevice,
                                                 new ProgressEventArgs(memoryStream.Position, sourceFileSize, 0));
                                }
                                catch (Exception ex)
                                {
                                    createBackup = false;
                                    Trace.WriteLine(null, TraceLevel.Error, ex);
                                }
                            }
                        }
                        if (!progressReported)
                        {
                            if (sourceFile.Length > 107374182 && countForComparing < LARGE_FILESIZE_MODULATOR)
                                countForComparing++;
                            createBackup = true;
                        }

                        memoryStream.Write(buff, 0, readDataLength);
                        readDataLength = sourceFile.Read(buff, 0, buff.Length);
                    }

                    if (progress != null)
                        progress(sourceFileOnDevice, new ProgressEventArgs(1, 1));
                    Trace.WriteLine(null, TraceLevel.Verbose, "file written");
                    Trace.WriteLine(null, TraceLevel.Verbose, "file downloaded");
                    // The stream is returned with its position at the end after the writes, so a
                    // reader must seek to 0 first. The caller owns and disposes it.
                    return memoryStream;
                }
            }
            catch (IOException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex,
                                "Can not read source file '{0}'".FormatPlaceHolders(sourceFileOnDevice));
                throw;
            }
        }

        /// <summary>
        /// MoveFile and CopyFile place the file inside destinationDir under its own name. The
        /// directory counterparts create the source directory's name as a child of destinationDir.
        /// </summary>
        public Boolean MoveFile(String sourceFile, String destinationDir)
        {
            return CopyMoveFileInternal(sourceFile, destinationDir, true);
        }

        public Boolean CopyFile(String sourceFile, String destinationDir)
        {
            return CopyMoveFileInternal(sourceFile, destinationDir, false);
        }

        public Boolean MoveDirectory(String sourceDir, String destinationDir)
        {
            return CopyMoveDirectoryInternal(sourceDir, destinationDir, true);
        }

        public Boolean CopyDirectory(String sourceDir, String destinationDir)
        {
            return CopyMoveDirectoryInternal(sourceDir, destinationDir, false);
        }

        /// <summary>
        /// Same upload with no progress callback.
        /// </summary>
        public Boolean Upload(String sourceFilePath, String destinationOnPhone,
                              DateTime backupTime)
        {
            return Upload(sourceFilePath, destinationOnPhone, backupTime, null);
        }

        /// <summary>
        /// Writes a local file to a device path, creating its parent directory first when it is
        /// missing. Returns true once the copy has finished. IOExceptions are logged and rethrown.
        /// The argument checks throw before any file is opened.
        /// </summary>
        public Boolean Upload(String sourceFilePath, String destinationOnPhone,
                              DateTime backupTime, Action<String, ProgressEventArgs> progress)
        {
            if (String.IsNullOrEmpty(sourceFilePath))
                throw new ArgumentNullException("sourceFilePath",
                                                "The parameter 'sourceFilePath' can not be null or empty");
            if (String.IsNullOrEmpty(destinationOnPhone))
                throw new ArgumentNullException("destinationOnPhone",
                                                "The parameter 'destinationOnPhone' can not be null or empty");
            var fileName = Path.GetFileName(sourceFilePath);
            if (fileName == null || !File.Exists(sourceFilePath))
                throw new FileNotFoundException("File '{0}' not found.".FormatPlaceHolders(sourceFilePath), sourceFilePath);
            // These two names are refused with NotSupportedException, compared case-insensitively.
            if (fileName.Equals(@"Thumbs.db", StringComparison.InvariantCultureIgnoreCase) ||
                fileName.Equals(@".DS_Store", StringComparison.InvariantCultureIgnoreCase))
                throw new NotSupportedException(String.Format("The file '{0}' will be not support.", sourceFilePath));
            try
            {
                using (FileStream sourceFile = File.Open(sourceFilePath, FileMode.Open,
                                                                  FileAccess.Read,
                                                                  FileShare.Read))
                {
                    if (!sourceFile.CanRead)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose,
                                        "Can not read source file {0}".FormatPlaceHolders(sourceFilePath));
                        throw new IOException("Can not read source file {0}".FormatPlaceHolders(sourceFilePath));
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "file open to read");

                    // The parent directory is everything before the last '/'. "/var/x/song.mp3"
                    // gives "/var/x", and "/song.mp3" gives "", which ExistsDirectory resolves to
                    // the root. Without any '/', the whole string is taken as the directory.
                    var destinationFileDir = destinationOnPhone.LastIndexOf(PATH_SEPERATOR);
                    var destinationDirOnPhone =
                        destinationOnPhone.Substring(0, destinationFileDir == -1
                                                            ? destinationOnPhone.Length
                                                            : destinationFileDir);
                    if (!ExistsDirectory(destinationDirOnPhone))
                        CreateDirectoryInternal(destinationDirOnPhone);
                    using (DeviceFile dfile = DeviceFile.OpenWrite(this, destinationOnPhone))
                    {
                        if (!dfile.CanWrite)
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose,
                                            "Can not write target file {0}".FormatPlaceHolders(destinationOnPhone));
                            throw new IOException("Can not write target file {0}".FormatPlaceHolders(destinationOnPhone));
                        }
                        Trace.WriteLine(null, TraceLevel.Verbose, "file write");
                        // The buffer size comes from the local file's length.
                        var buff = CreateOptimizedBuffer(sourceFile.Length);
                        var createBackup = false;
                        byte countForComparing = 0;
                        var readDataLength = sourceFile.Read(buff, 0, buff.Length);
                        while (readDataLength > 0)
                        {
                            var progressReported = false;
                            if (progress != null)
                            {
                                // Same throttle as Download: every second chunk for files up to
                                // 107374182 bytes, every 21st chunk for larger ones. Positions and
                                // lengths are taken from the local source file.
                                if (createBackup && countForComparing%LARGE_FILESIZE_MODULATOR == 0)
                                {
                                    progressReported = true;
                                    try
                                    {
                                        countForComparing = 0;
                                        createBackup = false;
                                        if (sourceFile.Length <= Int32.MaxValue)
                                            progress(sourceFilePath,
                                                     new ProgressEventArgs(Convert.ToInt32(sourceFile.Position),
                                                                           Convert.ToInt32(sourceFile.Length)));
                                        else
                                            progress(sourceFilePath,
                                                     new ProgressEventArgs(sourceFile.Position, sourceFile.Length, 0));
                                    }
                                    catch (Exception ex)
                                    {
                                        createBackup = false;
                                        Trace.WriteLine(null, TraceLevel.Error, ex);
                                    }
                                }
                            }
                            if (!progressReported)
                            {
                                if (sourceFile.Length > 107374182 && countForComparing < LARGE_FILESIZE_MODULATOR)
                                    countForComparing++;
                                createBackup = true;
                            }

                            dfile.Write(buff, 0, readDataLength);
                            readDataLength = sourceFile.Read(buff, 0, buff.Length);
                        }
                        if (progress != null)
                            progress(sourceFilePath, new ProgressEventArgs(1, 1));
                    }
                }
            }
            catch (IOException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex,
                                "Can not read source file '{0}'".FormatPlaceHolders(sourceFilePath));
                throw;
            }
            return true;
        }

        /// <summary>
        /// Copies one device file to another device path through a single buffer. It is static,
        /// takes the manager to use, and does not check IsConnected itself. The destination is
        /// opened after the source, and both using blocks close their files even when a read or
        /// write throws.
        /// </summary>
        public static void CopyFile(DeviceManager device, String sourceFileOnPhone, String destinationFileOnPhone)
        {
            using (DeviceFile sourceFile = DeviceFile.OpenRead(device, sourceFileOnPhone))
            {
                var buff = CreateOptimizedBuffer(sourceFile.Length);
                using (DeviceFile destinationFile = DeviceFile.OpenWrite(device, destinationFileOnPhone))
                {
                    var c = sourceFile.Read(buff, 0, buff.Length);
                    while (c > 0)
                    {
                        destinationFile.Write(buff, 0, c);
                        c = sourceFile.Read(buff, 0, buff.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Raises CreatingDirectory and CreatedDirectory around the creation. The second event
        /// fires even when creation failed; the returned boolean reports success.
        /// </summary>
        public Boolean CreateDirectory(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            OnCreatingDirectory(EventArgs.Empty);
            var r = CreateDirectoryInternal(path);
            OnCreatedDirectory(EventArgs.Empty);
            return r;
        }

        /// <summary>
        /// Resolves the path against CurrentDirectory. Returns false when the native call reports a
        /// non-zero status.
        /// </summary>
        private unsafe Boolean CreateDirectoryInternal(String path)
        {
            var fullpath = FullPath(CurrentDirectory, path);
            if (MobileDevice.AFCDirectoryCreate(_hAFC, fullpath) != 0)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "CreateDirectory false");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the path only when it is a directory. Nothing inside it is deleted first, and
        /// the native result is only logged.
        /// </summary>
        public unsafe void DeleteDirectory(String path)
        {
            var fullpath = FullPath(CurrentDirectory, path);
            if (IsDirectory(fullpath))
            {
                var r = MobileDevice.AFCRemovePath(_hAFC, fullpath);
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("DeleteDirectory result: {0}", r));
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("DeleteDirectory is not a directory"));
            }
        }

        /// <summary>
        /// Raises DeletingDirectory and DeletedDirectory around the work. Both fire even when the
        /// path is not a directory.
        /// </summary>
        public void DeleteDirectory(String path, Boolean recursive)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("DeleteDirectory: {0} : {1}", path, recursive));
            OnDeletingDirectory(EventArgs.Empty);
            var fullpath = FullPath(CurrentDirectory, path);
            if (IsDirectory(fullpath))
            {
                // Passes the unresolved path on; DeleteDirectoryInternal resolves it again.
                DeleteDirectoryInternal(path, recursive);
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Verbose, String.Format("DeleteDirectory is not a directory"));
            }
            OnDeletedDirectory(EventArgs.Empty);
        }

        public void DeleteFile(String filePath)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            OnDeletingFile(EventArgs.Empty);
            DeleteFileInternal(filePath);
            OnDeletedFile(EventArgs.Empty);
        }

        /// <summary>
        /// Resolves the path against CurrentDirectory and removes it only when Exists reports it. A
        /// missing file is skipped silently.
        /// </summary>
        private unsafe void DeleteFileInternal(String filePath)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("DeleteFile: {0} ", filePath));
            var fullpath = FullPath(CurrentDirectory, filePath);
            if (Exists(fullpath))
                MobileDevice.AFCRemovePath(_hAFC, fullpath);
        }

        /// <summary>
        /// Probes a path by opening its info record and closing it again. Any non-zero status
        /// counts as not existing. The path goes to the native call as given, so a relative path is
        /// not joined with CurrentDirectory.
        /// </summary>
        public unsafe Boolean Exists(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Exists: {0}", path));
            void* fileInfoHandle = null;
            var r = MobileDevice.AFCFileInfoOpen(_hAFC, path, ref fileInfoHandle);
            if (r == 0)
            {
                MobileDevice.AFCKeyValueClose(fileInfoHandle);
            }
            Trace.WriteLine(null, TraceLevel.Verbose, r == 0 ? "Yes" : "No");
            return r == 0;
        }

        /// <summary>
        /// Returns st_size from GetFileInfo, or 0 when the path is missing or reports no size.
        /// </summary>
        public UInt64 GetFileSize(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("GetFileSize: {0}", path));
            Boolean isDirectory;
            UInt64 fileSize;
            GetFileInfo(path, out fileSize, out isDirectory);
            return fileSize;
        }

        /// <summary>
        /// Lists the names, not the paths, of the subdirectories of a path resolved against
        /// CurrentDirectory. Throws DirectoryNotFoundException when the directory cannot be opened.
        /// Every entry costs a GetFileInfo call, and links that open as directories are included.
        /// </summary>
        public unsafe String[] GetDirectories(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("GetDirectories: {0}", path));
            void* handle = null;
            var fullpath = FullPath(CurrentDirectory, path);
            if (MobileDevice.AFCDirectoryOpen(_hAFC, fullpath, ref handle) != 0)
                throw new DirectoryNotFoundException(string.Format("Path '{0}' were not found", path));
            String dirInfo = null;
            var list = new System.Collections.Generic.List<string>();
            // The loop reads entries until a read leaves dirInfo null.
            MobileDevice.AFCDirectoryRead(_hAFC, handle, ref dirInfo);
            while (dirInfo != null)
            {
                var subpath = FullPath(fullpath, dirInfo);
                if (dirInfo != "." && dirInfo != ".." && IsDirectory(subpath))
                    list.Add(dirInfo);
                MobileDevice.AFCDirectoryRead(_hAFC, handle, ref dirInfo);
            }
            MobileDevice.AFCDirectoryClose(_hAFC, handle);
            return list.ToArray();
        }

        /// <summary>
        /// Builds paths by appending each name after a '/' and recurses when asked, so a directory
        /// comes before its descendants. Example: path "/var" with a subdirectory "mobile" yields
        /// "/var/mobile" and then everything below it.
        /// </summary>
        public String[] GetDirectoriesAbsolutePath(String path, Boolean recursive)
        {
            var list = new System.Collections.Generic.List<string>();

            foreach (var dir in GetDirectories(path))
            {
                var subdir = String.Format("{0}/{1}", path, dir);
                list.Add(subdir);
                if (recursive)
                    list.AddRange(GetDirectoriesAbsolutePath(subdir, true));
            }
            return list.ToArray();
        }

        /// <summary>
        /// True only when the directory opens and yields at least one entry. An open failure
        /// becomes an exception that the catch logs, so callers just get false.
        /// </summary>
        public unsafe Boolean ExistsDirectory(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            var result = false;
            try
            {
                void* handle = null;
                var fullpath = FullPath(CurrentDirectory, path);
                if (MobileDevice.AFCDirectoryOpen(_hAFC, fullpath, ref handle) != 0)
                    throw new Exception(string.Format("Path '{0}' were not found", path));
                String dirInfo = null;
                MobileDevice.AFCDirectoryRead(_hAFC, handle, ref dirInfo);
                result = dirInfo != null;
                MobileDevice.AFCDirectoryClose(_hAFC, handle);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("IsDirectoryExists: {0} : {1}", path, result));
            return result;
        }

        /// <summary>
        /// Always returns the device root, whatever path is passed.
        /// </summary>
        public String GetDirectoryRoot(String path)
        {
            return @"/";
        }

        /// <summary>
        /// Reads the key/value info record of a device path, passed as given, into a dictionary.
        /// Returns an empty dictionary when the record cannot be opened. The loop stops at the
        /// first null key or value, and a repeated key would make Add throw ArgumentException.
        /// </summary>
        public unsafe Dictionary<String, String> GetFileInfo(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("GetFileInfo: {0}", path));
            var result = new Dictionary<String, String>();
            void* handle = null;
            if (MobileDevice.AFCFileInfoOpen(_hAFC, path, ref handle) == 0)
            {
                if (handle != (void*) 0)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Opened");
                    void* r;
                    void* r2;
                    while (MobileDevice.AFCKeyValueRead(handle, out r, out r2) == 0)
                    {
                        if (r == null || r2 == null)
                            break;
                        Trace.WriteLine(null, TraceLevel.Verbose, "Marshal string to ansi");
                        // Both strings are native ANSI text, copied into managed strings while the
                        // record is still open.
                        var key = Marshal.PtrToStringAnsi(new IntPtr(r));
                        var value = Marshal.PtrToStringAnsi(new IntPtr(r2));
                        if (key != null)
                        {
                            result.Add(key, value);
                        }
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "Close");
                    MobileDevice.AFCKeyValueClose(handle);
                }
            }
            return result;
        }

        /// <summary>
        /// Derives the size and the directory flag from the info dictionary. st_size is parsed as
        /// UInt64, or 0 when absent. S_IFDIR marks a directory. For S_IFLNK, the link counts as a
        /// directory only when it can be opened as one.
        /// </summary>
        public unsafe void GetFileInfo(String path, out UInt64 fileSize, out Boolean isDirectory)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("GetFileInfo2: {0}", path));
            var dict = GetFileInfo(path);
            // UInt64.Parse throws FormatException if the size value is not a number.
            fileSize = dict.ContainsKey("st_size") ? UInt64.Parse(dict["st_size"]) : 0;
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Size: {0}", fileSize));
            var isLink = false;
            isDirectory = false;
            if (dict.ContainsKey("st_ifmt"))
            {
                switch (dict["st_ifmt"])
                {
                    case "S_IFDIR":
                        isDirectory = true;
                        break;
                    case "S_IFLNK":
                        isLink = true;
                        break;
                }
            }
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Directory: {0}", isDirectory));
            if (isLink)
            {
                void* handleDir = null;
                try
                {
                    // The probe handle is closed only when the open succeeded.
                    isDirectory = MobileDevice.AFCDirectoryOpen(_hAFC, path, ref handleDir) == 0;
                }
                finally
                {
                    if (isDirectory)
                        MobileDevice.AFCDirectoryClose(_hAFC, handleDir);
                }
            }
        }

        /// <summary>
        /// Lists the names of entries that are not directories. Throws DirectoryNotFoundException
        /// when the directory cannot be opened. The finally closes the handle in every case.
        /// </summary>
        public unsafe String[] GetFiles(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            var fullpath = FullPath(CurrentDirectory, path);
            void* handle = null;
            var list = new System.Collections.Generic.List<string>();
            try
            {
                if (MobileDevice.AFCDirectoryOpen(_hAFC, fullpath, ref handle) != 0)
                    throw new DirectoryNotFoundException(string.Format("Path '{0}' were not found", path));
                String dirInfo = null;
                MobileDevice.AFCDirectoryRead(_hAFC, handle, ref dirInfo);
                while (dirInfo != null)
                {
                    var subpath = FullPath(fullpath, dirInfo);
                    // FullPath(fullpath, ".") resolves to the directory itself, and ".." to its
                    // parent or the root, both of which IsDirectory reports as directories, so dot
                    // entries never reach the list.
                    if (!IsDirectory(subpath))
                        list.Add(dirInfo);
                    MobileDevice.AFCDirectoryRead(_hAFC, handle, ref dirInfo);
                }
            }
            finally
            {
                MobileDevice.AFCDirectoryClose(_hAFC, handle);
            }
            return list.ToArray();
        }

        /// <summary>
        /// True for directories and for links that open as directories. A missing path gives false.
        /// </summary>
        public Boolean IsDirectory(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            Boolean isDirectory;
            UInt64 fileSize;
            GetFileInfo(path, out fileSize, out isDirectory);
            return isDirectory;
        }

        /// <summary>
        /// Throws like GetDirectories when the path cannot be opened. An empty directory gives
        /// false.
        /// </summary>
        public Boolean HasSubDirectories(String path)
        {
            var dirs = GetDirectories(path);
            return dirs != null && dirs.Length > 0;
        }


        /// <summary>
        /// Compares the raw st_ifmt value. A missing path throws KeyNotFoundException from
        /// Get_st_ifmt.
        /// </summary>
        public Boolean IsFile(String path)
        {
            return Get_st_ifmt(path).Equals("S_IFREG");
        }

        /// <summary>
        /// Unlike IsDirectory, this reports on the link itself and does not look at its target.
        /// </summary>
        public Boolean IsLink(String path)
        {
            return Get_st_ifmt(path).Equals("S_IFLNK");
        }

        /// <summary>
        /// Closes the native connection, then runs ConnectToDevice again with the last stored
        /// device handle.
        /// </summary>
        public void ReConnect()
        {
            CloseConnect();
            OpenConnect();
        }

        public void OpenConnect()
        {
            ConnectToDevice();
        }

        /// <summary>
        /// Closes the AFC connection, stops the session and disconnects, in the reverse of the
        /// connect order. Failures are logged. IsConnected is left as it was.
        /// </summary>
        public unsafe void CloseConnect()
        {
            try
            {
                MobileDevice.AFCConnectionClose(_hAFC);
                MobileDevice.AMDeviceStopSession(_deviceHandle);
                MobileDevice.AMDeviceDisconnect(_deviceHandle);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Resolves both names against CurrentDirectory and returns true on a zero native status.
        /// Both events fire even when the rename fails. RenamedEventArgs gets sourceName as its
        /// directory and old name, and destName as the new name.
        /// </summary>
        public unsafe Boolean Rename(String sourceName, String destName)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            OnRenamingFileOrDirectory(new RenamingEventArgs(sourceName, destName));
            var r = MobileDevice.AFCRenamePath(_hAFC, FullPath(CurrentDirectory, sourceName),
                                                FullPath(CurrentDirectory, destName)) == 0;
            OnRenamedFileOrDirectory(new RenamedEventArgs(WatcherChangeTypes.Renamed, sourceName, destName, sourceName));
            return r;
        }

        /// <summary>
        /// Resolves the argument against the current directory and switches only when the result is
        /// a directory. Otherwise it throws IOException and keeps the old value. Example: from
        /// "/var", "mobile" gives "/var/mobile" and ".." gives "/".
        /// </summary>
        public void SetCurrentDirectory(String path)
        {
            if (!IsConnected)
                throw new Exception("Not connected to device");
            var newPath = FullPath(CurrentDirectory, path);
            if (!IsDirectory(newPath))
                throw new IOException(String.Format("Invalid directory specified: '{0}'", newPath));
            CurrentDirectory = newPath;
        }

        /// <summary>
        /// Opens a device file for reading on the worker thread and reports it to openedDelegate.
        /// Does nothing when not connected. While an earlier open is still running, the request is
        /// dropped with a trace, but openedDelegate has already been replaced, so the running open
        /// reports to the newer callback.
        /// </summary>
        public void OpenAsync(String iPhoneFilePath, AsyncOpenCallback openedDelegate)
        {
            if (!IsConnected)
                return;
            _openedDelegate = openedDelegate;
            if (!OpenAsyncWorker.IsBusy)
            {
                OpenAsyncWorker.RunWorkerAsync(new AsyncOpenStruct
                                                   {
                                                       IPhoneFilePath = iPhoneFilePath,
                                                       FileAccess = FileAccess.Read
                                                   });
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "OpenAsyncWorker is busy");
            }
        }

        /// <summary>
        /// Returns only the file name, with every character that is invalid in a local file name
        /// removed. Example: "/x/song?.mp3" gives "song?.mp3", then "song.mp3".
        /// </summary>
        public static String UnfixPhoneFilename(String sourceFilePath)
        {
            if (String.IsNullOrEmpty(sourceFilePath))
                throw new ArgumentNullException("sourceFilePath",
                                                "The parameter 'sourceFilePath' can not be null or empty");
            var fileName = Path.GetFileName(sourceFilePath);
            if (fileName != null)
                fileName = Path.GetInvalidFileNameChars().Aggregate(fileName,
                                                                    (current, ch) =>
                                                                    current.Replace(ch.ToString(CultureInfo.InvariantCulture), String.Empty));
            return fileName;
        }

        /// <summary>
        /// Marks the manager disposed, so the connect and recovery callbacks stop reacting. It then
        /// disposes the address book, mail, protected mail, media and SMS data-access objects,
        /// signals the open worker, and closes the native connection. Each stage has its own try,
        /// so a failure in one still lets the later stages run. The temp database copies stay on
        /// disk.
        /// </summary>
        public unsafe void Dispose()
        {
            try
            {
                _isDisposed = true;
                if (_addessbookDataAccess != null)
                    _addessbookDataAccess.Dispose();
                _addessbookDataAccess = null;
                if (_mailDataAccess != null)
                    _mailDataAccess.Dispose();
                _mailDataAccess = null;
                if (_mailProtectedDataAccess != null)
                    _mailProtectedDataAccess.Dispose();
                _mailProtectedDataAccess = null;
                if (_mediaDynDataAccess != null)
                    _mediaDynDataAccess.Dispose();
                _mediaDynDataAccess = null;
                if (_mediaLibDataAccess != null)
                    _mediaLibDataAccess.Dispose();
                _mediaLibDataAccess = null;
                if (_mediaLocationDataAccess != null)
                    _mediaLocationDataAccess.Dispose();
                _mediaLocationDataAccess = null;
                if (_smsDataAccess != null)
                    _smsDataAccess.Dispose();
                _smsDataAccess = null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            try
            {
                if (_openAsyncWorker != null)
                    if (!_openAsyncWorker.CancellationPending)
                    {
                        _openAsyncWorker.CancelAsync();
                    }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            try
            {
                // Same close order as CloseConnect: the file connection first, then the session,
                // then the device.
                MobileDevice.AFCConnectionClose(_hAFC);
                MobileDevice.AMDeviceStopSession(_deviceHandle);
                MobileDevice.AMDeviceDisconnect(_deviceHandle);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
        }

        /// <summary>
        /// The On methods below raise these events. A handler whose target implements
        /// ISynchronizeInvoke and reports InvokeRequired runs through Invoke on that target's
        /// thread; other handlers run on the raising thread. Each handler's exception is logged, so
        /// later handlers still run.
        /// </summary>
        public event ConnectEventHandler Connect;
        public event EventHandler DfuConnect;
        public event EventHandler DfuDisconnect;
        public event ConnectEventHandler Disconnect;
        public event EventHandler RecoveryModeEnter;
        public event EventHandler RecoveryModeLeave;
        public event EventHandler<RenamingEventArgs> RenamingFileOrDirectory;
        public event EventHandler DeletingFile;
        public event EventHandler DeletingDirectory;
        public event EventHandler CreatingDirectory;
        public event EventHandler CreatingFile;
        public event EventHandler<RenamedEventArgs> RenamedFileOrDirectory;
        public event EventHandler DeletedFile;
        public event EventHandler DeletedDirectory;
        public event EventHandler CreatedDirectory;
        public event EventHandler CreatedFile;
        public event EventHandler<EventArgs<String>> Moving;
        public event EventHandler Moved;
        public event EventHandler<EventArgs<SystemVersion>> SystemDetected;

        /// <summary>
        /// Raised by NotifyCallback after ConnectToDevice succeeded. The delegate is copied into a
        /// local first, so handlers added or removed during the loop do not affect this pass.
        /// </summary>
        protected virtual void OnConnect(ConnectEventArgs e)
        {
            ConnectEventHandler handler = Connect;
            if (handler != null)
            {
                foreach (ConnectEventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised from the native DFU connect callback, with the device record wrapped in
        /// DeviceNotificationEventArgs.
        /// </summary>
        protected virtual void OnDfuConnect(DeviceNotificationEventArgs e)
        {
            EventHandler handler = DfuConnect;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised from the native DFU disconnect callback, with the same per-handler marshalling
        /// and logging as OnConnect.
        /// </summary>
        protected virtual void OnDfuDisconnect(DeviceNotificationEventArgs e)
        {
            EventHandler handler = DfuDisconnect;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised on a Disconnected notification after IsConnected was cleared, so handlers already
        /// see the manager as disconnected.
        /// </summary>
        protected virtual void OnDisconnect(ConnectEventArgs e)
        {
            ConnectEventHandler handler = Disconnect;
            if (handler != null)
            {
                foreach (ConnectEventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised from the recovery connect callback, unless the manager is disposed.
        /// </summary>
        protected virtual void OnRecoveryModeEnter(DeviceNotificationEventArgs e)
        {
            EventHandler handler = RecoveryModeEnter;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised from the recovery disconnect callback, unless the manager is disposed.
        /// </summary>
        protected virtual void OnRecoveryModeLeave(DeviceNotificationEventArgs e)
        {
            EventHandler handler = RecoveryModeLeave;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by Rename before the native call, with the source and destination names as passed
        /// in.
        /// </summary>
        protected virtual void OnRenamingFileOrDirectory(RenamingEventArgs e)
        {
            EventHandler<RenamingEventArgs> handler = RenamingFileOrDirectory;
            if (handler != null)
            {
                foreach (EventHandler<RenamingEventArgs> d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by DeleteFile before the removal. The arguments are empty, so handlers are not
        /// told which file is affected.
        /// </summary>
        protected virtual void OnDeletingFile(EventArgs e)
        {
            EventHandler handler = DeletingFile;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by DeleteDirectory(path, recursive) before any work, with empty arguments.
        /// </summary>
        protected virtual void OnDeletingDirectory(EventArgs e)
        {
            EventHandler handler = DeletingDirectory;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raises CreatingFile with the same marshalling and logging pattern, passing the arguments
        /// through unchanged.
        /// </summary>
        protected virtual void OnCreatingFile(EventArgs e)
        {
            EventHandler handler = CreatingFile;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by CreateDirectory before the native call.
        /// </summary>
        protected virtual void OnCreatingDirectory(EventArgs e)
        {
            EventHandler handler = CreatingDirectory;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by Rename after the native call, whatever its outcome.
        /// </summary>
        protected virtual void OnRenamedFileOrDirectory(RenamedEventArgs e)
        {
            EventHandler<RenamedEventArgs> handler = RenamedFileOrDirectory;
            if (handler != null)
            {
                foreach (EventHandler<RenamedEventArgs> d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by DeleteFile after DeleteFileInternal, also when the file did not exist.
        /// </summary>
        protected virtual void OnDeletedFile(EventArgs e)
        {
            EventHandler handler = DeletedFile;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised at the end of DeleteDirectory(path, recursive), also when the path was not a
        /// directory.
        /// </summary>
        protected virtual void OnDeletedDirectory(EventArgs e)
        {
            EventHandler handler = DeletedDirectory;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by CreateDirectory after the attempt. The method's return value tells whether it
        /// succeeded.
        /// </summary>
        protected virtual void OnCreatedDirectory(EventArgs e)
        {
            EventHandler handler = CreatedDirectory;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raises CreatedFile with the same marshalling and logging pattern.
        /// </summary>
        protected virtual void OnCreatedFile(EventArgs e)
        {
            EventHandler handler = CreatedFile;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised before each file copy in the copy and move operations, with the source file path.
        /// </summary>
        protected virtual void OnMoving(EventArgs<String> e)
        {
            EventHandler<EventArgs<String>> handler = Moving;
            if (handler != null)
            {
                foreach (EventHandler<EventArgs<String>> d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raises Moved with the same marshalling and logging pattern.
        /// </summary>
        protected virtual void OnMoved(EventArgs e)
        {
            EventHandler handler = Moved;
            if (handler != null)
            {
                foreach (EventHandler d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by ReadSystemVersion with the version it read, or with the empty placeholder when
        /// the read failed. Unlike the other raisers, this one is not virtual.
        /// </summary>
        protected void OnSystemDetected(EventArgs<SystemVersion> e)
        {
            EventHandler<EventArgs<SystemVersion>> handler = SystemDetected;
            if (handler != null)
            {
                foreach (EventHandler<EventArgs<SystemVersion>> d in handler.GetInvocationList())
                {
                    var sync = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if ((sync != null) && sync.InvokeRequired)
                            sync.Invoke(d, new object[] {this, e});
                        else
                            d(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        #region iOS4

        #region Photo

        /// <summary>
        /// Result codes for UploadPhoto and TryCreateIPhonePhoto. The last five names are aliases
        /// with the same numbers as earlier members, so a value cannot tell which name was meant.
        /// </summary>
        public enum CreatePhotoError : int
        {
            None = 0,
            ImageSizeDetection = 1,
            NotSupportedOSVersion = 2,
            ErrorOnPhotoSerialize = 3,
            ErrorOnPhotoExtrasSerialize = 4,
            NoSequences = 5,
            UnknownException = 6,
            ErrorOnPhotoSequenceSerialize = 7,
            FileUploadError = 8,
            ErrorOnUploadDatabase = 9,
            CopyFile_Failed = FileUploadError,
            CreateFile_Failed = ErrorOnUploadDatabase,
            CreatePhotoAsset_Failed = ErrorOnPhotoSerialize,
            CreateThumbnail_Failed = ErrorOnPhotoExtrasSerialize,
            UnknownType = ImageSizeDetection
        }

        /// <summary>
        /// Loads the photo sequence rows once, on iOS 4 or later, when the photo database is
        /// reachable. A failed load is logged and retried on the next access because the field
        /// stays null. Always returns an array, which is empty when nothing is loaded.
        /// </summary>
        private IPhotoSequence[] PhotoSequences
        {
            get
            {
                if (SystemVersion.ProductVersion.Major >= 4 && _sequences == null)
                {
                    try
                    {
                        if (IsPhotoServiceAccessible)
                            _sequences = GetPhotoSequences();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }

                return _sequences ?? new IPhotoSequence[] {};
            }
        }

        public Boolean IsPhotoServiceAccessible
        {
            // Reading this downloads and opens the photo database copy through PhotoDataAccess, so
            // it is not a cheap check.
            get { return PhotoDataAccess != null; }
        }

        private IPhotoSequence[] GetPhotoSequences()
        {
            return PhotoSequence.Deserialize(PhotoDataAccess);
        }

        /// <summary>
        /// Adds one local image to the device photo library. On iOS 4 and later it writes photo
        /// rows inside a transaction, uploads the file, then commits and uploads the database copy.
        /// Below iOS 4 it uploads the file plus .BTH/.THM thumbnails into .MISC instead. Any error
        /// code other than None at exit, or an exception before the commit, rolls the transaction
        /// back in finally.
        /// </summary>
        public void UploadPhoto(String sourceFile,
                                UInt32 nextCustomFileNumber,
                                Action<CreatePhotoError, FileInfo> errorHandler,
                                Action<Exception> exceptionHandler,
                                PhotoMediaOrientation orientation = PhotoMediaOrientation.Exactly,
                                String customTempPath = null)
        {
            // countUploadedFile is still 0 here, so the name uses nextCustomFileNumber unchanged:
            // 42 with a .jpg source gives "IMG_42.jpg". TryCreateIPhonePhoto may replace that
            // name.
            var countUploadedFile = 0;
            var ipfc = CreatePhotoError.None;
            var transactionStarted = false;
            try
            {
                // A blank or missing source returns silently without calling either handler. No
                // transaction has started, so finally rolls nothing back.
                if (sourceFile.IsNullOrTrimmedEmpty())
                    return;
                if (!File.Exists(sourceFile))
                    return;
                var fInfo = new FileInfo(sourceFile);
                var fileName = "IMG_{0}{1}".FormatPlaceHolders((nextCustomFileNumber + countUploadedFile),
                                                               fInfo.Extension);

                // The transaction wraps the rows that TryCreateIPhonePhoto writes. finally rolls
                // it back unless the commit below is reached with no error code set.
                if (SystemVersion.ProductVersion.Major >= 4)
                    PhotoDataAccess.Store.StartTransaction();
                transactionStarted = SystemVersion.ProductVersion.Major >= 4;
                // Serialize, size-detection and unknown errors go to errorHandler and end the
                // upload. NotSupportedOSVersion and NoSequences fall through, and the file is
                // still uploaded.
                if (!TryCreateIPhonePhoto(sourceFile, ref fileName, out ipfc, orientation))
                {
                    if (ipfc == CreatePhotoError.ErrorOnPhotoSerialize ||
                        ipfc == CreatePhotoError.ErrorOnPhotoExtrasSerialize ||
                        ipfc == CreatePhotoError.ErrorOnPhotoSequenceSerialize ||
                        ipfc == CreatePhotoError.ImageSizeDetection || ipfc == CreatePhotoError.UnknownException)
                    {
                        // errorHandler runs first; finally then rolls the transaction back.
                        errorHandler.Invoke(ipfc, fInfo);
                        return;
                    }
                }
                // The temp copy takes the device file name, and the whole path is upper-cased, so
                // the uploaded name ends in an upper-case extension.
                var tempFile = Path.Combine(customTempPath ?? Path.GetTempPath(),
                                            fileName).ToUpper();
                File.Copy(sourceFile, tempFile, true);
                // The file goes to the first picture directory. A failed upload sets
                // FileUploadError and returns without calling errorHandler.
                if (!Upload(tempFile, FullPath(DeviceDirectories.GetPictureDir(this)[0], Path.GetFileName(tempFile)), DateTime.Now))
                {
                    ipfc = CreatePhotoError.FileUploadError;
                    return;
                }
                // Only the path without database rows (no photo database or below iOS 4) gets the
                // two 75x75 thumbnail files in the .MISC subdirectory.
                if (ipfc == CreatePhotoError.NotSupportedOSVersion)
                {
                    // Create thumbnails
                    using (var img = Image.FromFile(tempFile))
                    {
                        // Swaps the upper-cased extension: "C:\TEMP\IMG_42.JPG" becomes
                        // "C:\TEMP\IMG_42.BTH".
                        var thumbFile = tempFile.Replace(fInfo.Extension.ToUpper(), @".BTH");
                        using (Image thumb = img.GetThumbnailImage(75, 75, null, IntPtr.Zero))
                            thumb.Save(thumbFile);
                        Upload(thumbFile, FullPath(DeviceDirectories.GetPictureDir(this)[0] + @"/.MISC", Path.GetFileName(thumbFile)), DateTime.Now);
                        try
                        {
                            File.Delete(thumbFile);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, ex, "Cannot delete file {0}".FormatPlaceHolders(thumbFile));
                        }

                        thumbFile = tempFile.Replace(fInfo.Extension.ToUpper(), @".THM");
                        using (Image thumb = img.GetThumbnailImage(75, 75, null, IntPtr.Zero))
                            thumb.Save(thumbFile);
                        Upload(thumbFile, FullPath(DeviceDirectories.GetPictureDir(this)[0] + @"/.MISC", Path.GetFileName(thumbFile)), DateTime.Now);
                        try
                        {
                            File.Delete(thumbFile);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, ex, "Cannot delete file {0}".FormatPlaceHolders(thumbFile));
                        }
                    }
                }
                countUploadedFile++;
                try
                {
                    // The temp copy is removed after the upload. A failure to delete it is only
                    // logged.
                    File.Delete(tempFile);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex, "Cannot delete file {0}".FormatPlaceHolders(tempFile));
                }

                // Any remaining code, such as NotSupportedOSVersion or NoSequences, ends the
                // method here after the file upload, without a commit.
                if (ipfc != CreatePhotoError.None)
                    return;
                // The commit changes only the local copy. The device sees the change only after
                // the database upload below.
                if (SystemVersion.ProductVersion.Major >= 4)
                    PhotoDataAccess.Store.Commit();
                transactionStarted = false;
                // CopyOfPhotoDatabase reuses a local copy written within the last two minutes, so
                // the freshly committed file is the one that is uploaded.
                if (!Upload(CopyOfPhotoDatabase, DeviceDirectories.GetPhotoDatabasePath(this), DateTime.Now))
                {
                    ipfc = CreatePhotoError.ErrorOnUploadDatabase;
                    return;
                }
            }
            catch (NotSupportedException ex)
            {
                // Both catch blocks forward the exception to exceptionHandler. finally then rolls
                // back if the commit was not reached.
                exceptionHandler.Invoke(ex);
            }
            catch (Exception ex)
            {
                exceptionHandler.Invoke(ex);
            }
            finally
            {
                // transactionStarted is cleared right after Commit, so after a commit a rollback
                // happens only when an error code was set.
                if (SystemVersion.ProductVersion.Major >= 4 && (ipfc != CreatePhotoError.None || transactionStarted))
                    PhotoDataAccess.Store.Rollback();
            }
        }

        /// <summary>
        /// Writes the database rows for one new photo: the Photo row, five PhotoExtras rows and
        /// updated sequence counters. It returns the device file name through newFileName. Before
        /// each step errorCode is preset to that step's code, so a DBException keeps the code of
        /// the failing step and sets result to false. Any other exception becomes UnknownException.
        /// </summary>
        private bool TryCreateIPhonePhoto(string sourceFile, ref string newFileName, out CreatePhotoError errorCode, PhotoMediaOrientation photoOrientation)
        {
            var result = true;
            errorCode = CreatePhotoError.None;
            // Without photo database access, or below iOS 4, nothing is written and the caller
            // takes the thumbnail-only path.
            if (PhotoDataAccess == null || SystemVersion.ProductVersion.Major < 4)
            {
                errorCode = CreatePhotoError.NotSupportedOSVersion;
                return false;
            }
            try
            {
                FileInfo fileInfo = new FileInfo(sourceFile);

                //Create photo object and serialize it !
                IPhotoSequence photoEntity =
                    Array.Find(
                        PhotoSequences,
                        seq => seq != null && String.Equals(seq.Name, "Photo", StringComparison.InvariantCultureIgnoreCase));
                // The "Photo" sequence row holds the current photo count, which sets both the name
                // and the folder. Without that row the method returns true with NoSequences.
                if (photoEntity != null)
                {
                    int imageHeight;
                    int imageWidth;
                    Image thumbnailImage;
                    errorCode = CreatePhotoError.ImageSizeDetection;
                    // Height, width and a 120x120 thumbnail are read while the source image is
                    // open. The thumbnail object stays usable after the using block.
                    using (Image imageFromLocalFile = Image.FromFile(sourceFile))
                    {
                        imageHeight = imageFromLocalFile.Height;
                        imageWidth = imageFromLocalFile.Width;
                        thumbnailImage = imageFromLocalFile.GetThumbnailImage(120, 120, null, IntPtr.Zero);
                    }


                    string tmpName;
                    // Pads the next number with leading zeros: Count 7 gives "0008" and Count 45
                    // gives "0046".
                    if (photoEntity.Count < 10)
                        tmpName = String.Format("000{0}", photoEntity.Count + 1);
                    else if (photoEntity.Count < 100) 
                        tmpName = String.Format("00{0}", photoEntity.Count + 1);
                    else if (photoEntity.Count < 1000)
                        tmpName = String.Format("0{0}", photoEntity.Count + 1);
                    else
                        tmpName = (photoEntity.Count + 1).ToString();
                    string nameWithoutExt = "IMG_{0}".FormatPlaceHolders(tmpName);
                    string fileName = nameWithoutExt + fileInfo.Extension.ToUpper();

                    // Each folder covers a range of the count: below 9999 it is 100APPLE, below
                    // 19998 101APPLE, below 29997 102APPLE. Larger counts keep the initial
                    // 100APPLE.
                    string directory = @"DCIM/100APPLE";
                    if (photoEntity.Count < 9999)
                    { 
                       directory = @"DCIM/100APPLE";
                    }
                    else if (photoEntity.Count < 19998)
                    {
                        directory = @"DCIM/101APPLE";
                    }
                    else if (photoEntity.Count < 29997)
                    {
                        directory = @"DCIM/102APPLE";
                    } 

                    // The new row records the capture time in UTC and a thumbnail index of 1.
                    Photo photo = new Photo(PhotoDataAccess)
                                      {
                                          Directory = directory,
                                          FileName = fileName,
                                          Title = nameWithoutExt,
                                          Height = imageHeight,
                                          Width = imageWidth,
                                          Orientation = photoOrientation,
                                          Type = PhotoMediaType.Photo,
                                          CaptureTime = DateTime.UtcNow,
                                          ThumbnailIndex = 1,
                                      };
                    errorCode = CreatePhotoError.ErrorOnPhotoSerialize;
                    photo.Serialize();

                    // Serialize is expected to assign Id. Without an Id, no extras row can
                    // reference the photo.
                    if (!photo.Id.HasValue)
                    {
                        errorCode = CreatePhotoError.ErrorOnPhotoSerialize;
                        return false;
                    }

                    errorCode = CreatePhotoError.ErrorOnPhotoExtrasSerialize;
                    // Each extras row links one attribute to the photo through PhotoId, with
                    // Sequence -1.
                    var photoExtructs = new PhotoExtras(PhotoDataAccess)
                                            {
                                                Identifier = PhotoExtrasIdentifier.Directory,
                                                PhotoId = photo.Id.Value,
                                                Sequence = -1,
                                                Value = photo.Directory
                                            };
                    photoExtructs.Serialize();

                    photoExtructs = new PhotoExtras(PhotoDataAccess)
                                        {
                                            Identifier = PhotoExtrasIdentifier.FileName,
                                            PhotoId = photo.Id.Value,
                                            Sequence = -1,
                                            Value = photo.FileName
                                        };
                    photoExtructs.Serialize();

                    photoExtructs = new PhotoExtras(PhotoDataAccess)
                                        {
                                            Identifier = PhotoExtrasIdentifier.FileSize,
                                            PhotoId = photo.Id.Value,
                                            Sequence = -1,
                                            Value = fileInfo.Length
                                        };
                    photoExtructs.Serialize();

                    photoExtructs = new PhotoExtras(PhotoDataAccess)
                                        {
                                            Identifier = PhotoExtrasIdentifier.Orientation,
                                            PhotoId = photo.Id.Value,
                                            Sequence = -1,
                                            Value = (int) photo.Orientation
                                        };
                    photoExtructs.Serialize();

                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The thumbnail bytes use the format that matches the source extension, or
                        // JPEG when the extension is not recognized.
                        thumbnailImage.Save(ms, this.GetImageFormat(fileInfo, ImageFormat.Jpeg));
                        photoExtructs = new PhotoExtras(PhotoDataAccess)
                                            {
                                                Identifier = PhotoExtrasIdentifier.Number6,
                                                PhotoId = photo.Id.Value,
                                                Sequence = -1,
                                                Value = ms.ToArray()
                                            };
                        photoExtructs.Serialize();
                    }

                    // The name is handed back only after every row was written, so on failure the
                    // caller keeps its own default name.
                    newFileName = fileName;
                    errorCode = CreatePhotoError.ErrorOnPhotoSequenceSerialize;
                    // Incremented only after the rows exist, so the next photo gets the next
                    // number.
                    photoEntity.Count +=1;
                    photoEntity.Serialize();

                    // SET PhotoAlbumToPhotoJoin Count;
                    IPhotoSequence albumJoin =
                        Array.Find(
                            PhotoSequences,
                            seq =>
                            seq != null && String.Equals(seq.Name, "PhotoAlbumToPhotoJoin", StringComparison.InvariantCultureIgnoreCase));
                    if (albumJoin != null)
                    {
                        // Advanced by one together with the photo counter.
                        albumJoin.Count += 1;
                        albumJoin.Serialize();
                    }

                    // SET PhotoExtras Count;
                    IPhotoSequence extrasSequence =
                        Array.Find(
                            PhotoSequences,
                            seq => seq != null && String.Equals(seq.Name, "PhotoExtras", StringComparison.InvariantCultureIgnoreCase));
                    if (extrasSequence != null)
                    {
                        // Set to the Id of the last extras row written, which is the thumbnail
                        // row, or 0 when that row has no Id.
                        extrasSequence.Count = Convert.ToInt32(photoExtructs.Id ?? 0);
                        extrasSequence.Serialize();
                    }

                    errorCode = CreatePhotoError.None;
                }
                else
                {
                    errorCode = CreatePhotoError.NoSequences;
                }
            }
            catch (DBException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "Error on serialize photo");
                result = false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, "Unknown error on creting photo");
                result = false;
                errorCode = CreatePhotoError.UnknownException;
            }
            return result;
        }

        /// <summary>
        /// Maps an upper-cased extension to a GDI+ image format. A null FileInfo or an unlisted
        /// extension such as ".JPEG" returns defaultValue.
        /// </summary>
        protected ImageFormat GetImageFormat(FileInfo fileInfo, ImageFormat defaultValue)
        {
            if (fileInfo == null)
                return defaultValue;
            switch (fileInfo.Extension.ToUpper())
            {
                case ".JPG":
                case ".JEPG":
                    return ImageFormat.Jpeg;
                case ".PNG":
                    return ImageFormat.Png;
                case ".BMP":
                    return ImageFormat.Bmp;
                case ".EMF":
                    return ImageFormat.Emf;
                case ".EXIF":
                    return ImageFormat.Exif;
                case ".GIF":
                    return ImageFormat.Gif;
                case ".ICO":
                    return ImageFormat.Icon;
                case ".TIF":
                case ".TIFF":
                    return ImageFormat.Tiff;
                case ".WMF":
                    return ImageFormat.Wmf;
            }
            return defaultValue;
        }

        #endregion

        #endregion

        #region iOS5

        #region SMS

        /// <summary>
        /// Reading this downloads and opens the SMS database copy.
        /// </summary>
        public bool IsSMSServiceAccessible
        {
            get { return SMSDataAccess != null; }
        }

        public ISMSGroupMember[] GetSMSGroupMembers()
        {
            return SMSGroupMember.Deserialize(SMSDataAccess);
        }

        public ISMSMessage[] GetSMSMessages(SMSMessageSearchCriterias smsMessageSearchCriteria)
        {
            return SMSMessage.Deserialize(SMSDataAccess, smsMessageSearchCriteria);
        }

        #endregion

        #endregion

        #region Database

        /// <summary>
        /// Returns a local copy of the media library database, fresh within two minutes. If the
        /// stored path differs from the local path for the device database, every database is
        /// reloaded first. From iOS 5 the WAL and SHM side files are downloaded next to it, so
        /// SQLite sees all committed data.
        /// </summary>
        private string CopyOfLibraryDatabase
        {
            // A stored path that differs from the temp name expected for the device's library
            // database leads to a reload of all copies first.
            get
            {
                try
                {
                    if (_copyOfLibraryDatabase != null &&
                        !string.Equals(_copyOfLibraryDatabase, Path.Combine(Path.GetTempPath(), GetFileNameFromPathOnDevice(DeviceDirectories.GetAudioLibraryDatabasePath(this)))))
                    {
                        ReloadDatabases();
                    }
                }
                catch
                {
                    // If computing the path or reloading throws, the cached path and data access
                    // are forgotten without being disposed, and the download below starts fresh.
                    _copyOfLibraryDatabase = null;
                    _mediaLibDataAccess = null;
                }
                _copyOfLibraryDatabase =
                    CheckAndDownloadDatabase(DeviceDirectories.GetAudioLibraryDatabasePath(this));
                // From iOS 5 the side files are fetched after the main file. Their paths are not
                // stored and ReloadDatabases does not delete them.
                if (SystemVersion.ProductVersion.Major >= 5)
                {
                    CheckAndDownloadDatabase(DeviceDirectories.GetAudioWALLibraryDatabasePath(this));
                    CheckAndDownloadDatabase(DeviceDirectories.GetAudioSHMLibraryDatabasePath(this));
                }
                return _copyOfLibraryDatabase;
            }
        }

        private string CopyOfLocationDatabase
        {
            get
            {
                // Downloads the location database on every read unless a fresh local copy exists,
                // and remembers its path for ReloadDatabases.
                _copyOfLocationDatabase =
                    CheckAndDownloadDatabase(DeviceDirectories.GetAudioLocationDatabasePath(this));
                return _copyOfLocationDatabase;
            }
        }

        private string CopyOfDynamicDatabase
        {
            get
            {
                _copyOfDynamicDatabase = CheckAndDownloadDatabase(DeviceDirectories.GetDynamicDatabasePath(this));
                return _copyOfDynamicDatabase;
            }
        }

        /// <summary>
        /// Also refreshes the protected index copy. A failure there is logged at Info level and
        /// does not block the main mail database.
        /// </summary>
        private string CopyOfMailDatabase
        {
            get
            {
                _copyOfMailDatabase = CheckAndDownloadDatabase(DeviceDirectories.GetMailDatabasePath(this));
                try
                {
                    _copyOfMail4ProtectedDatabase = CopyOfMail4ProtectedDatabase;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Info, ex, @"Cannot download Protected Index file");
                }

                return _copyOfMailDatabase;
            }
        }

        private string CopyOfMail4ProtectedDatabase
        {
            get
            {
                _copyOfMail4ProtectedDatabase = CheckAndDownloadDatabase(DeviceDirectories.GetProtectedIndexDatabasePath(this));
                return _copyOfMail4ProtectedDatabase;
            }
        }

        private string CopyOfSMSDatabase
        {
            get
            {
                _copyOfSMSDatabase = CheckAndDownloadDatabase(DeviceDirectories.GetSMSDatabasePath(this));
                // From iOS 5 the write-ahead log file is fetched as well. No shared-memory file is
                // fetched for this database.
                if(SystemVersion.ProductVersion.Major >= 5)
                {
                    CheckAndDownloadDatabase(DeviceDirectories.GetSMS_WALDatabasePath(this));
                }
                return _copyOfSMSDatabase;
            }
        }

        private string CopyOfAddressbookDatabase
        {
            get
            {
                _copyOfAddressbookDatabase =
                    CheckAndDownloadDatabase(DeviceDirectories.GetAddressbookDatabasePath(this));
                // From iOS 5 the write-ahead log file is fetched next to the main file.
                if(SystemVersion.ProductVersion.Major >= 5)
                {
                    CheckAndDownloadDatabase(DeviceDirectories.GetAddressbook_WALDatabasePath(this));
                }
                return _copyOfAddressbookDatabase;
            }
        }

        private string CopyOfPhotoDatabase
        {
            get
            {
                _copyOfPhotoDatabase = CheckAndDownloadDatabase(DeviceDirectories.GetPhotoDatabasePath(this));
                return _copyOfPhotoDatabase;
            }
        }

        /// <summary>
        /// Every data-access getter follows one pattern: under the shared lock, make sure a version
        /// is known, then open the SQLite copy once and reuse it until ReloadDatabases clears it.
        /// </summary>
        internal IDataAccess MediaLibDataAccess
        {
            get
            {
                lock (_recycleLock)
                {
                    CheckAndSetSystemVersion();
                    return _mediaLibDataAccess ??
                           (_mediaLibDataAccess = Manager.ConfigureForSQLite(CopyOfLibraryDatabase));
                }
            }
        }

        internal IDataAccess MediaLocationDataAccess
        {
            get
            {
                lock (_recycleLock)
                {
                    CheckAndSetSystemVersion();
                    // Below iOS 5 the location data has its own database. From iOS 5 the library
                    // data access is returned instead.
                    return SystemVersion.ProductVersion.Major < 5
                               ? _mediaLocationDataAccess ??
                                 (_mediaLocationDataAccess =
                                  Manager.ConfigureForSQLite(CopyOfLocationDatabase))
                               : MediaLibDataAccess;
                }
            }
        }

        internal IDataAccess MediaDynDataAccess
        {
            get
            {
                lock (_recycleLock)
                {
                    CheckAndSetSystemVersion();
                    // Below iOS 5 the dynamic data has its own database. From iOS 5 it shares the
                    // library data access.
                    return SystemVersion.ProductVersion.Major < 5
                               ? _mediaDynDataAccess ??
                                 (_mediaDynDataAccess = Manager.ConfigureForSQLite(CopyOfDynamicDatabase))
                               : MediaLibDataAccess;
                }
            }
        }

        internal IDataAccess MailDataAccess
        {
            get
            {
                lock (_recycleLock)
                {
                    CheckAndSetSystemVersion();
                    return _mailDataAccess ?? (_mailDataAccess = Manager.ConfigureForSQLite(CopyOfMailDatabase));
                }
            }
        }

        internal IDataAccess MailProtectedDataAccess
        {
            get
            {
                lock (_recycleLock)
                {
                    CheckAndSetSystemVersion();
                    return _mailProtectedDataAccess ??
                           (_mailProtectedDataAccess = Manager.ConfigureForSQLite(CopyOfMail4ProtectedDatabase));
                }
            }
        }

        internal IDataAccess AddessbookDataAccess
        {
            get
            {
                lock (_recycleLock)
                {
                    CheckAndSetSystemVersion();
                    return _addessbookDataAccess ??
                           (_addessbookDataAccess = Manager.ConfigureForSQLite(CopyOfAddressbookDatabase));
                }
            }
        }

        internal IDataAccess PhotoDataAccess
        {
            get
            {
                lock (_recycleLock)
                {
                    CheckAndSetSystemVersion();
                    return _photoDataAccess ?? (_photoDataAccess = Manager.ConfigureForSQLite(CopyOfPhotoDatabase));
                }
            }
        }

        internal IDataAccess SMSDataAccess
        {
            get
            {
                lock (_recycleLock)
                {
                    CheckAndSetSystemVersion();
                    return _smsDataAccess ?? (_smsDataAccess = Manager.ConfigureForSQLite(CopyOfSMSDatabase));
                }
            }
        }

        /// <summary>
        /// Reloads every database copy whenever the timer elapses.
        /// </summary>
        private void DatabaseRecycleTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ReloadDatabases();
        }

        /// <summary>
        /// Returns the last segment of a device path. When Path.GetFileName gives nothing, it
        /// splits on '/' and takes the final piece.
        /// </summary>
        private String GetFileNameFromPathOnDevice(String filePathOnDevice)
        {
            var fileName = Path.GetFileName(filePathOnDevice);
            if (fileName.IsNullOrTrimmedEmpty())
            {
                if (filePathOnDevice.Split(new[] {'/'}).Length > 0)
                {
                    var fileNameParts = filePathOnDevice.Split(new[] {'/'});
                    fileName = fileNameParts[filePathOnDevice.Split(new[] {'/'}).Length - 1];
                }
            }
            return fileName;
        }

        /// <summary>
        /// Deletes each local database copy and disposes its data access, all under the shared
        /// lock, so the next getter downloads and opens fresh copies. Each delete and each dispose
        /// has its own try, so one failure does not skip the rest. The photo sequence cache is left
        /// untouched.
        /// </summary>
        public void ReloadDatabases()
        {
            lock (_recycleLock)
            {
                try
                {
                    // The file is deleted before its data access is disposed. A delete that fails
                    // with an IOException is logged, and the path is still cleared.
                    if (_copyOfAddressbookDatabase != null && File.Exists(_copyOfAddressbookDatabase))
                        File.Delete(_copyOfAddressbookDatabase);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                _copyOfAddressbookDatabase = null;

                try
                {
                    if (_addessbookDataAccess != null)
                        _addessbookDataAccess.Dispose();
                    _addessbookDataAccess = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }

                try
                {
                    if (_copyOfDynamicDatabase != null && File.Exists(_copyOfDynamicDatabase))
                        File.Delete(_copyOfDynamicDatabase);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                _copyOfDynamicDatabase = null;

                try
                {
                    if (_mediaDynDataAccess != null)
                        _mediaDynDataAccess.Dispose();
                    _mediaDynDataAccess = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }

                try
                {
                    if (_copyOfLibraryDatabase != null && File.Exists(_copyOfLibraryDatabase))
                        File.Delete(_copyOfLibraryDatabase);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                _copyOfLibraryDatabase = null;

                try
                {
                    if (_mediaLibDataAccess != null)
                        _mediaLibDataAccess.Dispose();
                    _mediaLibDataAccess = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }

                try
                {
                    if (_copyOfLocationDatabase != null && File.Exists(_copyOfLocationDatabase))
                        File.Delete(_copyOfLocationDatabase);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                _copyOfLocationDatabase = null;

                try
                {
                    if (_mediaLocationDataAccess != null)
                        _mediaLocationDataAccess.Dispose();
                    _mediaLocationDataAccess = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }

                try
                {
                    if (_copyOfMail4ProtectedDatabase != null && File.Exists(_copyOfMail4ProtectedDatabase))
                        File.Delete(_copyOfMail4ProtectedDatabase);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                _copyOfMail4ProtectedDatabase = null;

                try
                {
                    if (_mailProtectedDataAccess != null)
                        _mailProtectedDataAccess.Dispose();
                    _mailProtectedDataAccess = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }

                try
                {
                    if (_copyOfMailDatabase != null && File.Exists(_copyOfMailDatabase))
                        File.Delete(_copyOfMailDatabase);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                _copyOfMailDatabase = null;

                try
                {
                    if (_mailDataAccess != null)
                        _mailDataAccess.Dispose();
                    _mailDataAccess = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }

                try
                {
                    if (_copyOfPhotoDatabase != null && File.Exists(_copyOfPhotoDatabase))
                        File.Delete(_copyOfPhotoDatabase);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                _copyOfPhotoDatabase = null;

                try
                {
                    if (_photoDataAccess != null)
                        _photoDataAccess.Dispose();
                    _photoDataAccess = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }

                try
                {
                    if (_copyOfSMSDatabase != null && File.Exists(_copyOfSMSDatabase))
                        File.Delete(_copyOfSMSDatabase);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                _copyOfSMSDatabase = null;

                try
                {
                    if (_smsDataAccess != null)
                        _smsDataAccess.Dispose();
                    _smsDataAccess = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
            }
        }

        /// <summary>
        /// Maps a device database path to a file of the same name in the local temp folder.
        /// Downloads it when that file is missing, empty, or written more than two minutes ago.
        /// Example: a copy written 3 minutes ago gives -3, which is below -2, so it is fetched
        /// again; one written 1 minute ago gives -1 and is reused.
        /// </summary>
        private string CheckAndDownloadDatabase(string databaseOnDevice)
        {
            if (databaseOnDevice.IsNullOrTrimmedEmpty())
                return null;
            string fileName = Path.Combine(Path.GetTempPath(), GetFileNameFromPathOnDevice(databaseOnDevice));
            var fInfo = new FileInfo(fileName);
            if (!fInfo.Exists || fInfo.LastWriteTime.Subtract(DateTime.Now).TotalMinutes < -DATABASE_RENEW_TOTALMINUTES_INTERVAL ||
                fInfo.Length == 0)
                Download(databaseOnDevice, fileName);
            // The path is returned even when Download found no such file on the device and wrote
            // nothing.
            return fileName;
        }

        #endregion

        #region Revision

        /// <summary>
        /// Runs while the known major version is not above 0. It reads the version and then reloads
        /// every database, so the copies are fetched again under the version-dependent rules, such
        /// as the iOS 5 side files.
        /// </summary>
        private void CheckAndSetSystemVersion()
        {
            if (SystemVersion.ProductVersion.Major > 0)
                return;
            ReadSystemVersion();
            ReloadDatabases();
        }

        #endregion

        #region iOS5

        #region Address

        /// <summary>
        /// Reading this downloads and opens the address book copy.
        /// </summary>
        public bool IsAddessbookServiceAccessible
        {
            get { return AddessbookDataAccess != null; }
        }

        public IPerson[] GetPersons(Boolean orderedByName)
        {
            return Person.Deserialize(AddessbookDataAccess, orderedByName);
        }

        #endregion

        #region Mail

        public bool IsMailboxServiceAccessible
        {
            get { return MailDataAccess != null; }
        }

        /// <summary>
        /// Reports whether the protected index database could be opened. When it could not, and the
        /// device runs iOS 4 or later, the mail data access and copy path are dropped and the
        /// connection is reopened. A DeviceException leaves result at its initial true, so the
        /// property then returns false.
        /// </summary>
        public bool IsMailboxProtectionServiceAccessible
        {
            get
            {
                bool result = true;
                try
                {
                    result = (MailProtectedDataAccess == null);
                    if (result && SystemVersion.ProductVersion.Major >= 4)
                    {
                        try
                        {
                            if (_mailDataAccess != null)
                                _mailDataAccess.Dispose();
                        }
                        catch { }
                        _mailDataAccess = null;
                        _copyOfMailDatabase = null;
                        this.ReConnect();
                    }
                }
                catch (DeviceException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                
                return !result;
            }
        }

        public IMailbox[] GetMailboxes()
        {
            return Mailbox.Deserialize(MailDataAccess);
        }

        /// <summary>
        /// Always uses the iOS 4 mailbox reader, whatever the device version.
        /// </summary>
        private IMailbox GetMailbox(long id)
        {
            return IPhoneLib.Data.iOS4.Mailbox.Deserialize(MailDataAccess, id);
        }

        /// <summary>
        /// Up to iOS 4 the iOS 4 reader is used; from iOS 5 the iOS 5 reader.
        /// </summary>
        public IMailMessage[] GetMailMessage(MailMessageSearchCriterias searchCriterias, Boolean sortByDate)
        {
            if (searchCriterias == null)
                throw new ArgumentNullException("searchCriterias", "The argument 'searchCriterias' can not be null.");
            return this.SystemVersion.ProductVersion.Major <= 4 ? IPhoneLib.Data.iOS4.MailMessage.Deserialize(MailDataAccess, searchCriterias, sortByDate) : IPhoneLib.Data.iOS5.MailMessage.Deserialize(MailDataAccess, searchCriterias, sortByDate);
        }

        /// <summary>
        /// Deletes each message row and its message file on the device, then pushes the edited mail
        /// database back. A DBException skips only that message; other exceptions from the loop
        /// propagate. Errors in the upload stage go to exceptionHandler with the local copy and
        /// temp paths, or with nulls for NotSupportedException.
        /// </summary>
        public void DeleteEmailMessages(IEnumerable<IMailMessage> messages, Action<IMailMessage> progress, Action<Exception, String, String> exceptionHandler, String customTempPath = null)
        {
            if (messages == null)
                throw new ArgumentNullException("messages", @"The argument 'messages' can not be null.");
            foreach (IMailMessage mail in messages)
            {
                try
                {
                    // progress is called with each message before that message is deleted.
                    if (progress != null)
                        progress(mail);
                    mail.Destroy();
                    // The mailbox is needed to build the file path. When it is missing, the
                    // message file stays on the device.
                    IMailbox mailbox = GetMailbox(mail.MailboxID);
                    if (mailbox == null)
                        continue;
                    String mailFile = mail.GetMessageFilePath(mailbox);
                    if (Exists(mailFile))
                        DeleteFile(mailFile);
                }
                catch (DBException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }
            String tempMailDatabaseFile = null;
            try
            {
                // A scratch directory with a fixed name is wiped and recreated, so the copy always
                // starts in an empty folder.
                String tempPathDir = Path.Combine(customTempPath ?? Path.GetTempPath(), "$$$TMP123");
                if(Directory.Exists(tempPathDir))
                    Directory.Delete(tempPathDir, true);
                Directory.CreateDirectory(tempPathDir);
                // The copy is opened in WAL mode: the deletes reach its main file (the one uploaded) only by a checkpoint.
                MailDataAccess.Store.ExecuteScalarSQL<int>("PRAGMA wal_checkpoint(FULL)");
                tempMailDatabaseFile = Path.Combine(tempPathDir, Path.GetFileName(CopyOfMailDatabase) ?? String.Empty);
                // The upload reads a copy in the scratch directory rather than the database copy
                // itself.
                File.Copy(CopyOfMailDatabase, tempMailDatabaseFile);
                String deviceMailDatabaseFile = DeviceDirectories.GetMailDatabasePath(this);
                Upload(tempMailDatabaseFile, deviceMailDatabaseFile, DateTime.Now);
                Directory.Delete(tempPathDir, true);
            }
            catch (NotSupportedException notSuppEx)
            {
                if (exceptionHandler != null)
                    exceptionHandler(notSuppEx, null, null);
            }
            catch (Exception ex)
            {
                if (exceptionHandler != null)
                    exceptionHandler(ex, CopyOfMailDatabase, tempMailDatabaseFile);
            }
        }

        /// <summary>
        /// Filters by mailbox ID with the reader for the device version. When asked, it sorts the
        /// newest first, because mail2 is compared to mail1, so a message received later comes
        /// first.
        /// </summary>
        public IMailMessage[] GetMailMessages(IMailbox mailbox, bool orderedByReceiveDate)
        {
            IMailMessage[] result;
            if (SystemVersion.ProductVersion.Major <= 4)
            {
                result = IPhoneLib.Data.iOS4.MailMessage.Deserialize(MailDataAccess,
                    new Filter("mailbox", mailbox.ID));
            }
            else
            {
                result = IPhoneLib.Data.iOS5.MailMessage.Deserialize(MailDataAccess,
                                                                     new Filter("mailbox", mailbox.ID));
            }
            if (orderedByReceiveDate && result != null)
            {
                Array.Sort(result,
                           (mail1, mail2) =>
                           mail2.ReceivedDate.CompareTo(mail1.ReceivedDate));
            }
            return result;
        }

        #endregion

        #region Media

        /// <summary>
        /// Reading this downloads and opens the media library copy.
        /// </summary>
        public bool IsMediaDataServiceAccessible
        {
            get { return MediaLibDataAccess != null; }
        }

        /// <summary>
        /// Created on first use and bound to this manager.
        /// </summary>
        RingtoneManager RingtoneManager
        {
            get { return _ringtoneManager ?? (_ringtoneManager = new RingtoneManager(this)); }
        }

        public IMediaData GetMediaData(long mediaDataId)
        {
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaData.Deserialize(MediaLibDataAccess, mediaDataId) : IPhoneLib.Data.iOS5.MediaData.Deserialize(MediaLibDataAccess, mediaDataId);
        }

        public IMediaData GetMediaData(IMediaFile mediaFile)
        {
            if (mediaFile == null)
                throw new ArgumentNullException("mediaFile", "The argument 'mediaFile' can not be null.");
            // The iOS 4 reader is used only below iOS 5 and for an iOS 4 file object; every other
            // case goes to the iOS 5 reader. A missing ID becomes 0.
            return SystemVersion.ProductVersion.Major < 5 && mediaFile is IPhoneLib.Data.iOS4.MediaFile ? IPhoneLib.Data.iOS4.MediaData.Deserialize(MediaLibDataAccess, ((IPhoneLib.Data.iOS4.MediaFile)mediaFile).ID ?? 0) : IPhoneLib.Data.iOS5.MediaData.Deserialize(MediaLibDataAccess, mediaFile);
        }

        public IMediaData GetMediaData(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName", "The argument 'fileName' can not be null.");
            // Below iOS 5 the name is first mapped to an item ID. An unknown name returns null.
            if (SystemVersion.ProductVersion.Major < 5)
            {
                var id = IPhoneLib.Data.iOS4.MediaFile.GetItemId(MediaLibDataAccess, fileName);
                if (!id.HasValue)
                    return null;
                return IPhoneLib.Data.iOS4.MediaData.Deserialize(MediaLibDataAccess, id.Value);
            }
            return IPhoneLib.Data.iOS5.MediaData.Deserialize(MediaLibDataAccess, fileName);
        }

        public IMediaData[] GetMediaData(MediaSearchCriterias searchCriterias)
        {
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaData.Deserialize(MediaLibDataAccess, searchCriterias) : IPhoneLib.Data.iOS5.MediaData.Deserialize(MediaLibDataAccess, searchCriterias);
        }

        public IMediaData[] GetAllMediaData()
        {
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaData.Deserialize(MediaLibDataAccess) : IPhoneLib.Data.iOS5.MediaData.Deserialize(MediaLibDataAccess);
        }

        /// <summary>
        /// Below iOS 5 ringtones come from the media database. From iOS 5 they come from the
        /// ringtone manager's list, converted one by one.
        /// </summary>
        public IMediaData[] GetAllRingtones()
        {
            if (SystemVersion.ProductVersion.Major < 5)
            {
                return IPhoneLib.Data.iOS4.MediaData.Deserialize(MediaLibDataAccess, new MediaSearchCriterias
                {
                    MediaTypes = new[] { MediaType.Ringtone }
                });
            }
            var result = new IMediaData[RingtoneManager.Ringtones.Length];
            for (var i = 0; i < RingtoneManager.Ringtones.Length; i++)
                result[i] = RingtoneManager.Ringtones[i].ConvertToMediaData();
            return result;
        }

        public void SetRingtone(IID3 ringtone, String sourceRingtoneFilePath)
        {
            // Add ringtone to manager
            RingtoneManager.Add(ringtone, sourceRingtoneFilePath, false);
        }

        /// <summary>
        /// Adds the ringtone and saves the manager, and writes the media database entry only when
        /// that succeeds. Returns false at the first step that fails.
        /// </summary>
        public bool SetAndSaveRingtone(IID3 ringtone, String sourceRingtoneFilePath)
        {
            SetRingtone(ringtone, sourceRingtoneFilePath);

            var result = RingtoneManager.Save();
            if (result)
                result = AddRingtoneToMediaDatabase(ringtone, sourceRingtoneFilePath);
            return result;
        }

        /// <summary>
        /// This reader and the three after it work only below iOS 5; from iOS 5 they return null.
        /// </summary>
        public IMediaData GetFirstRingtone()
        {
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaData.DeserializeFirstRingtone(MediaLibDataAccess) : null;
        }

        public IMediaData GetFirstSong()
        {
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaData.DeserializeFirstSong(MediaLibDataAccess) : null;
        }

        public IMediaData GetFirstPodCast()
        {
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaData.DeserializeFirstPodCast(MediaLibDataAccess) : null;
        }

        public IMediaData GetFirstVoiceMemo()
        {
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaData.DeserializeFirstVoiceMemo(MediaLibDataAccess) : null;
        }

        /// <summary>
        /// Serializes through the object's own data access; the database copy changes only locally
        /// here.
        /// </summary>
        public void SaveMediaData(IMediaData mediaData)
        {
            mediaData.Serialize();
        }

        /// <summary>
        /// Below iOS 5 the file comes from the location database by media ID, or 0 when there is
        /// none. From iOS 5 only iOS 5 media data is accepted; anything else returns null.
        /// </summary>
        public IMediaFile GetMediaFile(IMediaData mediaData)
        {
            if (mediaData == null)
                throw new ArgumentException(@"The argument 'mediaData' can not be null and the unique must be exists.");
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaFile.Deserialize(MediaLocationDataAccess, mediaData.ID ?? 0) : mediaData is IPhoneLib.Data.iOS5.MediaData ? IPhoneLib.Data.iOS5.MediaFile.Deserialize(MediaLibDataAccess, mediaData as IPhoneLib.Data.iOS5.MediaData) : null;
        }

        public IMediaFile GetMediaFile(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName", "The argument 'fileName' can not be null.");
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.MediaFile.Deserialize(MediaLocationDataAccess, fileName) : IPhoneLib.Data.iOS5.MediaFile.Deserialize(MediaLibDataAccess, fileName);
        }

        /// <summary>
        /// Builds a four-letter name from letters at indexes 1 to 25 of the alphabet, B to Z,
        /// because Random.Next excludes its upper bound; for example "KQBZ". The existence check
        /// runs on the bare name before the extension is added, and a clash leads to a new attempt
        /// only when checkIfFileExists is set.
        /// </summary>
        public String CreateNewMediaFilename(String fileExtension, Boolean checkIfFileExists)
        {
            const String alphabat = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            var chars = alphabat.ToCharArray();
            var r = new Random();
            String fileName = null;
            for (var i = 0; i < 4; i++)
            {
                fileName += chars[r.Next(1, 26)];
            }
            var fileExists = SystemVersion.ProductVersion.Major < 5
                                 ? IPhoneLib.Data.iOS4.MediaFile.Exists(MediaLocationDataAccess, fileName)
                                 : IPhoneLib.Data.iOS5.MediaFile.Exists(MediaLibDataAccess, fileName);
            if (checkIfFileExists)
                if (fileExists)
                    return CreateNewMediaFilename(fileExtension, true);

            if (!fileExtension.IsNullOrTrimmedEmpty())
                fileName += fileExtension;
            return fileName;
        }

        public IGenre[] GetGenres()
        {
            return SystemVersion.ProductVersion.Major < 5 ? IPhoneLib.Data.iOS4.Genre.Deserialize(MediaLibDataAccess) : IPhoneLib.Data.iOS5.Genre.Deserialize(MediaLibDataAccess);
        }

        /// <summary>
        /// Below iOS 5 it deletes the file and data rows inside a transaction on each store,
        /// commits, and uploads both databases; any DBException rolls both back and sets false. The
        /// ringtone manager then deletes the file on every version, and a failure there is only
        /// logged, so the result reflects only the database part.
        /// </summary>
        public bool DeleteRingtone(String fileName)
        {
            bool result = true;
            if (SystemVersion.ProductVersion.Major < 5)
            {
                try
                {
                    IMediaFile mediaFile = GetMediaFile(fileName);
                    if (mediaFile != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, "MediaFile object found");
                        IMediaData mediaData = GetMediaData(mediaFile);
                        Trace.WriteLine(null, TraceLevel.Warning, 
                                        mediaData != null
                                            ? "MediaData object found"
                                            : "MediaData object not found");

                        // The library store opens first and commits last, so its transaction
                        // encloses the location store's.
                        this.MediaLibDataAccess.Store.StartTransaction();
                        this.MediaLocationDataAccess.Store.StartTransaction();
                        mediaFile.Destroy();
                        if (mediaData != null)
                        {
                            mediaData.Destroy();
                        }
                        this.MediaLocationDataAccess.Store.Commit();
                        this.MediaLibDataAccess.Store.Commit();

                        // Send new databases
                        this.Upload(this.CopyOfLocationDatabase, DeviceDirectories.GetAudioLocationDatabasePath(this), DateTime.Now);
                        // Both local copies were committed above. Uploading them makes the
                        // deletion visible on the device.
                        this.Upload(this.CopyOfLibraryDatabase, DeviceDirectories.GetAudioLibraryDatabasePath(this), DateTime.Now);
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, "MediaFile object were not found");
                    }

                }
                catch (DBException ex)
                {
                    result = false;
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                    this.MediaLocationDataAccess.Store.Rollback();
                    this.MediaLibDataAccess.Store.Rollback();
                }

            }

            try
            {
                RingtoneManager.Delete(fileName);
                Trace.WriteLine(null, TraceLevel.Verbose, "Ringtone file deleted");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            return result;
        }



        /// <summary>
        /// From iOS 5 nothing is written and true is returned. Below that, it adds the ringtone to
        /// the library and location copies and, when that succeeds, uploads both.
        /// </summary>
        private bool AddRingtoneToMediaDatabase(IID3 ringtone, String ringtoneFilePath)
        {
            if (SystemVersion.ProductVersion.Major > 4)
                return true;
            var iPhoneMediaDatabase = new DeviceMediaDatabase(CopyOfLibraryDatabase, CopyOfLocationDatabase);
            Trace.WriteLine(null, TraceLevel.Verbose, "IPhoneMediaDatabase initialized");
            var fInfo = new FileInfo(ringtoneFilePath);
            Trace.WriteLine(null, TraceLevel.Verbose, "Add IPhone ringtone to database ->");
            bool result = iPhoneMediaDatabase.AddRingtone(ringtone, fInfo.Name, fInfo.Length);
            Trace.WriteLine(null, TraceLevel.Verbose,
                            "Add IPhone ringtone to database result = '{0}' <-".FormatPlaceHolders(result));
            if (result)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Update database ->");
                Upload(CopyOfLibraryDatabase, DeviceDirectories.GetAudioLibraryDatabasePath(this), DateTime.Now);
                Trace.WriteLine(null, TraceLevel.Verbose, "Update library database finished");
                Upload(CopyOfLocationDatabase, DeviceDirectories.GetAudioLocationDatabasePath(this), DateTime.Now);
                Trace.WriteLine(null, TraceLevel.Verbose, "Update location database finished");
                Trace.WriteLine(null, TraceLevel.Verbose, "Update database <-");
            }
            return result;
        }

        #endregion

        #region SMS

        /// <summary>
        /// Same check as IsSMSServiceAccessible: both depend on the SMS database copy.
        /// </summary>
        public bool IsIMessageServiceAccessible
        {
            get { return SMSDataAccess != null; }
        }

        /// <summary>
        /// Reads through the same SMS data access as the SMS readers above.
        /// </summary>
        public IIMessage[] GetIMessages(SMSMessageSearchCriterias smsMessageSearchCriteria)
        {
            return IMessage.Deserialize(SMSDataAccess, smsMessageSearchCriteria);
        }

        #endregion
      
        #endregion
    }
}
