namespace Evrefen.IPhoneLib {
    using System;

    /// <summary>
    /// Represents an exception that occours if a RequrstStatus has been set
    /// </summary>
    public class DeviceException : Exception {
        /// <summary>
        /// Gets or sets the ErrorCode
        /// </summary>
        public uint ErrorCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the DeviceException class
        /// </summary>
        /// <param name="message">The message why an error occured</param>
        public DeviceException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the DeviceException class
        /// </summary>
        /// <param name="message">The message why an error occured</param>
        /// <param name="innerException">The inner exception why an error occured</param>
        public DeviceException(string message, Exception innerException) : base(message, innerException) { }
    }
}
