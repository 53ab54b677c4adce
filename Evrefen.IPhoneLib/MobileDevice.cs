using System;
using System.Runtime.InteropServices;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// The native MobileDevice API as this library calls it: device handles are raw pointers and
    /// every entry uses Cdecl. Evrefen.IDeviceLib.MobileDevice imports the same entries with nint
    /// handles and its own callback types.
    /// </summary>
    internal static unsafe class MobileDevice
    {
        private const string MOBILEDEVICE = ITunes.MOBILEDEVICE_DLL;
        private const string COREFOUNDATION = "CoreFoundation.dll";

        /// <summary>
        /// The native side keeps the callback pointer, so the caller must keep the delegate
        /// referenced while subscribed or the GC may collect it.
        /// </summary>
        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceNotificationSubscribe(DeviceNotificationCallback callback, uint unused1, uint unused2, uint unused3, out void* am_device_notification_ptr);

        /// <summary>
        /// The same lifetime rule applies: all four delegates must stay referenced while
        /// registered.
        /// </summary>
        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMRestoreRegisterForDeviceNotifications(DeviceRestoreNotificationCallback dfu_connect, DeviceRestoreNotificationCallback recovery_connect, DeviceRestoreNotificationCallback dfu_disconnect, DeviceRestoreNotificationCallback recovery_disconnect, uint unknown0, void* user_info);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceConnect(void* device);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceDisconnect(void* device);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceIsPaired(void* device);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceValidatePairing(void* device);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceStartSession(void* device);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AMDeviceStopSession(void* device);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        private static extern int AMDeviceStartService(void* device, void* service_name, ref void* handle, void* unknown);

        [DllImport(MOBILEDEVICE, EntryPoint = "AMDeviceCopyValue", CallingConvention = CallingConvention.Cdecl)]
        private static extern void* AMDeviceCopyValue(void* device, uint domain, void* cfstring);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCConnectionOpen(void* handle, uint io_timeout, ref void* conn);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCConnectionClose(void* conn);

        /// <summary>
        /// String paths are marshalled with the default ANSI charset.
        /// </summary>
        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCDirectoryOpen(void* conn, string path, ref void* dir);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint AFCDirectoryRead(void* conn, void* dir, ref void* dirent);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCDirectoryClose(void* conn, void* dir);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCDirectoryCreate(void* conn, string path);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileInfoOpen(void* conn, string path, ref void* dict);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCKeyValueRead(void* dict, out void* key, out void* val);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCKeyValueClose(void* dict);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCRemovePath(void* conn, string path);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCRenamePath(void* conn, string old_path, string new_path);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefOpen(void* conn, string path, int mode, int unknown, out long handle);

        /// <summary>
        /// len goes in as the buffer size and comes back as the number of bytes read.
        /// </summary>
        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefRead(void* conn, long handle, byte[] buffer, ref uint len);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefWrite(void* conn, long handle, byte[] buffer, uint len);

        /// <summary>
        /// DeviceFile always passes origin 0 and computes absolute positions itself.
        /// </summary>
        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefSeek(void* conn, long handle, uint pos, uint origin);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefTell(void* conn, long handle, ref uint position);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefSetFileSize(void* conn, long handle, uint size);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFlushData(void* conn, long handle);

        [DllImport(MOBILEDEVICE, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint AFCFileRefClose(void* conn, long handle);

        /// <summary>
        /// Used only through CFString below. The returned string is not released there.
        /// </summary>
        [DllImport(COREFOUNDATION, EntryPoint = "__CFStringMakeConstantString", CallingConvention = CallingConvention.Cdecl)]
        private static extern void* CFStringMakeConstantString(byte[] cstring);

        /// <summary>
        /// Sets the entry name, or null when the directory has no more entries.
        /// </summary>
        public static uint AFCDirectoryRead(void* conn, void* dir, ref string buffer)
        {
            void* entry = null;
            var result = AFCDirectoryRead(conn, dir, ref entry);
            // Null both at the end of the directory and on error, so check the result code to tell
            // them apart.
            buffer = result == 0 && entry != null ? Marshal.PtrToStringAnsi(new IntPtr(entry)) : null;
            return result;
        }

        /// <summary>
        /// Reads the returned CFString from its fixed layout: the length byte at offset 8 and the
        /// characters from offset 9. An unknown value gives the empty string.
        /// </summary>
        public static string AMDeviceCopyValue(void* device, DeviceInfo name)
        {
            var value = AMDeviceCopyValue(device, 0, CFString(name.ToString()));
            if (value == null)
                return string.Empty;
            // A single length byte limits values read this way to 255 characters.
            var length = Marshal.ReadByte(new IntPtr(value), 8);
            return Marshal.PtrToStringAnsi(new IntPtr((byte*) value + 9), length);
        }

        /// <summary>
        /// Starts a device service such as com.apple.afc2. Returns true when the service could
        /// NOT be started.
        /// </summary>
        public static bool DeviceStartService(ITunes iTunes, void* device, string serviceName, ref void* serviceHandle, void* unknown)
        {
            if (iTunes == null)
                throw new ArgumentNullException("iTunes", "The argument 'iTunes' can not be null");
            // iTunes is only checked for null. Any non-zero native result counts as failure.
            return AMDeviceStartService(device, CFString(serviceName), ref serviceHandle, unknown) != 0;
        }

        private static void* CFString(string value)
        {
            // One extra byte leaves a trailing zero that ends the C string: "afc" takes 4 bytes.
            // Encoding.ASCII replaces any non-ASCII character with '?'.
            var buffer = new byte[value.Length + 1];
            System.Text.Encoding.ASCII.GetBytes(value, 0, value.Length, buffer, 0);
            return CFStringMakeConstantString(buffer);
        }

        /// <summary>
        /// The member names are the keys queried on the device.
        /// </summary>
        internal enum DeviceInfo : byte
        {
            /// <summary>
            /// ToString of a member is the key sent, e.g. SerialNumber gives "SerialNumber", so
            /// renaming a member changes the query.
            /// </summary>
            ActivationState,
            BasebandBootloaderVersion,
            BasebandVersion,
            BluetoothAddress,
            BuildVersion,
            DeviceClass,
            DeviceName,
            FirmwareVersion,
            ModelNumber,
            PhoneNumber,
            ProductType,
            ProductVersion,
            SerialNumber,
            SIMStatus,
            UniqueDeviceID,
            WiFiAddress
        }
    }
}
