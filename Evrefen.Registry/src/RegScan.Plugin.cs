using System;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Registry.Data;

namespace Evrefen.Registry
{
    /// <summary>
    /// The scan as a cleaning/analysing task (the members of Evrefen.Common.PluginBase
    /// ICleaning/IAnalysing, used by OneClick and the observer).
    /// </summary>
    public partial class RegScan
    {
        /// <summary>Starts a full scan in the background, honouring the scan exceptions kept in dataPath.</summary>
        public object StartAnalysing(IWin32Window owner, string dataPath, params object[] additionalParams)
        {
            Start(Category.GetCategories(), CultureInfo, LoadScanExceptions(dataPath));
            return null;
        }

        /// <summary>
        /// Scans, backs up to the file given as first additional parameter and deletes the faulty
        /// entries; returns how many were deleted.
        /// </summary>
        public object StartCleaning(IWin32Window owner, string dataPath, params object[] additionalParams)
        {
            _stop = false;
            RegKeyExList errors = Scan(Category.GetCategories(), LoadScanExceptions(dataPath));
            string backupFile = additionalParams != null && additionalParams.Length > 0 ? additionalParams[0] as string : null;
            if (errors.Count == 0 || !BackupErrors(errors, backupFile, BackupTypes.XmlFormat))
                return 0;
            return DeleteErrors(errors);
        }

        public void StopCleaning(IWin32Window owner, params object[] additionalParams)
        {
            Stop();
        }

        private static ScanExceptionList LoadScanExceptions(string dataPath)
        {
            try
            {
                string fileName = Path.Combine(dataPath ?? string.Empty, ScanException.FILENAME);
                if (File.Exists(fileName))
                    return ScanExceptionList.Deserialize(fileName);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex);
            }
            return new ScanExceptionList();
        }
    }
}
