namespace Evrefen.MobileDevice.Backup.Dtos
{
    /// <summary>
    /// The order of the members sets their numbers, and Success is 0, the default for a new
    /// FinishResult. Inserting a member shifts every value after it.
    /// </summary>
    internal enum ParseResult
    {
        /// <summary>
        /// Operation complete.
        /// </summary>
        Success,

        /// <summary>
        /// Could not start back-up.
        /// </summary>
        CouldNotStartBackup2Service,

        /// <summary>
        /// Reading is not complete.
        /// </summary>
        Reading,

        /// <summary>
        /// Encryption is disabled.
        /// </summary>
        BackupEncryptionDisabled,

        /// <summary>
        /// Encryption is enabled.
        /// </summary>
        BackupEncryptionEnabled,

        /// <summary>
        /// Encryption is disabled, password change not possible.
        /// </summary>
        BackupEncryptionDisabledPasswordChangeImpossible,

        /// <summary>
        /// Back-up is already encrypted.
        /// </summary>
        BackupAlreadyEncrypted,

        /// <summary>
        /// Unsuccessful operation.
        /// </summary>
        BackupFailed,

        /// <summary>
        /// Device is not available.
        /// </summary>
        BackupDeviceNotFound,

        /// <summary>
        /// Loosing connectivity to the device to back-up.
        /// </summary>
        UnexpectedProcessExit,

        /// <summary>
        /// Device set up is not done.
        /// </summary>
        DeviceSetupNotFinished,

        /// <summary>
        /// Error reading the back-up file.
        /// </summary>
        BackupReadError,

        /// <summary>
        /// Space insufficient to back up or restore device.
        /// </summary>
        NotEnoughDiskSpace,

        /// <summary>
        /// Disable "Find My iPhone" in order to restore the device.
        /// </summary>
        DisableFindMyiPhone,

        /// <summary>
        /// Operation failed.
        /// </summary>
        Failed,

        /// <summary>
        /// IPSW verification failed.
        /// </summary>
        IPSWVerificationFailed,

        /// <summary>
        /// Restore failed.
        /// </summary>
        RestoreFailed
    }
}
