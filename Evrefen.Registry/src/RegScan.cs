using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Check;
using Evrefen.Registry.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Registry
{
    /// <summary>
    /// Registry scan by category: runs the check of every scan path of the chosen categories,
    /// leaves out what the scan exceptions name, and reports the faulty entries. They can then be
    /// backed up (XML rescue file, or .reg) and deleted, and restored from a rescue file.
    /// </summary>
    public partial class RegScan : IDisposable
    {
        private Thread _scanThread;
        /// <summary>
        /// Written by the caller's thread and read by the scan thread and the checks' isStopped
        /// callbacks. volatile makes each read see the latest write.
        /// </summary>
        private volatile bool _stop;
        /// <summary>
        /// Set before the thread starts, so IsRunning is already true when Start returns.
        /// </summary>
        private volatile bool _isRunning;
        private bool _isDisposed;

        /// <summary>Raised on the scan thread when a started scan has finished or was stopped.</summary>
        public event EventHandler ScanIsDone;
        public event EventHandler<CategoryEventArgs> CurrentScanCategory;
        public event EventHandler<CategoryErrorEventArgs> FoundCategoryErrors;
        public event EventHandler<RegKeyExListEventArgs> FoundErrors;
        public event StringReturnEventHandler CurrentScanedKey;
        public event EventHandler<ProcessEventArgs> Progress;
        public event EventHandler<RegistryExceptionEventArgs> RegistryAnalyseException;

        public RegScan()
        {
            ThrowCurrentScanedKeyEvent = true;
        }

        /// <summary>When false, CurrentScanedKey is not raised (a scan without a display).</summary>
        public bool ThrowCurrentScanedKeyEvent { get; set; }

        public bool IsRunning
        {
            get { return _isRunning; }
        }

        /// <summary>Faulty entries of the last scan.</summary>
        public RegKeyExList RegKeyExList { get; private set; }

        public CultureInfo CultureInfo { get; set; }

        #region scan

        /// <summary>Starts the scan of the categories on a background thread.</summary>
        public void Start(List<Category> categories, CultureInfo cultureInfo, ScanExceptionList scanExceptionList)
        {
            // A Start while a scan runs is ignored, and the running scan keeps its own categories.
            if (IsRunning)
                return;

            CultureInfo = cultureInfo;
            _stop = false;
            _isRunning = true;
            _scanThread = new Thread(() =>
            {
                try
                {
                    Scan(categories, scanExceptionList);
                }
                finally
                {
                    // Runs even when Scan throws. The flag is cleared before ScanIsDone so a
                    // handler of that event can start a new scan.
                    _isRunning = false;
                    OnScanIsDone(EventArgs.Empty);
                }
            });
            // A background thread does not keep the process alive when it exits.
            _scanThread.IsBackground = true;
            if (cultureInfo != null)
            {
                // The checks run on this thread and format with its culture.
                _scanThread.CurrentCulture = cultureInfo;
                _scanThread.CurrentUICulture = cultureInfo;
            }
            _scanThread.Start();
        }

        public void Stop()
        {
            // Only sets a flag. The scan ends at its next check of the flag, and ScanIsDone and
            // FoundErrors are still raised with the partial result.
            _stop = true;
        }

        /// <summary>
        /// Scans the categories on the calling thread and returns the faulty entries, without
        /// those the scan exceptions name.
        /// </summary>
        public RegKeyExList Scan(IEnumerable<Category> categories, ScanExceptionList scanExceptionList)
        {
            // Published before scanning, so RegKeyExList holds partial results while a scan runs
            // and after a stop.
            RegKeyExList result = new RegKeyExList();
            RegKeyExList = result;
            // Without an exception list nothing is left out.
            List<ScanException> exceptions = scanExceptionList == null ? new List<ScanException>() : scanExceptionList.CompleteScanExceptionList;

            if (categories != null)
            {
                foreach (Category category in categories)
                {
                    // A null category ends the loop like a stop, so later categories are not
                    // scanned.
                    if (_stop || category == null)
                        break;

                    OnCurrentScanCategory(new CategoryEventArgs(category));
                    int errorCount = 0;
                    foreach (ScanPath scanPath in category.ScanPaths)
                    {
                        if (_stop)
                            break;
                        // Paths added without Category.Add get their category here.
                        if (scanPath.Category == null)
                            scanPath.Category = category;
                        try
                        {
                            // The using disposes the check on every exit, including continue and
                            // exceptions.
                            using (CheckBase check = CreateCheck(scanPath.CheckName))
                            {
                                if (check == null)
                                    continue;
                                // The handlers go on a check that lives only for this path, so
                                // they never accumulate.
                                check.Progress += (sender, e) => OnProgress(new ProcessEventArgs(e.Value, e.Maximum, e.Minimum));
                                check.CurrentScannedKey += (sender, e) =>
                                {
                                    if (ThrowCurrentScanedKeyEvent)
                                        OnCurrentScanedKey(e);
                                };

                                RegKeyExList found = check.Check(scanPath);
                                if (found == null)
                                    continue;
                                foreach (RegKeyEx regKeyEx in found)
                                {
                                    // Exceptions are filtered before counting, so errorCount
                                    // covers only reported entries.
                                    if (regKeyEx == null || IsScanException(regKeyEx, exceptions))
                                        continue;
                                    if (regKeyEx.Category == null)
                                        regKeyEx.Category = category;
                                    result.Add(regKeyEx);
                                    errorCount++;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception after Stop counts as a result of stopping: no error
                            // event is raised and the rest of the category's paths are skipped.
                            if (_stop)
                                break;
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                            OnRegistryAnalyseException(new RegistryExceptionEventArgs(ex, scanPath.RegistryMainKey, scanPath.StartSubKey));
                        }
                    }
                    // Raised for every category that was started, also one stopped partway, with
                    // its count so far.
                    OnFoundCategoryErrors(new CategoryErrorEventArgs(category, errorCount));
                }
            }

            OnFoundErrors(new RegKeyExListEventArgs(result));
            return result;
        }

        private CheckBase CreateCheck(string checkName)
        {
            // The checks poll this to end early when Stop is called.
            Func<bool> isStopped = () => _stop;
            switch (checkName)
            {
                case "CheckActiveXCOM": return new CheckActiveXCOM(isStopped);
                case "CheckAppSettings": return new CheckAppSettings(isStopped);
                case "CheckAutorun": return new CheckAutorun(isStopped);
                case "CheckFileTypes": return new CheckFileTypes(isStopped);
                case "CheckHardware": return new CheckHardware(isStopped);
                case "CheckHelpFiles": return new CheckHelpFiles(isStopped);
                case "CheckNetworkConnections": return new CheckNetworkConnections(isStopped);
                case "CheckProgressEntries": return new CheckProgressEntries(isStopped);
                case "CheckSharedFiles": return new CheckSharedFiles(isStopped);
                case "CheckShortCuts": return new CheckShortCuts(isStopped);
                case "CheckSoftware": return new CheckSoftware(isStopped);
                case "CheckStartmenu": return new CheckStartmenu(isStopped);
                // An unknown name gives null, and Scan then skips the path.
                default: return null;
            }
        }

        /// <summary>
        /// An exception names a key (and everything below it) or, with a value name, one value.
        /// </summary>
        private static bool IsScanException(RegKeyEx regKeyEx, List<ScanException> exceptions)
        {
            foreach (ScanException scanException in exceptions)
            {
                // Incomplete entries never match. An exception with an empty SubKey excludes
                // nothing.
                if (scanException == null || scanException.RegMainKey == null || regKeyEx.MainKey == null
                    || string.IsNullOrEmpty(scanException.SubKey) || regKeyEx.SubKey == null)
                    continue;
                // Hives are compared by key name, ignoring case.
                if (!string.Equals(scanException.RegMainKey.Name, regKeyEx.MainKey.Name, StringComparison.InvariantCultureIgnoreCase))
                    continue;
                // The exception matches its key and everything below it. "Software\Foo" matches
                // "Software\Foo\Bar" but not "Software\FooBar".
                string exceptionSubKey = scanException.SubKey.TrimEnd('\\');
                if (!regKeyEx.SubKey.Equals(exceptionSubKey, StringComparison.InvariantCultureIgnoreCase)
                    && !regKeyEx.SubKey.StartsWith(exceptionSubKey + @"\", StringComparison.InvariantCultureIgnoreCase))
                    continue;
                // Without a value name every entry under the key matches; otherwise the entry's
                // KeyName must match, ignoring case.
                if (string.IsNullOrEmpty(scanException.ValueName)
                    || string.Equals(scanException.ValueName, regKeyEx.KeyName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        #endregion

        #region backup, delete, restore

        /// <summary>
        /// Writes the entries marked for deletion to the backup file: a ".reg" file as a registry
        /// export, any other file as an XML rescue file. Keys are saved with all their values, so a
        /// restore brings them back. Returns false when the file could not be written.
        /// </summary>
        public bool BackupErrors(string fileName, BackupTypes backupType)
        {
            return BackupErrors(RegKeyExList, fileName, backupType);
        }

        public bool BackupErrors(RegKeyExList regKeyExList, string fileName, BackupTypes backupType)
        {
            // No file name gives false without raising RegistryAnalyseException.
            if (string.IsNullOrEmpty(fileName))
                return false;
            try
            {
                string directory = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                RegKeyExList backupList = new RegKeyExList();
                using (RegistryFunctions regFunc = new RegistryFunctions())
                {
                    if (regKeyExList != null)
                    {
                        foreach (RegKeyEx regKeyEx in regKeyExList)
                        {
                            // Only entries marked for deletion are saved.
                            if (regKeyEx == null || !regKeyEx.Delete)
                                continue;
                            // The key entry comes before its values, so RestoreErrors creates the
                            // key before setting them.
                            backupList.Add(regKeyEx);
                            // An entry with a KeyName is a single value. A key entry (KeyName
                            // null) also gets its values, subkeys included, each with the key's
                            // category, error type and package guid.
                            if (regKeyEx.KeyName != null || regKeyEx.MainKey == null)
                                continue;
                            RegKeyList values = regFunc.GetRegistryValues(regKeyEx.MainKey, regKeyEx.SubKey, true, false);
                            if (values == null)
                                continue;
                            foreach (RegKey value in values)
                                if (value != null && value.KeyName != null)
                                    backupList.Add(new RegKeyEx(value, regKeyEx.Category, true, regKeyEx.RegKeyErrorType, regKeyEx.PackageGuid));
                        }
                    }

                    // The extension is matched ignoring case. For .reg the result of Export is
                    // returned as it stands.
                    if (fileName.EndsWith(".reg", StringComparison.InvariantCultureIgnoreCase))
                    {
                        RegKeyList regKeyList = new RegKeyList();
                        regKeyList.AddRange(backupList);
                        return regFunc.Export(fileName, regKeyList);
                    }
                }

                // Any other extension is written as XML after the registry access is closed. A
                // write failure is caught below.
                backupList.Serialize(fileName);
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                // Raised without a registry key, since the failure concerns the file.
                OnRegistryAnalyseException(new RegistryExceptionEventArgs(ex));
                return false;
            }
        }

        /// <summary>Deletes the entries of the last scan that are marked for deletion.</summary>
        public int DeleteErrors()
        {
            return DeleteErrors(RegKeyExList);
        }

        /// <summary>
        /// Deletes the marked entries: an entry without value name is a whole key. Returns how
        /// many were deleted.
        /// </summary>
        public int DeleteErrors(RegKeyExList regKeyExList)
        {
            int deleted = 0;
            if (regKeyExList == null)
                return deleted;

            using (RegistryFunctions regFunc = new RegistryFunctions())
            {
                foreach (RegKeyEx regKeyEx in regKeyExList)
                {
                    // Unmarked entries and entries without hive or subkey are skipped and not
                    // counted.
                    if (regKeyEx == null || !regKeyEx.Delete || regKeyEx.MainKey == null || string.IsNullOrEmpty(regKeyEx.SubKey))
                        continue;
                    try
                    {
                        // KeyName null deletes the whole key with its subkeys. An empty KeyName is
                        // a value, the key's default value.
                        bool done = regKeyEx.KeyName == null
                            ? regFunc.DelRegistrySubKeys(regKeyEx.MainKey, regKeyEx.SubKey, true)
                            : regFunc.DelRegistryValue(regKeyEx.MainKey, regKeyEx.SubKey, regKeyEx.KeyName);
                        if (done)
                            deleted++;
                    }
                    catch (Exception ex)
                    {
                        // A failed delete is only traced and not counted, and the loop goes on.
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
            return deleted;
        }

        /// <summary>
        /// Writes the entries of a rescue file back: values are set again, keys created again.
        /// errorRegKeys gets the entries that could not be written.
        /// </summary>
        public bool RestoreErrors(RegKeyExList regKeyExList, out IList<RegKey> errorRegKeys)
        {
            // Never null, also when the input is null and false is returned.
            errorRegKeys = new List<RegKey>();
            if (regKeyExList == null)
                return false;

            using (RegistryFunctions regFunc = new RegistryFunctions())
            {
                foreach (RegKeyEx regKeyEx in regKeyExList)
                {
                    if (regKeyEx == null)
                        continue;
                    bool done = false;
                    try
                    {
                        // Entries without hive or subkey stay not done and are reported in
                        // errorRegKeys.
                        if (regKeyEx.MainKey != null && !string.IsNullOrEmpty(regKeyEx.SubKey))
                        {
                            if (regKeyEx.KeyName == null)
                            {
                                // CreateSubKey also opens an existing key. The handle is only
                                // needed to confirm success, so it is closed at once.
                                using (Microsoft.Win32.RegistryKey key = regKeyEx.MainKey.CreateSubKey(regKeyEx.SubKey))
                                    done = key != null;
                            }
                            else
                            {
                                done = regFunc.SetRegistryValue(regKeyEx);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                    if (!done)
                        errorRegKeys.Add(regKeyEx);
                }
            }
            // True only when every entry was written back.
            return errorRegKeys.Count == 0;
        }

        #endregion

        #region events

        /// <summary>
        /// All events are raised on the thread running Scan, which after Start is the scan thread,
        /// so UI handlers must marshal to their own thread.
        /// </summary>
        protected virtual void OnScanIsDone(EventArgs e)
        {
            ScanIsDone?.Invoke(this, e);
        }

        protected virtual void OnCurrentScanCategory(CategoryEventArgs e)
        {
            CurrentScanCategory?.Invoke(this, e);
        }

        protected virtual void OnFoundCategoryErrors(CategoryErrorEventArgs e)
        {
            FoundCategoryErrors?.Invoke(this, e);
        }

        protected virtual void OnFoundErrors(RegKeyExListEventArgs e)
        {
            FoundErrors?.Invoke(this, e);
        }

        protected virtual void OnCurrentScanedKey(StringReturnEventArgs e)
        {
            CurrentScanedKey?.Invoke(this, e);
        }

        protected virtual void OnProgress(ProcessEventArgs e)
        {
            Progress?.Invoke(this, e);
        }

        protected virtual void OnRegistryAnalyseException(RegistryExceptionEventArgs e)
        {
            RegistryAnalyseException?.Invoke(this, e);
        }

        #endregion

        public void Dispose()
        {
            // Only asks the scan to stop and does not wait for the thread to end.
            Stop();
            _isDisposed = true;
        }
    }
}
