using System;
using iMobileDevice.iDevice;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// DeviceError holds the numeric error code the device reported.
    /// </summary>
    public sealed class MobileDeviceException : Exception
    {
        public MobileDeviceError DeviceError { get; }

        public MobileDeviceException(MobileDeviceError deviceError)
            : base($"The mobile device reported the error {deviceError}.")
        {
            DeviceError = deviceError;
        }

        /// <summary>
        /// The numeric value is carried over unchanged, so each iDeviceError becomes the
        /// MobileDeviceError with the same number.
        /// </summary>
        public MobileDeviceException(iDeviceError deviceError)
            : this((MobileDeviceError)(int)deviceError)
        {
        }
    }
}
