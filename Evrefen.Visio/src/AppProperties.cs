/*
 * Reads and writes per-user Visio settings in the registry: folder paths, macro-security values,
 * resiliency lists and add-in registrations. It can also start an installer repair. Each Get*
 * method starts a named background thread. Its Read* worker builds a collection or a VisioSecurity
 * object and passes it, even when null or partly filled, to the matching event from its finally
 * block, so subscribers run on that worker thread. Setters, Repair and the delete methods run on
 * the caller's thread. Most registry paths are built from the application key given to the
 * constructor, and most operations return early when that key is null.
 */
using System;
using System.Diagnostics;
using Evrefen.Common;
using System.Threading;
using Microsoft.Win32;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Settings;
using Evrefen.OffCommon.Data;
using Evrefen.OfficeReader;
using System.IO;
using Evrefen.Visio.Data;

using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Evrefen.Visio
{
	/// <summary>
	/// Application Properties.
	/// </summary>
	internal class AppProperties: IDisposable
	{
		#region Constants

		/// <summary>
		/// Prefix of the generated backup file names; BackupFile adds a random number and the .reg
		/// extension to it.
		/// </summary>
		private const string BACKUP_PRE_FILENAME = "Visio_";
		private const string OFFICEREGPATH = @"Software\Microsoft\Office\";

		#endregion

		#region Variables internal
		/// <summary>
		/// Raised from ReadFolders' finally block on the worker thread, with an empty collection
		/// when no key path is set, or a partial one when reading stopped on an exception.
		/// </summary>
		internal event FoldersHandler OnReadFolders;
		/// <summary>
		/// Raised from ReadAddins' finally block on the worker thread; the collection is empty when
		/// there is no OfficeReader or version, or when an error occurs before the first add-in is
		/// added.
		/// </summary>
		internal event AddinsHandler OnReadAddins;
		/// <summary>
		/// Raised from ReadSecurity's finally block. The argument is null when the instance is
		/// disposed or has no OfficeReader, and partly filled when reading stopped early.
		/// </summary>
		internal event VisioSecurityDataHandler  OnReadSecurity;
		#endregion

		#region Variables
		private Log _logger;
		/// <summary>
		/// Static but per thread: Dispose running on the finalizer thread clears only that thread's
		/// slot, not the slot of a reader thread.
		/// </summary>
		[ThreadStatic]
		private static RegistryFunctions _regfunc;
		/// <summary>
		/// Created lazily with a new random backup file name. Repair and DeleteAddin export
		/// registry entries through it before they delete them.
		/// </summary>
		private RegistryFile _regfile;
		/// <summary>
		/// Supplied by the constructor. It provides the short and long version strings, the install
		/// path and the install GUID lookup. Dispose sets it to null, which makes ReadSecurity,
		/// ReadAddins and SetSecurityStandard return early.
		/// </summary>
		private Evrefen.OfficeReader.OfficeReader _offreader;
        private FileFunctions _filefunctions;

        /// <summary>
        /// Registry path below HKEY_CURRENT_USER that holds the Visio settings. The Application,
        /// Security and Resiliency subkeys are appended to it.
        /// </summary>
        private string _appregdatapath;
        /// <summary>
        /// Directory prefix for backups. It is joined directly with file names and no separator is
        /// added, so a trailing backslash must be part of the value.
        /// </summary>
        private string _backuppath;
        /// <summary>
        /// Provides XmlMainSection, the settings section in which BackupBeforeDel and
        /// DelToRecycleBin are looked up.
        /// </summary>
        private Plugin _plugin;

        private GetWindowsVersion _winver;

        /// <summary>
        /// Set by Dispose; only ReadSecurity checks it.
        /// </summary>
        private bool _disposed;
		#endregion


		#region Properties

        /// <summary>
        /// Created on first use, one per thread, so a reader thread's null does not dispose the helper
        /// of another. Assigning null disposes the current instance, and the next read creates a
        /// fresh one. Every operation below ends by assigning null, so no helper outlives the call.
        /// </summary>
        private RegistryFunctions oRegFunctions
		{
			get 
            {
                if (_regfunc == null)
                    _regfunc = new RegistryFunctions();

				return _regfunc; 
			}
			set 
            { 
				// Only assigning null disposes the helper. Assigning a new instance replaces the
				// old one without disposing it.
				if (value == null & _regfunc != null) 
				{
					_regfunc.Dispose();
                    // Keeps the finalizer of the disposed helper, if it has one, from running on
                    // it again.
                    GC.SuppressFinalize(_regfunc);
				}
				_regfunc = value; 
			}
		}

        private RegistryFile oRegFile
		{
			get 
			{
				// Each new RegistryFile reads BackupFile once and so gets its own file name. After
				// Repair or DeleteAddin clears this field, the next export writes to a different
				// file.
				if (_regfile == null)
                    _regfile = new RegistryFile(_backuppath, BackupFile);

				return _regfile; 
			}
			set 
            { 
				// Same rule as oRegFunctions: only a null assignment disposes the current
				// instance.
				if (value == null & _regfile != null) 
				{
					_regfile.Dispose();
                    GC.SuppressFinalize(_regfile);
				}
				_regfile = value; 
			}
		}

		private Evrefen.OfficeReader.OfficeReader oOffReader
		{
			// No lazy creation: this returns null after Dispose. ReadFolders dereferences it only
			// when a relative folder path needs the install path.
			get { return _offreader; }
		}
        
        private FileFunctions oFileFunc
        {
            get
            {
                if (_filefunctions == null)
                    _filefunctions = new FileFunctions();

                return _filefunctions;
            }
            set
            {
                // Disposes on a null assignment; unlike the two registry helpers, it does not call
                // SuppressFinalize.
                if ((value == null) && (_filefunctions != null))
                {
                    _filefunctions.Dispose();
                }
                _filefunctions = value;
            }
        }


        private string BackupFile
        {
            get
            {
                // Every read returns a new name, so it must be read only once per backup file; the
                // oRegFile getter does this when it constructs the RegistryFile.
                Random random = new Random();
                // Next excludes its upper bound, so the number has exactly seven digits, from
                // 1000000 to 9999998; for example, "Visio_4821937.reg".
                return BACKUP_PRE_FILENAME + random.Next(1000000, 9999999) + ".reg";
            }
        }

        private GetWindowsVersion WinVer
        {
            get
            {
                if (_winver == null)
                    _winver = new GetWindowsVersion();

                return _winver;
            }
        }
		#endregion
		
		#region Constructors / Destructors
		/// <summary>
		/// Only stores its dependencies; no registry access happens until a method is called.
		/// offReader may be null, and ReadSecurity, ReadAddins and SetSecurityStandard check for
		/// that.
		/// </summary>
		internal AppProperties( string appRegDataPath, string backupPath, Plugin plugin, Evrefen.OfficeReader.OfficeReader offReader)
		{
			_logger = LogManager.GetLogger(GetType());

			_appregdatapath = appRegDataPath;
			_backuppath = backupPath;
            _plugin = plugin;
			_offreader = offReader;
		}

		/// <summary>
		/// Runs on the finalizer thread, so the null assignment inside Dispose reaches only that
		/// thread's registry helper.
		/// </summary>
		~AppProperties()
		{
			Dispose();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Marks the instance disposed, releases this thread's registry helper and the file helper,
		/// and drops the OfficeReader reference. Repeated calls, such as the finalizer running
		/// after an explicit call, are harmless because each setter disposes only a non-null field.
		/// </summary>
		public void Dispose()
		{
            _disposed = true;
			oRegFunctions = null;
            _offreader = null;
            oFileFunc = null;
		}
	#endregion

		#region Internal Methods


		/// <summary>
		/// Returns at once. The folders arrive through OnReadFolders on the "ReadVisFolders"
		/// thread, which gets the application culture as its CurrentCulture.
		/// </summary>
		internal void GetFolders()
		{
			Thread t = new Thread(new ThreadStart(ReadFolders));
            t.CurrentCulture = ApplicationCulture.GetAppCulture;
            t.Name = "ReadVisFolders";
			t.Start();
		}

		#region ReadFolders
		/// <summary>
		/// Reads eight path values from the Application subkey in a fixed order: AddonsPath,
		/// DrawingsPath, HelpPath, StartUpPath, StencilPath, TemplatePath, SamplesPath and
		/// FiltersPath32. Each becomes a Folder with a localized title and its own registry
		/// location, so SetFolders can write an edited path back to the same value.
		/// </summary>
		private void ReadFolders()
		{
            FolderCollection foldercol = null;
            Folder folder = null;
            object val  = null;

			try
			{
                // Created before any check, so the event in finally always receives a collection,
                // which is empty when _appregdatapath is null.
                foldercol = new FolderCollection();

                if (_appregdatapath == null)
                {
                    return;
                }

                folder = new Folder();
                folder.MainKey   = Registry.CurrentUser;
                folder.SubKey    = _appregdatapath + @"\Application";
                folder.ValueName = "AddonsPath";
                folder.Title = Language.GetString(30005);
                // A missing value becomes an empty path. A value without ":\" counts as relative,
                // including a UNC path, and is prefixed with the install path. A value with a
                // drive letter is kept unchanged.
                val = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey ,folder.ValueName);
                if (val == null) 
                {
                    val = string.Empty;
                } 
                else if (val.ToString().IndexOf(":\\") == -1) 
                {
                    // Plain concatenation with no separator: install path "C:\Visio\" plus
                    // "Addons" gives "C:\Visio\Addons". If the OfficeReader has been disposed,
                    // this throws, and the catch ends the scan with the folders read so far.
                    val = oOffReader.Installpath + val.ToString();
                }

                folder.FolderPath = val.ToString();
                foldercol.Add(folder);

                // The same read and resolve steps repeat for each value; only the value name and
                // the title resource id change.
                folder = new Folder();
                folder.MainKey   = Registry.CurrentUser;
                folder.SubKey    = _appregdatapath + @"\Application";
                folder.ValueName = "DrawingsPath";
                folder.Title = Language.GetString(30009);
                val = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey ,folder.ValueName);
                if (val == null) 
                {
                    val = string.Empty;
                } 
                else if (val.ToString().IndexOf(":\\") == -1) 
                {
                    val = oOffReader.Installpath + val.ToString();
                }

                _logger.Debug("test: " + val);

                folder.FolderPath = val.ToString();
                foldercol.Add(folder);

                folder = new Folder();
                folder.MainKey   = Registry.CurrentUser;
                folder.SubKey    = _appregdatapath + @"\Application";
                folder.ValueName = "HelpPath";
                folder.Title = Language.GetString(30010);
                val = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey ,folder.ValueName);
                if (val == null) 
                {
                    val = string.Empty;
                } 
                else if (val.ToString().IndexOf(":\\") == -1) 
                {
                    val = oOffReader.Installpath + val.ToString();
                }

                _logger.Debug("test: " + val);

                folder.FolderPath = val.ToString();
                foldercol.Add(folder);

                folder = new Folder();
                folder.MainKey   = Registry.CurrentUser;
                folder.SubKey    = _appregdatapath + @"\Application";
                folder.ValueName = "StartUpPath";
                folder.Title = Language.GetString(30011);
                val = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey ,folder.ValueName);
                if (val == null) 
                {
                    val = string.Empty;
                } 
                else if (val.ToString().IndexOf(":\\") == -1) 
                {
                    val = oOffReader.Installpath + val.ToString();
                }

                _logger.Debug("test: " + val);

                folder.FolderPath = val.ToString();
                foldercol.Add(folder);

                folder = new Folder();
                folder.MainKey   = Registry.CurrentUser;
                folder.SubKey    = _appregdatapath + @"\Application";
                folder.ValueName = "StencilPath";
                folder.Title = Language.GetString(30012);
                val = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
                if (val == null) 
                {
                    val = string.Empty;
                } 
                else if (val.ToString().IndexOf(":\\") == -1) 
                {
                    val = oOffReader.Installpath + val.ToString();
                }

                _logger.Debug("test: " + val);

                folder.FolderPath = val.ToString();
                foldercol.Add(folder);

                folder = new Folder();
                folder.MainKey   = Registry.CurrentUser;
                folder.SubKey    = _appregdatapath + @"\Application";
                folder.ValueName = "TemplatePath";
                folder.Title = Language.GetString(30013);
                val = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
                if (val == null) 
                {
                    val = string.Empty;
                } 
                else if (val.ToString().IndexOf(":\\") == -1) 
                {
                    val = oOffReader.Installpath + val.ToString();
                }

                _logger.Debug("test: " + val);

                folder.FolderPath = val.ToString();
                foldercol.Add(folder);

                folder = new Folder();
                folder.MainKey   = Registry.CurrentUser;
                folder.SubKey    = _appregdatapath + @"\Application";
                folder.ValueName = "SamplesPath";
                folder.Title = Language.GetString(30014);
                val = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
                if (val == null) 
                {
                    val = string.Empty;
                } 
                else if (val.ToString().IndexOf(":\\") == -1) 
                {
                    val = oOffReader.Installpath + val.ToString();
                }

                _logger.Debug("test: " + val);

                folder.FolderPath = val.ToString();
                foldercol.Add(folder);

                folder = new Folder();
                folder.MainKey   = Registry.CurrentUser;
                folder.SubKey    = _appregdatapath + @"\Application";
                folder.ValueName = "FiltersPath32";
                folder.Title = Language.GetString(30015);
                val = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
                if (val == null) 
                {
                    val = string.Empty;
                } 
                else if (val.ToString().IndexOf(":\\") == -1) 
                {
                    val = oOffReader.Installpath + val.ToString();
                }

                _logger.Debug("test: " + val);

                folder.FolderPath = val.ToString();
                foldercol.Add(folder);
			}
			catch(Exception ex)
			{
				// Logged at Info level only; the folders read before the failure are still
				// delivered by the finally block.
				_logger.Info("GetFolders", ex);
			}
			finally
			{
                // The per-thread helper is released before the event is raised, so the thread
                // holds no helper while subscribers run.
                oRegFunctions = null;

                // Raised on the worker thread, so a UI subscriber has to switch to its own thread
                // before it touches controls.
                if (OnReadFolders != null)
				    OnReadFolders(foldercol);
			}
		}

		#endregion

		#region SetFolders
		/// <summary>
		/// Writes each folder's FolderPath back to the registry value it was read from, on the
		/// caller's thread, and skips folders whose MainKey is null. The first failing write ends
		/// the loop, so the later folders are not written; the error is only logged.
		/// </summary>
		internal void SetFolders(FolderCollection folderCol)
		{
			try
			{
				if (folderCol == null)
				    return;

				foreach (Folder folder in folderCol)
				{
					if (folder.MainKey != null)
					   oRegFunctions.SetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName, folder.FolderPath);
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
		#endregion


		#region GetSecurity
		/// <summary>
		/// Same pattern as GetFolders: the result arrives through OnReadSecurity on the
		/// "ReadVisSecurity" thread.
		/// </summary>
		internal void GetSecurity()
		{
			Thread t = new Thread(new ThreadStart(ReadSecurity));
            t.CurrentCulture = ApplicationCulture.GetAppCulture;
            t.Name = "ReadVisSecurity";
		    t.Start();
		}

		/// <summary>
		/// Builds a VisioSecurity snapshot in two steps. First it records which options exist for
		/// the installed version, then it reads the stored values from the Security, Resiliency and
		/// Application subkeys. Each stored value falls back to a fixed default when it is missing
		/// or cannot be converted.
		/// </summary>
		private void ReadSecurity()
		{
            VisioSecurity security  = null;
            object val              = null;
            RegKeyList col    = null;

			try
			{
                // Returning here leaves security null, so subscribers receive null.
                if (_disposed || oOffReader == null)
                    return;

                security = new VisioSecurity();

                security.VersionShort = oOffReader.Versionshort;

                // Sets the option flags by version. "10.0" has neither VeryHigh nor
                // DontTrustInstalledFiles, "11.0" has both, and "12.0" has VeryHigh only. Any
                // other version leaves both flags at the type's default. A null version throws
                // here, and subscribers get an object with only VersionShort set.
                if (oOffReader.Versionshort.Equals("10.0"))
                {
                    _logger.Debug("nicht unterstützte Visio 10 Komponenten deaktiviert");
                    security.VeryHighExist = false;
                    security.DontTrustInstalledFilesExist = false;
                }
                else if (oOffReader.Versionshort.Equals("11.0"))
                {
                    security.VeryHighExist = true;
                    security.DontTrustInstalledFilesExist = true;
                }
                else if (oOffReader.Versionshort.Equals("12.0"))
                {
                    security.VeryHighExist = true;
                }

                // These four options are marked as available for every version.
                security.HighExist = true;
                security.MiddleExist = true;
                security.LowExist = true;
                security.AccessVBOMExist = true;

                // Returning here still delivers the object, with only the version and availability
                // flags filled.
                if (_appregdatapath == null)
                {
                    return;
                }

                // AccessVBOM: 1 gives true. A stored 0, any other number, a value that cannot be
                // converted or a missing value gives false.
                val = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "AccessVBOM");
                if (val != null)
                {
                    try
                    {
                        switch (Convert.ToInt32(val))
                        {
                            case 0:
                                security.AccessVBOM = false;
                                _logger.Debug("Quellen vertrauen: Nein");
                                break;
                            case 1:
                                security.AccessVBOM = true;
                                _logger.Debug("Quellen vertrauen: Ja");
                                break;
                            default:
                                security.AccessVBOM = false;
                                _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                                break;
                        }
                    }
                    catch
                    {
                        security.AccessVBOM = false;
                        _logger.Debug("Fehler beim Lesen von AccessVBOM");
                    }
                }
                else
                {
                    security.AccessVBOM = false;
                    _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                }

                // Counts only the entries beyond the first two that the helper returns: 5 entries
                // give 3, and 2 or fewer give 0. The cast to byte is unchecked, so 259 entries
                // would give 1.
                col = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DisabledItems", true, false);
                if (col != null && col.Count > 2)
                    security.DisabledItems = (byte)(col.Count - 2);
                else
                    security.DisabledItems = 0;

                _logger.Debug(security.DisabledItems + " deaktivierte Elemente");

                // Same counting rule for the DocumentRecovery list.
                col = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DocumentRecovery", true, false);
                if (col != null && col.Count > 2)
                    security.DocumentRecovery = (byte)(col.Count - 2);
                else
                    security.DocumentRecovery = 0;

                _logger.Debug(security.DocumentRecovery + " DocumentRecovery");

                // Same counting rule for the StartupItems list.
                col = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Resiliency\StartupItems", true, false);
                if (col != null && col.Count > 2)
                    security.StartupItems = (byte)(col.Count - 2);
                else
                    security.StartupItems = 0;

                _logger.Debug("Lese Sicherheitseinstellungen");

                // Version "12.0" stores the level under VBAWarnings and other versions under
                // Level. SetSecurity picks the name the same way, so reading and writing use the
                // same value.
                string Level = "Level";
                if (oOffReader.Versionshort == "12.0")
                    Level = "VBAWarnings";

                // Maps 1 to 4 onto Low, Middle, High and VeryHigh. Any other number, a value that
                // cannot be converted or a missing value selects High. Exactly one of the four
                // flags is set.
                val = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", Level);
                if (val != null)
                {
                    try
                    {
                        switch (Convert.ToInt32(val))
                        {
                            case 1:
                                security.Low = true;
                                _logger.Debug("Sicherheit ist niedrig");
                                break;
                            case 2:
                                security.Middle = true;
                                _logger.Debug("Sicherheit ist mittel");
                                break;
                            case 3:
                                security.High = true;
                                _logger.Debug("Sicherheit ist hoch");
                                break;
                            case 4:
                                security.VeryHigh = true;
                                _logger.Debug("Sicherheit ist sehr hoch");
                                break;
                            default:
                                security.High = true;
                                _logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
                                break;
                        }
                    }
                    catch
                    {
                        security.High = true;
                        _logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
                    }
                }
                else
                {
                    security.High = true;
                    _logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
                }

                // Read only for "10.0" and "11.0". The stored value is inverted: 0 means
                // DontTrustInstalledFiles is true and 1 means false. Anything else, or a missing
                // value, gives true. SetDontTrustInstalledFiles writes the same inverted numbers.
                if (oOffReader.Versionshort == "10.0" || oOffReader.Versionshort == "11.0")
                {
                    _logger.Debug("Lese vertrauswürdige Quellen");

                    val = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "DontTrustInstalledFiles");
                    if (val != null)
                    {
                        try
                        {
                            switch (Convert.ToInt32(val))
                            {
                                case 0:
                                    security.DontTrustInstalledFiles = true;
                                    _logger.Debug("Quellen vertrauen: Ja");
                                    break;
                                case 1:
                                    security.DontTrustInstalledFiles = false;
                                    _logger.Debug("Quellen vertrauen: Nein");
                                    break;
                                default:
                                    security.DontTrustInstalledFiles = true;
                                    _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                                    break;
                            }
                        }
                        catch
                        {
                            security.DontTrustInstalledFiles = true;
                            _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                        }
                    }
                    else
                    {
                        security.DontTrustInstalledFiles = true;
                        _logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
                    }
                }

                // The five Application flags below follow one rule. A value that converts to byte
                // 1 gives true, and any other byte gives false. A missing value or one that cannot
                // be converted gives true. For example, "0" gives false and "x" gives true.
                val = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "NoVBA");
                if (val != null)
                {
                    try
                    {
                        if (Convert.ToByte(val) == 1)
                            security.NoVBA = true;
                        else
                            security.NoVBA = false;
                    }
                    catch
                    {
                        security.NoVBA = true;
                    }
                }
                else
                {
                    security.NoVBA = true;
                }

                val = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "CreateVBAProjects");
                if (val != null)
                {
                    try
                    {
                        if (Convert.ToByte(val) == 1)
                            security.CreateVBAProjects = true;
                        else
                            security.CreateVBAProjects = false;
                    }
                    catch
                    {
                        security.CreateVBAProjects = true;
                    }
                }
                else
                {
                    security.CreateVBAProjects = true;
                }

                val = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "LoadVBAProjectsFromText");
                if (val != null)
                {
                    try
                    {
                        if (Convert.ToByte(val) == 1)
                            security.LoadVBAProjectsFromText = true;
                        else
                            security.LoadVBAProjectsFromText = false;
                    }
                    catch
                    {
                        security.LoadVBAProjectsFromText = true;
                    }
                }
                else
                {
                    security.LoadVBAProjectsFromText = true;
                }

                val = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "EnableCOMAddIns");
                if (val != null)
                {
                    try
                    {
                        if (Convert.ToByte(val) == 1)
                            security.EnableCOMAddIns = true;
                        else
                            security.EnableCOMAddIns = false;
                    }
                    catch
                    {
                        security.EnableCOMAddIns = true;
                    }
                }
                else
                {
                    security.EnableCOMAddIns = true;
                }

                val = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "EventsEnabled");
                if (val != null)
                {
                    try
                    {
                        if (Convert.ToByte(val) == 1)
                            security.EventsEnabled = true;
                        else
                            security.EventsEnabled = false;
                    }
                    catch
                    {
                        security.EventsEnabled = true;
                    }
                }
                else
                {
                    security.EventsEnabled = true;
                }
            }
			catch(Exception ex)
			{
				_logger.Info("GetSecurity", ex);
			}
			finally
			{
                if (col != null)
                    col.Dispose();
                col = null;

                oRegFunctions = null;

                // Delivers null, a partly filled snapshot or a complete snapshot on the worker
                // thread.
                if (OnReadSecurity != null)
                    OnReadSecurity(security);
			}
		}

		#endregion

		#region SetSecurity
		/// <summary>
		/// Writes Value 1 to 4 unchanged under the version-specific name. Any other byte, for
		/// example 0 or 7, writes 3, which ReadSecurity reads back as High.
		/// </summary>
		internal void SetSecurity(byte Value)
		{
			try
			{
                _logger.Info("SetSecurity ->");

                if (_appregdatapath == null)
                {
                    return;
                }

                string Level = "Level";

                // Same name choice as ReadSecurity. A null OfficeReader throws here; the exception
                // is logged as a warning and nothing is written.
                if (oOffReader.Versionshort == "12.0")
                    Level = "VBAWarnings";

                switch (Value)
				{
					case 1:
                        oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", Level, 1);
						break;
					case 2:
                        oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", Level, 2);
						break;
					case 3:
                        oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", Level, 3);
						break;
					case 4:
                        oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", Level, 4);
						break;
					default:
                        oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", Level, 3);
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
		#endregion

		#region SetAccessVBOM
		/// <summary>
		/// Writes 1 for true and 0 for false under Security; ReadSecurity reads 1 back as true and
		/// 0 as false.
		/// </summary>
		internal void SetAccessVBOM(bool Value)
		{
			try
			{
                _logger.Info("SetAccessVBOM ->");

                if (_appregdatapath == null)
                {
                    return;
                }

                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "AccessVBOM", 1);
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "AccessVBOM", 0);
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
		#endregion

		#region SetDontTrustInstalledFiles
        /// <summary>
        /// InstallFiles - Für Visio 2002/2003.
        /// </summary>
        /// <param name="Value"></param>
		internal void SetDontTrustInstalledFiles(bool Value)
		{
			try
			{
                _logger.Info("SetDontTrustInstalledFiles ->");

                if (_appregdatapath == null)
                {
                    return;
                }

                // Inverted: true writes 0 and false writes 1, which matches how ReadSecurity
                // decodes DontTrustInstalledFiles.
                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "DontTrustInstalledFiles", 0);
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "DontTrustInstalledFiles", 1);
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
		#endregion

		#region SetNoVBA
		/// <summary>
		/// Passes the char '1' or '0' instead of the integers the Security setters use. How the
		/// char is stored is up to SetRegistryValue. ReadSecurity treats the value as true only
		/// when it converts to byte 1.
		/// </summary>
		internal void SetNoVBA(bool Value)
		{
			try
			{
                _logger.Info("SetNoVBA ->");

                if (_appregdatapath == null)
                {
                    return;
                }

                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "NoVBA", '1');
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "NoVBA", '0');
                }
			} 
			catch (Exception ex)
			{
                _logger.Warn("SetNoVBA", ex);
			}
			finally
			{
                oRegFunctions = null;
                _logger.Info("SetNoVBA <-");
			}
			
		}

		#endregion

		#region SetLoadVBAProjectsFromText
		/// <summary>
		/// Same char scheme as SetNoVBA, applied to LoadVBAProjectsFromText.
		/// </summary>
		internal void SetLoadVBAProjectsFromText(bool Value)
		{
			try
			{
                _logger.Info("LoadVBAProjectsFromText ->");
                if (_appregdatapath == null)
                {
                    return;
                }

                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "LoadVBAProjectsFromText", '1');
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "LoadVBAProjectsFromText", '0');
                }
			} 
			catch (Exception ex)
			{
                _logger.Warn("LoadVBAProjectsFromText", ex);
			}
			finally
			{
                oRegFunctions = null;
                _logger.Info("LoadVBAProjectsFromText <-");
			}
		}

		#endregion
        
		#region SetEventsEnabled
        /// <summary>
        /// EventsEnabled - Für Visio 2002/2003.
        /// </summary>
        /// <param name="Value"></param>
		internal void SetEventsEnabled(bool Value)
		{
			try
			{
                _logger.Info("EventsEnabled ->");

                if (_appregdatapath == null)
                {
                    return;
                }

                // Same char scheme as SetNoVBA, applied to EventsEnabled.
                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "EventsEnabled", '1');
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "EventsEnabled", '0');
                }
			} 
			catch (Exception ex)
			{
                _logger.Warn("EventsEnabled", ex);
			}
			finally
			{
                oRegFunctions = null;
                _logger.Info("EventsEnabled <-");
			}
			
		}
		#endregion

		#region SetEnableCOMAddIns
		/// <summary>
		/// Same char scheme as SetNoVBA, applied to EnableCOMAddIns.
		/// </summary>
		internal void SetEnableCOMAddIns(bool Value)
		{
			try
			{
                _logger.Info("SetEnableCOMAddIns ->");
                if (_appregdatapath == null)
                {
                    return;
                }

                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "EnableCOMAddIns", '1');
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "EnableCOMAddIns", '0');
                }
			} 
			catch (Exception ex)
			{
                _logger.Warn("SetEnableCOMAddIns", ex);
			}
			finally
			{
                oRegFunctions = null;
                _logger.Info("SetEnableCOMAddIns <-");
			}
			
		}

		#endregion

		#region SetCreateVBAProjects
		/// <summary>
		/// Same char scheme as SetNoVBA, applied to CreateVBAProjects.
		/// </summary>
		internal void SetCreateVBAProjects(bool Value)
		{
			try
			{
                _logger.Info("SetCreateVBAProjects ->");

                if (_appregdatapath == null)
                {
                    return;
                }

                if (Value == true)
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "CreateVBAProjects", '1');
                }
                else
                {
                    oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "CreateVBAProjects", '0');
                }
			} 
			catch (Exception ex)
			{
                _logger.Warn("SetCreateVBAProjects", ex);
			}
			finally
			{
                oRegFunctions = null;
                _logger.Info("SetCreateVBAProjects <-");
			}
			
		}
		#endregion

		#region SetDisabledElements 
		/// <summary>
		/// Clears any of the three Resiliency lists. Returns true once at least one requested
		/// deletion has completed. Returns false when none was requested, when the key path is
		/// null, or when the first deletion throws. If a later deletion fails after an earlier one
		/// succeeded, the result stays true and the exception is only logged.
		/// </summary>
		internal bool SetDisabledElements(bool disabledItems, bool documentRecovery, bool startupItems)
		{
            bool success = false;

            try
            {
                _logger.Info("SetDisabledElements ->");

                if (_appregdatapath == null)
                {
                    return success;
                }

                if (disabledItems)
                {
                    oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DisabledItems", true);
                    success = true;
                    _logger.Debug("Deaktivierten Elemente gelöscht" + _appregdatapath + @"\Resiliency\DisabledItems");
                }

                if (documentRecovery)
                {
                    oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DocumentRecovery", true);
                    success = true;
                    _logger.Debug("Zuwiederherstellende Dokumente gelöscht" + _appregdatapath + @"\Resiliency\DocumentRecovery");
                }

                if (startupItems)
                {
                    oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\StartupItems", true);
                    success = true;
                    _logger.Debug("Autostart Elemente gelöscht" + _appregdatapath + @"\Resiliency\StartupItems");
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
		#endregion

		#region SetSecurityStandard
        /// <summary>
        /// Restores defaults by deleting the whole Security subkey and five Application flags. The
        /// next ReadSecurity then falls back to its defaults: High level, AccessVBOM false and the
        /// five flags true. For version "8.0" nothing is deleted, yet true is still returned.
        /// </summary>
        internal bool SetSecurityStandard()
        {
            bool success = false;

            try
            {
                _logger.Info("SetSecurityStandard ->");

                if (oOffReader == null || oOffReader.Versionlong == null || _appregdatapath == null)
                {
                    return success;
                }

                if (!oOffReader.Versionshort.Equals("8.0"))
                {
                    oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Security", true);
                    oRegFunctions.DelRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "NoVBA");
                    oRegFunctions.DelRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "CreateVBAProjects");
                    oRegFunctions.DelRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "LoadVBAProjectsFromText");
                    oRegFunctions.DelRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "EnableCOMAddIns");
                    oRegFunctions.DelRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Application", "EventsEnabled");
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
        #endregion

		#region Repair
        /// <summary>
        /// Collects the registry entries to reset. With factorySettings it takes the whole
        /// application key and ignores the other two flags. Otherwise it takes the Application
        /// subkey for options and appends the Toolbars subkey for toolbars. The entries are backed
        /// up to a new .reg file, then either the keys are deleted for a factory reset, or only the
        /// values are.
        /// </summary>
        internal bool Repair(bool options, bool toolbars, bool factorySettings)
        {
            bool success = false;
            RegKeyList col = null;

            try
            {
                _logger.Info("Repair ->");

                if (_appregdatapath == null)
                {
                    return success;
                }

                if (factorySettings)
                {
                    col = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath, true, false);
                }
                else
                {
                    if (options)
                    {
                        col = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Application", true, false);
                    }

                    // When both flags are set, the toolbar entries are appended to the options
                    // list, so one export and one delete cover both subkeys.
                    if (toolbars)
                    {
                        if (col == null)
                            col = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Toolbars", true, false);
                        else
                            col.AddRange(oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Toolbars", true, false));
                    }
                }

                // When BackupBeforeDel is set (default true), the export must succeed for either
                // deletion below to run.
                success = true;
                if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) && col != null)
                {
                    // Export writes to the file name chosen when oRegFile is first read. A false
                    // result skips both deletions and is returned to the caller.
                    success = oRegFile.Export(col);
                }

                // A factory reset deletes the keys themselves. The other mode removes only the
                // listed values and keeps the key structure.
                if (success && factorySettings != false)
                {
                    oRegFunctions.DelRegistrySubKeys(col, true);
                }
                else if (success)
                {
                    oRegFunctions.DelRegistryValue(col);
                }
            }
            catch (Exception ex)
            {
                // Any exception makes the method return false, even one thrown by the deletion
                // after a successful backup.
                _logger.Info("Repair", ex);
                success = false;
            }
            finally
            {
                // Reading oRegFile creates an instance if none exists. Assigning null disposes it,
                // so the next export gets a new file name.
                if (oRegFile != null)
                    oRegFile = null;

                oRegFile = null;

                if (col != null)
                    col.Dispose();

                col = null;

                oRegFunctions = null;
                _logger.Info("Repair <-");
            }

            return success;
        }
		#endregion

		#region RegisterNew
        /// <summary>
        /// Starts MsiExec.exe from the system directory with a repair switch and the product GUID
        /// of the installed Visio. Returns true once the start call returns. Any failure, including
        /// a GUID that was not found, is logged and returns false.
        /// </summary>
        internal bool RegisterNew(bool delUserSettings, string displayVersion)
        {
            bool success = false;
            string[] parameter = null;
            Processing p = null;

            try
            {
                p = new Processing();
                parameter = new string[2];

                // delUserSettings selects "/fedcum", otherwise "/fedcums" is used; the two
                // switches differ only in the trailing s.
                if (delUserSettings)
                {
                    parameter[0] = "/fedcum";
                }
                else
                {
                    parameter[0] = "/fedcums";
                }

                // "XP" is rewritten to "2002" before the GUID lookup. A null displayVersion throws
                // here; the catch handles it and the method returns false.
                if (displayVersion.Equals("XP"))
                {
                    displayVersion = "2002";
                }

                parameter[1] = oOffReader.FindInstallGUID(Evrefen.OfficeReader.OfficeReader.OfficeProducts.Visio, displayVersion);
                _logger.Debug("Parameter[1]=" + parameter[1]);

                // A null or empty GUID is turned into a NullReferenceException with a localized
                // message, so it is logged by the same catch as other failures.
                if ((parameter[1] != null) && (parameter[1] != ""))
                {
                    Processing.ProgramStart("MsiExec.exe", Environment.SystemDirectory, parameter);
                    success = true;
                    _logger.Debug("Erkennen und Reparieren ausgeführt");
                }
                else
                {
                    _logger.Debug("Guid wurde nicht gefunden");
                    throw new NullReferenceException(Language.GetString(20029));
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
                if (p != null)
                    p.Dispose();

                p = null;
                parameter = null;
            }

            return success;
        }
		#endregion

		#region ReadAddins 
        /// <summary>
        /// Same worker pattern as GetFolders: the add-ins arrive through OnReadAddins on the
        /// "ReadVisAddins" thread.
        /// </summary>
        internal void GetAddins()
        {

			Thread t = new Thread(new ThreadStart(ReadAddins));
            t.CurrentCulture = ApplicationCulture.GetAppCulture;
            t.Name = "ReadVisAddins";
            t.Start();
        }

        /// <summary>
        /// Lists the add-ins registered under Software\Microsoft\Visio\Addins in HKEY_CURRENT_USER
        /// and then HKEY_LOCAL_MACHINE. Each subkey with at least one value becomes an Addin of
        /// type "COMAddin". Its properties come from value names matched without regard to case.
        /// </summary>
        private void ReadAddins()
        {
            Addin addi                  = null;
            AddinCollection addiCol     = null;
            string val                  = null;
            string Key_AddIns           = null;
            RegKeyList subKeyCol  = null;
            RegKeyList valueCol   = null;

            try
            {
                // Created first, so subscribers get an empty collection when the reader is missing
                // or an early error occurs.
                addiCol = new AddinCollection();

                if (oOffReader == null || oOffReader.Versionshort == null)
                {
                    return;
                }

                Key_AddIns = @"Software\Microsoft\Visio\Addins";

                // The HKEY_LOCAL_MACHINE names are appended after the HKEY_CURRENT_USER names, so
                // user-level add-ins come first in the result.
                subKeyCol = oRegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser, Key_AddIns, true, false);
                subKeyCol.AddRange(oRegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, Key_AddIns, true, false));
                
                if (subKeyCol != null || subKeyCol.Count > 0)
                {
                    foreach (RegKey key in subKeyCol)
                    {
                        // Skips the entry for the Addins key itself, compared without regard to
                        // case, so only the add-in subkeys are read.
                        if (!key.SubKey.ToLower().Equals(Key_AddIns.ToLower()))
                        {
                            valueCol = oRegFunctions.GetRegistryValues(key.MainKey, key.SubKey, false, false);

                            if (valueCol != null && valueCol.Count != 0)
                            {
                                addi = new Addin();
                                addi.Addintype = "COMAddin";

                                foreach (RegKey values in valueCol)
                                {
                                    if (values.KeyName != null)
                                    {
                                        if (values.KeyValue == null)
                                        {
                                            val = String.Empty;
                                        }
                                        else
                                        {
                                            val = values.KeyValue.ToString();
                                        }

                                        // MainKey and SubKey are copied from each value. All
                                        // values of one subkey share them, and SetAddin and
                                        // DeleteAddin later use this location.
                                        addi.MainKey = values.MainKey;
                                        addi.SubKey  = values.SubKey;

                                        if (values.KeyName.ToLower().Equals("friendlyname".ToLower()))
                                        {
                                            addi.FriendlyName = val;
                                        }
                                        else if (values.KeyName.ToLower().Equals("description".ToLower()))
                                        {
                                            addi.Description = val;
                                        }
                                        else if (values.KeyName.ToLower().Equals("loadbehavior".ToLower()))
                                        {
                                            try
                                            {
                                                // LoadBehavior mapping: 0 is Off, 1 OnOnly, 2
                                                // OffOnceLoaded, 3 OnStart, 8 and 9 both OnDemand,
                                                // and 16 TempUnLoaded. Any other number gives
                                                // NotSupported. The unboxing cast throws for
                                                // anything not stored as an int, such as the string
                                                // "3", which also gives NotSupported.
                                                switch ((int)values.KeyValue)
                                                {
                                                    case 0:
                                                        addi.LoadBehavior = Addin.LoadType.Off;
                                                        break;
                                                    case 1:
                                                        addi.LoadBehavior = Addin.LoadType.OnOnly;
                                                        break;
                                                    case 2:
                                                        addi.LoadBehavior = Addin.LoadType.OffOnceLoaded;
                                                        break;
                                                    case 3:
                                                        addi.LoadBehavior = Addin.LoadType.OnStart;
                                                        break;
                                                    case 8:
                                                        addi.LoadBehavior = Addin.LoadType.OnDemand;
                                                        break;
                                                    case 9:
                                                        addi.LoadBehavior = Addin.LoadType.OnDemand;
                                                        break;
                                                    case 16:
                                                        addi.LoadBehavior = Addin.LoadType.TempUnLoaded;
                                                        break;
                                                    default:
                                                        addi.LoadBehavior = Addin.LoadType.NotSupported;
                                                        break;
                                                }
                                            }
                                            catch
                                            {
                                                addi.LoadBehavior = Addin.LoadType.NotSupported;
                                                // Moves on to the next value only; the add-in is
                                                // still completed and added.
                                                continue;
                                            }
                                        }
                                        else if (values.KeyName.ToLower().Equals("filename".ToLower()))
                                        {
                                            addi.FileName = val;
                                        }
                                        else if (values.KeyName.ToLower().Equals("satellitedllname".ToLower()) && (addi.FileName == null))
                                        {
                                            addi.FileName = val;
                                        }
                                    }
                                }

                                // FileName nicht ermittelt bei COM-Addins
                                if (addi.FileName == null)
                                {
                                    // GetAddinViaCOM releases the per-thread registry helper when
                                    // it finishes; the next oRegFunctions read in this loop
                                    // creates a fresh one.
                                    GetAddinViaCOM(ref addi, key.SubKey);
                                }
                                
                                addiCol.Add(addi);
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
                val = null;
                Key_AddIns = null;

                if (subKeyCol != null)
                    subKeyCol.Dispose();

                subKeyCol = null;

                if (valueCol != null)
                    valueCol.Dispose();

                valueCol = null;
                oRegFunctions = null;

                // Delivered on the worker thread, with every add-in read before any failure.
                if (OnReadAddins != null)
                    OnReadAddins(addiCol);
            }
        }

        /// <summary>
        /// GetAddinViaCOM. Addin-Datei kann bei COM-Addins über den InprocServ aufgelöst werden.
        /// </summary>
        /// <param name="addi"></param>
        /// <param name="subKey"></param>
        private void GetAddinViaCOM(ref Addin addi, string subKey)
        {
            object val = null;
            string friendlyname = null;

            if (subKey == null || addi == null)
            {
                return;
            }

            // Takes the last segment of the add-in subkey as a class name, so
            // "Software\Microsoft\Visio\Addins\My.Addin" gives "My.Addin\CLSID". That key under
            // HKEY_CLASSES_ROOT yields the class id, and CLSID\<id>\InprocServer32 yields the
            // server path stored as FileName. If either read returns null, FileName stays null.
            friendlyname = subKey.Substring(subKey.LastIndexOf('\\') + 1) + @"\CLSID";
            val = oRegFunctions.GetRegistryValue(Registry.ClassesRoot, friendlyname, null);
            
            if (val != null)
            {
                friendlyname = @"CLSID\" + val.ToString() + @"\InprocServer32";
                val = oRegFunctions.GetRegistryValue(Registry.ClassesRoot, friendlyname, null);

                if (val != null)
                {
                    addi.FileName = val.ToString();
                }
            }

            // Releases this thread's helper, like the end of every public operation.
            oRegFunctions = null;
        }
		#endregion

		#region SetAddin
		internal void SetAddin(Addin addi)
		{
			try
			{
                if (addi == null)
                {
                    return;
                }

                // Writes the numeric enum value to the same MainKey and SubKey the add-in was read
                // from, under either HKEY_CURRENT_USER or HKEY_LOCAL_MACHINE.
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
		#endregion
        
		#region DeleteAddin 
		/// <summary>
		/// Chooses between two paths by Addintype. "Addin" deletes the add-in file; every other
		/// type, including the "COMAddin" entries from ReadAddins, deletes the add-in's registry
		/// entries. Both paths make a backup first when BackupBeforeDel is set.
		/// </summary>
		internal void DeleteAddin(Addin addi)
		{
            string ordner = null;
            string datei  = null;
            RegKeyList subKeyCol = null;

			try
			{
                if (addi == null)
                {
                    return;
                }

                if (addi.Addintype.Equals("Addin"))
                {
                    // Splits the path at the last backslash: "C:\AddOns\x.vsl" gives folder
                    // "C:\AddOns\" and file "x.vsl". Without a backslash, the whole name is the
                    // file.
                    if (addi.FileName.LastIndexOf('\\') != -1)
                    {
                        ordner = addi.FileName.Substring(0, addi.FileName.LastIndexOf('\\') + 1);
                        datei = addi.FileName.Substring(ordner.Length);
                    }
                    else
                    {
                        datei = addi.FileName;
                    }

                    if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) == true)
                    {
                        // Copy does not overwrite, so it throws when a backup of the same name
                        // already exists. The catch then logs the error and the file is not
                        // deleted.
                        File.Copy(addi.FileName, _backuppath + datei, false);
                    }

                    // Sends the file to the recycle bin unless the DelToRecycleBin setting is
                    // false.
                    this.oFileFunc.Delete(new string [] { addi.FileName }, (bool)Settings.GetValue(_plugin.XmlMainSection, "DelToRecycleBin", true));
                }
                else
                {
                    // Reads the add-in key's entries so the same list can be exported and then
                    // deleted.
                    subKeyCol = oRegFunctions.GetRegistryValues(addi.MainKey, addi.SubKey, true, false);

                    // A failed export returns before anything is deleted; the finally block still
                    // releases the helper and disposes the list.
                    if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) == true && !oRegFile.Export(subKeyCol))
                    {
                        return;
                    }

                    // Addin COM/DLL aus Registry löschen
                    oRegFunctions.DelRegistrySubKeys(subKeyCol, true);
                }
			} 
			catch (Exception ex)
			{
                _logger.Error("DeleteAddin", ex);
			}
			finally
			{
                oRegFunctions = null;

                if (subKeyCol != null)
                    subKeyCol.Dispose();

                subKeyCol = null;
			}
		}
		#endregion
		#endregion
	}
}
