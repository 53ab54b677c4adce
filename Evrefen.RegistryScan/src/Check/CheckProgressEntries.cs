/*
 * Scans one registry branch described by a ScanPath and collects values whose targets look missing
 * as RegKeyError entries marked for deletion. Check reads every value below the start key and
 * raises progress events. It skips listed exceptions and, for users in the Guest or User role,
 * HKEY_LOCAL_MACHINE and HKEY_CLASSES_ROOT keys. It then applies a rule chosen by the start key:
 * file-extension ProgIDs are looked up under HKEY_CLASSES_ROOT, while OpenSaveMRU values and App
 * Paths entries are tested against the file system through ExistFile and ExistDirectory. Findings
 * go into one lazily created error collection that is returned and kept across calls, and setting
 * StopSearch makes the scan throw internally, which ends it quietly with the results gathered so
 * far.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.RegistryScan.Data;

namespace Evrefen.RegistryScan.Check
{
    /// <summary>
    /// Check class for Software Progress Entires
    /// </summary>
    internal class CheckProgressEntries: ICheckKeys, IDisposable
    {
        #region Eventhandlers

        /// <summary>
        /// Raised once per scan with the number of values read, before any of them is examined.
        /// </summary>
        public event ProcessHandler MaximumKeys;
        /// <summary>
        /// Raised with the 1-based index of each value as the loop reaches it, before the stop
        /// check, so a stopped scan still reports the index it stopped at.
        /// </summary>
        public event ProcessHandler NextKey;
        /// <summary>
        /// In Check this is raised only when the current value has data, with that data as text;
        /// CheckSubKeyValues passes the parent subkey path instead.
        /// </summary>
        public event StringReturnEventHandler CurrentScannedKey;

        #endregion

        #region Properties

        /// <summary>
        /// Polled once per value in the loops and at the start of ExistFile and ExistDirectory;
        /// setting it true ends the scan early without discarding results.
        /// </summary>
        public bool StopSearch
        {
            get { return this._stopsearch; }
            set { this._stopsearch = value; }
        }

        /// <summary>
        /// The role is queried once and cached in _userrights, where 0 means not yet queried, since
        /// no WindowsBuiltInRole member has that value. Only Guest and User return false; any other
        /// role, such as Administrator or PowerUser, returns true.
        /// </summary>
        public bool UserRightsOK
        {
            get
            {
                //Current User Rights
                if (this._userrights == 0)
                {
                    this._userrights = this.oComputerInfo.GetUserRight();
                }

                //GUEST or USER = ERROR
                if (WindowsBuiltInRole.Guest == this._userrights || WindowsBuiltInRole.User == this._userrights)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Created on first use. Assigning null disposes the current instance; assigning another
        /// instance replaces it without disposing the old one.
        /// </summary>
        public RegistryFunctions oRegFunc
        {
            get
            {
                if (this._registryfunctions == null)
                {
                    this._registryfunctions = new RegistryFunctions();
                }

                return this._registryfunctions;
            }
            set
            {
                if (value == null && this._registryfunctions != null)
                {
                    this._registryfunctions.Dispose();
                }

                this._registryfunctions = value;
            }
        }

        /// <summary>
        /// Unlike the other setters, this one disposes the existing collection on every assignment,
        /// including a non-null one, so Dispose also disposes the collection last returned by
        /// Check.
        /// </summary>
        private RegKeyErrorCollection oRegKeyErrCol
        {
            get
            {
                if (this._regkeyerrcol == null)
                {
                    this._regkeyerrcol = new RegKeyErrorCollection();
                }

                return this._regkeyerrcol;
            }
            set
            {
                if (this._regkeyerrcol != null)
                {
                    this._regkeyerrcol.Dispose();
                    _regkeyerrcol = null;
                }

                this._regkeyerrcol = value;
            }
        }

        private FileFunctions oFileFunc
        {
            get
            {
                if (this._filefunc == null)
                {
                    this._filefunc = new FileFunctions();
                }

                return this._filefunc;
            }
            set
            {
                if (value == null && this._filefunc != null)
                {
                    this._filefunc.Dispose();
                }

                this._filefunc = value;
            }
        }

        /// <summary>
        /// Replaced by each Check call; the setter never disposes the previous ScanPath.
        /// </summary>
        private ScanPath oScanPath
        {
            get
            {
                if (this._scanpath == null)
                {
                    this._scanpath = new ScanPath();
                }

                return this._scanpath;
            }
            set { this._scanpath = value; }
        }

        private Computerinfo oComputerInfo
        {
            get
            {
                if (this._computerinfo == null)
                {
                    this._computerinfo = new Computerinfo();
                }

                return this._computerinfo;
            }
            set
            {
                if (value == null && this._computerinfo != null)
                {
                    this._computerinfo.Dispose();
                }

                this._computerinfo = value;
            }
        }

        /// <summary>
        /// Reloaded from the application start folder on every read, which Check does once per
        /// value; the list is not cached.
        /// </summary>
        private StringCollection ScanExceptionList
        {
            get
            {
                return ScanExceptions.GetList(Application.StartupPath);
            }
        }

        #endregion

        #region Constructor/Destructor/Dispose

        /// <summary>
        /// Standard Class Constructor
        /// </summary>
        /// <returns></returns>
        internal CheckProgressEntries()
        {
            // The logger is needed at once, because Check logs through it before any null test.
            this._logger = LogManager.GetLogger(typeof(CheckProgressEntries));
        }

        /// <summary>
        /// Releases all resources used by this instance
        /// </summary>
        public void Dispose()
        {
            // Each assignment of null goes through a setter, so the file, registry, error
            // collection and computer info helpers are disposed here, while the ScanPath is only
            // released. A later property read would lazily create fresh helpers.
            this.oFileFunc = null;
            this.oRegFunc = null;
            this.oRegKeyErrCol = null;
            this.oScanPath = null;
            this.oComputerInfo = null;
            // After this, methods that test _logger for null skip logging, but Check and ExistFile
            // call it directly at their start.
            this._logger = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// checks RegistryPath for unused KeyNames and / or KeyValues
        /// </summary>
        /// <param name="oScanPath">ScanPath object</param>
        /// <returns>RegKeyErrorCollection if references found, otherwise empty collection</returns>
        public RegKeyErrorCollection Check(ScanPath oScanPath)
        {
            RegKeyCollection RegKeyCol = null;
            int            iNextKey    = 0;
            // bExist starts true and is reset to true after each value, so a value is reported
            // only when a rule explicitly sets it false.
            bool           bExist      = true;

            try
            {
                this._logger.Info("Check ->");

                // Kept in a field because every RegKeyError built later takes its Name as
                // KeyTarget.
                this.oScanPath = oScanPath;

                // Reads every value below the start key, subkeys included (third argument true),
                // into one list that is disposed in finally.
                RegKeyCol = this.oRegFunc.GetRegistryValues(this.oScanPath.RegistryMainKey, this.oScanPath.StartSubKey, true);
                this.OnMaximumKeys(RegKeyCol.Count);

                this._logger.Debug("Keyliste eingelesen");

                foreach (RegKey oRegKey in RegKeyCol)
                {
                    iNextKey++;
                    this.OnNextKey(iNextKey);

                    // Stopping is signalled by a NullReferenceException carrying a localized
                    // message; the matching catch below logs it at debug level and the method
                    // returns what was collected so far.
                    if (this.StopSearch)
                    {
                        throw new NullReferenceException(Language.GetString(10053));
                    }

                    // The lookup string is the lowercased hive name and subkey, e.g.
                    // hkey_current_user\software\x. StringCollection.IndexOf compares exactly, so
                    // only a lowercase entry for that very key matches, not one for a parent key.
                    if (ScanExceptionList.IndexOf(string.Format("{0}\\{1}", oRegKey.MainKey.Name.ToLower(), oRegKey.SubKey.ToLower())) > -1)
                    {
                        continue;
                    }

                    //Check only if UserRights are ok
                    if (!this.UserRightsOK)
                    {
                        // For users with limited rights, values under HKEY_LOCAL_MACHINE and
                        // HKEY_CLASSES_ROOT are skipped, so they are neither checked nor reported.
                        if (oRegKey.MainKey == Registry.LocalMachine || oRegKey.MainKey == Registry.ClassesRoot)
                        {
                            continue;
                        }
                    }

                    // DoEvents
                    Application.DoEvents();

                    //Call OnCurrentScannedKey Event
                    if (this.CurrentScannedKey != null && oRegKey.KeyValue != null)
                    {
                        this.OnCurrentScannedKey(new StringReturnEventArgs(oRegKey.KeyValue.ToString()));
                    }

                    //Fileext
                    if (this.oScanPath.StartSubKey.ToLower().IndexOf("fileexts") != -1)
                    {
                        // A ProgID value is valid when HKEY_CLASSES_ROOT has a key of that name; a
                        // ProgID value with no data counts as missing.
                        if (oRegKey.KeyName != null && oRegKey.KeyName.ToLower().CompareTo("progid") == 0)
                        {
                            if (oRegKey.KeyValue != null)
                            {
                                bExist = this.oRegFunc.ExistRegistryKeyName(Registry.ClassesRoot, oRegKey.KeyValue.ToString());
                            }
                            else
                            {
                                bExist = false;
                            }
                        }
                        else
                        {
                            // Inside OpenWithProgids each value name is a ProgID. One missing from
                            // HKEY_CLASSES_ROOT does not set bExist; instead the whole extension
                            // key is added directly.
                            if (oRegKey.KeyName != null && oRegKey.SubKey.ToLower().IndexOf("openwithprogids") != -1)
                            {
                                if (!this.oRegFunc.ExistRegistryKeyName(Registry.ClassesRoot, oRegKey.KeyName))
                                {
                                    // The parent is cut just before \openwithprogids, e.g.
                                    // ...\FileExts\.abc\OpenWithProgids gives ...\FileExts\.abc.
                                    // All values under it, subkeys included, are added, and each
                                    // further missing ProgID in the same list adds them again.
                                    this.AddToRegKeyCol(oRegKey.MainKey, oRegKey.SubKey.Substring(0, oRegKey.SubKey.ToLower().IndexOf("\\openwithprogids")), true);
                                }
                            }
                        }
                    }
                        //OpenSaveMRU
                    else
                    {
                        if (this.oScanPath.StartSubKey.ToLower().IndexOf("opensavemru") != -1)
                        {
                            // Only values inside a child of OpenSaveMRU are checked; a subkey path
                            // ending in ...\OpenSaveMRU itself lacks the trailing backslash and is
                            // skipped.
                            if (oRegKey.SubKey.ToLower().IndexOf("opensavemru\\") == -1)
                            {
                                continue;
                            }

                            // The MRUList value and values without data keep bExist true and are
                            // never reported; every other value is treated as a file path.
                            if (oRegKey.KeyValue != null && oRegKey.KeyName.ToLower().CompareTo("mrulist") != 0)
                            {
                                if (oRegKey.KeyValue != null)
                                {
                                    bExist = this.ExistFile(oRegKey.KeyValue.ToString());
                                }
                                else
                                {
                                    bExist = false;
                                }
                            }
                        }
                        else
                        {
                            //App Paths
                            if (this.oScanPath.StartSubKey.ToLower().IndexOf("app paths") != -1)
                            {
                                // The unnamed default value of an App Paths entry holds the
                                // program path and is checked with ExistFile; a null value leaves
                                // bExist true.
                                if (oRegKey.KeyName == null || oRegKey.KeyName == "")
                                {
                                    if (oRegKey.KeyValue != null)
                                    {
                                        if (oRegKey.KeyValue != null)
                                        {
                                            bExist = this.ExistFile(oRegKey.KeyValue.ToString());
                                        }
                                        else
                                        {
                                            bExist = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // A value named Path can hold several folders separated by
                                    // semicolons and goes to ExistDirectory; other named values
                                    // are not checked.
                                    if (oRegKey.KeyName != null && oRegKey.KeyName.ToLower().CompareTo("path") == 0)
                                    {
                                        if (oRegKey.KeyValue != null)
                                        {
                                            bExist = this.ExistDirectory(oRegKey.KeyValue.ToString());
                                        }
                                        else
                                        {
                                            bExist = false;
                                        }
                                    }
                                }


                                // Values sitting directly on the App Paths key itself are never
                                // reported, whatever the checks above found.
                                if (oRegKey.SubKey.ToLower().EndsWith("app paths"))
                                {
                                    bExist = true;
                                }
                            }
                            else
                            {
                                // ERROR
                                bExist = false;
                            }
                        }
                    }

                    // Each reported value is copied into a RegKeyError flagged for deletion and
                    // tagged with the scan path's name.
                    if (!bExist)
                    {
                        RegKeyError oRegKErr = new RegKeyError();

                        // DoEvents
                        Application.DoEvents();

                        oRegKErr.KeyName = oRegKey.KeyName;
                        oRegKErr.Delete = true;
                        oRegKErr.KeyTarget = this.oScanPath.Name;
                        oRegKErr.KeyType = oRegKey.KeyType;
                        oRegKErr.KeyValue = oRegKey.KeyValue;
                        oRegKErr.MainKey = oRegKey.MainKey;
                        oRegKErr.SubKey = oRegKey.SubKey;

                        this.oRegKeyErrCol.Add(oRegKErr);
                    }

                    // Reset so the next value starts from the assumption that it exists.
                    bExist = true;
                }

                // DoEvents
                Application.DoEvents();
            }
                //catch deleted KeyNames e.g. if HKEY_CURRENT_USER Key... deleted
            catch (ObjectDisposedException ex)
            {
                // A disposed registry handle ends the scan quietly; values already reported stay
                // in the collection.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            catch (NullReferenceException ex)
            {
                // This handler also receives the stop request thrown inside the loop.
                if (this._logger != null)
                {
                    this._logger.Debug("Check", ex);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged and ends the scan, which still returns what was
                // found.
                if (this._logger != null)
                {
                    this._logger.Info("Check", ex);
                }
            }
            finally
            {
                if(RegKeyCol != null)
                {
                    RegKeyCol.Dispose();
                    RegKeyCol = null;
                }
            }

            if (this._logger != null)
            {
                this._logger.Info("Check <-");
            }

            // The same collection instance is returned on every call and is never cleared here, so
            // a second Check on this object returns the first call's results plus the new ones.
            return this.oRegKeyErrCol;
        }

        /// <summary>
        /// Check SubKeyValues
        /// </summary>
        /// <param name="RegKeyCol">RegKeyCollection</param>
        /// <returns>Void</returns>
        private void CheckSubKeyValues(RegKeyCollection RegKeyCol)
        {
            RegKeyCollection RegKeyColTemp = null;

            int iNextKey = 0;

            try
            {
                this._logger.Info("CheckSubKeyNames ->");

                //set max value of progress bar
                this.OnMaximumKeys(RegKeyCol.Count);

                // Unlike Check, no existence test is made: every value in RegKeyCol is reported
                // or, when SearchSubFoldes is set, every value found below its subkey.
                foreach (RegKey oRegKey in RegKeyCol)
                {
                    iNextKey ++;
                    this.OnNextKey(iNextKey);

                    if (this.StopSearch)
                    {
                        this._logger.Debug("User stop");

                        throw new NullReferenceException(Language.GetString(10053));
                    }

                    // Only HKEY_LOCAL_MACHINE is skipped for limited users here; HKEY_CLASSES_ROOT
                    // values are still reported.
                    if (!this.UserRightsOK && oRegKey.MainKey == Registry.LocalMachine)
                    {
                        continue;
                    }

                    // DoEvents
                    Application.DoEvents();

                    // Uses whatever ScanPath Check last stored, or a new default one created by
                    // the getter.
                    if (this.oScanPath.SearchSubFoldes)
                    {
                        // Re-reads the key with its subkeys; the temporary list is disposed after
                        // its values are added.
                        RegKeyColTemp = this.oRegFunc.GetRegistryValues(oRegKey.MainKey, oRegKey.SubKey, true);

                        foreach (RegKey oRegKeyTemp in RegKeyColTemp)
                        {
                            // The progress text is the outer key's subkey for every inner value.
                            this.OnCurrentScannedKey(new StringReturnEventArgs(oRegKey.SubKey));

                            RegKeyError oRegKErr = new RegKeyError();

                            // DoEvents
                            Application.DoEvents();

                            oRegKErr.KeyName = oRegKeyTemp.KeyName;
                            oRegKErr.Delete = true;
                            oRegKErr.KeyTarget = this.oScanPath.Name;
                            oRegKErr.KeyType = oRegKeyTemp.KeyType;
                            oRegKErr.KeyValue = oRegKeyTemp.KeyValue;
                            oRegKErr.MainKey = oRegKeyTemp.MainKey;
                            oRegKErr.SubKey = oRegKeyTemp.SubKey;

                            this.oRegKeyErrCol.Add(oRegKErr);
                        }

                        if (RegKeyColTemp != null)
                        {
                            RegKeyColTemp.Dispose();
                            RegKeyColTemp = null;
                        }
                    }
                    else
                    {
                        RegKeyError oRegKErr = new RegKeyError();

                        // DoEvents
                        Application.DoEvents();

                        oRegKErr.KeyName = oRegKey.KeyName;
                        oRegKErr.Delete = true;
                        oRegKErr.KeyTarget = this.oScanPath.Name;
                        oRegKErr.KeyType = oRegKey.KeyType;
                        oRegKErr.KeyValue = oRegKey.KeyValue;
                        oRegKErr.MainKey = oRegKey.MainKey;
                        oRegKErr.SubKey = oRegKey.SubKey;

                        this.oRegKeyErrCol.Add(oRegKErr);
                    }
                }

                // DoEvents
                Application.DoEvents();
            }
                //catch deleted KeyNames e.g. if HKEY_CURRENT_USER Key... deleted
            catch (ObjectDisposedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            catch (NullReferenceException ex)
            {
                if (this._logger != null)
                {
                    this._logger.Debug("CheckSubKeyNames", ex);
                }
            }
            catch (Exception ex)
            {
                this._logger.Info("CheckSubKeyValues", ex);
            }
            finally
            {
                // The collection passed in is disposed here, so the caller must not use it after
                // this call.
                if(RegKeyCol != null)
                {
                    RegKeyCol.Dispose();
                    RegKeyCol = null;
                }
            }

            if (this._logger != null)
            {
                this._logger.Info("CheckSubKeyNames <-");
            }
        }

        /// <summary>
        /// Check if File exist
        /// </summary>
        /// <param name="filePath">string</param>
        /// <returns>bool</returns>
        private bool ExistFile(string filePath)
        {
            // Function defaults to TRUE
            bool bRet = true;

            try
            {
                //check for null
                if (filePath == null || filePath.CompareTo("") == 0)
                {
                    // A null or empty path counts as missing, before any logging.
                    return false;
                }

                this._logger.Info("ExistFile ->");

                if (this.StopSearch)
                {
                    // The stop request is caught by the NullReferenceException handler below,
                    // which returns true so the current value is not reported.
                    throw new NullReferenceException(Language.GetString(10053));
                }

                this._logger.Info("File: " + filePath);

                // Quotes are removed first, so "C:\Program Files\App\app.exe" /x becomes
                // C:\Program Files\App\app.exe /x.
                filePath = filePath.Replace("\"", "");

                if (filePath.IndexOf(":\\") != -1)
                {
                    // Text before the drive letter is dropped. In rundll32.exe C:\x\y.dll the :\
                    // is at index 14, so the substring starts at 13 and runs to the end, giving
                    // C:\x\y.dll.
                    if (filePath.IndexOf(":\\") > 1)
                    {
                        filePath = filePath.Substring(filePath.IndexOf(":\\") - 1, filePath.Length - filePath.IndexOf(":\\") + 1);
                    }

                    // Trailing arguments are cut at the last space when that space follows the
                    // last dot, so C:\Program Files\App\app.exe /x loses the /x part.
                    if (filePath.LastIndexOf('.') < filePath.LastIndexOf(' '))
                    {
                        filePath = filePath.Substring(0, filePath.LastIndexOf(' '));
                    }
                }
                else
                {
                    if (filePath.IndexOf(":\\") != -1)
                    {
                        filePath = filePath.Substring(filePath.IndexOf("\\\\") - 1, filePath.LastIndexOf('.') + 4);
                    }
                    else
                    {
                        // A value with no :\, such as a bare file name, leaves bRet false, so the
                        // caller reports it as missing.
                        bRet = false;
                    }
                }

                // Repeated on the shortened path. In the example, the only space left lies before
                // .exe, so nothing more is cut. With no space at all, LastIndexOf returns -1 and
                // the path stays unchanged.
                if (filePath.LastIndexOf('.') < filePath.LastIndexOf(' '))
                {
                    filePath = filePath.Substring(0, filePath.LastIndexOf(' '));
                }

                if (bRet)
                {
                    // Only drive paths reach the file system. The path is lowercased and trailing
                    // spaces trimmed, then tested as a file and, failing that, as a folder, so a
                    // value naming a directory also counts as existing.
                    filePath = filePath.ToLower().TrimEnd(' ');

                    this._logger.Debug("File: " + filePath);

                    bRet = this.oFileFunc.FileExists(filePath);

                    if (!bRet)
                    {
                        bRet = Directory.Exists(filePath);
                    }
                }

                this._logger.Debug("is_exist: " + bRet.ToString());

                // DoEvents
                Application.DoEvents();

            }
                //catch deleted KeyNames e.g. if HKEY_CURRENT_USER Key... deleted
            catch (ObjectDisposedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                bRet = true;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                this._logger.Debug("ExistFile", ex);

                // A path that makes one of the Substring calls above fail is treated as existing,
                // so it is not reported.
                bRet = true;
            }
            catch (NullReferenceException ex)
            {
                this._logger.PermanentLog("ExistFile", ex);

                // This case includes the stop request; the value is treated as existing.
                bRet = true;
            }
            catch (Exception ex)
            {
                // Any other exception leaves bRet as it stood: true, unless the bare-name case had
                // already set it false.
                this._logger.Info("ExistFile", ex);
            }

            if (this._logger != null)
            {
                this._logger.Info("ExistFile <-");
            }

            // End Function
            return bRet;
        }

        /// <summary>
        /// Check if Directory or File exist
        /// </summary>
        /// <param name="path">string</param>
        /// <returns>bool</returns>
        private bool ExistDirectory(string path)
        {
            // Function defaults to FALSE
            bool bRet = false;
            string[] arrpath = null;

            try
            {
                //check for null
                if (path == null || path.Equals(string.Empty))
                {
                    // An empty or null Path value counts as missing.
                    return false;
                }

                this._logger.Info("ExistDirectory ->");

                if (this.StopSearch)
                {
                    throw new NullReferenceException(Language.GetString(10053));
                }

                // Doubled backslashes are collapsed and quotes removed before the value is split
                // into semicolon-separated entries.
                path = path.Replace(@"\\", @"\");
                path = path.Replace("\"", "");

                arrpath = path.Split(';');

                // bRet is overwritten for each non-empty entry, so the result is that of the last
                // one. If C:\a exists, C:\a;C:\missing gives false, C:\missing;C:\a gives true,
                // and a trailing semicolon is ignored.
                foreach (string p in arrpath)
                {
                    if(p != string.Empty)
                    {
                        this._logger.Debug("Path: " + p);

                        // Each entry may name either a file or a folder.
                        bRet = this.oFileFunc.FileExists(p);

                        if (!bRet)
                        {
                            bRet = Directory.Exists(p);
                        }

                        this._logger.Debug("is_exist: " + bRet.ToString());
                    }
                }

                // DoEvents
                Application.DoEvents();

            }
                //catch deleted KeyNames e.g. if HKEY_CURRENT_USER Key... deleted
            catch (ObjectDisposedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                bRet = true;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                this._logger.Debug("ExistDirectory", ex);

                bRet = true;
            }
            catch (NullReferenceException ex)
            {
                this._logger.Debug("ExistDirectory", ex);

                bRet = true;
            }
            catch (Exception ex)
            {
                this._logger.Info("ExistDirectory", ex);

                // Unlike ExistFile, every caught exception here, including a stop request, makes
                // the value count as existing.
                bRet = true;
            }
            finally
            {
                arrpath = null;
            }

            if (this._logger != null)
            {
                this._logger.Info("ExistDirectory <-");
            }

            // End Function
            return bRet;
        }

        /// <summary>
        /// Adds querried Keys to RegKeyCol
        /// </summary>
        /// <param name="MainKey">MainKey</param>
        /// <param name="SubKey">SubKey</param>
        /// <param name="SearchSubKeys">Search in Subkeys</param>
        /// <returns>void</returns>
        private void AddToRegKeyCol(RegistryKey MainKey, string SubKey, bool SearchSubKeys)
        {
            RegKeyCollection RegKeyCol = null;

            try
            {
                // Reads the values of the given key, and of its subkeys when SearchSubKeys is
                // true, and reports every one without any existence test.
                RegKeyCol = this.oRegFunc.GetRegistryValues(MainKey, SubKey, SearchSubKeys);

                foreach (RegKey oRegKeyTemp in RegKeyCol)
                {
                    RegKeyError oRegKErr = new RegKeyError();

                    // DoEvents
                    Application.DoEvents();

                    oRegKErr.KeyName = oRegKeyTemp.KeyName;
                    oRegKErr.Delete = true;
                    oRegKErr.KeyTarget = this.oScanPath.Name;
                    oRegKErr.KeyType = oRegKeyTemp.KeyType;
                    oRegKErr.KeyValue = oRegKeyTemp.KeyValue;
                    oRegKErr.MainKey = oRegKeyTemp.MainKey;
                    oRegKErr.SubKey = oRegKeyTemp.SubKey;

                    this.oRegKeyErrCol.Add(oRegKErr);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed; entries added before it remain in the error
                // collection.
                this._logger.Info("AddToRegKeyCol", ex);
            }
            finally
            {
                if(RegKeyCol != null)
                {
                    RegKeyCol.Dispose();
                }

                RegKeyCol = null;
            }
        }

        #endregion

        #region Member

        private Evrefen.Common.Logging.Log _logger = null;

        private bool _stopsearch = false;

        private RegistryFunctions _registryfunctions = null;

        private RegKeyErrorCollection _regkeyerrcol = null;

        private FileFunctions _filefunc = null;

        private ScanPath _scanpath = null;

        private Computerinfo _computerinfo = null;

        /// <summary>
        /// 0 marks the role as not yet queried; UserRightsOK fills it on the first read.
        /// </summary>
        private WindowsBuiltInRole _userrights = 0;

        /// <summary>
        /// Raises CurrentScannedKey with this instance as sender, and only when a handler is
        /// attached.
        /// </summary>
        protected void OnCurrentScannedKey(StringReturnEventArgs e)
        {
            if (this.CurrentScannedKey != null)
            {
                this.CurrentScannedKey(this, e);
            }
        }

        /// <summary>
        /// The progress events carry only the number, with no sender.
        /// </summary>
        protected void OnMaximumKeys(int value)
        {
            if (this.MaximumKeys != null)
            {
                this.MaximumKeys(value);
            }
        }

        protected void OnNextKey(int value)
        {
            if (this.NextKey != null)
            {
                this.NextKey(value);
            }
        }

        #endregion
    }
}
