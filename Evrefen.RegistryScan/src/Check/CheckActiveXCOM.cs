/*
 * Scans a registry branch for COM registrations that point at something no longer present, and
 * collects their values as deletable errors. Check enumerates the subkeys below the scan path's
 * main key and start subkey and keeps those with a brace in their name. It sorts each one by
 * substrings of its path: empty keys, CLSID entries whose server file is missing, Interface
 * entries whose proxy-stub CLSID is unregistered, and TypeLib entries whose win32 file is missing.
 * ExistFile turns a command line into a file path and tests it, and ExistRegistryLink looks a GUID
 * up in several hives. StopSearch is shared by all three and aborts them through a
 * NullReferenceException that Check catches, so a stopped scan still returns what it found so far.
 */
namespace Evrefen.RegistryScan.Check
{
    using Evrefen.Common;
    using Evrefen.Common.Logging;
    using Evrefen.Common.RegistryLib;
    using System;
    using System.Collections.Specialized;
    using System.Security;
    using System.Security.Principal;
    using System.Windows.Forms;

    internal class CheckActiveXCOM : ICheckKeys, IDisposable
    {
        /// <summary>
        /// Polled between keys and inside the helpers; setting it true, including through Dispose,
        /// ends a running Check at its next poll.
        /// </summary>
        private bool _stopsearch;
        private Log _logger;

        /// <summary>
        /// Raised once per Check with the number of enumerated subkeys, before any NextKey.
        /// </summary>
        public event ProcessHandler MaximumKeys;

        /// <summary>
        /// Raised with a 1-based counter for every enumerated subkey, including those later
        /// skipped, so on a full run the last value equals the MaximumKeys count.
        /// </summary>
        public event ProcessHandler NextKey;

        /// <summary>
        /// Raised only for subkeys that pass the brace, exception-list and rights filters, just
        /// before they are examined.
        /// </summary>
        public event StringReturnEventHandler CurrentScannedKey;

        public bool StopSearch
        {
            get
            {
                return this._stopsearch;
            }
            set
            {
                this._stopsearch = value;
            }
        }

        /// <summary>
        /// False when the current user's role is Guest or User, in which case Check skips keys
        /// under HKEY_LOCAL_MACHINE; the role is read once and cached in _userrights.
        /// </summary>
        public bool UserRightsOK
        {
            get
            {
                // 0 is not one of the WindowsBuiltInRole values, so it marks the role as not yet
                // read.
                if (_userrights == 0)
                {
                    _userrights = oComputerInfo.GetUserRight();
                }

                if (WindowsBuiltInRole.Guest == _userrights || WindowsBuiltInRole.User == _userrights)
                {
                    return false;
                }

                return true;
            }
        }


        private Evrefen.Common.RegistryLib.RegistryFunctions _registryfunctions;
        /// <summary>
        /// Created on first use; assigning null disposes the current instance, while assigning
        /// another object replaces it without disposing the old one.
        /// </summary>
        public Evrefen.Common.RegistryLib.RegistryFunctions oRegFunc
        {
            get
            {
                if (_registryfunctions == null)
                {
                    _registryfunctions = new Evrefen.Common.RegistryLib.RegistryFunctions();
                }
                return _registryfunctions;
            }
            set
            {
                if (value == null && _registryfunctions != null)
                {
                    _registryfunctions.Dispose();
                }
                _registryfunctions = value;
            }
        }

        private Evrefen.RegistryScan.Data.RegKeyErrorCollection _regkeyerrcol = null;
        /// <summary>
        /// Accumulates the errors of every Check call on this instance, because Check never clears
        /// it; any assignment disposes the previous collection first.
        /// </summary>
        private Data.RegKeyErrorCollection oRegKeyErrCol
        {
            get
            {
                if (_regkeyerrcol == null)
                {
                    _regkeyerrcol = new Data.RegKeyErrorCollection();
                }
                return _regkeyerrcol;
            }
            set
            {
                if (_regkeyerrcol != null)
                {
                    _regkeyerrcol.Dispose();
                    _regkeyerrcol = null;
                }
                _regkeyerrcol = value;
            }
        }

