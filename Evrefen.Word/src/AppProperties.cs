/*
 * Reads and writes Word's per-user configuration, mostly in the registry. This covers folder
 * paths, macro security settings, Resiliency lists and add-ins, plus repair helpers that reset
 * options, toolbars or the Normal template and start an installer repair. GetFolders, GetSecurity
 * and GetAddins each start a named worker thread. That thread's Read method builds a collection
 * and raises the matching event from its finally block, so listeners are called even after an
 * early return or an error. Registry access goes through one helper per thread, which the methods
 * using it release when they finish. Before deleting, the code can export registry entries to a
 * .reg file or copy files into the backup folder, depending on the BackupBeforeDel setting.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.IO;
using Evrefen.Common;
using Evrefen.OffCommon.Data;
using Evrefen.OfficeReader;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Settings;


namespace Evrefen.Word
{
    /// <summary>
    /// Summary description for AppProperties.
    /// </summary>
    internal class AppProperties : IDisposable
    {
        /// <summary>
        /// Prefix of the .reg backup names built by BackupFile, giving names such as
        /// Word_4821937.reg.
        /// </summary>
        private const string BACKUP_PRE_FILENAME = "Word_";
        /// <summary>
        /// Base key that ReadFolders joins with the short version; version 12.0 gives
        /// Software\Microsoft\Office\12.0\Common\General.
        /// </summary>
        private const string OFFICEREGPATH = "Software\\Microsoft\\Office\\";

        /// <summary>
        /// Raised on the worker thread that ran ReadFolders, so handlers run on that thread and not
        /// on the one that called GetFolders. If reading stopped early, the collection holds only
        /// the entries found so far.
        /// </summary>
        internal event FoldersHandler OnReadFolders;
        /// <summary>
        /// Raised by ReadAddins with file and COM add-ins; the collection is empty when no reader
        /// or version is known.
        /// </summary>
        internal event AddinsHandler OnReadAddins;
        /// <summary>
        /// Raised by ReadSecurity. The argument is null when the object was disposed or no reader
        /// is set, and can be partly filled when reading stops early.
        /// </summary>
        internal event SecurityDataHandler OnReadSecurity;

        /// <summary>
        /// ThreadStatic gives every thread its own slot, which starts out null on each thread, so
        /// the worker threads never share a helper and the getter creates one on first use.
        /// </summary>
        [ThreadStatic]
        private static RegistryFunctions _regfunc;
        /// <summary>
        /// Returns the calling thread's helper, so a write made from the UI thread and a read on a
        /// worker thread use separate instances.
        /// </summary>
        private Evrefen.Common.RegistryLib.RegistryFunctions oRegFunctions
        {
            get
            {
                if (_regfunc == null)
                {
                    _regfunc = new RegistryFunctions();
                }
                return _regfunc;
            }
            // Assigning null disposes the current thread's helper (one per thread, as the reads run
            // on their own threads), and the getter creates a new one on the next use. Every
            // operation assigns null in its finally, so the next call starts with a fresh instance.
            set
            {
                if (value == null && _regfunc != null)
                {
                    _regfunc.Dispose();
                    GC.SuppressFinalize(_regfunc);
                }
                _regfunc = value;
            }
        }
        /// <summary>
        /// The backup file object is created on first use and gets a new random name from
        /// BackupFile. Repair disposes it in its finally block.
        /// </summary>
        private RegistryFile _regfile;
        private Evrefen.Common.RegistryLib.RegistryFile oRegFile
        {
            get
            {
                if (_regfile == null)
                {
                    // BackupFile draws a new name on every read, so the name is fixed once, when
                    // this instance is created.
                    _regfile = new RegistryFile(_backuppath, this.BackupFile);
                }
                return _regfile;
            }
            set
            {
                if (value == null && _regfile != null)
                {
                    _regfile.Dispose();
                    GC.SuppressFinalize(_regfile);
                }
                _regfile = value;
            }
        }
        private Evrefen.OfficeReader.OfficeReader _offreader;
        /// <summary>
        /// Read-only access to the reader passed to the constructor. After Dispose sets it to null,
        /// ReadFolders, ReadSecurity, ReadAddins and SetSecurityStandard return early.
        /// </summary>
        private Evrefen.OfficeReader.OfficeReader oOffReader
        {
            get
            {
                return _offreader;
            }
        }
        private Evrefen.Common.FileFunctions _filefunctions;
        /// <summary>
        /// File helper created on first use, for deleting templates and add-in files and for
        /// reading file version texts. Assigning null disposes it, as Dispose does.
        /// </summary>
        private Evrefen.Common.FileFunctions oFileFunc
        {
            get
            {
                if (_filefunctions == null)
                {
                    _filefunctions = new Evrefen.Common.FileFunctions();
                }
                return _filefunctions;
            }
            set
            {
                if (value == null && _filefunctions != null)
                {
                    _filefunctions.Dispose();
                }
                _filefunctions = value;
            }
        }
        /// <summary>
        /// Zufälliger Dateiname, damit ein vorhandenes Registry-Backup nicht überschrieben wird
        /// </summary>
        private string BackupFile
        {
            get
            {
                Random rnd = new Random();
                // Random.Next excludes the upper bound, so the number always has seven digits,
                // from 1000000 to 9999998.
                return BACKUP_PRE_FILENAME + rnd.Next(1000000, 9999999) + ".reg";
            }
        }
        /// <summary>
        /// Word's own key under HKEY_CURRENT_USER; the Options, Security, Resiliency and Data
        /// subkeys are appended to it. Most methods that write do nothing when it is null.
        /// </summary>
        private string _appregdatapath;
        /// <summary>
        /// Target folder for .reg exports and file copies. Repair and DeleteAddin append file names
        /// to it directly, so it has to end with a path separator.
        /// </summary>
        private string _backuppath;
        /// <summary>
        /// Supplies XmlMainSection, the settings section from which BackupBeforeDel and
        /// DelToRecycleBin are read, both with a default of true.
        /// </summary>
        private Plugin _plugin;
        private Evrefen.Common.GetWindowsVersion _winver;
        /// <summary>
        /// Created on first use and queried only for IsNT, which selects fallback folders in
        /// ReadFolders and Repair.
        /// </summary>
        private Evrefen.Common.GetWindowsVersion WinVer
        {
            get
            {
                if (_winver == null)
                {
                    _winver = new GetWindowsVersion();
                }
                return _winver;
            }
        }
        private Evrefen.Common.Logging.Log _logger;

        /// <summary>
        /// Konstruktor
        /// </summary>
        internal AppProperties(string appRegDataPath, string backupPath, Plugin plugin, Evrefen.OfficeReader.OfficeReader offReader)
        {
            _logger = LogManager.GetLogger(this.GetType());
            this._appregdatapath = appRegDataPath;
            this._backuppath = backupPath;
            this._plugin = plugin;
            this._offreader = offReader;
        }
        /// <summary>
        /// This destructor will run only if the Dispose method does not get called.
        /// </summary>
        ~AppProperties()
        {
            this.Dispose();
        }
        private bool _disposed;
        public void Dispose()
        {
            // Only ReadSecurity checks this flag; the other methods react to the cleared reader
            // instead.
            _disposed = true;
            // Releases only the helper of the thread that runs Dispose; helpers created on other
            // threads stay with those threads.
            oRegFunctions = null;
            _offreader = null;
            // Assigning null disposes the file helper through the property setter.
            oFileFunc = null;
        }

        /// <summary>
        /// Startroutine zum Ermitteln der Ordner
        /// </summary>
        internal void GetFolders()
        {
            // The read runs on its own foreground thread and reports through OnReadFolders, so
            // GetFolders returns at once, and an unfinished read keeps the process alive until it
            // ends.
            Thread t = new Thread(new ThreadStart(this.ReadFolders));
            t.CurrentCulture = ApplicationCulture.GetAppCulture;
            t.Name = "ReadWwdFolders";
            t.Start();
        }
        /// <summary>
        /// Prozeduren zum Einlesen der Ordnerpfade
        /// </summary>
        private void ReadFolders()
        {
            // Collects up to seven folder entries in a fixed order: user templates, shared
            // templates, then DOC-PATH, STARTUP-PATH, TOOLS-PATH, AUTOSAVE-PATH and PICTURE-PATH
            // from Word's Options key. Each Folder keeps the hive, key and value name it was read
            // from, so SetFolders writes an edited path back to the same place. A missing value is
            // replaced by a fallback path, which is written to the registry only if SetFolders is
            // called.
            FolderCollection folCol = null;
            Folder fol = null;
            object oFolder = null;
            try
            {
                // The collection is created before the version check, so when no version is known
                // the finally block passes listeners an empty collection rather than null.
                folCol = new FolderCollection();
                if (oOffReader == null || oOffReader.Versionshort == null)
                {
                    return;
                }
                // Version 8.0 keeps both template folders in separate FileNew keys and reads them
                // with a null value name. Later versions read named values under
                // Office\<version>\Common\General.
                if (oOffReader.Versionshort.Equals("8.0"))
                {
                    fol = new Folder();
                    fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                    fol.SubKey = "Software\\Microsoft\\Office\\Common\\FileNew\\LocalTemplates";
                    fol.ValueName = null;
                    fol.Title = Evrefen.Common.Language.GetString(30005);
                    // Both version branches use the same localized text numbers, so each slot gets
                    // the same title whatever the version.
                    oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                    if (oFolder == null)
                    {
                        // With no registry value, IsNT decides the fallback: the per-user
                        // application data folder when it is true, otherwise a folder under the
                        // Office install path.
                        if (WinVer.IsNT == true)
                        {
                            oFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
                        }
                        else
                        {
                            oFolder = this.oOffReader.Installpath + "\\Office\\Vorlagen";
                        }
                    }
                    // ToString turns whatever object the registry returned into the path text.
                    fol.FolderPath = oFolder.ToString();
                    folCol.Add(fol);

                    fol = new Folder();
                    fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                    fol.SubKey = "Software\\Microsoft\\Office\\Common\\FileNew\\SharedTemplates";
                    fol.ValueName = null;
                    fol.Title = Evrefen.Common.Language.GetString(30009);
                    oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                    if (oFolder == null)
                    {
                        // A missing shared-templates value becomes an empty path instead of a
                        // fallback folder.
                        oFolder = "";
                    }
                    fol.FolderPath = oFolder.ToString();
                    folCol.Add(fol);
                }
                else
                {
                    fol = new Folder();
                    fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                    fol.SubKey = OFFICEREGPATH + oOffReader.Versionshort + "\\Common\\General";
                    fol.ValueName = "UserTemplates";
                    fol.Title = Evrefen.Common.Language.GetString(30005);
                    oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                    if (oFolder == null)
                    {
                        // Only 12.0 falls back to Templates under application data; every other
                        // version after 8.0 falls back to Vorlagen.
                        if (oOffReader.Versionshort == "12.0")
                        {
                            oFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Templates";
                        }
                        else
                        {
                            oFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
                        }
                    }
                    fol.FolderPath = oFolder.ToString();
                    folCol.Add(fol);
                    fol = new Folder();
                    fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                    fol.SubKey = OFFICEREGPATH + oOffReader.Versionshort + "\\Common\\General";
                    fol.ValueName = "SharedTemplates";
                    fol.Title = Evrefen.Common.Language.GetString(30009);
                    oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                    if (oFolder == null)
                    {
                        oFolder = "";
                    }
                    fol.FolderPath = oFolder.ToString();
                    folCol.Add(fol);
                }
                fol = new Folder();
                fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                // The remaining five entries come from Word's own Options key, for every version.
                fol.SubKey = _appregdatapath + "\\Options";
                fol.ValueName = "DOC-PATH";
                fol.Title = Evrefen.Common.Language.GetString(30010);
                oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                if (oFolder == null)
                {
                    // DOC-PATH falls back to the user's Personal (documents) folder.
                    oFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                fol.FolderPath = oFolder.ToString();
                folCol.Add(fol);

                fol = new Folder();
                fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                fol.SubKey = _appregdatapath + "\\Options";
                fol.ValueName = "STARTUP-PATH";
                fol.Title = Evrefen.Common.Language.GetString(30011);
                oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                if (oFolder == null)
                {
                    // The fallback is chosen in this order: IsNT first, then an empty path for
                    // 8.0, otherwise Installpath followed by Startup with no separator inserted
                    // between them.
                    if (WinVer.IsNT == true)
                    {
                        oFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Word\\Startup";
                    }
                    else if (this.oOffReader.Versionshort.Equals("8.0"))
                    {
                        oFolder = "";
                    }
                    else
                    {
                        oFolder = this.oOffReader.Installpath + "Startup";
                    }
                }
                fol.FolderPath = oFolder.ToString();
                folCol.Add(fol);
                fol = new Folder();
                fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                fol.SubKey = _appregdatapath + "\\Options";
                fol.ValueName = "TOOLS-PATH";
                fol.Title = Evrefen.Common.Language.GetString(30012);
                oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                // TOOLS-PATH falls back to the install path itself, or to an empty path on 8.0.
                if (oFolder == null)
                {
                    if (oOffReader.Versionshort.Equals("8.0"))
                    {
                        oFolder = "";
                    }
                    else
                    {
                        oFolder = this.oOffReader.Installpath;
                    }
                }
                fol.FolderPath = oFolder.ToString();
                folCol.Add(fol);

                fol = new Folder();
                fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                fol.SubKey = _appregdatapath + "\\Options";
                fol.ValueName = "AUTOSAVE-PATH";
                fol.Title = Evrefen.Common.Language.GetString(30013);
                oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                if (oFolder == null)
                {
                    // AUTOSAVE-PATH falls back to Microsoft\Word under application data only when
                    // IsNT is true, otherwise to an empty path.
                    if (WinVer.IsNT == true)
                    {
                        oFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Word";
                    }
                    else
                    {
                        oFolder = "";
                    }
                }
                fol.FolderPath = oFolder.ToString();
                folCol.Add(fol);
                fol = new Folder();
                fol.MainKey = Microsoft.Win32.Registry.CurrentUser;
                fol.SubKey = _appregdatapath + "\\Options";
                fol.ValueName = "PICTURE-PATH";
                fol.Title = Evrefen.Common.Language.GetString(30014);
                oFolder = oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                if (oFolder == null)
                {
                    // PICTURE-PATH falls back to My Pictures, except on 8.0, which gets an empty
                    // path.
                    if (oOffReader.Versionshort.Equals("8.0"))
                    {
                        oFolder = "";
                    }
                    else
                    {
                        oFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                    }
                }
                fol.FolderPath = oFolder.ToString();
                folCol.Add(fol);
            }
            catch (Exception ex)
            {
                // An exception ends the scan and is logged at Info level; entries added before it
                // still reach the listeners.
                _logger.Info("GetFolders", ex);
            }
            finally
            {
                // The worker thread's registry helper is released before listeners run, so a
                // handler's registry calls on this thread get a fresh one.
                oRegFunctions = null;
                if (OnReadFolders != null)
                {
                    OnReadFolders(folCol);
                }
            }
        }
        /// <summary>
        /// Speichert die Ordner
        /// </summary>
        /// <param name="folderCol"></param>
        internal void SetFolders(FolderCollection folderCol)
        {
            // Writes each FolderPath back to the hive, key and value that ReadFolders recorded. A
            // null collection writes nothing. An exception stops at that folder and is logged:
            // earlier writes stay in place and later ones are not made.
            try
            {
                if (folderCol == null)
                {
                    return;
                }
                foreach (Folder fol in folderCol)
                {
                    // Entries without a hive are skipped, so folders built without a registry
                    // location are ignored.
                    if (fol.MainKey != null)
                    {
                        oRegFunctions.SetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName, fol.FolderPath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SetFolders", ex);
            }
            finally
            {
                oRegFunctions = null;
            }
        }

        #region Sicherheit

        /// <summary>
        /// Liest die Sicherheitseinstellungen aus
        /// </summary>
        internal void GetSecurity()
        {
            // Same pattern as GetFolders: the read runs on a named thread and reports through
            // OnReadSecurity.
            Thread t = new Thread(new ThreadStart(this.ReadSecurity));
            t.CurrentCulture = Evrefen.Common.ApplicationCulture.GetAppCulture;
            t.Name = "ReadWwdSecurity";
            t.Start();
        }
        /// <summary>
        /// Prozeduren zum Einlesen der Sicherheitseinstellungen
        /// </summary>
        private void ReadSecurity()
        {
            // The result depends on the Word version. 8.0 gets only zero Resiliency counts. 9.0
            // also gets the High, Middle and Low flags. 10.0 and later add AccessVBOM and the
            // three Resiliency counts, and versions other than 10.0 also get VeryHighExist.
            // Versions 9.0 to 11.0 read DontTrustInstalledFiles, and every version except 8.0
            // reads the security level.
            SecurityDatas secDats = null;
            object oHigh = null;
            RegKeyList regs = null;
            try
            {
                // For a disposed object or a missing reader, secDats stays null and listeners
                // receive null.
                if (_disposed == true || oOffReader == null)
                {
                    return;
                }
                secDats = new SecurityDatas();
                // VersionShort is set first, so listeners also get it when a later step fails.
                secDats.VersionShort = oOffReader.Versionshort;
                // A null Versionshort throws here. The catch logs it, and listeners get an object
                // holding nothing but VersionShort.
                if (oOffReader.Versionshort.Equals("8.0"))
                {
                    _logger.Debug("nicht unterstützte Word 8 Komponenten deaktiviert");
                    secDats.DisabledItems = 0;
                    secDats.DocumentRecovery = 0;
                    secDats.StartupItems = 0;
                }
                else
                {
                    if (oOffReader.Versionshort.Equals("9.0"))
                    {
                        _logger.Debug("nicht unterstützte Word 9 Komponenten deaktiviert");
                        secDats.HighExist = true;
                        secDats.MiddleExist = true;
                        secDats.LowExist = true;
                        secDats.DisabledItems = 0;
                        secDats.DocumentRecovery = 0;
                        secDats.StartupItems = 0;
                    }
                    else
                    {
                        if (oOffReader.Versionshort.Equals("10.0"))
                        {
                            _logger.Debug("nicht unterstützte Word 8 Komponenten deaktiviert");
                        }
                        else
                        {
                            secDats.VeryHighExist = true;
                        }
                        secDats.HighExist = true;
                        secDats.MiddleExist = true;
                        secDats.LowExist = true;
                        secDats.AccessVBOMExist = true;

                        // Returning here still raises the event in the finally block, with the
                        // Exist flags set but no values read.
                        if (this._appregdatapath == null)
                        {
                            return;
                        }
                        // AccessVBOM is true only for 1. A 0, any other number, an unconvertible
                        // value or a missing value all give false. Convert.ToInt32 also accepts
                        // numeric strings, so the string "1" gives true as well.
                        oHigh = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", "AccessVBOM");
                        if (oHigh != null)
                        {
                            try
                            {
                                switch (Convert.ToInt32(oHigh))
                                {
                                    case 0:
                                        secDats.AccessVBOM = false;
                                        _logger.Debug("Quellen vertrauen: Nein");
                                        break;
                                    case 1:
                                        secDats.AccessVBOM = true;
                                        _logger.Debug("Quellen vertrauen: Ja");
                                        break;
                                    default:
                                        secDats.AccessVBOM = false;
                                        _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                                        break;
                                }
                            }
                            catch
                            {
                                secDats.AccessVBOM = false;
                                _logger.Debug("Fehler beim Lesen von AccessVBOM");
                            }
                        }
                        else
                        {
                            secDats.AccessVBOM = false;
                            _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                        }

                        // For each Resiliency key, the number of entries returned minus two
                        // becomes the item count, and two or fewer entries give zero. For example,
                        // 5 entries give 3. The byte cast keeps only the low eight bits, so 300
                        // entries would give 298, stored as 42.
                        regs = oRegFunctions.GetRegistryValues(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DisabledItems", true, false);
                        if (regs != null && regs.Count > 2)
                        {
                            secDats.DisabledItems = (byte)(regs.Count - 2);
                        }
                        else
                        {
                            secDats.DisabledItems = 0;
                        }
                        _logger.Debug(secDats.DisabledItems + " deaktivierte Elemente");

                        regs = oRegFunctions.GetRegistryValues(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DocumentRecovery", true, false);
                        if (regs != null && regs.Count > 2)
                        {
                            secDats.DocumentRecovery = (byte)(regs.Count - 2);
                        }
                        else
                        {
                            secDats.DocumentRecovery = 0;
                        }
                        _logger.Debug(secDats.DocumentRecovery + " DocumentRecovery");

                        regs = oRegFunctions.GetRegistryValues(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Resiliency\\StartupItems", true, false);
                        if (regs != null && regs.Count > 2)
                        {
                            secDats.StartupItems = (byte)(regs.Count - 2);
                        }
                        else
                        {
                            secDats.StartupItems = 0;
                        }
                    }

                    // DontTrustInstalledFiles is inverted: a stored 0 gives true and 1 gives
                    // false. A missing, unknown or unconvertible value gives true.
                    // SetDontTrustInstalledFiles writes the same mapping back.
                    if (oOffReader.Versionshort == "9.0" ||
                        oOffReader.Versionshort == "10.0" ||
                        oOffReader.Versionshort == "11.0")
                    {
                        // Marks that this option was read for the version, so listeners can tell
                        // it from the default false.
                        secDats.DontTrustInstalledFilesExist = true;

                        _logger.Debug("Lese vertrauswürdige Quellen");
                        oHigh = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", "DontTrustInstalledFiles");
                        if (oHigh != null)
                        {
                            try
                            {
                                switch (Convert.ToInt32(oHigh))
                                {
                                    case 0:
                                        secDats.DontTrustInstalledFiles = true;
                                        _logger.Debug("Quellen vertrauen: Ja");
                                        break;
                                    case 1:
                                        secDats.DontTrustInstalledFiles = false;
                                        _logger.Debug("Quellen vertrauen: Nein");
                                        break;
                                    default:
                                        secDats.DontTrustInstalledFiles = true;
                                        _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                                        break;
                                }
                            }
                            catch
                            {
                                secDats.DontTrustInstalledFiles = true;
                                _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                            }
                        }
                        else
                        {
                            secDats.DontTrustInstalledFiles = true;
                            _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                        }
                    }

                    _logger.Debug("Lese Sicherheitseinstellungen");
                    // Version 12.0 keeps the macro level in VBAWarnings and other versions in
                    // Level. SetSecurity makes the same choice, so reads and writes touch the same
                    // value.
                    string valueRegSec = "Level";
                    if (oOffReader.Versionshort == "12.0")
                    {
                        valueRegSec = "VBAWarnings";
                    }
                    oHigh = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", valueRegSec);
                    if (oHigh != null)
                    {
                        try
                        {
                            // Values 1 to 4 set Low, Middle, High or VeryHigh, and exactly one
                            // flag is set per read. Anything else, including a missing or
                            // non-numeric value, sets High, the same level SetSecurity writes for
                            // an out-of-range byte.
                            switch (Convert.ToInt32(oHigh))
                            {
                                case 1:
                                    secDats.Low = true;
                                    _logger.Debug("Sicherheit ist niedrig");
                                    break;
                                case 2:
                                    secDats.Middle = true;
                                    _logger.Debug("Sicherheit ist mittel");
                                    break;
                                case 3:
                                    secDats.High = true;
                                    _logger.Debug("Sicherheit ist hoch");
                                    break;
                                case 4:
                                    secDats.VeryHigh = true;
                                    _logger.Debug("Sicherheit ist sehr hoch");
                                    break;
                                default:
                                    secDats.High = true;
                                    _logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
                                    break;
                            }
                        }
                        catch
                        {
                            secDats.High = true;
                            _logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
                        }
                    }
                    else
                    {
                        secDats.High = true;
                        _logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged at Info level; the finally block still raises the event with
                // whatever was filled in.
                _logger.Info("GetSecurity", ex);
            }
            finally
            {
                if (regs != null) { regs.Dispose(); }
                regs = null;
                oRegFunctions = null;
                if (OnReadSecurity != null)
                {
                    OnReadSecurity(secDats);
                }
            }
        }
        /// <summary>
        /// Stellt den Sicherheitseinstellungen
        /// </summary>
        /// <param name="Value"></param>
        internal void SetSecurity(byte Value)
        {
            // Writes the macro level for the current Word version. Values 1 to 4 are stored as
            // given; any other byte, such as 0 or 5, stores 3, which ReadSecurity reads back as
            // High. The reader has to be set, otherwise the exception is logged as a warning and
            // nothing is written.
            try
            {
                _logger.Info("SetSecurity ->");
                if (this._appregdatapath == null)
                {
                    return;
                }
                string valueRegSec = "Level";
                if (oOffReader.Versionshort == "12.0")
                {
                    valueRegSec = "VBAWarnings";
                }
                switch (Value)
                {
                    case 1:
                        oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", valueRegSec, 1);
                        break;
                    case 2:
                        oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", valueRegSec, 2);
                        break;
                    case 3:
                        oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", valueRegSec, 3);
                        break;
                    case 4:
                        oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", valueRegSec, 4);
                        break;
                    default:
                        oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", valueRegSec, 3);
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.Warn("SetSecurity", ex);
            }
            finally
            {
                oRegFunctions = null;
                _logger.Info("SetSecurity <-");
            }
        }
        /// <summary>
        /// Stellt den Zugriff auf Programmdateien ein
        /// </summary>
        /// <param name="Value"></param>
        internal void SetAccessVBOM(bool Value)
        {
            // Stores 1 for true and 0 for false in Word's Security key, which ReadSecurity maps
            // back to true and false. A null key path writes nothing.
            try
            {
                _logger.Info("SetAccessVBOM ->");
                if (this._appregdatapath == null)
                {
                    return;
                }
                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", "AccessVBOM", 1);
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", "AccessVBOM", 0);
                }
            }
            catch (Exception ex)
            {
                _logger.Warn("SetAccessVBOM", ex);
            }
            finally
            {
                oRegFunctions = null;
                _logger.Info("SetAccessVBOM <-");
            }
        }
        /// <summary>
        /// Setzt die Werte für vertrauende Quelle
        /// </summary>
        /// <param name="Value"></param>
        internal void SetDontTrustInstalledFiles(bool Value)
        {
            // The stored value is the inverse of the flag: true writes 0 and false writes 1,
            // matching how ReadSecurity reads DontTrustInstalledFiles.
            try
            {
                _logger.Info("SetDontTrustInstalledFiles ->");
                if (this._appregdatapath == null)
                {
                    return;
                }
                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", "DontTrustInstalledFiles", 0);
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", "DontTrustInstalledFiles", 1);
                }
            }
            catch (Exception ex)
            {
                _logger.Warn("SetDontTrustInstalledFiles", ex);
            }
            finally
            {
                oRegFunctions = null;
                _logger.Info("SetDontTrustInstalledFiles <-");
            }
        }
        /// <summary>
        /// Löscht deaktivierte Elemente
        /// </summary>
        /// <returns></returns>
        internal bool SetDisabledElements(bool disabledItems, bool documentRecovery, bool startupItems)
        {
            // Clears the chosen Resiliency subtrees in the order DisabledItems, DocumentRecovery,
            // StartupItems. The result turns true once any chosen deletion has returned, and stays
            // false when nothing is chosen or the key path is null. If a later deletion throws, it
            // is logged, the earlier true is returned and the remaining keys stay.
            bool success = false;
            try
            {
                _logger.Info("SetDisabledElements ->");
                if (this._appregdatapath == null)
                {
                    return success;
                }
                if (disabledItems == true)
                {
                    oRegFunctions.DelRegistrySubKeys(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DisabledItems", true);
                    success = true;
                    _logger.Debug(("Deaktivierten Elemente gelöscht" + _appregdatapath + "\\Resiliency\\DisabledItems"));
                }
                if (documentRecovery == true)
                {
                    oRegFunctions.DelRegistrySubKeys(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DocumentRecovery", true);
                    success = true;
                    _logger.Debug("Zuwiederherstellende Dokumente gelöscht" + _appregdatapath + "\\Resiliency\\DocumentRecovery");
                }
                if (startupItems == true)
                {
                    oRegFunctions.DelRegistrySubKeys(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Resiliency\\StartupItems", true);
                    success = true;
                    _logger.Debug("Autostart Elemente gelöscht" + _appregdatapath + "\\Resiliency\\StartupItems");
                }
            }
            catch (Exception ex)
            {
                _logger.Warn("SetDisabledElements", ex);
            }
            finally
            {
                oRegFunctions = null;
                _logger.Info("SetDisabledElements <-");
            }
            return success;
        }
        /// <summary>
        /// S: Stellt die Sicherheitseinstellungen auf den Auslieferungszustand zurück
        /// </summary>
        /// <returns></returns>
        internal bool SetSecurityStandard()
        {
            // Deletes Word's whole Security subtree, which removes every value the Set methods
            // above write. On 8.0 nothing is deleted, yet the result is still true. A missing
            // reader, version or key path returns false.
            bool success = false;

            try
            {
                _logger.Info("SetSecurityStandard ->");
                if (oOffReader == null || oOffReader.Versionshort == null || _appregdatapath == null)
                {
                    return success;
                }

                if (!oOffReader.Versionshort.Equals("8.0"))
                {
                    oRegFunctions.DelRegistrySubKeys(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Security", true);
                    _logger.Debug("Security-Ordner gelöscht");
                }
                success = true;
            }
            catch (Exception ex)
            {
                _logger.Warn("SetSecurityStandard", ex);
            }
            finally
            {
                oRegFunctions = null;
                _logger.Info("SetSecurityStandard <-");
            }
            return success;
        }
        #endregion Sicherheit 

        #region Reparieren
        /// <summary>
        /// Setzt Optionen, Symbolleisten und die Normal-Vorlage zurück
        /// </summary>
        /// <param name="options"></param>
        /// <param name="toolbars"></param>
        /// <param name="normalDOT"></param>
        /// <param name="factorySettings"></param>
        /// <returns></returns>
        internal bool Repair(bool options, bool toolbars, bool normalDOT, bool factorySettings)
        {
            // Collects registry entries for the chosen parts, backs them up if configured, resets
            // the Normal template if asked, and finally deletes the collected entries.
            // factorySettings takes precedence: it collects Word's whole key and skips the options
            // and toolbars choices. The result is false when the key path is null, an export fails
            // or any step throws.
            bool success = false;
            RegKeyList regKeys = null;
            string oFolder = null;
            object oValue = null;
            try
            {
                _logger.Info("Repair ->");
                if (this._appregdatapath == null)
                {
                    return success;
                }
                //Collection erstellen
                if (factorySettings == true)
                {
                    // With factorySettings, the list covers the whole application key and is later
                    // removed with DelRegistrySubKeys. Otherwise the collected values are removed
                    // one by one with DelRegistryValue.
                    regKeys = oRegFunctions.GetRegistryValues(Microsoft.Win32.Registry.CurrentUser, this._appregdatapath, true, false);
                }
                else
                {
                    if (options == true)
                    {
                        regKeys = oRegFunctions.GetRegistryValues(Microsoft.Win32.Registry.CurrentUser, this._appregdatapath + "\\Data", false, false);
                    }
                    if (toolbars == true)
                    {
                        // For toolbars, only the Settings value under Data is collected, wrapped
                        // in a RegKey that records hive, key, name, type and value so the export
                        // can write it out.
                        oValue = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, _appregdatapath + "\\Data", "Settings");
                        if (oValue != null)
                        {
                            Evrefen.Common.RegistryLib.RegKey regKey = new Evrefen.Common.RegistryLib.RegKey();
                            regKey.MainKey = Microsoft.Win32.Registry.CurrentUser;
                            regKey.SubKey = _appregdatapath + "\\Data";
                            regKey.KeyName = "Settings";
                            regKey.KeyType = oValue.GetType();
                            regKey.KeyValue = oValue;
                            // A new list is created to hold this single Settings value.
                            regKeys = new RegKeyList();
                            regKeys.Add(regKey);
                        }
                    }
                }
                // success starts as true. With BackupBeforeDel set (the default) and keys
                // collected, it becomes the result of the export. The registry deletion at the end
                // runs only while success is still true, so a failed export leaves the keys in
                // place.
                success = true;
                if ((bool)Evrefen.Common.Settings.Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) == true && regKeys != null)
                {
                    // Writes the collected entries to the .reg file in the backup folder whose
                    // name BackupFile chose.
                    success = oRegFile.Export(regKeys);
                }
                if (normalDOT == true)
                {
                    //Den Ordner bestimmen
                    if (oOffReader.Versionshort.Equals("8.0"))
                    {
                        oValue = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Microsoft\\Office\\Common\\FileNew\\LocalTemplates", null);
                        if (oValue == null)
                        {
                            if (WinVer.IsNT == true)
                            {
                                oValue = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
                            }
                            else
                            {
                                oValue = this.oOffReader.Installpath + "\\Office\\Vorlagen";
                            }
                        }
                    }
                    else if (oOffReader.Versionshort.Equals("9.0"))
                    {
                        oValue = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Microsoft\\Office\\\\Common\\General", "UserTemplates");
                        if (oValue == null)
                        {
                            oValue = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
                        }
                    }
                    else if (oOffReader.Versionshort.Equals("12.0"))
                    {
                        oValue = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Microsoft\\Office\\\\Common\\General", "UserTemplates");
                        if (oValue == null)
                        {
                            oValue = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Templates";
                        }
                    }
                    else
                    {
                        oValue = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, "Software\\Microsoft\\Office\\\\Common\\General", "UserTemplates");
                        if (oValue == null)
                        {
                            oValue = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
                        }
                    }
                    // oValue cannot be null here, because every branch above substitutes a
                    // fallback path.
                    oFolder = oValue.ToString();
                    string fileName = "normal.dot";
                    // Version 12.0 uses normal.dotm; every other version uses normal.dot.
                    if (oOffReader.Versionshort == "12.0")
                    {
                        fileName = "normal.dotm";
                    }
                    //Backup erstellen
                    if ((bool)Evrefen.Common.Settings.Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) == true
                        && System.IO.File.Exists(oFolder + "\\" + fileName) == true)
                    {
                        // The copy's name begins with the time of the repair, so the copy that an
                        // earlier repair left stays and the copy does not fail on it.
                        System.IO.File.Copy(oFolder + "\\" + fileName, _backuppath + DateTime.Now.ToString("yyyyMMddHHmmssffff") + "_" + fileName, false);
                    }
                    // The deletion also runs when no copy was made, for example when
                    // BackupBeforeDel is false or the file is absent. If the copy throws, the
                    // catch skips both this deletion and the registry step.
                    oFileFunc.Delete(oFolder, "\\" + fileName, (bool)Evrefen.Common.Settings.Settings.GetValue(this._plugin.XmlMainSection, "DelToRecycleBin", true));
                }
                // Registry entries are deleted only after the template step, so an exception in
                // that step leaves them untouched.
                if (success == true && factorySettings != false)
                {
                    oRegFunctions.DelRegistrySubKeys(regKeys, true);
                }
                else if (success == true)
                {
                    oRegFunctions.DelRegistryValue(regKeys);
                }
            }
            catch (Exception ex)
            {
                _logger.Info("Repair", ex);
                success = false;
            }
            finally
            {
                if (oRegFile != null)
                {
                    oRegFile = null;
                }
                // Disposing the backup file object makes the next export create one with a new
                // random name.
                oRegFile = null;
                if (regKeys != null) { regKeys.Dispose(); }
                regKeys = null;
                oRegFunctions = null;
                _logger.Info("Repair <-");
            }
            return success;
        }
        /// <summary>
        /// Startet "Erkennen und Reparieren" über den Windows Installer
        /// </summary>
        /// <param name="delUserSettings"></param>
        /// <param name="displayVersion"></param>
        /// <returns></returns>
        internal bool RegisterNew(bool delUserSettings, string displayVersion)
        {
            // Runs MsiExec.exe from the system directory with a repair switch and the install GUID
            // found for displayVersion. delUserSettings picks between the two switches, which
            // differ only by the trailing s. A null or empty GUID throws a NullReferenceException
            // with a localized message, which is logged, and the result is false. True means only
            // that ProgramStart returned without throwing.
            bool success = false;
            string[] args = null;
            Evrefen.Common.Processing oProg = null;
            try
            {
                oProg = new Evrefen.Common.Processing();
                args = new string[2];
                if (delUserSettings == true)
                {
                    args[0] = "/fedcum";
                }
                else
                {
                    args[0] = "/fedcums";
                }
                // FindInstallGUID looks up the Word GUID for the given displayVersion; MsiExec is
                // started only for a non-empty result.
                args[1] = oOffReader.FindInstallGUID(Evrefen.OfficeReader.OfficeReader.OfficeProducts.Word, displayVersion);
                _logger.Debug("Parameter[1]=" + args[1]);
                if (args[1] != null && args[1] != "")
                {
                    Processing.ProgramStart("MsiExec.exe", Environment.SystemDirectory, args);
                    success = true;
                    _logger.Debug("Erkennen und Reparieren ausgeführt");
                }
                else
                {
                    _logger.Debug("Guid wurde nicht gefunden");
                    throw new NullReferenceException(Evrefen.Common.Language.GetString(20029));
                }
            }
            catch (NullReferenceException ex)
            {
                _logger.Error("RegisterNew", ex);
            }
            catch (Exception ex)
            {
                _logger.Error("RegisterNew", ex);
            }
            finally
            {
                if (oProg != null) { oProg.Dispose(); }
                oProg = null;
                args = null;
            }
            return success;
        }
        #endregion

        #region AddIns
        /// <summary>
        /// Liest alle AddIns
        /// </summary>
        internal void GetAddins()
        {
            Thread t = new Thread(new ThreadStart(this.ReadAddins));
            t.CurrentCulture = Evrefen.Common.ApplicationCulture.GetAppCulture;
            t.Name = "ReadWwdAddins";
            t.Start();
        }
        /// <summary>
        /// Liest alle AddIns
        /// </summary>
        private void ReadAddins()
        {
            // Builds the add-in list from two sources. The first is .dot files in the install
            // path's Startup folder and in the per-user Word Startup folder. The second, for every
            // version except 8.0, is COM add-ins registered under Word\Addins in both
            // HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE. If a step throws, the entries found before
            // it still reach the listeners.
            Addin tmpAddin = null;
            AddinCollection addCol = null;
            string folder = null;
            string strVal = null;
            string oKey = null;
            RegKeyList regKeys = null;
            RegKeyList regAddKeys = null;
            try
            {
                addCol = new AddinCollection();
                if (oOffReader == null || oOffReader.Versionshort == null)
                {
                    return;
                }
                folder = this.oOffReader.Installpath + "Startup";
                ReadAddins(ref addCol, folder);
                // The per-user Startup folder is scanned for every version, while the COM part
                // below skips 8.0.
                folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Word\\Startup";
                ReadAddins(ref addCol, folder);
                if (!oOffReader.Versionshort.Equals("8.0"))
                {
                    oKey = "Software\\Microsoft\\Office\\Word\\Addins";
                    // The HKEY_LOCAL_MACHINE list is appended to the HKEY_CURRENT_USER list, so an
                    // add-in registered in both hives appears twice, once with each hive. Entries
                    // naming the Addins key itself are skipped below.
                    regKeys = oRegFunctions.GetRegistrySubKeyNamesList(Microsoft.Win32.Registry.CurrentUser, oKey, true, false);
                    regKeys.AddRange(oRegFunctions.GetRegistrySubKeyNamesList(Microsoft.Win32.Registry.LocalMachine, oKey, true, false));
                    if (regKeys != null || regKeys.Count > 0)
                    {
                        foreach (Evrefen.Common.RegistryLib.RegKey r in regKeys)
                        {
                            // The comparison ignores case, so the Addins key itself is skipped
                            // whatever casing the registry returns.
                            if (r.SubKey.ToLower().Equals(oKey.ToLower()))
                            {
                                continue;
                            }
                            // Values are read per subkey; a subkey without values produces no
                            // entry.
                            regAddKeys = oRegFunctions.GetRegistryValues(r.MainKey, r.SubKey, false, false);
                            if (regAddKeys != null && regAddKeys.Count != 0)
                            {
                                tmpAddin = new Addin();
                                tmpAddin.Addintype = "COMAddin";
                                foreach (Evrefen.Common.RegistryLib.RegKey rs in regAddKeys)
                                {
                                    if (rs.KeyName != null)
                                    {
                                        if (rs.KeyValue == null)
                                        {
                                            strVal = "";
                                        }
                                        else
                                        {
                                            strVal = rs.KeyValue.ToString();
                                        }
                                        // MainKey and SubKey are taken from each value, so they
                                        // name the add-in's own hive and subkey. SetAddin and
                                        // DeleteAddin use them.
                                        tmpAddin.MainKey = rs.MainKey;
                                        tmpAddin.SubKey = rs.SubKey;
                                        // Value names are matched ignoring case: FriendlyName,
                                        // Description, LoadBehavior, FileName and
                                        // SatelliteDllName. All other values are ignored.
                                        if (rs.KeyName.ToLower().Equals("friendlyname".ToLower()))
                                        {
                                            tmpAddin.FriendlyName = strVal;
                                        }
                                        else if (rs.KeyName.ToLower().Equals("description".ToLower()))
                                        {
                                            tmpAddin.Description = strVal;
                                        }
                                        else if (rs.KeyName.ToLower().Equals("loadbehavior".ToLower()))
                                        {
                                            try
                                            {
                                                // The cast needs a boxed int; a string or any other
                                                // type throws, and the catch sets notDefined. Both 8
                                                // and 9 map to Loaded. For example, a stored 3
                                                // becomes OnStartLoad and a stored 4 becomes
                                                // notDefined.
                                                switch ((int)rs.KeyValue)
                                                {
                                                    case 0:
                                                        tmpAddin.LoadBehavior = Addin.LoadType.Disabled;
                                                        break;
                                                    case 1:
                                                        tmpAddin.LoadBehavior = Addin.LoadType.NotLoaded;
                                                        break;
                                                    case 2:
                                                        tmpAddin.LoadBehavior = Addin.LoadType.OnDemand;
                                                        break;
                                                    case 3:
                                                        tmpAddin.LoadBehavior = Addin.LoadType.OnStartLoad;
                                                        break;
                                                    case 8:
                                                        tmpAddin.LoadBehavior = Addin.LoadType.Loaded;
                                                        break;
                                                    case 9:
                                                        tmpAddin.LoadBehavior = Addin.LoadType.Loaded;
                                                        break;
                                                    case 16:
                                                        tmpAddin.LoadBehavior = Addin.LoadType.FirstStart;
                                                        break;
                                                    default:
                                                        tmpAddin.LoadBehavior = Addin.LoadType.notDefined;
                                                        break;
                                                }
                                            }
                                            catch
                                            {
                                                tmpAddin.LoadBehavior = Addin.LoadType.notDefined;
                                            }
                                        }
                                        else if (rs.KeyName.ToLower().Equals("filename".ToLower()))
                                        {
                                            tmpAddin.FileName = strVal;
                                        }
                                        else if (rs.KeyName.ToLower().Equals("satellitedllname".ToLower()) && tmpAddin.FileName == null)
                                        {
                                            tmpAddin.FileName = strVal;
                                        }
                                    }
                                }
                                // When neither file value exists, the path is looked up through
                                // the COM registration.
                                if (tmpAddin.FileName == null)
                                {
                                    GetAddinViaCOM(ref tmpAddin, r.SubKey);
                                }
                                // The entry is added even when no file path was found.
                                addCol.Add(tmpAddin);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Info("GetAddins", ex);
            }
            finally
            {
                folder = null;
                strVal = null;
                oKey = null;
                if (regKeys != null) { regKeys.Dispose(); }
                regKeys = null;
                if (regAddKeys != null) { regAddKeys.Dispose(); }
                regAddKeys = null;
                oRegFunctions = null;
                if (OnReadAddins != null)
                {
                    OnReadAddins(addCol);
                }
            }
        }
        /// <summary>
        /// Sucht nach AddIns im angegebenen Ordner
        /// </summary>
        /// <param name="addCol"></param>
        /// <param name="folder"></param>
        private void ReadAddins(ref AddinCollection addCol, string folder)
        {
            // Adds one entry for each .dot file directly in the folder, without subfolders, and
            // skips names starting with '~'. Description and FriendlyName come from the file's
            // version texts, falling back to a localized text and to the file name. A file whose
            // reading throws is left out and the scan continues. A null or missing folder adds
            // nothing.
            Addin tmpAddin = null;
            System.IO.DirectoryInfo dir = null;
            string prodName = null;
            if (folder == null)
            {
                return;
            }
            if (!System.IO.Directory.Exists(folder))
            {
                return;
            }
            dir = new DirectoryInfo(folder);
            foreach (System.IO.FileInfo fi in dir.GetFiles())
            {
                // IndexOf with start 0 and count 1 checks only the first character; the extension
                // test ignores case.
                if (fi.Name.IndexOf('~', 0, 1) == -1 && fi.Extension.ToLower().Equals(".dot".ToLower()))
                {
                    try
                    {
                        tmpAddin = new Addin();
                        tmpAddin.FileName = fi.FullName;
                        tmpAddin.Addintype = "Addin";
                        prodName = oFileFunc.ReadFileDescription(fi.FullName);
                        if (prodName == null || prodName.Equals(string.Empty) == true)
                        {
                            tmpAddin.Description = Evrefen.Common.Language.GetString(40012);
                        }
                        else
                        {
                            tmpAddin.Description = prodName;
                        }
                        // File add-ins are always listed as NotLoaded; their load state is not
                        // read.
                        tmpAddin.LoadBehavior = Addin.LoadType.NotLoaded;

                        prodName = oFileFunc.ReadProductName(fi.FullName);
                        if (prodName == null || prodName.Equals(string.Empty) == true)
                        {
                            prodName = fi.Name;
                        }
                        tmpAddin.FriendlyName = prodName;
                        addCol.Add(tmpAddin);
                    }
                    catch
                    { }
                }
            }
            folder = null;
            dir = null;
        }
        /// <summary>
        /// Sucht die zu einem COM-AddIn gehörende dll-Datei
        /// </summary>
        /// <param name="addi"></param>
        /// <param name="subKey"></param>
        private void GetAddinViaCOM(ref Addin addi, string subKey)
        {
            // Finds the add-in's DLL through COM registration. The last segment of the Addins
            // subkey is used as a ProgID, its CLSID default value is read from HKEY_CLASSES_ROOT,
            // and the default value of CLSID\<clsid>\InprocServer32 gives the file. For example,
            // ...\Addins\My.Connect reads My.Connect\CLSID, then CLSID\<that
            // value>\InprocServer32. If either value is missing, FileName stays null.
            object oValue = null;
            string oClass = null;
            if (subKey == null || addi == null)
            {
                return;
            }
            oClass = subKey.Substring(subKey.LastIndexOf('\\') + 1) + "\\CLSID";
            oValue = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.ClassesRoot, oClass, null);
            if (oValue != null)
            {
                oClass = "CLSID\\" + oValue.ToString() + "\\InprocServer32";
                oValue = oRegFunctions.GetRegistryValue(Microsoft.Win32.Registry.ClassesRoot, oClass, null);
                if (oValue != null)
                {
                    addi.FileName = oValue.ToString();
                }
            }
            // This disposes the helper that ReadAddins is using on the same thread; the getter
            // creates a new one for its next registry read.
            oRegFunctions = null;
        }
        /// <summary>
        /// Speichert ein AddIn
        /// </summary>
        /// <param name="addi"></param>
        internal void SetAddin(Addin addi)
        {
            // Writes only LoadBehavior, as the numeric value of the Addin.LoadType member, to the
            // hive and subkey that ReadAddins recorded. A null add-in writes nothing, and errors
            // are logged.
            try
            {
                if (addi == null)
                {
                    return;
                }
                oRegFunctions.SetRegistryValue(addi.MainKey, addi.SubKey, "LoadBehavior", (int)addi.LoadBehavior);
            }
            catch (Exception ex)
            {
                _logger.Error("SetAddin", ex);
            }
            finally
            {
                oRegFunctions = null;
                addi = null;
            }
        }
        /// <summary>
        /// Löscht ein AddIn
        /// </summary>
        /// <param name="addi"></param>
        internal void DeleteAddin(Addin addi)
        {
            // File add-ins are copied to the backup folder and then deleted. COM add-ins have
            // their registry subkey exported and then removed. Any exception is logged and ends
            // the method, so the add-in stays wherever a step failed.
            string folder = null;
            string fileName = null;
            RegKeyList regs = null;
            try
            {
                if (addi == null)
                {
                    return;
                }
                // Addintype "Addin" marks entries from the folder scan; any other value is handled
                // as a COM add-in. A null Addintype throws and is logged.
                if (addi.Addintype.Equals("Addin"))
                {
                    // Splits at the last backslash: C:\Office\Startup\a.dot gives the folder
                    // C:\Office\Startup\ and the file name a.dot. A name without a backslash is
                    // used whole.
                    if (addi.FileName.LastIndexOf('\\') != -1)
                    {
                        folder = addi.FileName.Substring(0, addi.FileName.LastIndexOf('\\') + 1);
                        fileName = addi.FileName.Substring(folder.Length);
                    }
                    else
                    {
                        fileName = addi.FileName;
                    }
                    if ((bool)Evrefen.Common.Settings.Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
                    {
                        // The copy refuses to overwrite, so if a backup of the same name already
                        // exists it throws, and the file is not deleted.
                        System.IO.File.Copy(addi.FileName, _backuppath + fileName, false);
                    }
                    // FileFunctions deletes the file, to the recycle bin when DelToRecycleBin is
                    // true, which is the default.
                    oFileFunc.Delete(new string[] { addi.FileName }, (bool)Evrefen.Common.Settings.Settings.GetValue(_plugin.XmlMainSection, "DelToRecycleBin", true));
                }
                else
                {
                    regs = oRegFunctions.GetRegistryValues(addi.MainKey, addi.SubKey, true, false);

                    if ((bool)Evrefen.Common.Settings.Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
                    {
                        // The export runs before the deletion, so the keys can be restored from
                        // the .reg file; a failed export leaves them in place.
                        if (!oRegFile.Export(regs))
                        {
                            return;
                        }
                    }
                    // The collected subkey entries are removed only after a successful export, or
                    // at once when BackupBeforeDel is false.
                    oRegFunctions.DelRegistrySubKeys(regs, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("DeleteAddin", ex);
            }
            finally
            {
                // The finally block releases the registry helper on every path, including the
                // early return after a failed export.
                oRegFunctions = null;
                if (regs != null) { regs.Dispose(); }
                regs = null;
            }
        }
        #endregion AddIns
    }
}
