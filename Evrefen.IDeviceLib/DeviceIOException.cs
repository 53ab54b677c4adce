/*
 * Exception for device I/O failures that carries a numeric ErrorCode. Neither constructor sets the
 * code, so it stays 0 unless assigned through the property.
 */
using System;

namespace Evrefen.IDeviceLib
{
    public class DeviceIOException : Exception
    {
        public uint ErrorCode { get; set; }

        public DeviceIOException(string message)
            : base(message)
        {

        }

        public DeviceIOException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