        private Evrefen.Common.FileFunctions _filefunc = null;
        /// <summary>
        /// Created on first use and disposed only when null is assigned; ExistFile uses it for the
        /// final existence test.
        /// </summary>
        private Evrefen.Common.FileFunctions oFileFunc
        {
            get
            {
                if (_filefunc == null)
                {
                    _filefunc = new Evrefen.Common.FileFunctions();
                }
                return _filefunc;
            }
            set
            {
                if (value == null && _filefunc != null)
                {
                    _filefunc.Dispose();
                }
                _filefunc = value;
            }
        }


        Evrefen.RegistryScan.Data.ScanPath _scanpath = null;
        /// <summary>
        /// Check overwrites it on entry and uses its Name as each error's KeyTarget; assigning does
        /// not dispose the old value.
        /// </summary>
        private Evrefen.RegistryScan.Data.ScanPath oScanPath
        {
            get
            {
                if (_scanpath == null)
                {
                    _scanpath = new Data.ScanPath();
                }
                return _scanpath;
            }
            set
            {
                this._scanpath = value;
            }
        }

        private Computerinfo _computerinfo = null;
        private Computerinfo oComputerInfo
        {
            get
            {
                if (_computerinfo == null)
                {
                    _computerinfo = new Computerinfo();
                }
                return _computerinfo;
            }
            set
            {
                if (value == null && _computerinfo != null)
                {
                    _computerinfo.Dispose();
                }
                _computerinfo = value;
            }
        }
        /// <summary>
        /// Zero until UserRightsOK first reads the role.
        /// </summary>
        private WindowsBuiltInRole _userrights;


        /// <summary>
        /// Fetched again from the exceptions store under the application's startup folder on every
        /// access, which happens once per brace-containing subkey.
        /// </summary>
        private StringCollection ScanExceptionList
        {
            get { return ScanExceptions.GetList(Application.StartupPath); }
        }

        /// <summary>
        /// The three raisers test the delegate for null first, so Check also runs with no
        /// subscribers.
        /// </summary>
        protected void OnCurrentScannedKey(StringReturnEventArgs e)
        {
            if (this.CurrentScannedKey != null)
            {
                this.CurrentScannedKey(this, e);
            }
        }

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
        #region Construct/Destruct

        internal CheckActiveXCOM()
        {
            // Only the logger is created here; every other helper is built lazily by its property.
            _logger = LogManager.GetLogger(typeof(CheckActiveXCOM));
        }

        ~CheckActiveXCOM()
        {
            StopSearch = true;
            // The collection returned by Check may still be in use by the caller.
            _regkeyerrcol = null;
            Dispose();
        }

        public void Dispose()
        {
            // Setting the flag first makes a Check that is still running abort at its next poll.
            StopSearch = true;
            // Null assignments go through the property setters, which dispose the helpers; the
            // error collection last returned by Check is disposed here too.
            this.oFileFunc = null;
            this.oRegFunc = null;
            this.oRegKeyErrCol = null;
            this.oScanPath = null;
            // Check's final log line and two of its catch handlers test _logger for null because
            // of this.
            _logger = null;
        }

        #endregion

