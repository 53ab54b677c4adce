/*
 * Reads and clears an application's per-user registry data under a configured key path, and starts
 * an installer repair. GetSettings counts the Resiliency subkeys on a worker thread and passes the
 * result to OnReadSettings subscribers as SettingsDatas. SetDisabledElements deletes the
 * Resiliency subkeys the caller picks. Repair can export the values under the whole path to a .reg
 * backup before deleting them, and RegisterNew runs MsiExec with the install GUID from the
 * OfficeReader. The registry helper is created on demand and released by assigning null at the end
 * of each registry operation, so every call starts with a fresh instance.
 */
namespace Evrefen.Infopath {
	using System;
	using System.Text;
	using System.Data;
	using System.Threading;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;

	using Microsoft.Win32;
	using SandBar;
	using Eyefinder;

	using Evrefen.Common;
	using Evrefen.Common.Export;
	using Evrefen.OfficeReader;
	using Evrefen.Common.Logging;
	using Evrefen.Infopath.Data;
	using Evrefen.Common.RegistryLib;
	using Evrefen.Common.Strings;

	internal delegate void SettingsHandler(SettingsDatas settingsDatas);
	internal delegate bool RepairHandler(bool factorySetting);

	/// <summary>
	/// Beschreibt anwendungsbezogenen Eigenschaften
	/// </summary>
	internal class AppProperties : IDisposable {
		/// <summary>
		/// Prefix of the backup file name; BackupFile appends a random seven-digit number and
		/// ".reg".
		/// </summary>
		private const string BACKUP_PRE_FILENAME = "Infopath_";
		/// <summary>
		/// Multicast delegate behind OnReadSettings; ReadSettings invokes it from its finally
		/// block.
		/// </summary>
		private SettingsHandler _readSettingsHandler;
		private Evrefen.Common.Logging.Log _logger;
		private RegistryFunctions _regfunc;
		private RegistryFile _regfile;
		private OfficeReader _offreader;
		private string _appregdatapath;
		private string _backuppath;
		private Plugin _plugin;
		private bool _disposed = false;

		// Definiert das Ereignishandler
		internal event SettingsHandler OnReadSettings {
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// do not lose handlers from the combined delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this._readSettingsHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this._readSettingsHandler -= value; }
		}

		/// <summary>
		/// Bereitstellen, falls die Instanz beendet wird
		/// </summary>
		~AppProperties() {
			// The finalizer calls the same Dispose, which releases the registry helper through the
			// property setter.
			Dispose();
		}

		/// <summary>
		/// Interface IDisposable -> Freigabe der Ressource.
		/// </summary>
		public void Dispose() {
			this._disposed = true;
			// Assigning null through the property disposes the current RegistryFunctions; the
			// OfficeReader reference is only dropped, not disposed.
			this.oRegFunctions = null;
			this._offreader = null;
		}
		/// <summary>
		/// Die RegistryFunctions oRegFunctions (Set|Get).
		/// </summary>
		private RegistryFunctions oRegFunctions {
			get {
				if(_regfunc == null) {
					_regfunc = new RegistryFunctions();
				}
				return this._regfunc;
			}
			set {
				// Only a null assignment disposes the old instance; assigning a new object
				// replaces the field without disposing the previous one.
				if (value == null && _regfunc != null) {
					_regfunc.Dispose();
					GC.SuppressFinalize(_regfunc);
				}
				_regfunc = value;
			}
		}
		/// <summary>
		/// Die RegistryFile oRegFile (Set|Get).
		/// </summary>
		private RegistryFile oRegFile {
			get {
				if (_regfile == null) {
					// The file name is fixed when the RegistryFile is created, so a new instance
					// after a reset gets a new random name such as "Infopath_4821930.reg".
					_regfile = new RegistryFile(_backuppath, this.BackupFile);
				}
				return _regfile;
			}
			set {
				if (value == null && _regfile != null) {
					_regfile.Dispose();
					GC.SuppressFinalize(_regfile);
				}
				_regfile = value;
			}
		}

		/// <summary>
		/// Das OfficeReader oOffReader (Get).
		/// </summary>
		private OfficeReader oOffReader {
			get {
				return this._offreader;
			}
		}

