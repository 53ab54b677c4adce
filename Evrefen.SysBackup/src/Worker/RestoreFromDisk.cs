using System.IO;

using Evrefen.Arc.Zip;
using Evrefen.SysBackup.Data;

namespace Evrefen.SysBackup.Worker
{
    /// <summary>
    /// Puts the files of a backup on disk back where they were taken from. The backup's restore
    /// profile lists each copied file under "&lt;backup folder&gt;\&lt;temporary path&gt;\&lt;file&gt;" (plus ".sbp" when
    /// compressed); its path list maps the temporary path back to the original folder.
    /// </summary>
    public class RestoreFromDisk
    {
        private readonly FastZip _fastZip = new FastZip();

        /// <returns>Number of restored files</returns>
        public int Start(Profile restoreProfile)
        {
            int restored = 0;
            string password = restoreProfile.DecryptedPassword;

            foreach (BackupFile backupFile in restoreProfile.BackupFileList)
            {
                string fileName = backupFile.Name.Substring(backupFile.Name.LastIndexOf('\\') + 1);
                string folder = backupFile.Name.Substring(0, backupFile.Name.Length - fileName.Length - 1);
                string tmpPath = folder.Substring(folder.LastIndexOf('\\') + 1) + @"\";
                PathAdmin pathAdmin = restoreProfile.PathAdminList.Find(p => p.TmpPath == tmpPath);

                Directory.CreateDirectory(pathAdmin.OriginalPath);

                if (restoreProfile.Compress)
                {
                    string targetFile = Path.Combine(pathAdmin.OriginalPath, fileName.Substring(0, fileName.Length - ".sbp".Length));
                    _fastZip.ExtractZip(backupFile.Name, targetFile, password);
                }
                else
                {
                    File.Copy(backupFile.Name, Path.Combine(pathAdmin.OriginalPath, fileName), true);
                }

                restored++;
            }

            return restored;
        }
    }
}