        /// <summary>
        /// Search keys in registry
        /// </summary>
        public Evrefen.RegistryScan.Data.RegKeyErrorCollection Check(Evrefen.RegistryScan.Data.ScanPath oScanPath)
        {
            // Returns the shared error collection whether the scan completes, is stopped, or ends
            // through an exception; in the latter cases it holds only the errors added before the
            // break.
            RegKeyCollection oRegKeyCol = null;
            RegKeyCollection KeyValues = null;
            int KeyCount = 0;
            // Starts true and is set back to true after every reported key, so a key that no
            // branch below assigns counts as present and is not reported.
            bool is_exist = true;
            object KeyValue = null;

            try
            {
                _logger.Info("Check ->");
                // The parameter shadows the property of the same name, so in this method oScanPath
                // is the argument and this.oScanPath the stored copy; both refer to the same
                // object after this line.
                this.oScanPath = oScanPath;
                // The returned collection is disposed in the finally block, whichever way the loop
                // ends.
                oRegKeyCol = oRegFunc.GetRegistrySubKeyNames(oScanPath.RegistryMainKey, oScanPath.StartSubKey, false);
                this.OnMaximumKeys(oRegKeyCol.Count);

                _logger.Debug("Keyliste eingelesen");
                foreach (RegKey RegKeyValues in oRegKeyCol)
                {
                    KeyCount++;
                    this.OnNextKey(KeyCount);
                    // Only subkeys with a brace in their path, such as CLSID\{GUID}, are examined;
                    // the rest still advance the NextKey counter.
                    if (RegKeyValues.SubKey.IndexOf("{") != -1)
                    {
                        if (StopSearch)
                        {
                            _logger.Debug("User stop");
                            // A NullReferenceException carrying the localised stop message is the
                            // abort signal; the NullReferenceException handler below catches it,
                            // logs it at debug level and lets the method return the partial
                            // collection.
                            throw new NullReferenceException(Language.GetString(10053));
                        }

                        //Überprüfung ob Registry Schlüssel auf der Ausnahmeliste ist
                        if (ScanExceptionList.IndexOf(string.Format("{0}\\{1}", RegKeyValues.MainKey.Name.ToLower(), RegKeyValues.SubKey.ToLower())) > -1)
                        {
                            // Exception-list entries are lower-case mainkeyname\subkey strings,
                            // e.g. hkey_classes_root\clsid\{GUID}, matched exactly against the
                            // key's lowered path.
                            continue;
                        }

                        // Users whose role is Guest or User skip HKEY_LOCAL_MACHINE keys; keys
                        // under other hives are still checked.
                        if (!UserRightsOK && RegKeyValues.MainKey == Microsoft.Win32.Registry.LocalMachine)
                        {
                            continue;
                        }
                        _logger.Debug("Rechte OK");

                        // Pumps the Windows message queue so the UI stays responsive and can set
                        // StopSearch during the scan.
                        Application.DoEvents();
                        this.OnCurrentScannedKey(new StringReturnEventArgs(RegKeyValues.SubKey));

                        #region InProcessServer empty ?

                        // A key with neither values nor subkeys counts as orphaned; this test runs
                        // first, so an empty CLSID, Interface or TypeLib key is reported without
                        // further lookups.
                        if (oRegFunc.GetRegistryValuesCount(RegKeyValues.MainKey, RegKeyValues.SubKey) == 0 && oRegFunc.GetRegistryKeyCount(RegKeyValues.MainKey, RegKeyValues.SubKey) == 0)
                        {
                            _logger.Debug("Count = 0");
                            is_exist = false;
                        }
                        #endregion
                        #region CLSID
                        else if (RegKeyValues.SubKey.ToLower().IndexOf("clsid") != -1)
                        {
                            // The branches are chosen by substrings of the lower-cased path in the
                            // order clsid, interface, typelib, so a path containing more than one
                            // of them takes the first match.
                            _logger.Debug("clsid");
                            // The server path is the value read from the InprocServer32 subkey
                            // with a null value name; if that file is missing, LocalServer32
                            // decides, and an absent LocalServer32 marks the key missing.
                            KeyValue = oRegFunc.GetRegistryValue(RegKeyValues.MainKey, string.Format("{0}\\inprocserver32", RegKeyValues.SubKey), null);
                            if (KeyValue != null)
                            {
                                _logger.Debug("inprocserver32");
                                is_exist = ExistFile(KeyValue.ToString());
                                if (!is_exist)
                                {
                                    _logger.Debug("localserver32");
                                    KeyValue = oRegFunc.GetRegistryValue(RegKeyValues.MainKey, string.Format("{0}\\localserver32", RegKeyValues.SubKey), null);
                                    if (KeyValue != null)
                                    {
                                        is_exist = ExistFile(KeyValue.ToString());
                                    }
                                    else
                                    {
                                        is_exist = false;
                                    }
                                }
                            }
                            else
                            {
                                _logger.Debug("inprocserver32 not exist");
                                // With no InprocServer32 value, LocalServer32 alone decides; when
                                // it is absent too, is_exist keeps its true value and the key is
                                // not reported.
                                KeyValue = oRegFunc.GetRegistryValue(RegKeyValues.MainKey, string.Format("{0}\\localserver32", RegKeyValues.SubKey), null);
                                if (KeyValue != null)
                                {
                                    is_exist = ExistFile(KeyValue.ToString());
                                }
                            }
                        }
                        #endregion
                        #region Interface
                        else if (RegKeyValues.SubKey.ToLower().IndexOf("interface") != -1)
                        {
                            _logger.Debug("interface");
                            _logger.Debug("proxystubclsid32");
                            // The proxy-stub value is a CLSID that must be registered under CLSID.
                            // ProxyStubClsid32 is tried first, and ProxyStubClsid only when it is
                            // absent; with neither present the interface is not reported.
                            KeyValue = oRegFunc.GetRegistryValue(RegKeyValues.MainKey, string.Format("{0}\\proxystubclsid32", RegKeyValues.SubKey), null);
                            if (KeyValue != null)
                            {
                                _logger.Debug("clsid");
                                is_exist = ExistRegistryLink(KeyValue, "CLSID");
                            }
                            else
                            {
                                _logger.Debug("proxystubclsid");
                                KeyValue = oRegFunc.GetRegistryValue(RegKeyValues.MainKey, string.Format("{0}\\proxystubclsid", RegKeyValues.SubKey), null);
                                if (KeyValue != null)
                                {
                                    is_exist = ExistRegistryLink(KeyValue, "CLSID");
                                }
                            }
                        }
                        #endregion
                        #region Type Lib
                        else if (RegKeyValues.SubKey.ToLower().IndexOf("typelib") != -1)
                        {
                            //win32 key exists?
                            _logger.Debug("typelib");
                            // Reads the TypeLib key's entries with the third argument true,
                            // looking for one whose subkey path ends in win32.
                            KeyValues = oRegFunc.GetRegistryValues(RegKeyValues.MainKey, RegKeyValues.SubKey, true);
                            if (KeyValues != null)
                            {
                                foreach (RegKey RegKeyValue in KeyValues)
                                {
                                    // True when the subkey path ends with win32, e.g.
                                    // ...\1.0\0\win32. The first such entry that has a value
                                    // decides through ExistFile and stops the loop; one without a
                                    // value sets false and the search goes on.
                                    if (RegKeyValue.SubKey.ToLower().LastIndexOf("win32") + 5 == RegKeyValue.SubKey.ToString().Length)
                                    {
                                        _logger.Debug("win32");
                                        if (RegKeyValue.KeyValue != null)
                                        {
                                            is_exist = ExistFile(RegKeyValue.KeyValue.ToString());
                                            break;
                                        }
                                        else
                                        {
                                            is_exist = false;
                                        }
                                    }
                                }
                            }
                            // Disposed here because KeyValues is reused for the error listing
                            // below.
                            if (KeyValues != null)
                            {
                                KeyValues.Dispose();
                                KeyValues = null;
                            }
                        }
                        #endregion

                        // Checked again because ExistFile and ExistRegistryLink swallow their own
                        // stop exception and return true; this throw ends the whole scan.
                        if (StopSearch) { throw new NullReferenceException(Language.GetString(10053)); }
                        _logger.Debug("is_exist: " + is_exist);
                        if (!is_exist)
                        {
                            try
                            {
                                // Every value under the orphaned key, and under its subkeys when
                                // SearchSubFoldes is set, becomes one RegKeyError marked for
                                // deletion and tagged with the scan path's Name.
                                KeyValues = oRegFunc.GetRegistryValues(RegKeyValues.MainKey, RegKeyValues.SubKey, oScanPath.SearchSubFoldes, true);

                                foreach (RegKey keyvalue in KeyValues)
                                {
                                    var RegKeyError = new Evrefen.RegistryScan.Data.RegKeyError();
                                    Application.DoEvents();
                                    RegKeyError.KeyName = keyvalue.KeyName;
                                    RegKeyError.Delete = true;
                                    RegKeyError.KeyTarget = this.oScanPath.Name;
                                    RegKeyError.KeyType = keyvalue.KeyType;
                                    RegKeyError.KeyValue = keyvalue.KeyValue;
                                    RegKeyError.MainKey = keyvalue.MainKey;
                                    RegKeyError.SubKey = keyvalue.SubKey;
                                    oRegKeyErrCol.Add(RegKeyError);
                                }
                                _logger.Debug("Fehler in Collection hinzugefügt");

                                //ProgID einlesen

                                if (RegKeyValues.SubKey.ToLower().IndexOf("clsid") != -1)
                                {
                                    // For CLSID keys the progid value names a separate key under
                                    // HKEY_CLASSES_ROOT, and its values are reported too, so the
                                    // CLSID and ProgID entries are listed together.
                                    _logger.Debug("clsid 2");
                                    // Frees the listing of the CLSID key before KeyValues is
                                    // reused for the ProgID key.
                                    if (KeyValues != null)
                                    {
                                        KeyValues.Dispose();
                                        KeyValues = null;
                                    }
                                    KeyValue = oRegFunc.GetRegistryValue(RegKeyValues.MainKey, RegKeyValues.SubKey, "progid");
                                    if (KeyValue != null)
                                    {
                                        _logger.Debug("procid found");
                                        KeyValues = oRegFunc.GetRegistryValues(Microsoft.Win32.Registry.ClassesRoot, KeyValue.ToString(), true);
                                        foreach (RegKey keyvalue in KeyValues)
                                        {
                                            var RegKeyError = new Evrefen.RegistryScan.Data.RegKeyError();
                                            Application.DoEvents();
                                            RegKeyError.KeyName = keyvalue.KeyName;
                                            RegKeyError.Delete = true;
                                            RegKeyError.KeyTarget = this.oScanPath.Name;
                                            RegKeyError.KeyType = keyvalue.KeyType;
                                            RegKeyError.KeyValue = keyvalue.KeyValue;
                                            RegKeyError.MainKey = keyvalue.MainKey;
                                            RegKeyError.SubKey = keyvalue.SubKey;
                                            oRegKeyErrCol.Add(RegKeyError);
                                        }
                                    }
                                }
                            }
                            catch (SecurityException Ex)
                            {
                                // A SecurityException only ends the listing of this key; errors
                                // already added stay in the collection and the scan moves on.
                                System.Diagnostics.Trace.WriteLine(Ex.Message);
                            }
                            // Reset so that the next key starts out as present.
                            is_exist = true;
                            if (KeyValues != null)
                            {
                                KeyValues.Dispose();
                                KeyValues = null;
                            }
                        }
                    }
                }
                Application.DoEvents();
            }
            catch (ObjectDisposedException ex)
            {
                // An ObjectDisposedException also ends the scan; it is only traced.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _logger.Debug("Check", ex);
            }
            catch (NullReferenceException ex)
            {
                // Also receives the stop signal thrown above; _logger may already be null if
                // Dispose ran during the scan.
                if (_logger != null) { _logger.Debug("Check", ex); }
            }
            catch (Exception ex)
            {
                if (_logger != null) { _logger.Info("Check", ex); }
            }
            finally
            {
                // Released on every exit path, including the stop signal.
                if (oRegKeyCol != null)
                {
                    oRegKeyCol.Dispose();
                    oRegKeyCol = null;
                }
            }
   
            if (_logger != null) { _logger.Info("Check <-"); }
            // The getter creates an empty collection if none exists yet, so callers never receive
            // null.
            return this.oRegKeyErrCol;
        }

