using System;
using System.Diagnostics;
using System.IO;
using Evrefen.Common;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// The connected device: subscribes to the native attach/detach notifications, opens a session
    /// and an AFC connection (afc2 when the device is jailbroken, else afc), reads the device
    /// values and serves the file system. One instance per process (GetInstance).
    /// </summary>
    public partial class Device
    {
        /// <summary>
        /// Guards both the creation of the single instance and the notification subscription.
        /// </summary>
        private static readonly object _lock = new object();
        private static Device _instance;

        /// <summary>
        /// Held in fields so the native side never calls a collected delegate.
        /// </summary>
        private DeviceNotificationCallback _notifyCallback;
        /// <summary>
        /// Set only after the native subscribe succeeds, so a Connect that threw can be called
        /// again.
        /// </summary>
        private bool _isSubscribed;
        private IntPtr _deviceHandle;
        private IntPtr _serviceHandle;
        private IntPtr _afcHandle;
        private FileSystem _fileSystem;
        /// <summary>
        /// The info of the last attach notification, kept so a retry from Connect can raise
        /// Connected with it.
        /// </summary>
        private AMDeviceNotificationCallbackInfo _attachInfo;

        public event ConnectEventHandler Connected;
        public event ConnectEventHandler Disconnected;
        public event EventHandler<EventArgs<DeviceException>> ConnectingFailed;

        private Device(string tempPath)
        {
            // A null, empty or blank path falls back to the system temp directory.
            TempPath = tempPath.IsNullOrTrimmedEmpty() ? Path.GetTempPath() : tempPath;
            // 0.0 means not read yet; ReadDeviceValues replaces it.
            ProductVersion = new Version(0, 0);
        }

        /// <summary>
        /// The instance made by the first call with a path; null until then when asked without one.
        /// </summary>
        public static Device GetInstance(string tempPath)
        {
            lock (_lock)
            {
                // Asked without a path, nothing is created, so the first caller must pass one;
                // paths given after that are ignored.
                if (_instance == null && tempPath != null)
                    _instance = new Device(tempPath);
                return _instance;
            }
        }

        public static Device GetInstance()
        {
            return GetInstance(null);
        }

        public string TempPath { get; private set; }
        public bool IsConnected { get; private set; }
        public bool IsJailbreak { get; private set; }
        public bool HasDetected { get; private set; }
        public Version ProductVersion { get; private set; }
        public ProductType ProductType { get; private set; }
        public string ProductName { get; private set; }
        public string DeviceName { get; private set; }
        public string UniqueDeviceId { get; private set; }

        internal IntPtr DeviceHandle
        {
            get { return _deviceHandle; }
        }

        internal IntPtr AFCHandle
        {
            get { return _afcHandle; }
        }

        public FileSystem FileSystem
        {
            // Null while not connected. The object is dropped on disconnect, so each new
            // connection gets a fresh one.
            get { return IsConnected ? _fileSystem ?? (_fileSystem = new FileSystem(this)) : null; }
        }

        /// <summary>
        /// Subscribes to the device notifications; Connected is raised once a device is attached
        /// and its connection is open, ConnectingFailed when the device refuses it (e.g. it is
        /// locked with a passcode). Called again, an attached device not reached is tried once more.
        /// </summary>
        public void Connect()
        {
            // Runs outside the lock. A device that was attached but not reached (for example
            // locked) is tried again. Attach does nothing when already connected.
            if (_isSubscribed && _deviceHandle != IntPtr.Zero)
                Attach();
            lock (_lock)
            {
                if (_isSubscribed)
                    return;
                // Stored in the field before subscribing, so the delegate outlives this call.
                _notifyCallback = NotifyCallback;
                IntPtr notification;
                var result = MobileDevice.AMDeviceNotificationSubscribe(_notifyCallback, 0, 0, 0, out notification);
                if (result != 0)
                    throw new DeviceException(DeviceException.Error.SubcribeNotificationFailed, "AMDeviceNotificationSubscribe failed with error " + result);
                _isSubscribed = true;
            }
        }

        private void NotifyCallback(ref AMDeviceNotificationCallbackInfo callback)
        {
            if (callback.Message == NotificationMessage.Connected)
            {
                // The handle and the info are kept for a later retry from Connect.
                _deviceHandle = callback.Device;
                _attachInfo = callback;
                Attach();
            }
            else if (callback.Message == NotificationMessage.Disconnected)
            {
                // State is cleared before Disconnected is raised, so handlers already see
                // IsConnected false and FileSystem null.
                IsConnected = false;
                _fileSystem = null;
                _deviceHandle = IntPtr.Zero;
                OnDisconnected(new ConnectEventArgs(callback));
            }
        }

        private void Attach()
        {
            // Connected is raised only on the change to connected; a repeated attach while
            // connected does nothing.
            if (!IsConnected && ConnectToDevice())
                OnConnected(new ConnectEventArgs(_attachInfo));
        }

        private bool ConnectToDevice()
        {
            try
            {
                // A result of 1 is taken as recovery mode. The exception is reported through
                // ConnectingFailed.
                if (MobileDevice.AMDeviceConnect(_deviceHandle) == 1)
                    throw new DeviceException("Device in recovery mode");
                // An unpaired device is paired first; a refused pairing ends the attempt without
                // any event.
                if (MobileDevice.AMDeviceIsPaired(_deviceHandle) == 0 && MobileDevice.AMDevicePair(_deviceHandle) != 0)
                    return false;
                var pairing = MobileDevice.AMDeviceValidatePairing(_deviceHandle);
                // Only this pairing result raises ConnectingFailed; the other failures just return
                // false.
                if (pairing == MobileDevice.PASSWORD_PROTECTED_ERROR)
                    throw new DeviceException(DeviceException.Error.DevicePasswordProtected, "The device is locked with a passcode");
                if (pairing != 0)
                    return false;
                if (MobileDevice.AMDeviceStartSession(_deviceHandle) == 1)
                    return false;
                // afc2 reaches the whole file system and is only served on a jailbroken device.
                IsJailbreak = MobileDevice.DeviceStartService(ITunes.GetInstance(), _deviceHandle, MobileDevice.AFC2SVC, ref _serviceHandle, IntPtr.Zero) == 0;
                // afc is tried only when afc2 failed. Both calls write the same service handle.
                if (!IsJailbreak && MobileDevice.DeviceStartService(ITunes.GetInstance(), _deviceHandle, MobileDevice.AFCSVC, ref _serviceHandle, IntPtr.Zero) != 0)
                    return false;
                if (MobileDevice.AFCConnectionOpen(_serviceHandle, 0, ref _afcHandle) != 0)
                    return false;
                // Values are read before IsConnected is set, so a throw here leaves the device not
                // connected.
                ReadDeviceValues();
                IsConnected = true;
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                // Only a DeviceException reaches ConnectingFailed; any other exception is only
                // traced.
                if (ex is DeviceException)
                    OnConnectingFailed(new EventArgs<DeviceException>((DeviceException)ex));
                return false;
            }
        }

        private void ReadDeviceValues()
        {
            DeviceName = MobileDevice.AMDeviceCopyValue(_deviceHandle, MobileDevice.DeviceInfo.DeviceName);
            UniqueDeviceId = MobileDevice.AMDeviceCopyValue(_deviceHandle, MobileDevice.DeviceInfo.UniqueDeviceID);
            var productType = MobileDevice.AMDeviceCopyValue(_deviceHandle, MobileDevice.DeviceInfo.ProductType);
            ProductName = productType;
            // Matched by the prefix of the product type string, e.g. "iPhone4,1" gives iPhone;
            // ProductName keeps the whole string.
            ProductType = productType.StartsWith("iPhone") ? ProductType.iPhone
                        : productType.StartsWith("iPad") ? ProductType.iPad
                        : productType.StartsWith("iPod") ? ProductType.iPod
                        : productType.StartsWith("AppleTV") ? ProductType.AppleTV : ProductType.Unknown;
            Version version;
            // False when the version string does not parse; ProductVersion then falls back to 0.0.
            HasDetected = Version.TryParse(MobileDevice.AMDeviceCopyValue(_deviceHandle, MobileDevice.DeviceInfo.ProductVersion), out version);
            ProductVersion = HasDetected ? version : new Version(0, 0);
        }

        /// <summary>
        /// Closes the AFC connection and the session; the notification stays subscribed.
        /// </summary>
        public void Disconnect()
        {
            if (!IsConnected)
                return;
            // Marked disconnected before the native closes, so FileSystem returns null from here
            // on. No Disconnected event is raised. The device handle is kept, so Connect can
            // attach again.
            IsConnected = false;
            _fileSystem = null;
            MobileDevice.AFCConnectionClose(_afcHandle);
            MobileDevice.AMDeviceStopSession(_deviceHandle);
            MobileDevice.AMDeviceDisconnect(_deviceHandle);
        }

        /// <summary>
        /// These wrappers go through FileSystem, which is null while not connected.
        /// </summary>
        public bool DeleteFile(string path)
        {
            return FileSystem.DeleteFile(path);
        }

        public bool DeleteDirectory(string path, bool recursive)
        {
            return FileSystem.DeleteDirectory(path, recursive);
        }

        public bool Rename(string sourcePath, string destinationPath)
        {
            return FileSystem.Rename(sourcePath, destinationPath);
        }

        public void CopyFile(string sourcePath, string destinationPath)
        {
            FileSystem.CopyFile(sourcePath, destinationPath);
        }

        protected virtual void OnConnected(ConnectEventArgs e)
        {
            // Copied to a local so a handler removed in the meantime cannot leave a null to
            // invoke.
            var handler = Connected;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnConnectingFailed(EventArgs<DeviceException> e)
        {
            var handler = ConnectingFailed;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnDisconnected(ConnectEventArgs e)
        {
            var handler = Disconnected;
            if (handler != null)
                handler(this, e);
        }
    }
}
