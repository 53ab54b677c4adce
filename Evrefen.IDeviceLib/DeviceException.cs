/*
 * Carries an `Error` code that classifies a device failure alongside the usual message and inner
 * exception. Constructors without a code use `Error.Undefined`, and every constructor chains into
 * the three-argument one, which sets `ErrorCode`.
 */
namespace Evrefen.IDeviceLib
{
    using System;

    /// <summary>
    /// The exception that is thrown by a <see cref="IDeviceLib.DeviceChangeObserver" /> and <see cref="IDeviceLib.Device"/>
    /// as the device events are considered to be interchangeable and are therefore classified.
    /// </summary>
    public class DeviceException : Exception
    {
        #region enum Error
        /// <summary>
        /// `Undefined` is the first member, so it is also the default value of the enum.
        /// </summary>
        public enum Error
        {
            Undefined,
            MobileDeviceUnknownVersion,
            MobileDeviceNotFound,
            UnknownMobileDeviceConnectionException,
            FatalError,
            ServiceBlockedByFirewall,
            PairingFailed,
            ListenForNotificationsFailed,
            ObserveNotivicationFailed,
            StartSessionFailed,
            RecoveryMode,
            SubcribeNotificationFailed,
            NotPaired,
            DevicePasswordProtected,
            PairingDialogResponsePending,
        }
        #endregion

        #region public properties
        /// <summary>
        /// Has a public setter, so the code can still be changed after the exception is
        /// constructed.
        /// </summary>
        public Error ErrorCode
        {
            get;
            set;
        }
        #endregion

        #region constructor
        public DeviceException(string message) : this(Error.Undefined, message)
        { }

        public DeviceException(string message, Exception innerException) : this(Error.Undefined, message, innerException)
        { }

        /// <summary>
        /// Message and inner exception are passed as null, so the base `Exception` supplies its
        /// default message.
        /// </summary>
        public DeviceException(Error errorCode) : this(errorCode, null, null)
        { }

        public DeviceException(Error errorCode, string message) : this(errorCode, message, null)
        { }

        public DeviceException(Error errorCode, string message, Exception innerException) : base(message, innerException)
        {
            this.ErrorCode = errorCode;
        }
        #endregion
    }
}