        /// <summary>
        /// Check is the file exist
        /// </summary>
        private bool ExistFile(string FilePath)
        {
            // Starts true, and every catch below also sets true, so a failure while parsing or
            // checking never makes a key count as missing.
            bool is_exist = true;
            try
            {
                _logger.Info("ExistFile ->");
                // A null or empty path counts as missing.
                if (FilePath == null || FilePath.Length == 0) { return false; }
                // Inside the try, this stop signal lands in the NullReferenceException handler,
                // which returns true; Check then throws again after its own StopSearch test.
                if (StopSearch) { throw new NullReferenceException(Language.GetString(10053)); }

                _logger.Debug("ExistFile start:" + FilePath);

                // Paths of one to four characters count as missing without touching the disk.
                if (FilePath.Length < 5)
                {
                    _logger.Debug("ExistFile length error:" + FilePath.Length);
                    return false;
                }

                // Entries that run through rundll32 or name shell32.dll are accepted without a
                // file check.
                if (FilePath.ToLower().IndexOf("rundll32") != -1
                        || FilePath.ToLower().IndexOf("shell32.dll") != -1)
                {
                    return true;
                }

                // A value with no drive separator and no leading % is a bare name, e.g.
                // mscoree.dll, and is accepted without a lookup; a path starting with % goes on to
                // the checks below.
                if (FilePath.ToLower().IndexOf(":\\") == -1)
                {
                    if (!FilePath.StartsWith("%"))
                    {
                        return true;
                    }
                }

                // Any path through a \temp\ folder counts as missing.
                if (FilePath.ToLower().IndexOf("\\temp\\") != -1)
                {
                    return false;
                }
                // A leading quote keeps only the text up to the next quote, so "C:\Program
                // Files\a.exe" /s becomes C:\Program Files\a.exe; without a closing quote
                // Substring throws ArgumentOutOfRangeException and the file counts as present.
                if (FilePath.IndexOf("\"") == 0)
                {
                    FilePath = FilePath.Substring(1, FilePath.IndexOf("\"", 1) - 1);
                }
                // When a doubled backslash appears from index 3 on, every doubled backslash in the
                // path is collapsed to one.
                if (FilePath.IndexOf("\\\\", 3) != -1)
                {
                    FilePath = FilePath.Replace("\\\\", "\\");
                }
                // Cuts the path just before the character that precedes the first slash: in
                // C:\app\a.exe /Automation the slash is at 13, so the path becomes C:\app\a.exe.
                if (FilePath.IndexOf("/") != -1)
                {
                    FilePath = FilePath.Substring(0, FilePath.IndexOf("/") - 1);
                    _logger.Debug("ExistFile /:" + FilePath);
                }
                // For exe, dll, ocx and tlb in turn, a dash after the extension starts a switch:
                // C:\x\a.exe -Embedding is cut at the dash to C:\x\a.exe plus a space that is
                // trimmed at the end.
                if (FilePath.LastIndexOf(".exe") != -1
                        && FilePath.LastIndexOf(".exe") < FilePath.LastIndexOf("-"))
                {
                    FilePath = FilePath.Substring(0, FilePath.LastIndexOf("-"));
                    _logger.Debug("ExistFile -:" + FilePath);
                }
                if (FilePath.LastIndexOf(".dll") != -1
                        && FilePath.LastIndexOf(".dll") < FilePath.LastIndexOf("-"))
                {
                    FilePath = FilePath.Substring(0, FilePath.LastIndexOf("-"));
                    _logger.Debug("ExistFile -:" + FilePath);
                }
                if (FilePath.LastIndexOf(".ocx") != -1
                        && FilePath.LastIndexOf(".ocx") < FilePath.LastIndexOf("-"))
                {
                    FilePath = FilePath.Substring(0, FilePath.LastIndexOf("-"));
                    _logger.Debug("ExistFile -:" + FilePath);
                }
                if (FilePath.LastIndexOf(".tlb") != -1
                        && FilePath.LastIndexOf(".tlb") < FilePath.LastIndexOf("-"))
                {
                    FilePath = FilePath.Substring(0, FilePath.LastIndexOf("-"));
                    _logger.Debug("ExistFile -:" + FilePath);
                }
                // A drive separator found from index 3 on means a second token holds the file, so
                // the path restarts at its drive letter: in x C:\a.dll the separator is at 3, and
                // the path becomes C:\a.dll.
                if (FilePath.IndexOf(":\\", 3) != -1)
                {
                    FilePath = FilePath.Substring(FilePath.IndexOf(":\\", 3) - 1);
                    _logger.Debug("ExistFile :\\" + FilePath);
                }


                // A comma after the extension introduces a resource index, so C:\x\a.dll,1 is cut
                // after .dll at index 6 + 4 and becomes C:\x\a.dll.
                if (FilePath.ToLower().IndexOf(".exe") != -1
                        && FilePath.ToLower().IndexOf(".exe") < FilePath.LastIndexOf(","))
                {
                    FilePath = FilePath.Substring(0, FilePath.ToLower().LastIndexOf(".exe") + 4);
                    _logger.Debug("ExistFile exe ,:" + FilePath);
                }
                if (FilePath.ToLower().IndexOf(".dll") != -1
                        && FilePath.ToLower().IndexOf(".dll") < FilePath.LastIndexOf(","))
                {
                    FilePath = FilePath.Substring(0, FilePath.ToLower().LastIndexOf(".dll") + 4);
                    _logger.Debug("ExistFile dll ,:" + FilePath);
                }
                if (FilePath.ToLower().IndexOf(".ocx") != -1
                        && FilePath.ToLower().IndexOf(".ocx") < FilePath.LastIndexOf(","))
                {
                    FilePath = FilePath.Substring(0, FilePath.ToLower().LastIndexOf(".ocx") + 4);
                    _logger.Debug("ExistFile ocx ,:" + FilePath);
                }

                // A trailing standalone 0 argument is dropped, so C:\x\a.tlb 0 becomes C:\x\a.tlb.
                if (FilePath.TrimEnd(' ').EndsWith(" 0"))
                {
                    FilePath = FilePath.Substring(0, FilePath.LastIndexOf(" 0"));
                    _logger.Debug("ExistFile 0:" + FilePath);
                }
                // A path with no dot at all gets .exe appended, so C:\tools\app becomes
                // C:\tools\app.exe.
                if (FilePath.ToLower().IndexOf(".exe") == -1
                        && FilePath.ToLower().IndexOf(".dll") == -1
                        && FilePath.ToLower().LastIndexOf('.') == -1)
                {
                    FilePath = FilePath + ".exe";
                    _logger.Debug("ExistFile extension:" + FilePath);
                }
                // Text that follows the first .exe, .dll or .ocx with a space or a backslash is
                // cut, so C:\x\a.exe\1 becomes C:\x\a.exe.
                if (FilePath.ToLower().IndexOf(".exe ") != -1
                        || FilePath.ToLower().IndexOf(".exe\\") != -1)
                {
                    FilePath = FilePath.Substring(0, FilePath.ToLower().IndexOf(".exe") + 4);
                    _logger.Debug("ExistFile .exe\\:" + FilePath);
                }
                if (FilePath.ToLower().IndexOf(".dll ") != -1
                        || FilePath.ToLower().IndexOf(".dll\\") != -1)
                {
                    FilePath = FilePath.Substring(0, FilePath.ToLower().IndexOf(".dll") + 4);
                    _logger.Debug("ExistFile dll\\:" + FilePath);
                }
                if (FilePath.ToLower().IndexOf(".ocx ") != -1
                        || FilePath.ToLower().IndexOf(".ocx\\") != -1)
                {
                    FilePath = FilePath.Substring(0, FilePath.ToLower().IndexOf(".ocx") + 4);
                    _logger.Debug("ExistFile ocx\\:" + FilePath);
                }
                // Leftover quotes and trailing spaces are removed before the lookup.
                FilePath = FilePath.Replace("\"", "");
                FilePath = FilePath.TrimEnd(' ');
                _logger.Debug("File: " + FilePath);
                is_exist = this.oFileFunc.FileExists(FilePath);
                _logger.Debug("ExistFile exist4:" + is_exist);
                // A missing file on a drive whose root type is anything other than Fixed still
                // counts as present, so entries pointing at such drives are not reported.
                if (!is_exist && Drives.GetType(new System.IO.FileInfo(FilePath).Directory.Root.Name) != Drives.DriveType.Fixed)
                {
                    is_exist = true;
                }
                Application.DoEvents();
            }
            catch (ObjectDisposedException ex)
            {
                // Each handler below treats the file as present.
                System.Diagnostics.Trace.WriteLine(ex.Message);
                is_exist = true;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                _logger.Debug("ExistFile", ex);
                is_exist = true;
            }
            catch (NullReferenceException ex)
            {
                _logger.PermanentLog("ExistFile", ex);
                is_exist = true;
            }
            catch (Exception ex)
            {
                is_exist = true;
                _logger.Debug("File: " + FilePath);
                _logger.Info("ExistFile", ex);
            }
            if (_logger != null) { _logger.Info("ExistFile <-"); }
            return is_exist;
        }

