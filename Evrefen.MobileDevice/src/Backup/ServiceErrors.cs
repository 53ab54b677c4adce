namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Failure reasons the backup, restore and settings services can report.
    /// </summary>
    public enum ServiceErrors
    {
        InvalidArguments,
        WrongOption,
        ExceptionOccured,
        CommandNotExecuted,
        DeviceNotConnected,
        DeviceSetupNotFinished,
        BackupNotFound,
        BackupFailed,
        BackupDeviceFail,
        BackupFilesMissing,
        RestoreFail,
        RestoreFailed,
        SettingsFail
    }
}
