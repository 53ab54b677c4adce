using System;
using System.Runtime.InteropServices;
using Evrefen.Common;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// The device values the device summary shows: the lockdown values and the capacity of the
    /// AFC file system (FSTotalBytes, FSFreeBytes).
    /// </summary>
    public partial class Device
    {
        public ulong TotalCapacity
        {
            get { return ReadCapacity("FSTotalBytes"); }
        }

        public ulong FreeCapacity
        {
            get { return ReadCapacity("FSFreeBytes"); }
        }

        public string FreeCapacityFormated
        {
            // FormatSize takes a long. Clamping stops capacities above long.MaxValue from turning
            // negative in the cast.
            get { return RegHive.FormatSize((long)Math.Min(FreeCapacity, long.MaxValue), true); }
        }

        public string PhoneNumber
        {
            get { return ReadValue(MobileDevice.DeviceInfo.PhoneNumber); }
        }

        public string SerialNumber
        {
            get { return ReadValue(MobileDevice.DeviceInfo.SerialNumber); }
        }

        public string ProductBuildVersion
        {
            get { return ReadValue(MobileDevice.DeviceInfo.BuildVersion); }
        }

        public string ModelNumber
        {
            get { return ReadValue(MobileDevice.DeviceInfo.ModelNumber); }
        }

        public string BasebandVersion
        {
            get { return ReadValue(MobileDevice.DeviceInfo.BasebandVersion); }
        }

        public string Firmware
        {
            get { return ReadValue(MobileDevice.DeviceInfo.FirmwareVersion); }
        }

        public bool HasCamera
        {
            // Only iPhone, iPad and iPod count as having a camera.
            get { return ProductType == ProductType.iPhone || ProductType == ProductType.iPad || ProductType == ProductType.iPod; }
        }

        /// <summary>
        /// A picture of the device model; none is kept here.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return null; }
        }

        private string ReadValue(MobileDevice.DeviceInfo name)
        {
            // Returns null when no device is connected instead of calling into the native library.
            return IsConnected ? MobileDevice.AMDeviceCopyValue(_deviceHandle, name) : null;
        }

        /// <summary>
        /// Returns 0 when the device is not connected, the info cannot be opened, the key is
        /// absent, or its value is not a decimal number.
        /// </summary>
        private ulong ReadCapacity(string key)
        {
            if (!IsConnected)
                return 0;
            IntPtr dict = IntPtr.Zero;
            if (MobileDevice.AFCDeviceInfoOpen(_afcHandle, ref dict) != 0 || dict == IntPtr.Zero)
                return 0;
            try
            {
                IntPtr keyPtr, valuePtr;
                // Reading stops at the first non-zero status or null key, which ends the key/value
                // list.
                while (MobileDevice.AFCKeyValueRead(dict, out keyPtr, out valuePtr) == 0 && keyPtr != IntPtr.Zero)
                {
                    ulong value;
                    if (Marshal.PtrToStringAnsi(keyPtr) == key && ulong.TryParse(Marshal.PtrToStringAnsi(valuePtr), out value))
                        return value;
                }
                return 0;
            }
            finally
            {
                // Runs on the early return as well, so the native dictionary is always closed once
                // it has been opened.
                MobileDevice.AFCKeyValueClose(dict);
            }
        }
    }
}
