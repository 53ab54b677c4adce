namespace Evrefen.SystemControl
{
    using System.IO;

    public sealed partial class Frame
    {
        /// <summary>
        /// Folder for the backups of autostart entries (AutostartControl), below the backup folder; as in Evrefen.RegistryCleanUP's Frame.
        /// </summary>
        public string AutostartBackupPath
        {
            get
            {
                string path = Path.Combine(BackupPath, "Autostart") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
