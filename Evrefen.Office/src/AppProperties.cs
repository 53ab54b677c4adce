/*
 * Reads and writes the template folder paths and the toolbar menu settings that an Office
 * application keeps under HKEY_CURRENT_USER at the registry path passed in. It also backs up and
 * deletes those keys for a repair, and turns the CTFMon process and its DLL registration on or
 * off. GetFolders and GetSettings each start a worker thread. The two readers share _readlock, so
 * they never run at the same time, and they hand their results back through OnReadFolders and
 * OnReadSettings after the lock is released. Helper objects are created on first access by the
 * property getters and released by assigning null after each operation, so the next call builds a
 * fresh one. Which registry layout is used depends on the Versionshort string of the supplied
 * OfficeReader: "8.0", "9.0" to "11.0", or anything else.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Text;

using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.Settings;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.OffCommon.Data;
using Evrefen.OfficeReader;
using Evrefen.OfficeReader.Register;
using Evrefen.OfficeReader.Settings;

using Evrefen.Office;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
	/// <summary>Interne Klasse für Büro spezifische Eigenschaften/Methoden</summary>
	internal class AppProperties : IDisposable
	{
		#region Imports
		#endregion

		#region Final variables
		/// <summary>
		/// Prefix of the backup file names built by BackupFile, giving names such as
		/// "Office_4821733.reg".
		/// </summary>
		private const string BACKUP_PRE_FILENAME = "Office_";
		#endregion

		#region Member variablen
		/// <summary>Ereignisdelegation</summary>
		private FoldersHandler _readfolders;
		/// <summary>Ereignisdelegation</summary>
		private OffSettingsHandler _readsettings;

		/// <summary>Die Logger-Klasse</summary>
		private Log _logger;
		/// <summary>Statische RegistryFunctions Klasse</summary>
		private RegistryFunctions _regfunc;
		/// <summary>Statische RegistryFile Klasse</summary>
		private RegistryFile _regfile;
		/// <summary>Statische OfficeReader Klasse</summary>
		private Evrefen.OfficeReader.OfficeReader _offreader;
		/// <summary>Statische FileFunctions Klasse</summary>
		private FileFunctions _filefunctions;

		/// <summary>Der Registry-Pfad der Anwendung ohne den Pfad im HKCU</summary>
		private string _appregdatapath;
		/// <summary>Der Backup-Pfad</summary>
		private string _backuppath;
		/// <summary>Shortcut control to the XML-Konfiguration</summary>
		private Plugin _plugin;

		/// <summary>Get Windows Version object</summary>
		private GetWindowsVersion _winver;
		/// <summary>Interne Variable ob die Class bereits disposed ist.</summary>
		private bool _disposed;

		/// <summary>
		/// Processing helper used to find, kill and start processes; it is created on first use of
		/// oProcess and disposed when oProcess is set to null.
		/// </summary>
		private Processing _process;
		/// <summary>Sperrobjekt für die Lese-Threads</summary>
		private readonly object _readlock = new object();
		#endregion

		#region Events
		/// <summary>
		/// Raised by ReadFolders on its worker thread, not on the thread that called GetFolders, so
		/// handlers that touch UI controls must marshal back themselves.
		/// </summary>
		internal event FoldersHandler OnReadFolders
		{
			// Synchronized locks on the instance, so concurrent add and remove calls cannot lose a
			// handler from the delegate chain.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				_readfolders += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				_readfolders -= value;
			}
		}

		/// <summary>
		/// Raised by ReadSettings on its worker thread; the argument is null when ReadSettings
		/// returns before creating the settings object, e.g. after Dispose.
		/// </summary>
		internal event OffSettingsHandler OnReadSettings
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				_readsettings += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				_readsettings -= value;
			}
		}
		#endregion

		#region Eigenschaften
		/// <summary>Shortcut control to the _regfunc</summary>
		private RegistryFunctions oRegFunctions
		{
			get
			{
				// Creates a new helper on demand, including after a method has cleared it with
				// oRegFunctions = null.
				if (_regfunc == null)
				{
					_regfunc = new RegistryFunctions();
				}
				return _regfunc;
			}
			set
			{
				// Only assigning null disposes the current helper; assigning another instance
				// replaces it without disposing the old one.
				if (value == null && _regfunc != null)
				{
					_regfunc.Dispose();
					// The helper has already been disposed explicitly, so its finalizer is
					// suppressed.
					GC.SuppressFinalize(_regfunc);
				}
				_regfunc = value;
			}
		}

		/// <summary>Shortcut control to the _registryfile</summary>
		private RegistryFile oRegFile
		{
			get
			{
				if (_regfile == null)
				{
					// The file name is fixed when the RegistryFile is created; it changes only
					// once oRegFile is set to null and rebuilt.
					_regfile = new RegistryFile(_backuppath, BackupFile);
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

		/// <summary>Shortcut control to the _offreader</summary>
		private Evrefen.OfficeReader.OfficeReader oOffReader
		{
			get
			{
				// Not created on demand: returns the reader passed to the constructor, or null
				// after Dispose.
				return _offreader;
			}
		}

		/// <summary>Shortcut control to the _fileFunctions</summary>
		private FileFunctions oFileFunc
		{
			get
			{
				if (_filefunctions == null)
				{
					_filefunctions = new FileFunctions();
				}
				return _filefunctions;
			}
			set
			{
				// Same release pattern as oRegFunctions: only assigning null disposes the current
				// instance.
				if (value == null && _filefunctions != null) _filefunctions.Dispose();
				_filefunctions = value;
			}
		}

		/// <summary>
		/// Holt einen zufälligen Datenmamen für das Backup-Reg-File
		/// </summary>
		private string BackupFile
		{
			get
			{
				// A new Random is created on each call. Next(1000000, 9999999) excludes the upper
				// bound, so the number always has seven digits (1000000 to 9999998), e.g.
				// "Office_" + "5038172" + ".reg".
				Random random = new Random();
				return BACKUP_PRE_FILENAME + random.Next(1000000, 9999999).ToString() + ".reg";
			}
		}

		/// <summary>Shortcut control to the _winver</summary>
		private GetWindowsVersion WinVer
		{
			get
			{
				// Created once and kept for the life of the object; Dispose does not release it.
				if (_winver == null) _winver = new GetWindowsVersion();
				return _winver;
			}
		}
		private Processing oProcess
		{
			get
			{
				if (_process == null)
				{
					_process = new Processing();
				}
				return _process;
			}
			set
			{
				// Disposes the current Processing only when it is being cleared; both operands are
				// bools, so & gives the same result as &&.
				if (value == null & _process != null) _process.Dispose(); 
				_process = value;
			}
		}

		#endregion

		#region Konstruktoren
		/// <summary>
		/// Stores the arguments without checking them; a null appRegDataPath makes most methods
		/// return early, and backupPath is used only when oRegFile is created.
		/// </summary>
		internal AppProperties(string appRegDataPath, string backupPath, Plugin plugin, Evrefen.OfficeReader.OfficeReader offReader)
		{
			_logger = LogManager.GetLogger(this.GetType());
			_appregdatapath = appRegDataPath;
			_backuppath = backupPath;
			_plugin = plugin;
			_offreader = offReader;
		}
		#endregion

		#region Destruktoren
		/// <summary>
		/// The finalizer runs the same cleanup as an explicit Dispose.
		/// </summary>
		~AppProperties()
		{
			Dispose();
		}
		#endregion

		#region Methoden
		/// <summary>Dispose componentes</summary>
		public void Dispose()
		{
			// The flag is checked by ReadSettings; the helper setters below dispose their
			// instances, and the reader reference is dropped so later reads return early.
			_disposed = true;
			oRegFunctions = null;
			oProcess = null;
			oFileFunc = null;
			_offreader = null;
		}

		#region Templates
		/// <summary>
		/// Custom thread for GetOfficeFolders
		/// </summary>
		internal void GetFolders()
		{
			// Returns at once; the folder list arrives later through OnReadFolders. The thread
			// culture is set to the application culture so culture-dependent work on the worker
			// matches the rest of the app.
			Thread thread = new Thread(new ThreadStart(ReadFolders));
			thread.CurrentCulture = ApplicationCulture.GetAppCulture;
			thread.Name = "ReadOffFolders";
			thread.Start();
		}

		/// <summary>Holt die derzeit gültigen Ordner der Office Applikation</summary>
		private void ReadFolders()
		{
			FolderCollection oFolderCol = null;
			Folder oFolder = null;
			object oValue = null;
			// Entered before the try block, so the Exit in finally is always balanced;
			// ReadSettings takes the same lock, so the two reads never overlap.
			Monitor.Enter(_readlock);
			try
			{
				// Created before the checks, so an early return still raises the event with an
				// empty collection instead of null.
				oFolderCol = new FolderCollection();
				// A return here still runs the finally block, which releases the lock and raises
				// OnReadFolders.
				if (oOffReader == null || oOffReader.Versionshort == null || _appregdatapath == null) return;
				// For "8.0" each path is the default value (ValueName null) of a FileNew subkey
				// rather than a named value.
				if (oOffReader.Versionshort.Equals("8.0"))
				{
					// Vorlagenverzeichnis
					oFolder = new Folder();
					oFolder.MainKey = Registry.CurrentUser;
					oFolder.SubKey = _appregdatapath + "\\FileNew\\LocalTemplates";
					oFolder.ValueName = null;
					oFolder.Title = Language.GetString(20018);
					if (_appregdatapath != null)
					{
						oValue = oRegFunctions.GetRegistryValue(oFolder.MainKey, oFolder.SubKey, oFolder.ValueName);
						if (oValue == null)
						{
							// Fallback when the registry has no entry: on NT the per-user AppData
							// "Microsoft\Vorlagen" folder, otherwise Installpath + "Vorlagen",
							// joined without a separator, so Installpath must end with a
							// backslash.
							if (WinVer.IsNT)
							{
								oValue = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
							}
							else
							{
								oValue = oOffReader.Installpath + "Vorlagen";
							}
						}
						oFolder.FolderPath = oValue.ToString();
					}
					else
						oFolder.FolderPath = string.Empty;
					oFolderCol.Add(oFolder);

					// Vorlagenverzeichnis für die Gruppe
					oFolder = new Folder();
					oFolder.MainKey = Registry.CurrentUser;
					oFolder.SubKey = _appregdatapath + "\\FileNew\\SharedTemplates";
					oFolder.ValueName = null;
					oFolder.Title = Language.GetString(20019);
					if (_appregdatapath != null)
					{
						oValue = oRegFunctions.GetRegistryValue(oFolder.MainKey, oFolder.SubKey, oFolder.ValueName);
						if (oValue == null) 
						{
							// A missing shared template path is reported as an empty string.
							oValue = string.Empty;
						}
						oFolder.FolderPath = oValue.ToString();
					}
					else
						oFolder.FolderPath = string.Empty;
					oFolderCol.Add(oFolder);
				}
				else if (oOffReader.Versionshort == "9.0" || oOffReader.Versionshort == "10.0" || oOffReader.Versionshort == "11.0")
				{
					// Vorlagenverzeichnis
					oFolder = new Folder();
					oFolder.MainKey = Registry.CurrentUser;
					oFolder.SubKey = _appregdatapath + "\\General";
					oFolder.ValueName = "UserTemplates";
					oFolder.Title = Language.GetString(20018);
					if (_appregdatapath != null)
					{
						oValue = oRegFunctions.GetRegistryValue(oFolder.MainKey, oFolder.SubKey, oFolder.ValueName);
						if (oValue == null)
						{
							// Same fallback order as for "8.0": per-user AppData folder on NT,
							// install path otherwise.
							if (WinVer.IsNT)
							{
								oValue = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Vorlagen";
							}
							else
							{
								oValue = oOffReader.Installpath + "Vorlagen";
							}
						}
						oFolder.FolderPath = oValue.ToString();
					}
					else
						oFolder.FolderPath = string.Empty;
					oFolderCol.Add(oFolder);

					// Vorlagenverzeichnis für die Gruppe
					oFolder = new Folder();
					oFolder.MainKey = Registry.CurrentUser;
					oFolder.SubKey = _appregdatapath + "\\General";
					oFolder.ValueName = "SharedTemplates";
					oFolder.Title = Language.GetString(20019);
					if (_appregdatapath != null)
					{
						oValue = oRegFunctions.GetRegistryValue(oFolder.MainKey, oFolder.SubKey, oFolder.ValueName);
						if (oValue == null) 
						{
							oValue = string.Empty;
						}
						oFolder.FolderPath = oValue.ToString();
					}
					else
						oFolder.FolderPath = string.Empty;
					oFolderCol.Add(oFolder);
				}
				else
				{
					// Vorlagenverzeichnis
					oFolder = new Folder();
					oFolder.MainKey = Registry.CurrentUser;
					oFolder.SubKey = _appregdatapath + "\\General";
					oFolder.ValueName = "UserTemplates";
					oFolder.Title = Language.GetString(20018);
					oValue = oRegFunctions.GetRegistryValue(oFolder.MainKey, oFolder.SubKey, oFolder.ValueName);
					if (oValue == null)
					{
						// Unlike the branches above, this fallback uses the "Templates" folder
						// name and does not check the Windows version.
						oValue = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Templates";
					}
					oFolder.FolderPath = oValue.ToString();
					oFolderCol.Add(oFolder);

					// Vorlagenverzeichnis für die Gruppe
					oFolder = new Folder();
					oFolder.MainKey = Registry.CurrentUser;
					oFolder.SubKey = _appregdatapath + "\\General";
					oFolder.ValueName = "SharedTemplates";
					oFolder.Title = Language.GetString(20019);
					oValue = oRegFunctions.GetRegistryValue(oFolder.MainKey, oFolder.SubKey, oFolder.ValueName);
					if (oValue == null) 
					{
						oValue = string.Empty;
					}
					oFolder.FolderPath = oValue.ToString();
					oFolderCol.Add(oFolder);
				}
			}
			catch(Exception ex)
			{
				// Logged at Info level; the finally block still raises the event with whatever
				// folders were added before the failure.
				_logger.Info("GetFolders", ex);
			}
			finally
			{
				// Disposes the registry helper used by this read before the lock is released.
				oRegFunctions = null;
				// The lock is released before the event is raised, so handlers do not hold up
				// another read waiting on _readlock.
				Monitor.Exit(_readlock);

				// Interner delegaieren zum übergeordenten Object
				if (_readfolders != null) _readfolders(oFolderCol);
			}
		}

		/// <summary>Speichert die derzeit gültigen Ordner</summary>
		/// <param name="folderCol">Die Ordnerobjekte</param>
		internal void SetFolders(FolderCollection folderCol)
		{
			// Runs synchronously on the caller's thread without _readlock. An exception stops the
			// loop, but values written before it stay in the registry; a null folderCol also ends
			// up in the catch.
			try
			{
				foreach(Folder folder in folderCol)
				{
					// Entries without a MainKey are skipped and not written.
					if (folder.MainKey != null)
					{
						oRegFunctions.SetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName, folder.FolderPath);
					}
				}
			}
			catch(Exception ex)
			{
				_logger.Error("SetFolders", ex);
			}
			finally
			{
				oRegFunctions = null;
			}
		}
		#endregion
		#region Common

		/// <summary>
		/// Methode für das Starten eines Reparaturvorganges
		/// </summary>
		/// <param name="allSettings">Alle Einstellungen zurücksetzen</param>
		/// <param name="commonSettings">Nur die allgemeinen Einstellungen zurücksetzen</param>
		/// <returns>True wenn ein Reparaturvorgang ausgelöst wurde</returns>
		internal bool Repair(bool allSettings, bool commonSettings)
		{
			// When a backup is requested, keys are deleted only after a successful export. The
			// method returns true only if that export succeeded and the deletion did not throw.
			bool repair = false;
			RegKeyCollection oKeys = null;
			string root = null;
			try
			{
				_logger.Info("Repair ->");
				if (_appregdatapath == null) return repair;
				// Drops the last path segment, e.g. "A\B\C" becomes "A\B". A path without a
				// backslash makes Substring(0, -1) throw, which the catch turns into false.
				root = _appregdatapath.Substring(0, _appregdatapath.LastIndexOf('\\'));
				if (allSettings)
				{
					// allSettings takes priority over commonSettings; if both are false, oKeys
					// stays null and is passed on unchanged.
					oKeys = oRegFunctions.GetRegistryValues(Registry.CurrentUser, root, true);
				}
				else if (commonSettings)
				{
					oKeys = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Settings", false);
				}

				// Backup der Registry, wenn der Benutze es will
				repair = true;
				// Reads BackupBeforeDel from the plugin's XmlMainSection, defaulting to true, and
				// unboxes it as bool.
				if ((bool) Evrefen.Common.Settings.Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
					repair = oRegFile.Export(oKeys);

				// Wenn das Backups erfoglreich waren, löschen
				if (repair) oRegFunctions.DelRegistrySubKeys(oKeys, true);
			}
			catch(Exception ex)
			{
				// Any failure, whether during export, deletion or path handling, is logged at Info
				// level and reported as false.
				_logger.Info("Repair", ex);
				repair = false;
			}
			finally
			{
				// Löschefuntkionen
				if (oRegFile != null) oRegFile = null;
				// Disposes the RegistryFile, so the next Repair writes to a new random file name.
				oRegFile = null;
				// The key collection is disposed on every path, including after failures.
				if (oKeys != null) oKeys.Dispose();
				oKeys = null;

				// Helfer Klassen
				oRegFunctions = null;

				_logger.Info("Repair <-");
			}
			return repair;
		}

		/// <summary>
		/// Custom thread for GetCommonSettings
		/// </summary>
		internal void GetSettings()
		{
			// Same threading pattern as GetFolders; the result arrives through OnReadSettings.
			Thread thread = new Thread(new ThreadStart(ReadSettings));
			thread.CurrentCulture = ApplicationCulture.GetAppCulture;
			thread.Name = "ReadOffSettings";
			thread.Start();
		}

		/// <summary>
		/// Holt die globalen Einstellungen aus der Registry
		/// </summary>
		private void ReadSettings()
		{
			OffSettings oSettings = null;
			object oValue = null;
			// Shares _readlock with ReadFolders, so settings and folder reads run one at a time.
			Monitor.Enter(_readlock);
			try
			{
				// Returns before oSettings is created, so the event in finally receives null.
				if (_disposed || oOffReader == null) return;
				oSettings = new OffSettings();
				// If Versionshort is null, the Equals call below throws, and the catch leaves an
				// object with default values to be raised.
				oSettings.VersionShort = oOffReader.Versionshort;
				// For "8.0" no registry values are read; only VersionShort is set on the reported
				// object.
				if (oOffReader.Versionshort.Equals("8.0"))
				{
				}
				else
				{
					// This return still raises the event, with an object that has only
					// VersionShort set.
					if (_appregdatapath == null) return;

					// 1. Struktur in der Registry
					oValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Toolbars", CommonSettings.ADAPTIVEMENUS);
					if (oValue != null)
					{
						try
						{
							// Unboxes the value as int; a value of another type, such as a string,
							// throws InvalidCastException, which the inner catch maps to false.
							switch((int) oValue)
							{
								// Inverted mapping: 0 means adaptive menus are on. This matches
								// SetSettings, which writes 0 when enabling AdaptiveMenus.
								case 0:
								{
									oSettings.AdaptivesMenu = true;
									break;
								}
								case 1:
								{
									oSettings.AdaptivesMenu = false;
									break;
								}
								default:
								{
									oSettings.AdaptivesMenu = false;
									break;
								}
							}
						}
						catch
						{
							oSettings.AdaptivesMenu = false;
						}
					}
					else
						oSettings.AdaptivesMenu = false;
					oValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Toolbars", CommonSettings.AUTOEXPANDMENUS);
					if (oValue != null)
					{
						try
						{
							switch((int) oValue)
							{
								// Direct mapping: 1 means menus expand automatically; missing,
								// unknown or non-int values give false.
								case 0:
								{
									oSettings.AutoExpandMenus = false;
									break;
								}
								case 1:
								{
									oSettings.AutoExpandMenus = true;
									break;
								}
								default:
								{
									oSettings.AutoExpandMenus = false;
									break;
								}
							}
						}
						catch
						{
							oSettings.AutoExpandMenus = false;
						}
					}
					else
						oSettings.AutoExpandMenus = false;
					oValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Toolbars", CommonSettings.ANIMATION);
					if (oValue != null)
					{
						try
						{
							switch((int) oValue)
							{
								// Values 0 to 4 are copied as they are; anything else, a missing
								// value or a non-int value gives 0, which SetMenuAnimation stores
								// by deleting the value.
								case 0:
								{
									oSettings.MenuAnimation = 0;
									break;
								}
								case 1:
								{
									oSettings.MenuAnimation = 1;
									break;
								}
								case 2:
								{
									oSettings.MenuAnimation = 2;
									break;
								}
								case 3:
								{
									oSettings.MenuAnimation = 3;
									break;
								}
								case 4:
								{
									oSettings.MenuAnimation = 4;
									break;
								}
								default:
								{
									oSettings.MenuAnimation = 0;
									break;
								}
							}
						}
						catch
						{
							oSettings.MenuAnimation = 0;
						}
					}
					else
						oSettings.MenuAnimation = 0;
					oValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Toolbars", CommonSettings.BTNSIZE);
					if (oValue != null)
					{
						try
						{
							switch((int) oValue)
							{
								// 1 selects large symbols; every other case gives false.
								case 0:
								{
									oSettings.LargeSymbols = false;
									break;
								}
								case 1:
								{
									oSettings.LargeSymbols = true;
									break;
								}
								default:
								{
									oSettings.LargeSymbols = false;
									break;
								}
							}
						}
						catch
						{
							oSettings.LargeSymbols = false;
						}
					}
					else oSettings.LargeSymbols = false;
					// True if a process named ctfmon is running at the moment of the read.
					if (oProcess.GetProcess("ctfmon") != null)
					{
						oSettings.CTFMon = true;
					}
					else
					{
						oSettings.CTFMon = false;
					}
				}
			}
			catch(Exception ex)
			{
				_logger.Info("ReadSettings", ex);
			}
			finally
			{
				// Disposes the helpers before the lock is released; the GC.Collect and the event
				// follow outside the lock.
				oRegFunctions = null;
				oProcess = null;
				oValue = null;
				Monitor.Exit(_readlock);

				// Garbage-Collector ausführen
				GC.Collect();
				// Interner delegaieren zum übergeordenten Object
				if (_readsettings != null) _readsettings(oSettings);
			}
		}

		/// <summary>
		/// Startet bzw. beendet den CTFMon-Prozess
		/// </summary>
		/// <param name="enable">CTFMon true/false</param>
		/// <param name="common">Reg-Value</param>
		internal void EnableCTFMon(bool enable, string common)
		{
			// Replaced in both branches below before it is used.
			string[] args = new string[3]; 
			try
			{
				// Prozess ermitteln
				_logger.Info("EnableCTFMon ->");
				// Any running ctfmon is killed whether enabling or disabling; when enabling it is
				// started again at the end.
				System.Diagnostics.Process oProc = oProcess.GetProcess("ctfmon");
				if (oProc != null) 
				{
					_logger.Debug("CTFMon Prozess-ID: " + oProc.Id);
					oProc.Kill();
				}

				// Dlls (de)registrieren
				if (enable)
				{
					// Two arguments, "/s" and the DLL name, make regsvr32 register silently; the
					// three-argument form adds "/u" to unregister.
					args = new string[2];
				}
				else
				{
					args = new string[3];
					args[2] = "/u";
				}
				args[0] = "/s";
				args[1] = "msimtf.dll";
				// The same array is reused for all three DLLs by replacing element 1; regsvr32 is
				// started from the system directory. The log text reads the same for both
				// directions.
				oProcess.ProgramStart("regsvr32.exe", System.Environment.SystemDirectory, args);
				_logger.Debug("msimtf.dll deregistriert");
				args[1] = "msctf.dll";
				oProcess.ProgramStart("regsvr32.exe", System.Environment.SystemDirectory, args);
				_logger.Debug("msctf.dll deregistriert");
				args[1] = "msctfp.dll";
				oProcess.ProgramStart("regsvr32.exe", System.Environment.SystemDirectory, args);
				_logger.Debug("msctfp.dll deregistriert");

				// CTFMon (de)aktivieren
				if (!enable)
					oRegFunctions.DelRegistryValue(Registry.CurrentUser, "Software\\Microsoft\\Windows\\CurrentVersion\\Run", "CTFMON.EXE");
				else
					oProcess.ProgramStart("ctfmon.exe", System.Environment.SystemDirectory);
				// Disabling removes CTFMON.EXE from the current user's Run key; enabling starts
				// ctfmon.exe directly and does not add a Run entry.
				_logger.Info("EnableCTFMon <-");
			}
			catch (Exception ex)
			{
				// Any failure is logged as a warning, and the finally block still releases the
				// helpers.
				_logger.Warn("EnableCTFMon", ex);
			}
			finally
			{
				oProcess = null;
				oRegFunctions = null;
			}
		}

		/// <summary>Speichert die Änderungen in der Registry</summary>
		/// <param name="enable">Den Aktuellen Zustand</param>
		/// <param name="common">Den RegistryKey</param>
		internal void SetSettings(bool enable, string common)
		{
			int value = 0;
			try
			{
				_logger.Info("SetSettings ->");
				// Without an application path nothing is written; the finally block still logs the
				// exit.
				if (_appregdatapath == null) return;
				_logger.Debug(common + " : " + enable);
				// Only AdaptiveMenus uses the inverted mapping. Any other name uses enable = 1:
				// SetSettings(true, "AdaptiveMenus") writes 0, while SetSettings(true,
				// "AutoExpandMenus") writes 1. A null common throws here and is logged.
				if (common.Equals(CommonSettings.ADAPTIVEMENUS))
				{
					// Alt: Positiven Wert = Menüs enthalten immer alle Befehle (Deaktiviert = positiver Wert)
					if (enable)
					{
						value = 0;
					}
					else
					{
						value = 1;
					}
				}
				else
				{
					// Alt: Positiven Wert = Menüs öffnen automatisch nach kurzer Verzögerung
					if (enable)
					{
						value = 1;
					}
					else
					{
						value = 0;
					}
				}
				// The value is written as an int under the Toolbars subkey, where ReadSettings
				// reads it back.
				oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Toolbars", common, value);
			}
			catch(Exception ex)
			{
				_logger.Info("SetSettings", ex);
			}
			finally
			{
				oRegFunctions = null;
				_logger.Info("SetSettings <-");
			}
		}

		/// <summary>Speichert die Änderungen in der Registry</summary>
		/// <param name="value">Den neuen Wert für den MenuBarEffekt</param>
		internal void SetMenuAnimation(int value)
		{
			try
			{
				// A value of 0 deletes the Animation value, which ReadSettings reports as 0. Other
				// values are written without a range check, so 7 is stored as is and read back as
				// 0 by the default branch.
				if (_appregdatapath == null) return;

				// 0 Zufall, 1 Ausblenden, 2 Einblenden, 3 Schieben, 4 Umrollen
				// Wenn die Einstellung try Zufall ist, Key löschen
				if (value == 0)
					oRegFunctions.DelRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Toolbars", CommonSettings.ANIMATION);
				else
					oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Toolbars", CommonSettings.ANIMATION, value);
			}
			catch(Exception ex)
			{
				// Failures are logged at Info level and not passed to the caller.
				_logger.Info("SetMenuAnimation", ex);
			}
			finally
			{
				oRegFunctions = null;
			}
		}
		#endregion
		#endregion
	}
}
