/*
 * Finds message-file values (event, parameter and category message files) under the subkeys of a
 * scan path whose file no longer exists, and collects each one as an entry marked for deletion.
 * Check reads the subkey list once, then reads each subkey's values, trims each matching value
 * down to one path, and asks the file helper whether that path exists. Progress goes out per
 * subkey through MaximumKeys, NextKey and CurrentScannedKey, and StopSearch ends the scan early
 * with the entries found so far. The helpers and the result collection are created on first use
 * and belong to the instance. Results accumulate across Check calls, and Dispose disposes the
 * returned collection, so callers must finish with it first.
 */
using System;
using System.Collections.Specialized;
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
    /// Check class for Hardware Entries
    /// </summary>
    internal class CheckHardware:ICheckKeys, IDisposable
    {
        #region Eventhandlers

        /// <summary>
        /// Raised once per scanned subkey with the number of values read there, not with the number
        /// of subkeys.
        /// </summary>
        public event ProcessHandler MaximumKeys;
        /// <summary>
        /// Raised with the 1-based position of a named value within the current subkey; if a
        /// subkey's last value is unnamed, the final position reported stays below the count given
        /// to MaximumKeys.
        /// </summary>
        public event ProcessHandler NextKey;
        /// <summary>
        /// Raised first with the subkey path and then with the text of each named value in it.
        /// </summary>
        public event StringReturnEventHandler CurrentScannedKey;

        #endregion

        #region Properties

        /// <summary>
        /// Read only at the start of each subkey, so a stop set while one subkey's values are being
        /// tested takes effect at the next subkey.
        /// </summary>
        public bool StopSearch
        {
            get { return this._stopsearch; }
            set { this._stopsearch = value; }
        }

        public bool UserRightsOK
        {
            get
            {
                // Queried on every access, so here once per subkey.
                return Computerinfo.HasAdminRights();
            }
        }

        /// <summary>
        /// Created on first use. Assigning null disposes the current instance, while assigning
        /// another instance replaces it without disposing the old one.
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
        /// Created on first use and never cleared by Check, so entries from several Check calls on
        /// one instance collect in the same collection.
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
                    // Any assignment disposes the current collection, including one that Check has
                    // already returned.
                    this._regkeyerrcol.Dispose();
                    this._regkeyerrcol = null;
                }

                this._regkeyerrcol = value;
            }
        }

        /// <summary>
        /// Check overwrites this with its argument without disposing the previous one; reported
        /// entries take their KeyTarget from its Name.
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
        /// Read anew through ScanExceptions on every access, so once per subkey in Check.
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
        internal CheckHardware()
        {
            // Dispose sets the logger to null, which is why the later log calls in Check test it
            // first.
            this._logger = LogManager.GetLogger(typeof(CheckHardware));
        }

        /// <summary>
        /// Releases all resources used by this instance
        /// </summary>
        public void Dispose()
        {
            // Each null assignment goes through a setter. The file, registry, computer-info and
            // result helpers are disposed there, while the scan path is only dropped because its
            // setter disposes nothing.
            this.oFileFunc = null;
            this.oRegFunc = null;
            this.oRegKeyErrCol = null;
            this.oScanPath = null;
            this.oComputerInfo = null;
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
            RegKeyCollection    RegKeyCol       = null;
            RegKeyCollection    RegKeyColTemp   = null;

            int                 iNextKey        = 0;

            string              lastmessage     = null;

            try
            {
                this._logger.Info("Check ->");

                // Stored so that every entry built below can take the scan path's Name as its
                // target.
                this.oScanPath = oScanPath;

                // Only the names of subkeys are read here; the values of each subkey are read one
                // subkey at a time inside the loop.
                RegKeyCol = this.oRegFunc.GetRegistrySubKeyNames(oScanPath.RegistryMainKey, oScanPath.StartSubKey, false);

                this._logger.Debug("Keyliste eingelesen");

                foreach (RegKey oRegKey in RegKeyCol)
                {
                    if (this.StopSearch)
                    {
                        this._logger.Debug("User stop");

                        // The stop is signalled as NullReferenceException. It is logged at Debug
                        // level, and the entries found so far are still returned.
                        throw new NullReferenceException(Language.GetString(10053));
                    }

                    // Matching is exact on the lowercased form, so exception entries must be
                    // stored in lowercase. HKEY_LOCAL_MACHINE with subkey `System\X` is looked up
                    // as `hkey_local_machine\system\x`.
                    if (ScanExceptionList.IndexOf(string.Format("{0}\\{1}", oRegKey.MainKey.Name.ToLower(), oRegKey.SubKey.ToLower())) > -1)
                    {
                        continue;
                    }

                    //Check only if UserRights are ok
                    if (!this.UserRightsOK)
                    {
                        // Without admin rights, subkeys under HKLM are passed over and never
                        // reported.
                        if (oRegKey.MainKey == Registry.LocalMachine)
                        {
                            continue;
                        }
                    }

                    // DoEvents
                    Application.DoEvents();

                    // The start key itself is skipped; only the subkeys are read.
                    if (oRegKey.SubKey.ToLower().CompareTo(oScanPath.StartSubKey.ToLower()) != 0)
                    {
                        this.OnCurrentScannedKey(new StringReturnEventArgs(oRegKey.SubKey));
                        // The value list is read fresh for each subkey and disposed at the end of
                        // that subkey's pass.
                        RegKeyColTemp = this.oRegFunc.GetRegistryValues(oRegKey.MainKey, oRegKey.SubKey, true);

                        // The progress range restarts for each subkey, so the bar tracks one
                        // subkey at a time.
                        this.OnMaximumKeys(RegKeyColTemp.Count);

                        // Reset per subkey so positions restart at 1 and match the count just sent
                        // to MaximumKeys.
                        iNextKey = 0;

                        foreach (RegKey oRegKeyTemp in RegKeyColTemp)
                        {
                            // Counted before the name test, so positions reflect the value's place
                            // in the list, including unnamed ones.
                            iNextKey ++;
                            // Unnamed values still advance iNextKey but raise no NextKey.
                            if (oRegKeyTemp.KeyName != null)
                            {
                                this.OnCurrentScannedKey(new StringReturnEventArgs(oRegKeyTemp.KeyValue.ToString()));
                                this.OnNextKey(iNextKey);

                                // Only values whose name contains one of these three markers are
                                // tested; all others are kept.
                                if (oRegKeyTemp.KeyName.ToLower().IndexOf("eventmessagefile") != -1 ||
                                    oRegKeyTemp.KeyName.ToLower().IndexOf("parametermessagefile") != -1 ||
                                    oRegKeyTemp.KeyName.ToLower().IndexOf("categorymessagefile") != -1
                                    )
                                {
                                    // Values that start with a double backslash, and binary
                                    // values, are not tested and never reported.
                                    if (oRegKeyTemp.KeyValue != null &&
                                        !oRegKeyTemp.KeyValue.ToString().StartsWith(@"\\") &&
                                        oRegKeyTemp.KeyType != typeof(byte[])
                                        )
                                    {
                                        // Quotes are removed first, so a quoted path with
                                        // arguments reaches the cuts below as plain text.
                                        // `"C:\Win\a.dll" /x` becomes `C:\Win\a.dll /x`.
                                        lastmessage = oRegKeyTemp.KeyValue.ToString().Replace("\"", "");

                                        // Doubled backslashes are collapsed only when a backslash
                                        // appears at index 3 or later. `C:\\Win\\a.dll` becomes
                                        // `C:\Win\a.dll`.
                                        if (lastmessage.Length >= 3 && lastmessage.IndexOf('\\', 3) != -1)
                                        {
                                            lastmessage = lastmessage.Replace(@"\\", @"\");
                                        }

                                        if (lastmessage.IndexOf('/') != -1)
                                        {
                                            // The cut ends one character before '/', which drops
                                            // the space before a switch. In `C:\a.dll /s` the '/'
                                            // is at 9, giving `C:\a.dll`.
                                            lastmessage = lastmessage.Substring(0, lastmessage.IndexOf("/") - 1);
                                        }

                                        // Only the first file of a ';' or ',' list is tested.
                                        // `C:\Win\a.dll,C:\Win\b.dll` gives `C:\Win\a.dll`.
                                        if (lastmessage.IndexOf(';') != -1)
                                        {
                                            lastmessage = lastmessage.Substring(0, lastmessage.IndexOf(';'));
                                        }

                                        // Runs after the ';' cut, so with both separators only the
                                        // text before whichever comes first is kept.
                                        // `a.dll,b.dll;c.dll` gives `a.dll`.
                                        if (lastmessage.IndexOf(',') != -1)
                                        {
                                            lastmessage = lastmessage.Substring(0, lastmessage.IndexOf(','));
                                        }

                                        // Drops the text before a later drive path. `foo C:\a.dll`
                                        // has ":\" at 5, giving `C:\a.dll`.
                                        if (lastmessage.Length >= 3 && lastmessage.IndexOf(@":\", 3) != -1)
                                        {
                                            lastmessage = lastmessage.Substring(lastmessage.IndexOf(@":\", 3) - 1);
                                        }

                                        // Only an existing file satisfies the test here; a folder
                                        // does not.
                                        if (!this.oFileFunc.FileExists(lastmessage))
                                        {
                                            // A missing file is logged at Debug level with the
                                            // path as tested, after all the cuts above.
                                            this._logger.Debug(string.Format("{0} nicht gefunden", lastmessage));

                                            // The entry copies name, type, value and location from
                                            // the value being tested, so it can locate that value
                                            // again later.
                                            RegKeyError oRegKErr = new RegKeyError();

                                            // DoEvents
                                            Application.DoEvents();

                                            oRegKErr.KeyName    = oRegKeyTemp.KeyName;
                                            // Each entry found here is marked for deletion.
                                            oRegKErr.Delete     = true;
                                            oRegKErr.KeyTarget  = this.oScanPath.Name;
                                            oRegKErr.KeyType    = oRegKeyTemp.KeyType;
                                            oRegKErr.KeyValue   = oRegKeyTemp.KeyValue;
                                            oRegKErr.MainKey    = oRegKeyTemp.MainKey;
                                            oRegKErr.SubKey     = oRegKeyTemp.SubKey;

                                            // Added to the instance's collection, which Check
                                            // returns and which Dispose disposes.
                                            this.oRegKeyErrCol.Add(oRegKErr);
                                        }
                                    }
                                }

                            }
                        }

                        // Disposed before moving on, so only one subkey's value list is held at a
                        // time.
                        if (RegKeyColTemp != null)
                        {
                            RegKeyColTemp.Dispose();
                        }

                        RegKeyColTemp = null;
                    }
                }

                // DoEvents
                Application.DoEvents();
            }
            //catch deleted KeyNames e.g. if HKEY_CURRENT_USER Key... deleted
            catch (ObjectDisposedException ex)
            {
                // A disposed key ends the scan; the message goes to Trace rather than the logger,
                // and the entries found so far are still returned.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            catch (NullReferenceException ex)
            {
                // Also reached for a stop request; the logger is tested because Dispose may
                // already have cleared it.
                if (this._logger != null)
                {
                    this._logger.Debug("Check", ex);
                }
            }
            catch (Exception ex)
            {
                // Any other failure ends the scan at Info level, and the entries collected before
                // it are still returned.
                if (this._logger != null)
                {
                    this._logger.Info("Check", ex);
                }
            }
            finally
            {
                // The subkey list is disposed however the loop ended, including on a stop request
                // or an error.
                if (RegKeyCol != null)
                {
                    RegKeyCol.Dispose();
                    RegKeyCol = null;
                }
            }

            if (this._logger != null)
            {
                this._logger.Info("Check <-");
            }

            // End Function
            return this.oRegKeyErrCol;
        }

        #endregion

        #region Member

        private Evrefen.Common.Logging.Log _logger = null;

        /// <summary>
        /// Stays set after a stop, so every later Check on this instance stops at its first subkey
        /// until StopSearch is reset.
        /// </summary>
        private bool _stopsearch = false;

        private RegistryFunctions _registryfunctions = null;

        private RegKeyErrorCollection _regkeyerrcol = null;

        private ScanPath _scanpath = null;

        private Computerinfo _computerinfo = null;

        private FileFunctions _filefunc = null;

        /// <summary>
        /// Skips raising when no handler is attached; handlers receive this instance as sender.
        /// </summary>
        protected void OnCurrentScannedKey(StringReturnEventArgs e)
        {
            if (this.CurrentScannedKey != null)
            {
                this.CurrentScannedKey(this, e);
            }
        }

        /// <summary>
        /// Handlers receive only the count, with no sender.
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
