/*
 * An exception that can carry a numeric ErrorCode set by whoever throws it.
 */
using System;

namespace Evrefen.IPhoneLib
{
    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message) { }
        public DeviceException(string message, Exception innerException) : base(message, innerException) { }

        public uint ErrorCode
        {
            get;
            set;
        }
    }
}
