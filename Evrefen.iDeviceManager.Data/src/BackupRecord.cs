using System;
using System.Collections.Generic;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Represents the backup object.
    /// </summary>
    public sealed class BackupRecord
    {
        /// <summary>
        /// Gets or sets the last date when this backup was created.
        /// </summary>
        public DateTime LastBackupDate { get; set; }

        /// <summary>
        /// Gets or sets the phone name.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the product type.
        /// </summary>
        public string ProductType { get; set; }

        /// <summary>
        /// Gets or sets the product version.
        /// </summary>
        public string ProductVersion { get; set; }

        /// <summary>
        /// Gets or sets if this backup is encrypted.
        /// </summary>
        public bool IsEncrypted { get; set; }

        /// <summary>
        /// Gets or sets if this backup was set with passcode.
        /// </summary>
        public bool WasPasscodeSet { get; set; }

        /// <summary>
        /// Gets or sets the backup items.
        /// </summary>
        /// <value>The backup items.</value>
        public IReadOnlyCollection<BackupItem> BackupItems { get; set; }
    }
}
