/*
 * Opens a backup file on disk for shared reading and passes the stream, with the file's folder, to
 * a stream-based Read overload, returning the records as an array.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Evrefen.Common;
using Evrefen.IDeviceLib.Backup;

namespace Evrefen.IDeviceLib.Backup
{
    internal partial class MDBBackupReader
    {
        /// <summary>
        /// A null, blank or missing path throws before the try block. Any failure during reading is
        /// traced and produces an empty array. ToArray runs inside the using block, so every record
        /// is read before the stream is disposed.
        /// </summary>
        internal static IBackupFileRecord[] Read(string backupFilePath)
        {
            if (backupFilePath.IsNullOrTrimmedEmpty())
            {
                throw new ArgumentNullException("backupFilePath");
            }
            else if (!File.Exists(backupFilePath))
            {
                throw new FileNotFoundException("The file '{0}' were not found.".FormatPlaceHolders(backupFilePath), backupFilePath);
            }

            try
            {
                using (Stream stream = new FileStream(backupFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return Read(stream, Path.GetDirectoryName(backupFilePath)).ToArray();
                }
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
            }

            return new IBackupFileRecord[0];
        }
    }
}
