using System;
using System.Collections.Generic;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Transfer exception type.
    /// </summary>
    [Serializable]
    public class TransferException : Exception
    {
        /// <summary>
        /// Transferred file path.
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// Destination Path property
        /// </summary>
        public string DestinationPath { get; set; }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TransferException(string file, string destinationPath, string message, Exception ex)
            : base(message, ex)
        {
            File = file;
            DestinationPath = destinationPath;
        }

        /// <summary>
        /// Uses the inner exception's message as this exception's message; with a null inner
        /// exception the message is null.
        /// </summary>
        public TransferException(string file, string destinationPath, Exception ex)
            : this(file, destinationPath, ex != null ? ex.Message : null, ex)
        {
        }
    }

    /// <summary>
    /// Transfer result class.
    /// </summary>
    [Serializable]
    public class TransferResult
    {
        /// <summary>
        /// Not transferred list property.
        /// </summary>
        public List<TransferException> NotLoaded { get; private set; }

        /// <summary>
        /// Transfered list property.
        /// </summary>
        public List<string> Loaded { get; private set; }

        /// <summary>
        /// Free slot for caller data; nothing in this class reads or sets it.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public TransferResult()
        {
            // Both lists are created here and have private setters, so callers add to them but
            // never see null.
            NotLoaded = new List<TransferException>();
            Loaded = new List<string>();
        }
    }
}