		/// <summary>
		/// Der einzigartige Dateiname für xxx.reg.
		/// </summary>
		private string BackupFile {
			get {
				Random random = new Random();
				// Next with these bounds yields 1000000 to 9999998, so the suffix always has seven
				// digits.
				return BACKUP_PRE_FILENAME + random.Next(1000000, 9999999) + ".reg";
			}
		}

		/// <summary>
		/// Der Konstruktor der Klasse AppProperties.
		/// </summary>
		internal AppProperties(string appRegDataPath, string backupPath, Plugin plugin, OfficeReader offReader) {
			this._logger = LogManager.GetLogger(this.GetType());
			this._appregdatapath = appRegDataPath;
			this._backuppath = backupPath;
			this._plugin = plugin;
			this._offreader = offReader;
		}

		////////////////////////////////////////////////// 
		// Öffentliche Methoden
		/// <summary>
		/// Die aktuellen Einstellungen lesen.
		/// </summary>
		internal void GetSettings() {
			// Reading runs on its own thread, so GetSettings returns at once and results arrive
			// only through OnReadSettings, on that worker thread.
			Thread t1 = new Thread(new ThreadStart(this.ReadSettings));
			t1.CurrentCulture = Evrefen.Common.ApplicationCulture.GetAppCulture;
			t1.Name = "ReadIopSettings";
			t1.Start();
		}

