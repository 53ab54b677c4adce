/*
 * Two command kinds in the backup namespace: Backup2 and Restore.
 */
namespace Evrefen.MobileDevice.Backup
{
    internal enum CommandService
    {
        Backup2,
        Restore
    }
}
