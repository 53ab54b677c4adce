namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Start/Started open a run; Success/Succeeded and Error/Failed close it (the services use both names).
    /// </summary>
    public enum BackupStatus
    {
        Start,
        Started,
        Success,
        Succeeded,
        Error,
        Failed
    }
}