		/// <summary>
		/// Der Thread zum Lesen der Settingsdaten
		/// </summary>
		private void ReadSettings() {
			SettingsDatas d = null;
			RegKeyCollection c = null;
			try {
				// Returning here happens before d is created, so subscribers receive null when the
				// instance is disposed or has no OfficeReader.
				if (this._disposed || this.oOffReader == null)
					return;
				this._logger.Info("GetSettings ->");
				d = new SettingsDatas();
				d.VersionShort = this.oOffReader.Versionshort;
				// Any version other than "11.0" returns early, and subscribers then get a
				// SettingsDatas with only VersionShort filled in.
				if (!this.oOffReader.Versionshort.Equals("11.0"))
					return;

				if (this._appregdatapath == null)
					return;

				// Office 2003
				this._logger.Debug("is Office 11");
				c = this.oRegFunctions.GetRegistryValues(Registry.CurrentUser, this._appregdatapath + "\\Resiliency\\DisabledItems", true);
				// Two entries of each key are not counted as items: a collection of 5 gives 3 and
				// a collection of 2 gives 0.
				if (c != null && c.Count > 2)
					d.DisabledItems = (byte)(c.Count - 2);
				else
					d.DisabledItems = 0;
				this._logger.Debug(d.DisabledItems + " deaktivierte Elemente");

				c = this.oRegFunctions.GetRegistryValues(Registry.CurrentUser, this._appregdatapath + "\\Resiliency\\DocumentRecovery", true);
				if (c != null && c.Count > 2)
					d.DocumentRecovery = (byte)(c.Count - 2);
				else
					d.DocumentRecovery = 0;
				this._logger.Debug(d.DocumentRecovery + " DocumentRecovery");

				c = this.oRegFunctions.GetRegistryValues(Registry.CurrentUser, this._appregdatapath + "\\Resiliency\\StartupItems", true);
				if (c != null && c.Count > 2)
					d.StartupItems = (byte)(c.Count - 2);
				else
					d.StartupItems = 0;
				this._logger.Debug(d.StartupItems + " Autostarteinträge");

			} catch (Exception e) {
				this._logger.Info("GetSettings", e);
			} finally {
				// The finally block releases the helper and notifies subscribers on every path,
				// including early returns and exceptions.
				this.oRegFunctions = null;
				if (this._logger != null)
					this._logger.Info("GetSettings <-");
				if (this._readSettingsHandler != null)
					_readSettingsHandler(d);
			}
		}
		/// <summary>
		/// Löschen der Deaktivierten Eigenschaften
		/// </summary>
		/// <param name="disabledItems">das Element im Registry</param>
		internal bool SetDisabledElements(bool disabledItems, bool documentRecovery, bool startupItems) {
			// Returns true if at least one of the requested keys was handed to the delete call
			// without an exception.
			bool r = false;
			try {
				this._logger.Info("SetDisabledElements ->");
				if (this._appregdatapath == null)
					return r;

				if (disabledItems) {
					this.oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, this._appregdatapath + "\\Resiliency\\DisabledItems", true);
					r = true;
					this._logger.Debug("Deaktivierten Elemente gelöscht" + this._appregdatapath + "\\Resiliency\\DisabledItems");
				}
				if (documentRecovery) {
					this.oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, this._appregdatapath + "\\Resiliency\\DocumentRecovery", true);
					r = true;
					this._logger.Debug("Zuwiederherstellende Dokumente gelöscht" + this._appregdatapath + "\\Resiliency\\DocumentRecovery");
				}
				if (startupItems) {
					this.oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, this._appregdatapath + "\\Resiliency\\StartupItems", true);
					r = true;
					this._logger.Debug("Autostart Elemente gelöscht" + this._appregdatapath + "\\Resiliency\\StartupItems");
				}
			} catch (Exception e) {
				this._logger.Warn("SetDisabledElements", e);
			} finally {
				this.oRegFunctions = null;
				if (this._logger != null)
					this._logger.Info("SetDisabledElements <-");
			}
			return r;
		}
		/// <summary>
		/// Sichern und Löschen der Anwendungseinstellungen
		/// </summary>
		/// <param name="factorySettings">Registry-Werte der Anwendung sichern und löschen?</param>
		internal bool Repair(bool factorySettings) {
			bool r = false;
			RegKeyCollection c = null;
			try {
				this._logger.Info("Repair ->");
				if (this._appregdatapath == null)
					return r;

				// When factorySettings is false, c stays null and is passed unchanged to the
				// export and delete calls.
				if (factorySettings)
					c = this.oRegFunctions.GetRegistryValues(Registry.CurrentUser, this._appregdatapath, true);

				// BackupBeforeDel defaults to true. When it is false, nothing is exported and the
				// values are deleted without a backup.
				r = true;

				// Reads BackupBeforeDel from the plugin's main section; if it is true, r takes the
				// export result, which gates the delete below.
				if ((bool)Evrefen.Common.Settings.Settings.GetValue(this._plugin.XmlMainSection, "BackupBeforeDel", true))
					r = this.oRegFile.Export(c);
				this._logger.Debug("Export: " + r.ToString());

				// When a backup is requested, deletion happens only after a successful export.
				if (r)
					r = this.oRegFunctions.DelRegistrySubKeys(c, true);
			} catch (Exception e) {
				this._logger.Info("Repair", e);
				r = false;
			} finally {
				// Reading oRegFile creates a RegistryFile if none exists, so this check is always
				// true; the null assignments then dispose the instance.
				if (this.oRegFile != null)
					this.oRegFile = null;
				this.oRegFile = null;
				// The key collection is disposed here, after both the export and the delete have
				// used it.
				if (c != null)
					c.Dispose();
				c = null;
				this.oRegFunctions = null;
				this._logger.Info("Repair <-");
			}
			return r;
		}
		/// <summary>
		/// Neu Register MsiExec.exe /fedcums
		/// </summary>
		internal void RegisterNew(bool delUserSettings) {
			string[] args = null;
			Processing oProcessing = null;
			try {
				oProcessing = new Processing();
				args = new string[2];
				// The two switch strings differ only in the trailing "s"; which one is used
				// depends on delUserSettings.
				if (delUserSettings)
					args[0] = "/fedcum";
				else
					args[0] = "/fedcums";
				args[1] = this.oOffReader.FindInstallGUID(OfficeReader.OfficeProducts.Infopath, this._offreader.DisplayVersion);
				this._logger.Debug("Parameter[1]=" + args[1]);
				// MsiExec is started from the system directory only when a non-empty install GUID
				// was found.
				if (args[1] != null && args[1] != "") {
					oProcessing.ProgramStart("MsiExec.exe", Environment.SystemDirectory, args);
					this._logger.Debug("Erkennen und Reparieren ausgeführt");
				} else {
					this._logger.Debug("Guid wurde nicht gefunden");
					// This exception is caught by the first handler below and only logged, so the
					// caller gets no signal that the repair did not start.
					throw new NullReferenceException(Evrefen.Common.Language.GetString(20029));
				}
			} catch (NullReferenceException e) {
				this._logger.Error("RegisterNew", e);
			} catch (Exception e) {
				this._logger.Error("RegisterNew", e);
			} finally {
				if (oProcessing != null)
					oProcessing.Dispose();
				oProcessing = null;
				args = null;
			}
		}
	}
}