        /// <summary>
        /// Is key registry file registred ?
        /// </summary>
        /// <param name="KeyValue">KeyValue registred file</param>
        /// <param name="SearchSubKeyTarget">Registry subkey name for search</param>
        /// <returns>Existing registry link</returns>
        private bool ExistRegistryLink(object KeyValue, string SearchSubKeyTarget)
        {
            // Starts true, so a null value or an exception before the first lookup leaves the link
            // counted as present.
            bool is_exist = true;
            try
            {
                _logger.Info("ExistRegistryLink ->");
                if (KeyValue == null)
                {
                    return is_exist;
                }
                if (StopSearch) { throw new NullReferenceException(Language.GetString(10053)); }
                // Looks for SearchSubKeyTarget\value under HKEY_CLASSES_ROOT, then on 64-bit
                // Windows for the same path under WOW6432Node in HKEY_CLASSES_ROOT, then under
                // HKEY_CURRENT_USER; the first hit makes the result true.
                is_exist = oRegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot, string.Format("{0}\\{1}", SearchSubKeyTarget, KeyValue));
                if (!is_exist)
                {
                    if (GetWindowsVersion.Is64Bit)
                    {
                        is_exist = oRegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot, string.Format("WOW6432Node\\{0}\\{1}", SearchSubKeyTarget, KeyValue));
                    }
                    if (!is_exist)
                    {
                        is_exist = oRegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.CurrentUser, string.Format("{0}\\{1}", SearchSubKeyTarget, KeyValue));
                    }

                }
                _logger.Info("is_exist: " + is_exist);
                Application.DoEvents();
            }
            catch (ObjectDisposedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            catch (NullReferenceException ex)
            {
                // The stop signal lands here and is_exist stays true, because it is thrown before
                // any lookup; Check throws again after its own StopSearch test.
                _logger.PermanentLog("ExistTypeLibLink", ex);
            }
            catch (Exception ex)
            {
                // Other exceptions return whatever the last completed lookup set.
                _logger.Info("ExistTypeLibLink", ex);
            }
            if (_logger != null) { _logger.Info("ExistRegistryLink <-"); }
            return is_exist;
        }

    }

}
