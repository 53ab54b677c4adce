using System;
using System.IO;

namespace Evrefen.OfficeCleanUP.Common
{
	public class LoggingFile
	{
        #region "Statics"
        
        /// <summary>
        /// Deletes the specified log file if the file's length (in bytes) is greater than the specified file size.
        /// </summary>
        /// <param name="appDataPath">The application data path, which must not be null or empty or contain blanks.</param>
        /// <param name="logFile">The log file name, which must not be null or empty or contain blanks.</param>
        /// <param name="logFileSize">The log file size (in byte).</param>
        public static void Delete(string appDataPath, string logFile, long logFileSize)
        {
            // A backslash is appended only when the path does not already end in one, so "C:\Logs"
            // and "C:\Logs\" both give "C:\Logs\app.log".
            if (appDataPath.LastIndexOf("\\") + 1 != appDataPath.Length)
            {
                appDataPath += "\\";
            }
            Delete(appDataPath + logFile, logFileSize);
        }

        /// <summary>
        /// Deletes the specified log file if the file's length (in bytes) is greater than the specified file size.
        /// </summary>
        /// <param name="logFilePath">The log file path including also the file name.</param>
        /// <param name="logFileSize">The log file size (in byte).</param>
		public static void Delete(string logFilePath, long logFileSize)
		{
			FileInfo logFileInfo = null;

			// Any failure, such as a bad path, a locked file or denied access, is ignored and
			// leaves the file as it is.
			try
			{
                logFileInfo = new FileInfo(logFilePath);
                // The comparison is strictly greater, so a file exactly logFileSize bytes long is
                // kept. Without the Exists check, reading Length on a missing file would throw.
                if (logFileInfo.Exists && logFileInfo.Length > logFileSize)
                {
                    logFileInfo.Delete();
                }
			} //try
			catch
			{} //catch
			finally
			{
                logFileInfo = null;
			} //finally
		} //Delete

        #endregion
        
    }
}
