/*
 * Scans registry locations left behind by installed software and collects entries whose referenced
 * file, folder or installer record is no longer there. Check walks the keys that a ScanPath lists
 * and picks a handler by the subkey path: uninstall entries, Installer UserData components and
 * patches, Installer UpgradeCodes, Updates entries or Installer Folders. All handlers share the
 * lazily created registry and file helpers, the StopSearch flag and one error collection. Each
 * missing target adds RegKeyError items marked for deletion to that collection. Progress is
 * reported through the MaximumKeys, NextKey and CurrentScannedKey events, and Dispose releases the
 * helpers, including the collection that Check returned.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.RegistryScan.Data;
using Evrefen.Common;
using Evrefen.Common.Enumerations;

namespace Evrefen.RegistryScan.Check
{
    /// <summary>
    /// Zusammenfassende Beschreibung für CheckSoftware.
    /// </summary>
    internal class CheckSoftware : ICheckKeys, IDisposable
    {
        /// <summary>
        /// Progress pair: MaximumKeys announces how many steps an inner loop will take, and NextKey
        /// reports the current step number within that loop.
        /// </summary>
        public event ProcessHandler MaximumKeys;
        public event ProcessHandler NextKey;

        /// <summary>
        /// Carries the path, value or name being tested at the moment, for display while the scan
        /// runs.
        /// </summary>
        public event StringReturnEventHandler CurrentScannedKey;

        private Evrefen.Common.Logging.Log _logger;

        /// <summary>
        /// Polled inside Check, CheckInstallerComponents, ExistFile and ExistDirectory. When it is
        /// set, those methods throw a NullReferenceException that carries the localized abort
        /// message, and the catch blocks turn it into an early end of the scan.
        /// </summary>
        private bool _stopsearch = false;
        public bool StopSearch
        {
            get { return this._stopsearch; }
            set { this._stopsearch = value; }
        }

        private RegistryFunctions _registryfunctions;
		/// <summary>
		/// Created on first read. Assigning null disposes the current instance, but a later read
		/// creates a fresh one, so Dispose does not stop further use.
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

        private RegKeyErrorCollection _regkeyerrcol;
		/// <summary>
		/// Unlike the other setters, this one disposes the previous collection on any assignment,
		/// not just on null. Check never resets the collection, so the results of repeated Check
		/// calls on one instance accumulate in it.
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
                    this._regkeyerrcol = null;
				}
                this._regkeyerrcol = value;
			}
		}

		private FileFunctions _filefunc;
		/// <summary>
		/// Same lazy pattern as oRegFunc: assigning null disposes the current FileFunctions
		/// instance.
		/// </summary>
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

        private ScanPath _scanpath;
        /// <summary>
        /// The setter only replaces the reference and never disposes. Check assigns the caller's
        /// ScanPath here, and its Name becomes the KeyTarget of every error.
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
            set
            {
                this._scanpath = value;
            }
        }

        private Computerinfo _computerinfo;
        /// <summary>
        /// Lazily created. It is only used to query the current user's built-in role for
        /// UserRightsOK.
        /// </summary>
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

        private WindowsBuiltInRole _userrights;
        /// <summary>
        /// False for the Guest and User roles and true for every other role. Check uses it to skip
        /// LocalMachine keys for restricted users.
        /// </summary>
        public bool UserRightsOK
        {
            get
            {
                // The enum's default value marks "not queried yet", so GetUserRight runs on first
                // access and its result is cached. If GetUserRight itself returns the default
                // value, it is asked again on every access.
                if (this._userrights == new WindowsBuiltInRole())
                {
                    this._userrights = this.oComputerInfo.GetUserRight();
                }
                if (this._userrights == WindowsBuiltInRole.Guest || this._userrights == WindowsBuiltInRole.User)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Each access calls ScanExceptions.GetList again with the application folder. Callers
        /// compare it against lowercase "rootname\subkey" strings built from RegistryKey.Name and
        /// the subkey.
        /// </summary>
        private StringCollection ScanExceptionList
        {
            get
            {
                return ScanExceptions.GetList(Application.StartupPath);
            }
        }
        #region events
        /// <summary>
        /// CrurrentSearchKey, löst das EventCurrentSearchKey aus
        /// </summary>
        /// <param name="e">String in StringArgs</param>
        protected void OnCurrentScannedKey(StringReturnEventArgs e)
        {
            // Copies nothing; a handler removed between the null test and the call is not guarded
            // against. With no subscribers, raising is skipped.
            if (this.CurrentScannedKey != null)
                this.CurrentScannedKey(this, e);
        }

        /// <summary>
        /// löst das EventMaximumKeys aus
        /// </summary>
        /// <param name="value">den ermittelten maximalwert an erforderlichen durchläufen
        /// der aktuellen anfrage</param>
        protected void OnMaximumKeys(int value)
        {
            if (this.MaximumKeys != null)
                this.MaximumKeys(value);
        }

        /// <summary>
        /// löst das EventNextKey aus
        /// </summary>
        /// <param name="value"> Ist gleichzusetzen mit dem momentanen durchlauf des Vorganges</param>
        protected void OnNextKey(int value)
        {
            if (this.NextKey != null)
                this.NextKey(value);
        }
        #endregion

		/// <summary>
		/// benötigter Konstruktor.
		/// </summary>
		internal CheckSoftware()
		{
            // Only the logger is set up here; all helper objects are created on first use through
            // their properties.
            this._logger = LogManager.GetLogger(typeof(CheckSoftware));
		}

		/// <summary>
		/// aufzuräumende Ressourcen bereinigen.
		/// </summary>
		~CheckSoftware()
		{
            // The finalizer runs the same Dispose. That Dispose releases the helper objects; the
            // error collection is detached first because the caller may still hold it.
            this._regkeyerrcol = null;
            this.Dispose();
		}

		#region Component Designer generierter Code

        /// <summary>
        /// Nulls every helper through its property, so each setter's dispose rule applies. After
        /// this the logger is gone, and methods that use _logger without a null check would fail.
        /// </summary>
        public void Dispose()
        {
            this.oFileFunc = null;
            this.oRegFunc = null;
            // Setting this to null disposes the collection that Check returned (except when the
            // finalizer detached it first), so a caller must finish with the results before
            // calling Dispose.
            this.oRegKeyErrCol = null;
            this.oScanPath = null;
            this.oComputerInfo = null;
            this._logger = null;
        }

        /// <summary>
        /// ermittelt alle nicht mehr benötigten Registry-Einträge
        /// </summary>
        /// <returns>Collection von RegistryIntegrity-Einträgen</returns>
        public RegKeyErrorCollection Check(ScanPath oScanPath)
        {
            RegKeyCollection oMainRegKeyCol = null;
            RegKeyCollection oRegKeyCol = null;
            RegKeyCollection oCurKeyValues = null;
            RegKeyCollection oErrKeyCol = null;

            // is_exist is true whenever a new top-level key starts, because every branch that sets
            // it false sets it back to true after flagging. The Counter is shared by the progress
            // loops.
            int Counter = 0;
            bool is_exist = true;
            object KeyValue = null;
            object FriendlyName = null;
            object LocalPackage = null;
            string[] CurRegKeyNames = null;
            bool FoundProduct = false;

            try
            {
                this._logger.Info("Check ->");
                this.oScanPath = oScanPath;
                // Top-level key list for this scan path. The finally block disposes it whatever
                // happens inside the loop.
                oMainRegKeyCol = this.oRegFunc.GetRegistrySubKeyNames(this.oScanPath.RegistryMainKey, this.oScanPath.StartSubKey, this.oScanPath.SearchSubFoldes);
                this._logger.Debug("Keyliste eingelesen");
                foreach (RegKey oMainRegKey in oMainRegKeyCol)
                {
                    // The exception is caught by the NullReferenceException handler below, which
                    // only logs it, so a stop returns the partial results.
                    if (this.StopSearch)
                    {
                        this._logger.Debug("User stop");
                        throw new NullReferenceException(Language.GetString(Messages.ABORTED_BY_USER));
                    }
                    // Exception entries must be lowercase "rootname\subkey" strings for IndexOf to
                    // match, e.g. "hkey_local_machine\software\...".
                    if (this.ScanExceptionList.IndexOf(string.Format("{0}\\{1}", oMainRegKey.MainKey.Name.ToLower(), oMainRegKey.SubKey.ToLower())) > -1)
                    {
                        continue;
                    }

                    // Restricted users cannot change LocalMachine keys, so those keys are not
                    // examined at all for them.
                    if ((!this.UserRightsOK) && (oMainRegKey.MainKey == Registry.LocalMachine))
                    {
                        continue;
                    }
                    // Lets queued window messages be processed, such as a UI action that sets
                    // StopSearch, while this loop runs.
                    Application.DoEvents();
                        // The branches are tested in this order, and the first subkey pattern that
                        // matches decides how the key is handled; keys that match none are passed
                        // over.
                        if (oMainRegKey.SubKey.ToLower().IndexOf(@"currentversion\uninstall") != -1)
                    {
                        KeyValue = null;
                        // KeyValue is the uninstall command and FriendlyName the display name. A
                        // missing UninstallString leaves is_exist true, so the entry is not
                        // flagged.
                        KeyValue = this.oRegFunc.GetRegistryValue(oMainRegKey.MainKey, oMainRegKey.SubKey, "UninstallString");
                        FriendlyName = this.oRegFunc.GetRegistryValue(oMainRegKey.MainKey, oMainRegKey.SubKey, "DisplayName");
                        if (KeyValue != null)
                        {
                            this._logger.Debug("Key: " + KeyValue.ToString());
                            // Commands through msilauncher are tested by the launcher executable's
                            // path, rebuilt from the text before its arguments.
                            if (KeyValue.ToString().IndexOf("msilauncher", StringComparison.CurrentCultureIgnoreCase) != -1)
                            {
                                OnCurrentScannedKey(new StringReturnEventArgs(KeyValue.ToString()));
                                string PathLine = string.Empty;

                                if (KeyValue.ToString().IndexOf("msilauncher ", StringComparison.CurrentCultureIgnoreCase) != -1)
                                {
                                    // Example: "C:\x\msilauncher /x" finds "msilauncher " at index
                                    // 5, keeps the first 5+11=16 characters "C:\x\msilauncher" and
                                    // appends ".exe".
                                    PathLine = KeyValue.ToString().Substring(0, KeyValue.ToString().IndexOf("msilauncher ", StringComparison.CurrentCultureIgnoreCase) + ("msilauncher").Length) + ".exe";
                                }
                                else if (KeyValue.ToString().IndexOf("msilauncher.exe", StringComparison.CurrentCultureIgnoreCase) != -1)
                                {
                                    // Here the command already names "msilauncher.exe", so the
                                    // text is cut just after that name and any arguments are
                                    // dropped.
                                    PathLine = KeyValue.ToString().Substring(0, KeyValue.ToString().IndexOf("msilauncher.exe", StringComparison.CurrentCultureIgnoreCase) + ("msilauncher.exe").Length);
                                }
                                else
                                {
                                    // msilauncher appears with neither a trailing space nor
                                    // ".exe", so there is no path to test and the entry is skipped
                                    // unflagged.
                                    is_exist = true;
                                    continue;
                                }
                                is_exist = this.ExistFile(PathLine);
                            }
                            else if (KeyValue.ToString().IndexOf("msiexec", StringComparison.CurrentCultureIgnoreCase) == -1)
                            {
                                // Commands that do not mention msiexec are treated as a direct
                                // file command line and handed whole to ExistFile for parsing.
                                OnCurrentScannedKey(new StringReturnEventArgs(KeyValue.ToString()));
                                is_exist = this.ExistFile(KeyValue.ToString());
                            } else
                            {
                                // Commands that mention msiexec are resolved through the Installer
                                // UserData products data of the same root key: the search stops at
                                // the first value that matches the display name or the full
                                // uninstall command.
                                FoundProduct = false;
                                oRegKeyCol = this.oRegFunc.GetRegistrySubKeyNames(oMainRegKey.MainKey, @"Software\Microsoft\Windows\CurrentVersion\Installer\UserData", true, "products", 0, 8);
                                // One progress step per products subkey found; Counter restarts at
                                // zero for this search.
                                OnMaximumKeys(oRegKeyCol.Count);
                                Counter = 0;
                                foreach (RegKey CurRegKey in oRegKeyCol)
                                {
                                    Counter++;
                                    OnNextKey(Counter);
                                    if (this.ScanExceptionList.IndexOf(string.Format("{0}\\{1}", CurRegKey.MainKey.Name.ToLower(), CurRegKey.SubKey.ToLower())) > -1)
                                    {
                                        continue;
                                    }
                                    oCurKeyValues = this.oRegFunc.GetRegistryValues(CurRegKey.MainKey, CurRegKey.SubKey, true);
                                    foreach (RegKey TempRegKey in oCurKeyValues)
                                    {
                                        OnCurrentScannedKey(new StringReturnEventArgs(TempRegKey.KeyName));
                                        if (TempRegKey.KeyValue == null)
                                        {
                                            continue;
                                        }
                                        if (this.ScanExceptionList.IndexOf(string.Format("{0}\\{1}", TempRegKey.MainKey.Name.ToLower(), TempRegKey.SubKey.ToLower())) > -1)
                                        {
                                            continue;
                                        }
                                        // Uses the last ten characters of the display name,
                                        // lowercased, or the whole name when it is ten or shorter.
                                        // Example: "Example Product Suite" (21 characters) gives
                                        // Substring(11) = "duct suite", which must appear
                                        // somewhere in a value.
                                        string FriendlyName1 = FriendlyName == null ? null : (FriendlyName.ToString().Length > 10 ? FriendlyName.ToString().Substring(FriendlyName.ToString().Length - 10).ToLower() : FriendlyName.ToString().ToLower());
                                        if (FriendlyName != null && TempRegKey.KeyValue.ToString().ToLower().IndexOf(FriendlyName1) != -1)
                                        {
                                            is_exist = true;
                                            FoundProduct = true;
                                            break;
                                        }
                                        // An exact, case-insensitive match with the uninstall
                                        // command makes the cached installer package decide: the
                                        // entry exists only if the LocalPackage file is there.
                                        if (TempRegKey.KeyValue.ToString().ToLower().CompareTo(KeyValue.ToString().ToLower()) == 0)
                                        {
                                            // LocalPackage is read from the matching value's
                                            // subkey but under the uninstall entry's root key. If
                                            // it is missing, the search goes on with the next
                                            // value.
                                            LocalPackage = this.oRegFunc.GetRegistryValue(oMainRegKey.MainKey, TempRegKey.SubKey, "LocalPackage");
                                            if (LocalPackage != null)
                                            {
                                                OnCurrentScannedKey(new StringReturnEventArgs(LocalPackage.ToString()));
                                                is_exist = this.ExistFile(LocalPackage.ToString());
                                                FoundProduct = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Cleared after each products subkey, so the next subkey's
                                    // values start in an empty list.
                                    if (oCurKeyValues != null)
                                    {
                                        oCurKeyValues.Clear();
                                    }
                                    if (FoundProduct)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        // A missing target is forgiven when the entry is marked SystemComponent=1
                        // or, failing that, NoRepair=1; only otherwise is it flagged.
                        if (!is_exist)
                        {
                            is_exist = IsSystemComponent(oMainRegKey);
                            if (!is_exist)
                            {
                                is_exist  = IsNoRepair(oMainRegKey);
                                if (is_exist)
                                {
                                    this._logger.Debug("Is NoRepair");
                                }
                            } else
                            {
                                this._logger.Debug("Is SystemComponent");
                            }
                        }
                        this._logger.Debug("is_exist: " + is_exist.ToString());
                        if (!is_exist)
                        {
                            // Flags every value of the uninstall entry, not only the command
                            // value, so that the whole entry can be removed.
                            oRegKeyCol = this.oRegFunc.GetRegistryValues(oMainRegKey.MainKey, oMainRegKey.SubKey, this.oScanPath.SearchSubFoldes);
                            foreach (RegKey oRegKey in oRegKeyCol)
                            {
                                RegKeyError oRegKeyErr = new RegKeyError();
                                Application.DoEvents();
                                oRegKeyErr.KeyName = oRegKey.KeyName;
                                oRegKeyErr.Delete = true;
                                oRegKeyErr.KeyTarget = this.oScanPath.Name;
                                oRegKeyErr.KeyType = oRegKey.KeyType;
                                oRegKeyErr.KeyValue = oRegKey.KeyValue;
                                oRegKeyErr.MainKey = oRegKey.MainKey;
                                oRegKeyErr.SubKey = oRegKey.SubKey;
                                this.oRegKeyErrCol.Add(oRegKeyErr);
                            }
                            // Reset so that the next top-level key starts with is_exist true
                            // again.
                            is_exist = true;
                            if (oRegKeyCol != null)
                            {
                                oRegKeyCol.Dispose();
                                oRegKeyCol = null;
                            }
                        }
                    } else if (oMainRegKey.SubKey.ToLower().IndexOf(@"currentversion\installer\userdata") != -1)
                    {
                        // Components and Patches below the user's UserData key are both checked by
                        // CheckInstallerComponents, which disposes the collection it is given.
                        oRegKeyCol = this.oRegFunc.GetRegistrySubKeyNames(oMainRegKey.MainKey, oMainRegKey.SubKey +@"\Components", true);
                        if (oRegKeyCol != null)
                        {
                            CheckInstallerComponents(oRegKeyCol);
                        }
                        oRegKeyCol = this.oRegFunc.GetRegistrySubKeyNames(oMainRegKey.MainKey, oMainRegKey.SubKey +@"\Patches", true);
                        if (oRegKeyCol != null)
                        {
                            CheckInstallerComponents(oRegKeyCol);
                        }
                    } else if (oMainRegKey.SubKey.ToLower().IndexOf(@"currentversion\installer\upgradecodes") != -1)
                    {
                        // UpgradeCodes values are checked against the UserData products;
                        // CheckUpgradeCodes does not dispose the collection, so it is disposed
                        // here.
                        oRegKeyCol = this.oRegFunc.GetRegistryValues(oMainRegKey.MainKey, oMainRegKey.SubKey, true);
                        if (oRegKeyCol != null) {
                            CheckUpgradeCodes(oRegKeyCol);
                        }
                        if (oRegKeyCol != null)
                        {
                            oRegKeyCol.Dispose();
                            oRegKeyCol = null;
                        }
                    } else if (oMainRegKey.SubKey.ToLower().IndexOf(@"software\microsoft\updates") != -1)
                    {
                        // Each subkey below an Updates key holds one update record whose
                        // UninstallCommand or Location value is tested.
                        oRegKeyCol = this.oRegFunc.GetRegistrySubKeyNames(oMainRegKey.MainKey, oMainRegKey.SubKey, false);
                        if (oRegKeyCol != null)
                        {
                            oCurKeyValues = null;
                            foreach (RegKey oRegKey in oRegKeyCol)
                            {
                                // The listing can include the Updates key itself; a subkey path of
                                // exactly the root's length is that key and is skipped.
                                if (oRegKey.SubKey.Length != @"software\microsoft\updates".Length)
                                {
                                    oCurKeyValues = this.oRegFunc.GetRegistryValues(oRegKey.MainKey, oRegKey.SubKey, true);
                                    // MaximumKeys is raised per update record, while Counter only
                                    // goes back to zero after the record is done, so NextKey
                                    // numbers start at 1 for each record.
                                    OnMaximumKeys(oCurKeyValues.Count);
                                    foreach (RegKey TempRegKey in oCurKeyValues)
                                    {
                                        Counter++;
                                        OnNextKey(Counter);
                                        if (TempRegKey.KeyName != null) {
                                            if (TempRegKey.KeyValue != null) {
                                                OnCurrentScannedKey(new StringReturnEventArgs(TempRegKey.KeyValue.ToString()));
                                            }
                                            // Value names are compared case-insensitively:
                                            // UninstallCommand is parsed as a command line, and
                                            // Location must be an existing folder. Other values
                                            // keep the previous is_exist.
                                            if (TempRegKey.KeyName.ToLower().CompareTo(@"uninstallcommand") == 0)
                                            {
                                                if (TempRegKey.KeyValue != null) {
                                                    is_exist = ExistFile(TempRegKey.KeyValue.ToString());
                                                }
                                            }
                                            else if (TempRegKey.KeyName.ToLower().CompareTo(@"location") == 0)
                                            {
                                                if (TempRegKey.KeyValue != null) { 
                                                    is_exist = ExistDirectory(TempRegKey.KeyValue.ToString());
                                                }
                                            }
                                            // A missing target flags all values of that record's
                                            // subkey, then is_exist goes back to true for the next
                                            // value.
                                            if (!is_exist)
                                            {
                                                oErrKeyCol = null;
                                                oErrKeyCol = this.oRegFunc.GetRegistryValues(TempRegKey.MainKey, TempRegKey.SubKey, true);
                                                foreach (RegKey TmpRegKey in oErrKeyCol)
                                                {
                                                    RegKeyError oRegKeyErr = new RegKeyError();
                                                    Application.DoEvents();
                                                    oRegKeyErr.KeyName = TmpRegKey.KeyName;
                                                    oRegKeyErr.Delete = true;
                                                    oRegKeyErr.KeyTarget = this.oScanPath.Name;
                                                    oRegKeyErr.KeyType = TmpRegKey.KeyType;
                                                    oRegKeyErr.KeyValue = TmpRegKey.KeyValue;
                                                    oRegKeyErr.MainKey = TmpRegKey.MainKey;
                                                    oRegKeyErr.SubKey = TmpRegKey.SubKey;
                                                    this.oRegKeyErrCol.Add(oRegKeyErr);
                                                }
                                                if (oErrKeyCol != null)
                                                {
                                                    oErrKeyCol.Dispose();
                                                    oErrKeyCol = null;
                                                }
                                                is_exist = true;
                                            }
                                        }
                                    }
                                    Counter = 0;
                                }
                            }
                            // Only the last record's value collection is disposed here; earlier
                            // ones are replaced in the loop.
                            if (oCurKeyValues != null)
                            {
                                oCurKeyValues.Dispose();
                                oCurKeyValues = null;
                            }
                        }
                        if (oRegKeyCol != null)
                        {
                            oRegKeyCol.Dispose();
                            oRegKeyCol = null;
                        }
                    } else if (oMainRegKey.SubKey.ToLower().IndexOf(@"\installer\folders") != -1)
                    {
                        // In Installer Folders the value names themselves are the folder paths, so
                        // the names are read rather than the data.
                        CurRegKeyNames = this.oRegFunc.GetRegistryValueNames(oMainRegKey.MainKey, oMainRegKey.SubKey);
                        OnMaximumKeys(CurRegKeyNames.Length);
                        for (int i = 0; i < CurRegKeyNames.Length; i++)
                        {
                            // Progress here counts from zero: with 3 names NextKey reports 0, 1
                            // and 2 against a maximum of 3.
                            OnNextKey(i);
                            if (!CheckFolders(CurRegKeyNames[i]))
                            {
                                // The value data is read only for a missing folder, so that the
                                // error record carries it.
                                KeyValue = this.oRegFunc.GetRegistryValue(oMainRegKey.MainKey, oMainRegKey.SubKey, CurRegKeyNames[i]);
                                RegKeyError oRegKeyErr = new RegKeyError();
                                Application.DoEvents();
                                oRegKeyErr.KeyName = CurRegKeyNames[i];
                                oRegKeyErr.Delete = true;
                                oRegKeyErr.KeyTarget = this.oScanPath.Name;
                                if (KeyValue != null)
                                {
                                    // Without data the KeyType stays unset, because there is no
                                    // runtime type to take.
                                    oRegKeyErr.KeyType = KeyValue.GetType();
                                }
                                oRegKeyErr.KeyValue = KeyValue;
                                oRegKeyErr.MainKey = oMainRegKey.MainKey;
                                oRegKeyErr.SubKey = oMainRegKey.SubKey;
                                this.oRegKeyErrCol.Add(oRegKeyErr);
                            }
                        }
                        CurRegKeyNames = null;
                    }
                }
                Application.DoEvents();
            }
            catch (System.ObjectDisposedException e)
            {
                // A disposed helper ends the scan quietly; only a trace message is written and the
                // partial results are returned.
                Trace.WriteLine(e.Message);
            }
            catch (System.NullReferenceException e)
            {
                // This handler also receives the user-stop exception thrown above, which is why it
                // logs only at Debug level.
                if (this._logger != null) {
                    this._logger.Debug("Check", e);
                }
            }
            catch (Exception e)
            {
                // Any other failure ends the scan; the log null check covers a Dispose that ran
                // while the scan was in progress.
                if (this._logger != null) {
                    this._logger.Info("Check", e);
                }
            }
            finally
            {
                if (oMainRegKeyCol != null)
                {
                    oMainRegKeyCol.Dispose();
                    oMainRegKeyCol = null;
                }
            }
            if (this._logger != null) {
                this._logger.Info("Check <-");
            }
            // The same collection object is returned on every call, so a caller holding it sees
            // later additions.
            return this.oRegKeyErrCol;
        }

        /// <summary>
        /// For each named UpgradeCodes value, looks under every user's UserData Products subkeys
        /// for a subkey path that contains the value name, and flags the value when none does.
        /// </summary>
        private void CheckUpgradeCodes(RegKeyCollection CurSubKeys)
        {
            RegKeyCollection CurRegKeyCol = null;
            RegKeyCollection CollectionRegValues = null;
            bool is_exist = false;

            try
            {
                foreach (RegKey CurSubKey in CurSubKeys)
                {
                    // Unnamed values (the key's default value) are not checked.
                    if (CurSubKey.KeyName != null)
                    {
                        // Uninstall Schlüssel einlesen.
                        if (CurRegKeyCol == null) {
                            // The UserData user list is read once on the first named value and
                            // then reused for all values.
                            CurRegKeyCol = this.oRegFunc.GetRegistrySubKeyNames(CurSubKey.MainKey, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData", false);
                        }

                        foreach (RegKey UninstallSubKey in CurRegKeyCol)
                        {
                            // Skips the UserData key itself, which has exactly the root path's
                            // length, so that only per-user subkeys are searched.
                            if (UninstallSubKey.SubKey.Length != @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData".Length)
                            {
                                OnCurrentScannedKey(new StringReturnEventArgs(CurSubKey.KeyName));
                                CollectionRegValues = this.oRegFunc.GetRegistrySubKeyNames(CurSubKey.MainKey, UninstallSubKey.SubKey + @"\Products", false);
                                foreach (RegKey CurValue in CollectionRegValues)
                                {
                                    // Plain IndexOf, so the comparison is case-sensitive and the
                                    // name may appear anywhere in the subkey path.
                                    if (CurValue.SubKey.IndexOf(CurSubKey.KeyName) != -1)
                                    {
                                        is_exist = true;
                                        break;
                                    }
                                }
                                if (CollectionRegValues != null)
                                {
                                    CollectionRegValues.Dispose();
                                    CollectionRegValues = null;
                                }
                                if (is_exist)
                                {
                                    break;
                                }
                            }
                        }
                        // No Products subkey of any user contains the name, so this value is
                        // reported for deletion.
                        if (!is_exist)
                        {
                            RegKeyError oRegKeyErr = new RegKeyError();
                            Application.DoEvents();
                            oRegKeyErr.KeyName = CurSubKey.KeyName;
                            oRegKeyErr.Delete = true;
                            oRegKeyErr.KeyTarget = this.oScanPath.Name;
                            oRegKeyErr.KeyType = CurSubKey.KeyType;
                            oRegKeyErr.KeyValue = CurSubKey.KeyValue;
                            oRegKeyErr.MainKey = CurSubKey.MainKey;
                            oRegKeyErr.SubKey = CurSubKey.SubKey;
                            this.oRegKeyErrCol.Add(oRegKeyErr);
                        }
                        // Reset so that each value starts unmatched; a match ends the search over
                        // the users early.
                        is_exist = false;
                    }
                }
                if (CurRegKeyCol != null)
                {
                    CurRegKeyCol.Dispose();
                    CurRegKeyCol = null;
                }
            }
            catch (Exception e)
            {
                // Any failure ends the check of the remaining values and is logged only; the user
                // list then stays undisposed.
                this._logger.Debug("CheckUpgradeCodes", e);
            }
        }
        /// <summary>
        /// Tests every path-like value under each component or patch subkey. When one target is
        /// missing, all values of that subkey are flagged. The method disposes the collection it
        /// receives once it finishes normally.
        /// </summary>
        private void CheckInstallerComponents(RegKeyCollection CurSubKeys)
        {
            RegKeyCollection Comp = null;
            int ActRow = 0;
            string StrVal = null;
            bool is_exist = true;
            try
            {
                // One progress step per component subkey, counted from 1 with ActRow.
                OnMaximumKeys(CurSubKeys.Count);
                foreach (RegKey oRegKeyTop in CurSubKeys)
                {
                    ActRow++;
                    OnNextKey(ActRow);
                    // The stop exception is caught by this method's own catch, which only logs;
                    // Check's loop then sees StopSearch at its next key.
                    if (this.StopSearch)
                    {
                        this._logger.Debug("User stop");
                        throw new NullReferenceException(Evrefen.Common.Language.GetString(Evrefen.Common.Enumerations.Messages.ABORTED_BY_USER));
                    }
                    Comp = this.oRegFunc.GetRegistryValues(oRegKeyTop.MainKey, oRegKeyTop.SubKey, false);
                    if (Comp != null)
                    {
                        foreach (RegKey oRegKey in Comp)
                        {
                            // At least four characters are needed because the tests below read
                            // index 2 and search the ranges starting at index 1 and index 2, each
                            // two characters long.
                            if (oRegKey.KeyValue != null && oRegKey.KeyValue.ToString() != "" && oRegKey.KeyValue.ToString().Length >= 4)
                            {
                                OnCurrentScannedKey(new StringReturnEventArgs(oRegKey.KeyValue.ToString()));
                                // IndexOf with start 1 and count 2 only finds ":\" starting at
                                // index 1, as in "c:\dir\file.dll".
                                if (oRegKey.KeyValue.ToString().IndexOf(@":\", 1, 2) != -1)
                                {
                                    StrVal = oRegKey.KeyValue.ToString();
                                } else if (oRegKey.KeyValue.ToString().IndexOf(@"?\", 1, 2) != -1)
                                {
                                    // A "?" in place of the drive colon, as in "c?\dir", is turned
                                    // into "c:\dir".
                                    StrVal = oRegKey.KeyValue.ToString().Replace(@"?\", @":\");
                                } else if (oRegKey.KeyValue.ToString().Substring(2, 1) == @"\" && oRegKey.KeyValue.ToString().Substring(1, 1) != ":")
                                {
                                    // Any other character between drive letter and backslash, as
                                    // in "c|\dir", becomes ":". Every occurrence of that character
                                    // in the string is replaced, not just this one.
                                    StrVal = oRegKey.KeyValue.ToString().Replace(oRegKey.KeyValue.ToString().Substring(1, 1), ":");
                                } else if (oRegKey.KeyValue.ToString().IndexOf(@":\", 2, 2) != -1)
                                {
                                    continue;
                                } else
                                {
                                    continue;
                                }
                                // Quotes and doubled backslashes are removed so that the path can
                                // be tested directly.
                                if (StrVal.IndexOf('"') != -1)
                                {
                                    StrVal = StrVal.Replace("\"", "");
                                }
                                if (StrVal.IndexOf(@"\\") != -1)
                                {
                                    StrVal = StrVal.Replace(@"\\", @"\");
                                }
                                // A path that does not end in a backslash is parsed as a file
                                // command line; one ending in a backslash is tested as a folder,
                                // whether the value is named Location or not.
                                if (StrVal.LastIndexOf('\\') != StrVal.Length - 1)
                                {
                                    is_exist = this.ExistFile(StrVal);
                                }
                                else if (oRegKey.KeyName != null && oRegKey.KeyName.ToLower().Equals("location"))
                                {
                                    is_exist = this.ExistDirectory(StrVal);
                                }
                                else
                                {
                                    is_exist = this.ExistDirectory(StrVal);
                                }
                                this._logger.Debug("is_exist: " + is_exist.ToString());
                                if (!is_exist)
                                {
                                    // Flags every value of the component subkey, and repeats this
                                    // for each missing value in the same subkey.
                                    foreach (RegKey oRegKeyTemp in Comp)
                                    {
                                        RegKeyError oRegKeyErr = new RegKeyError();
                                        Application.DoEvents();
                                        oRegKeyErr.KeyName = oRegKeyTemp.KeyName;
                                        oRegKeyErr.Delete = true;
                                        oRegKeyErr.KeyTarget = this.oScanPath.Name;
                                        oRegKeyErr.KeyType = oRegKeyTemp.KeyType;
                                        oRegKeyErr.KeyValue = oRegKeyTemp.KeyValue;
                                        oRegKeyErr.MainKey = oRegKeyTemp.MainKey;
                                        oRegKeyErr.SubKey = oRegKeyTemp.SubKey;
                                        this.oRegKeyErrCol.Add(oRegKeyErr);
                                    }
                                    // Reset so that the next value is tested independently.
                                    is_exist = true;
                                }
                            }
                        }

                        if (Comp != null)
                        {
                            Comp.Dispose();
                            Comp = null;
                        }
                    }
                }
                // The caller's collection is disposed here, so it must not be used after this call
                // returns.
                if (CurSubKeys != null)
                {
                    CurSubKeys.Dispose();
                    CurSubKeys = null;
                }
            }
            catch (Exception e) {
                 this._logger.Debug("CheckInstallerComponents", e);
            }
            finally
            {
                // ActRow is a local, so this reset has no effect outside the method.
                ActRow = 0;
            }
        }

        /// <summary>
        /// True means "nothing to report": a null name is never flagged, and otherwise the folder's
        /// existence decides.
        /// </summary>
        private bool CheckFolders(string keyName)
        {
            if (keyName == null)
            {
                return true;
            }
            OnCurrentScannedKey(new StringReturnEventArgs(keyName));
            return this.ExistDirectory(keyName);
        }

        /// <summary>
        /// Parses a command line into file paths and returns false as soon as one recognised path
        /// is found neither as a file nor as a folder. Pieces without a drive or UNC path are
        /// ignored, and any exception except a general one yields true.
        /// </summary>
        private bool ExistFile(string FilePath)
        {
            // Empty input returns false, so an empty command counts as missing.
            if (String.IsNullOrEmpty(FilePath)) return false;
            this._logger.Info("ExistFile ->");
            bool is_exist = true;
            string[] SingleFile = null;
            try
            {
                if (this.StopSearch)
                {
                    throw new NullReferenceException(Language.GetString(Messages.ABORTED_BY_USER));
                }
                this._logger.Info("File: " + FilePath);

                SingleFile = FilePath.Split('\"');

                foreach (string SingleFileSring in SingleFile)
                {
                    FilePath = SingleFileSring.Replace('\"'.ToString(), "");
                    FilePath = FilePath.ToLower().TrimEnd(' ');
                    // A comma placed before the last drive marks a leading command; the text is
                    // cut from the comma. Example: "foo,c:\a.dll" becomes ",c:\a.dll", and the
                    // drive step below turns it into "c:\a.dll".
                    if (FilePath.IndexOf(@",") != -1)
                    {
                        if(FilePath.IndexOf(@",") < FilePath.LastIndexOf(@":\"))
                        {
                            FilePath = FilePath.Substring(FilePath.IndexOf(@","), FilePath.Length - FilePath.IndexOf(@","));
                        }
                    }

                    // Likewise a space before the last drive marks a leading program. Example:
                    // "rundll32.exe c:\a\b.dll,entry" keeps " c:\a\b.dll,entry" from index 12.
                    if (FilePath.IndexOf(' ') != -1)
                    {
                        if (FilePath.IndexOf(' ') < FilePath.LastIndexOf(@":\"))
                        {
                            FilePath = FilePath.Substring(FilePath.IndexOf(' '), FilePath.Length - FilePath.IndexOf(' '));
                        }
                    }
                    // For msiexec commands only the text up to and including "msiexec.exe" is
                    // kept, dropping the installer arguments.
                    if (FilePath.IndexOf(@"msiexec") != -1)
                    {
                        FilePath = FilePath.Substring(0, FilePath.IndexOf(@"msiexec.exe") + (@"msiexec.exe").Length);
                    }
                    if (FilePath.IndexOf(@":\") != -1)
                    {
                        // Moves the start back to the drive letter in front of ":\". Example: "
                        // c:\a\b.dll,entry" has ":\" at 2, so Substring(1) gives
                        // "c:\a\b.dll,entry".
                        if (FilePath.IndexOf(@":\") > 1)
                        {
                            FilePath = FilePath.Substring(FilePath.IndexOf(@":\") - 1, FilePath.Length - FilePath.IndexOf(@":\") + 1);
                        }
                        if (FilePath.IndexOf('.') != -1 && FilePath.LastIndexOf('.') < FilePath.LastIndexOf(' '))
                        {
                            FilePath = FilePath.Substring(0, FilePath.LastIndexOf(' '));
                        }
                        else if (FilePath.IndexOf('.') != -1 && FilePath.IndexOf('.') < FilePath.IndexOf(','))
                        {
                            FilePath = FilePath.Substring(0, FilePath.IndexOf(','));
                        }
                    } else if (FilePath.IndexOf(@"\\") != -1)
                    {
                        FilePath = FilePath.Substring(FilePath.IndexOf(@"\\") - 1, FilePath.LastIndexOf('.') + 4);
                    } else
                    {
                        // Pieces without a drive or network path, such as argument lists, are not
                        // tested.
                        continue;
                    }
                    // Texts shorter than seven characters are not tested and leave the result as
                    // it is.
                    if (FilePath.Length >= 7)
                    {
                        this._logger.Debug("File: " + FilePath);
                        // A path that names a folder also counts as present, which covers install
                        // locations given without a file name.
                        is_exist = oFileFunc.FileExists(FilePath);
                        if (!is_exist)
                        {
                            is_exist = Directory.Exists(FilePath);
                        }
                        // The first missing path decides the result, and the pieces after it are
                        // not looked at.
                        if (!is_exist)
                        {
                            break;
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (System.ObjectDisposedException e)
            {
                Trace.WriteLine(e.Message);
                // These three exception types, including the user-stop exception, count the target
                // as present so that nothing is flagged on an error.
                is_exist = true;
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                this._logger.Debug("ExistFile", e);
                is_exist = true;
            }
            catch (System.NullReferenceException e)
            {
                this._logger.PermanentLog("ExistFile", e);
                is_exist = true;
            }
            catch (Exception e)
            {
                // Any other exception keeps the value is_exist had reached, which is true unless a
                // piece was already found missing.
                this._logger.Info("ExistFile", e);
            }
            if (this._logger != null) {
                this._logger.Info("ExistFile <-");
            }
            return is_exist;
        }

        /// <summary>
        /// Strips quotes and reports whether the folder exists. Null or empty input gives false,
        /// and any exception, including a user stop, gives true so that nothing is flagged.
        /// </summary>
        private bool ExistDirectory(string Path)
        {
            bool is_exist = false;
            try
            {
                if (Path == null || Path.CompareTo("") == 0)
                {
                    return false;
                }
                this._logger.Info("ExistDirectory ->");
                if (this.StopSearch)
                {
                    throw new NullReferenceException(Language.GetString(Messages.ABORTED_BY_USER));
                }
                Path = Path.Replace("\"", "");
                this._logger.Debug("Path: " + Path);
                is_exist = Directory.Exists(Path);
                this._logger.Debug("is_exist: " + is_exist.ToString());
                Application.DoEvents();
            }
            catch (System.ObjectDisposedException e)
            {
                Trace.WriteLine(e.Message);
                is_exist = true;
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                this._logger.Debug("ExistDirectory", e);
                is_exist = true;
            }
            catch (System.NullReferenceException e)
            {
                this._logger.Debug("ExistDirectory", e);
                is_exist = true;
            }
            catch (Exception e)
            {
                this._logger.Info("ExistDirectory", e);
                is_exist = true;
            }
            if (this._logger != null) {
                this._logger.Info("ExistDirectory <-");
            }
            return is_exist;
        }

        /// <summary>
        /// Check if NoRepair    == 1.
        /// </summary>
        /// <param name="regKey"></param>
        /// <returns></returns>
        private bool IsNoRepair(RegKey regKey)
        {
            object NoRepair = null;
            
            try
            {
                if (regKey == null) { 
                    return false;
                }
                NoRepair = this.oRegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, "NoRepair");
                if (NoRepair == null) {
	                return false;
	            }
                try
                {
                    if (Convert.ToInt32(NoRepair) == 1)
                    {
                        return true;
                    } else
                    {
                        return false;
                    }
                } catch
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Check if SystemComponent == 1.
        /// </summary>
        /// <param name="regKey"></param>
        /// <returns></returns>
        private bool IsSystemComponent(RegKey regKey)
        {
            object SystemComponent = null;
            
            try
            {
                if (regKey == null)
                {
                    return false;
                }
                SystemComponent = this.oRegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, "SystemComponent");
                if (SystemComponent == null)
                {
                    return false;
                }
                try
                {
                    if (Convert.ToInt32(SystemComponent) == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion
	}
}
