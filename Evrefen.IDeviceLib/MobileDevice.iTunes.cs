/*
 * Binds native functions of the iTunesMobileDevice and CoreFoundation libraries and wraps some of
 * them to move strings between .NET and native code. The static constructor first adds up to three
 * support folders, taken from the ITunes instance, to the DLL search path, so the libraries can be
 * found when the first native call loads them. Strings go out either as NUL-terminated ASCII bytes
 * or as CFString references made by CoreFoundation. They come back by reading raw bytes at fixed
 * offsets of the returned reference. Device property keys are passed as the names of DeviceInfo
 * members.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Evrefen.IDeviceLib
{
    internal static partial class MobileDevice
    {
        /// <summary>
        /// AFCSVC and AMSVC_AFC hold the same service name, so either constant gives the same
        /// result.
        /// </summary>
        internal const string AFC2SVC = "com.apple.afc2";
        internal const string AFCSVC = "com.apple.afc";
        // kAMDPasswordProtectedError: the device is locked with a passcode.
        internal const uint PASSWORD_PROTECTED_ERROR = 0xe800001a;

        internal const string AMSVC_SYNC_CANCEL_REQUEST = "com.apple.itunes-client.syncCancelRequest";

        internal const string AMSVC_SYNC_WILL_START = "com.apple.itunes-mobdev.syncWillStart";

        internal const string AMSVC_SYNC_LOCK_REQUEST = "com.apple.itunes-mobdev.syncLockRequest";

        internal const string AMSVC_SYNC_DID_STARTED = "com.apple.itunes-mobdev.syncDidStarted";

        internal const string AMSVC_SYNC_DID_FINISH = "com.apple.itunes-mobdev.syncDidFinish";

        internal const string AMSVC_AFC = "com.apple.afc";

        internal const string AMSVC_BACKUP = "com.apple.mobilebackup";


        internal const string AMSVC_CRASH_REPORT_COPY = "com.apple.crashreportcopy";


        internal const string AMSVC_DEBUG_IMAGE_MOUNT = "com.apple.mobile.debug_image_mount";


        internal const string AMSVC_NOTIFICATION_PROXY = "com.apple.mobile.notification_proxy";


        internal const string AMSVC_PURPLE_TEST = "com.apple.purpletestr";


        internal const string AMSVC_SOFTWARE_UPDATE = "com.apple.mobile.software_update";


        internal const string AMSVC_SYNC = "com.apple.mobilesync";


        internal const string AMSVC_SCREENSHOT = "com.apple.screenshotr";


        internal const string AMSVC_SYSLOG_RELAY = "com.apple.syslog_relay";


        internal const string AMSVC_SYSTEM_PROFILER = "com.apple.mobile.system_profiler";


        internal const string AMSVC_INSTALL_PROXY = "com.apple.mobile.installation_proxy";


        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetDllDirectory(string lpPathName);

        /// <summary>
        /// SetDllDirectory affects native library loads for the whole process, and the path is put
        /// at the front of PATH so it is searched before the existing entries; the SetDllDirectory
        /// result is not checked.
        /// </summary>
        private static void AddDllSearchPath(string path)
        {
            SetDllDirectory(path);
            Environment.SetEnvironmentVariable("PATH", path + ";" + Environment.GetEnvironmentVariable("PATH"));
        }


        /// <summary>
        /// Runs before any member of the class is first used, so the folders are set before a
        /// native function is called and its library is loaded.
        /// </summary>
        static MobileDevice()
        {
            // Each SetDllDirectory call replaces the directory set by the one before, so every
            // path is also added to PATH and all of them are searched for the native libraries.
            try
            {
                // Each folder has its own try block, so an exception while getting one is only
                // traced and the others are still added. When all three succeed, PATH reads
                // application support folder, default mobile device folder, mobile support folder,
                // then the old PATH, and SetDllDirectory is left holding only the application
                // support folder.
                AddDllSearchPath(ITunes.GetInstance().MobileSupportInstallPath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            try
            {
                AddDllSearchPath(ITunes.GetInstance().DefaultMobileDeviceSupportPath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            try
            {
                AddDllSearchPath(ITunes.GetInstance().DefaultAppleApplicationSupportPath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Most of these bindings return a native status code, which the wrappers below treat as
        /// success when it is zero; connections, handles and dictionaries are opaque native
        /// pointers.
        /// </summary>
        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCConnectionClose(IntPtr conn);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCConnectionInvalidate(IntPtr conn);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCConnectionIsValid(IntPtr conn);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCConnectionOpen(IntPtr handle, uint io_timeout, ref IntPtr conn);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCDirectoryClose(IntPtr conn, IntPtr dir);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCDirectoryCreate(IntPtr conn, string path);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCDirectoryOpen(IntPtr conn, string path, ref IntPtr dir);

        /// <summary>
        /// Gives the entry name as a native pointer; callers use the public string overload below.
        /// </summary>
        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint AFCDirectoryRead(IntPtr conn, IntPtr dir, ref IntPtr dirent);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileInfoOpen(IntPtr conn, string path, ref IntPtr dict);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefClose(IntPtr conn, long fileHandle);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefUnlock(IntPtr conn, long fileHandle);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefLock(IntPtr conn, long fileHandle);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefOpen(IntPtr conn, string path, int mode, int unknown, out long fileHandle);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefRead(IntPtr conn, long fileHandle, byte[] buffer, ref uint len);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefSeek(IntPtr conn, long fileHandle, uint pos, uint origin);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefSetFileSize(IntPtr conn, long fileHandle, uint size);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefTell(IntPtr conn, long fileHandle, ref uint position);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefWrite(IntPtr conn, long fileHandle, byte[] buffer, uint len);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFlushData(IntPtr conn, long fileHandle);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCKeyValueClose(IntPtr dict);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCKeyValueRead(IntPtr dict, out IntPtr key, out IntPtr val);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCRemovePath(IntPtr conn, string path);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCRenamePath(IntPtr conn, string old_path, string new_path);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceConnect(IntPtr device);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AMDeviceLookupApplications(IntPtr device, IntPtr options, ref __CFDictionary appBundles);

        /// <summary>
        /// Both AMDeviceCopyValue bindings reach the same native entry point and differ only in how
        /// the key is passed, as a byte array or as a CFString pointer; the wrapper below uses the
        /// pointer form with domain 0.
        /// </summary>
        [DllImport("iTunesMobileDevice.dll", EntryPoint = "AMDeviceCopyValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AMDeviceCopyValue_Int(IntPtr device, uint domain, byte[] cfstring);

        [DllImport("iTunesMobileDevice.dll", EntryPoint = "AMDeviceCopyValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AMDeviceCopyValue_IntPtr(IntPtr device, uint unknown, IntPtr cfstring);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceDisconnect(IntPtr device);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceGetConnectionID(IntPtr device);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceIsPaired(IntPtr device);

        /// <summary>
        /// The callback delegate must stay referenced in managed code for as long as the
        /// subscription lasts, because native code holds only a function pointer that the garbage
        /// collector does not track.
        /// </summary>
        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceNotificationSubscribe(DeviceNotificationCallback callback, uint unused1, uint unused2, uint unused3, out IntPtr am_device_notification_ptr);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceNotificationUnsubscribe(IntPtr am_device_notification_ptr);

        /// <summary>
        /// The two overloads take the service name as raw bytes or as a CFString pointer;
        /// DeviceStartService uses the pointer form.
        /// </summary>
        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 AMDeviceStartService(IntPtr device, byte[] service_name, ref IntPtr handle, IntPtr unknown);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 AMDeviceStartService(IntPtr device, IntPtr service_name, ref IntPtr handle, IntPtr unknown);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceStartSession(IntPtr device);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceStopSession(IntPtr device);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDevicePair(IntPtr device);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceValidatePairing(IntPtr device);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AMSInitialize();

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AMDeviceStartHouseArrestService(IntPtr device, IntPtr service_name, IntPtr unknown, ref IntPtr handle, int what);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMRestoreModeDeviceCreate(uint unknown0, int connection_id, uint unknown1);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMRestoreRegisterForDeviceNotifications(DeviceRestoreNotificationCallback dfu_connect, DeviceRestoreNotificationCallback recovery_connect, DeviceRestoreNotificationCallback dfu_disconnect, DeviceRestoreNotificationCallback recovery_disconnect, uint unknown0, IntPtr user_info);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AFCDeviceInfoOpen(IntPtr conn, ref IntPtr dict);

        /// <summary>
        /// Both names bind the same CoreFoundation function, which takes a NUL-terminated byte
        /// string and returns a CFString reference for it.
        /// </summary>
        [DllImport("CoreFoundation.dll", EntryPoint = "__CFStringMakeConstantString", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ConvertToConstant(byte[] stringToConvert);

        [DllImport("CoreFoundation.dll", EntryPoint = "__CFStringMakeConstantString", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ConvertToConstantUnsafe(byte[] stringToConvert);

        [DllImport("CoreFoundation.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 CFDictionaryGetKeysAndValues(__CFDictionary CFDictionary, ref __CFArray CFArrayKeys, ref __CFArray CFArrayValues);


        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AMSBeginSync(uint unknown, IntPtr device, uint unk2, uint unk3);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AMDShutdownNotificationProxy(IntPtr device);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AMDPostNotification(IntPtr device, IntPtr text, uint unknown);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AMDObserveNotification(IntPtr device, IntPtr notification);

        [DllImport("iTunesMobileDevice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 AMDListenForNotifications(IntPtr device, DeviceEventSink callback, IntPtr userdata);

        /// <summary>
        /// Reads one directory entry and returns the native status unchanged. The name is copied as
        /// ANSI text only when the status is zero and the pointer is set; in every other case
        /// buffer becomes null, so a caller has to check both the status and the string.
        /// </summary>
        public static uint AFCDirectoryRead(IntPtr conn, IntPtr dir, ref string buffer)
        {
            IntPtr pBuff = IntPtr.Zero;
            uint result = AFCDirectoryRead(conn, dir, ref pBuff);
            if (result == 0)
            {
                if (pBuff != IntPtr.Zero)
                {
                    buffer = Marshal.PtrToStringAnsi(pBuff);
                    return result;
                }
                buffer = null;
                return result;
            }
            buffer = null;
            return result;
        }

        /// <summary>
        /// Queries the value whose key is the enum member's name, so DeviceInfo.SerialNumber asks
        /// for "SerialNumber". The reply is read as a length byte at offset 8 followed by that many
        /// ANSI characters from offset 9, the same layout StringToCFString builds. A zero pointer
        /// or a zero length gives an empty string, and the single length byte caps the result at
        /// 255 characters.
        /// </summary>
        public static string AMDeviceCopyValue(IntPtr device, DeviceInfo name)
        {
            IntPtr str = AMDeviceCopyValue_IntPtr(device, 0, CFStringMakeConstantStringUnsafe(name.ToString()));
            if (str != IntPtr.Zero)
            {
                var length = Marshal.ReadByte(str, 8);
                if (length > 0)
                {
                    return Marshal.PtrToStringAnsi(new IntPtr(str.ToInt64() + 9), length);
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Reads from offset 9 up to the first zero byte; no length is read, so the text must be
        /// NUL-terminated there.
        /// </summary>
        public static string CFStringRefToString(IntPtr stringRef)
        {
            return Marshal.PtrToStringAnsi(new IntPtr(stringRef.ToInt64() + 9));
        }

        /// <summary>
        /// Makes a CFString reference from the text as NUL-terminated ASCII; StringToCString turns
        /// null text into an empty string.
        /// </summary>
        private static IntPtr CFStringMakeConstantStringUnsafe(string s)
        {
            return ConvertToConstantUnsafe(StringToCString(s));
        }

        internal static IntPtr StringToCFString9(string value)
        {
            // The extra byte stays zero as the terminator, and Encoding.ASCII writes ? for any
            // character outside ASCII.
            var buffer = new byte[value.Length + 1];
            System.Text.Encoding.ASCII.GetBytes(value, 0, value.Length, buffer, 0);
            return ConvertToConstant(buffer);
        }

        internal static byte[] StringToCFString(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
            // Builds the layout AMDeviceCopyValue reads: nine header bytes with fixed values at
            // offsets 4 to 6 and the length at 8, then the ASCII text, then a final zero, which is
            // why the array is ten bytes longer than the text. Bytes 0 to 3 and 7 stay zero. The
            // length cast keeps only the low eight bits, so a 300-character string records 44.
            var buffer = new byte[value.Length + 10];
            buffer[4] = 0x8c;
            buffer[5] = 0x07;
            buffer[6] = 0x01;
            buffer[8] = (byte)value.Length;
            System.Text.Encoding.ASCII.GetBytes(value, 0, value.Length, buffer, 9);
            return buffer;
        }

        internal static byte[] StringToCString(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
            // Null becomes an empty string, which gives a one-byte array holding only the
            // terminating zero.
            var buffer = new byte[value.Length + 1];
            System.Text.Encoding.ASCII.GetBytes(value, 0, value.Length, buffer, 0);
            return buffer;
        }

        /// <summary>
        /// Starts a named service on the device, passing the name as a CFString reference, and
        /// returns the native status as it is. iTunes is checked for null but not used otherwise.
        /// </summary>
        internal static int DeviceStartService(ITunes iTunes, IntPtr deviceHandle, string serviceName, ref IntPtr serviceHandle, IntPtr unknown)
        {
            if (iTunes == null)
            {
                throw new ArgumentNullException("iTunes", "The argument 'iTunes' can not be null");
            }

            return AMDeviceStartService(deviceHandle, StringToCFString9(serviceName), ref serviceHandle, unknown);
        }

        /// <summary>
        /// AMDeviceCopyValue sends members by their exact names through ToString, so renaming a
        /// member changes the key the device is asked for; the numeric values play no part there.
        /// </summary>
        internal enum DeviceInfo : byte
        {
            ActivationState,
            ActivationStateAcknowledged,
            BasebandBootloaderVersion,
            BasebandVersion,
            BluetoothAddress,
            BuildVersion,
            DeviceCertificate,
            DeviceClass,
            DeviceName,
            DevicePublicKey,
            FirmwareVersion,
            HostAttached,
            IntegratedCircuitCardIdentity,
            InternationalMobileEquipmentIdentity,
            InternationalMobileSubscriberIdentity,
            ModelNumber,
            PhoneNumber,
            ProductType,
            ProductVersion,
            ProtocolVersion,
            RegionInfo,
            SBLockdownEverRegisteredKey,
            SIMStatus,
            SerialNumber,
            SomebodySetTimeZone,
            TimeIntervalSince1970,
            TimeZone,
            TimeZoneOffsetFromUTC,
            TrustedHostAttached,
            UniqueDeviceID,
            Uses24HourClock,
            WiFiAddress,
            iTunesHasConnected,

            DeviceColor
        }
    }
}
