/*
 * Reads and writes per-user settings of an Office application in the registry under the data path
 * given to the constructor: folder locations, macro security options, resiliency lists and add-in
 * registrations. It can also back up and delete settings, and start an installer repair. Each Get
 * method starts a named background thread, and that worker raises the matching event from its
 * finally block, so handlers are called even after an exception and may get null or partial data.
 * Setters run synchronously and log failures instead of throwing. Most operations assign null to
 * the lazily created RegistryFunctions helper when they finish, which disposes it, so the next
 * access creates a fresh one.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Settings;
using Evrefen.OffCommon.Data;
using Evrefen.OfficeReader;

namespace Evrefen.Publisher
{
	/// <summary>
	/// Holds only the paths, plugin and office reader passed in; the registry, file and backup
	/// helpers below are created on first access and thrown away again after each operation.
	/// </summary>
	internal class AppProperties : IDisposable
	{
		#region public event delegates... 
		/// <summary>
		/// These events are raised on the worker thread started by the matching Get method, so
		/// handlers that update Windows Forms controls must marshal back to the UI thread.
		/// </summary>
		internal event FoldersHandler OnReadFolders;
		internal event AddinsHandler OnReadAddins;
		internal event SecurityDataHandler OnReadSecurity;
		#endregion
		#region private variables... 
		/// <summary>
		/// Registry path below HKEY_CURRENT_USER; when it is null, folder paths come back empty and
		/// every security, resiliency and repair writer returns without touching the registry.
		/// </summary>
		private string _appregdatapath; 
		/// <summary>
		/// Joined to file names by plain string concatenation in DeleteAddin, so it needs its own
		/// trailing separator for the copy to land inside the folder.
		/// </summary>
		private string _backuppath;
		private Plugin _plugin;
		private Evrefen.OfficeReader.OfficeReader _offreader;
		private Log _logger;
		private RegistryFunctions _regfunc;
		private RegistryFile _regfile; 
		private FileFunctions _filefunctions;
		private GetWindowsVersion _winver;

		/// <summary>
		/// Set by Dispose; only ReadSecurity checks it before doing any work.
		/// </summary>
		private bool _disposed = false;
		#endregion

		#region Properties...
		/// <summary>
		/// Lazy helper. Assigning null disposes the current instance and suppresses its finalizer,
		/// while assigning another instance does not dispose the old one.
		/// </summary>
		private RegistryFunctions oRegFunctions
		{
			get
			{
				if (_regfunc == null)
				{
					_regfunc = new RegistryFunctions();
				}

				return _regfunc;
			}
			set
			{
				if (value == null)
				{
					if (_regfunc != null)
					{
						_regfunc.Dispose();
						GC.SuppressFinalize(_regfunc);
					}
				}

				_regfunc = value;
			}
		}

		/// <summary>
		/// The backup file name is drawn once, when the instance is created, so every export
		/// through the same instance goes to the same file; Repair resets it to get a new name next
		/// time.
		/// </summary>
		private RegistryFile oRegFile
		{
			get
			{
				if (_regfile == null)
				{
					_regfile = new RegistryFile(_backuppath, BackupFile);
				}

				return _regfile;
			}
			set
			{
				if (value == null)
				{
					if (_regfile != null)
					{
						_regfile.Dispose();
						GC.SuppressFinalize(_regfile);
					}
				}

				_regfile = value;
			}
		}

		/// <summary>
		/// Read-only access to the reader passed in; it becomes null after Dispose, which
		/// ReadSecurity and ReadAddins test for.
		/// </summary>
		private Evrefen.OfficeReader.OfficeReader oOffReader
		{
			get
			{
				return _offreader;
			}
		}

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
				if (value == null)
				{
					if (_filefunctions != null)
					{
						_filefunctions.Dispose();
					}
				}

				_filefunctions = value;
			}
		}

		private const string BACKUP_PRE_FILENAME = "Publisher_";
		/// <summary>
		/// Returns a new name on every read, e.g. "Publisher_" + 4821937 + ".reg"; Random.Next
		/// excludes its upper bound, so the number lies between 1000000 and 9999998.
		/// </summary>
		private string BackupFile
		{
			get
			{
				Random rand = new Random();
				return BACKUP_PRE_FILENAME + rand.Next(1000000, 9999999) + ".reg";
			}
		}

		private GetWindowsVersion WinVer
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
		#endregion

		#region Public functions... 

		/// <summary>
		/// Only stores references; no registry access happens until one of the operations runs.
		/// </summary>
		internal AppProperties(string appRegDataPath, string backupPath, Plugin plugin, Evrefen.OfficeReader.OfficeReader offReader)
		{
			_logger = LogManager.GetLogger(GetType());

			_appregdatapath = appRegDataPath;
			_backuppath = backupPath;
			_plugin = plugin;
			_offreader = offReader;
		}

		~AppProperties()
		{
			Dispose();
		}

		/// <summary>
		/// Disposes the registry and file helpers through their property setters and drops the
		/// office reader; the registry file helper is left as it is.
		/// </summary>
		public void Dispose()
		{
			_disposed = true;

			oRegFunctions = null; 
			_offreader = null;
			oFileFunc = null; 
		}

		#region Folder...
		/// <summary>
		/// Returns at once; the result arrives later through OnReadFolders, and the worker runs
		/// with the application culture so culture-dependent formatting follows it.
		/// </summary>
		internal void GetFolders()
		{
			System.Threading.Thread thread = new System.Threading.Thread(ReadFolders);
			thread.CurrentCulture = ApplicationCulture.GetAppCulture;
			thread.Name = "ReadPubFolders"; 
			thread.Start();
		}

		/// <summary>
		/// Builds three entries in a fixed order (default path, document path, picture path), each
		/// read from its own value under HKCU and the data path. A missing value falls back to the
		/// user's Documents folder, or to My Pictures for the third entry. If an exception occurs
		/// partway through, the partly filled collection is still delivered; if the collection
		/// itself could not be created, handlers receive null.
		/// </summary>
		private void ReadFolders()
		{
			FolderCollection folderCol = null;
			Folder folder = null;
			object keyValue = null;

			try
			{
				folderCol = new FolderCollection();

				folder = new Folder();
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = _appregdatapath;
				folder.ValueName = "Default_Path";
				folder.Title = Language.GetString(30005);

				if (_appregdatapath != null)
				{
					keyValue = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
					if (keyValue == null)
					{
						keyValue = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					}

					folder.FolderPath = keyValue.ToString();
				}
				else
				{
					folder.FolderPath = string.Empty;
				}

				folderCol.Add(folder);


				folder = new Folder();
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = _appregdatapath;
				folder.ValueName = "Doc_Path";
				folder.Title = Language.GetString(30009);

				if (_appregdatapath != null)
				{
					keyValue = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
					if (keyValue == null)
					{
						keyValue = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					}

					folder.FolderPath = keyValue.ToString();
				}
				else
				{
					folder.FolderPath = string.Empty;
				}

				folderCol.Add(folder);

				folder = new Folder();
				folder.MainKey = Registry.CurrentUser;
				folder.SubKey = _appregdatapath;
				folder.ValueName = "Picture_path";
				folder.Title = Language.GetString(30010);

				if (_appregdatapath != null)
				{
					keyValue = oRegFunctions.GetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName);
					if (keyValue == null)
					{
						keyValue = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
					}

					folder.FolderPath = keyValue.ToString();
				}
				else
				{
					folder.FolderPath = string.Empty;
				}

				folderCol.Add(folder);
			}
			catch (Exception ex)
			{
				_logger.Info("GetFolders", ex);
			}
			finally
			{
				// The helper is disposed before handlers run, so a handler that calls back into
				// this class gets a new helper.
				oRegFunctions = null;

				if (OnReadFolders != null) OnReadFolders(folderCol);
			}
		}

		/// <summary>
		/// Writes each entry's FolderPath back to the key and value it was read from and skips
		/// entries without a MainKey. The first exception stops the loop, leaving later entries
		/// unwritten, and is only logged; a null collection ends up the same way.
		/// </summary>
		internal void SetFolders(FolderCollection folderCol)
		{
			try
			{
				foreach (Folder folder in folderCol)
				{
					if (folder.MainKey != null)
					{
						oRegFunctions.SetRegistryValue(folder.MainKey, folder.SubKey, folder.ValueName, folder.FolderPath);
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
		#endregion

		#region security...
		internal void GetSecurity()
		{
			System.Threading.Thread thread = new System.Threading.Thread(ReadSecurity);
			thread.CurrentCulture = ApplicationCulture.GetAppCulture;
			thread.Name = "ReadPubSecurity"; 
			thread.Start();
		}

		/// <summary>
		/// Version string decides the shape of the result. "8.0" only zeroes the three counts and
		/// sets no Exist flag. "9.0" marks High, Middle and Low as available, zeroes the counts,
		/// then reads the trust flag and the level. Every other version also marks VeryHigh except
		/// "10.0", needs the data path, counts the resiliency entries, and reads AccessVBOM only on
		/// "11.0".
		/// </summary>
		private void ReadSecurity()
		{
			SecurityDatas secData = null;
			Object keyValue = null;
			RegKeyList regkey = null;

			try
			{
				// An early return still runs the finally block, so OnReadSecurity fires with null
				// here.
				if (_disposed || oOffReader == null)
				{
					return;
				}

				secData = new SecurityDatas();

				secData.VersionShort = oOffReader.Versionshort; 

				if (oOffReader.Versionshort.Equals("8.0"))
				{
					_logger.Debug("nicht unterstützte Publisher 8 Komponenten deaktiviert");

					secData.DisabledItems = 0;
					secData.DocumentRecovery = 0;
					secData.StartupItems = 0;
				}
				else
				{
					if (oOffReader.Versionshort.Equals("9.0"))
					{
						_logger.Debug("nicht unterstützte Publisher 9 Komponenten deaktiviert");

						secData.HighExist = true; 
						secData.MiddleExist = true; 
						secData.LowExist = true;

						secData.DisabledItems = 0;
						secData.DocumentRecovery = 0;
						secData.StartupItems = 0;
					}
					else
					{
						if (oOffReader.Versionshort.Equals("10.0"))
						{
							_logger.Debug("nicht unterstützte Publisher 10 Komponenten deaktiviert");
						}
						else
						{
							secData.VeryHighExist = true; 
						}

						secData.HighExist = true; 
						secData.MiddleExist = true; 
						secData.LowExist = true;

						// Handlers then receive an object that carries only the version and the
						// Exist flags.
						if (_appregdatapath == null)
						{
							return;
						}

						if (oOffReader.Versionshort.Equals("11.0"))
						{
							secData.AccessVBOMExist = true;

							keyValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", "AccessVBOM");

							if (keyValue != null)
							{
								try
								{
									// Only a stored 1 means true; 0, any other number, a value
									// that cannot be converted, or a missing value all give false.
									switch (Convert.ToInt32(keyValue))
									{
										case 0:
											secData.AccessVBOM = false;
											_logger.Debug("Quellen vertrauen: Nein");
											break;
										case 1:
											secData.AccessVBOM = true;
											_logger.Debug("Quellen vertrauen: Ja");
											break;
										default:
											secData.AccessVBOM = false; 
											_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
											break;
									}
								}
								catch
								{
									secData.AccessVBOM = false;
									_logger.Debug("Fehler beim Lesen von AccessVBOM");
								}
							}
							else
							{
								secData.AccessVBOM = false;
								_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
							}
						}

						// The count is the number of returned entries minus two, so 5 entries give
						// 3, and 2 or fewer give 0. In the default unchecked context the byte cast
						// keeps only the low eight bits, so 300 entries give 298, which is stored
						// as 42.
						regkey = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DisabledItems", true, false);

						if (regkey != null && regkey.Count > 2)
						{
							//versteckte Registryvalues enden immer mit .
							secData.DisabledItems = (byte)(regkey.Count - 2); 
						}
						else
						{
							secData.DisabledItems = 0;
						}

						_logger.Debug(secData.DisabledItems + " deaktivierte Elemente");


						regkey = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DocumentRecovery", true, false);

						if (regkey != null && regkey.Count > 2)
						{
							//versteckte Registryvalues enden immer mit .
							secData.DocumentRecovery = (byte)(regkey.Count - 2);
						}
						else
						{
							secData.DocumentRecovery = 0;
						}

						_logger.Debug(secData.DocumentRecovery + " DocumentRecovery");


						regkey = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\StartupItems", true, false);

						if (regkey != null && regkey.Count > 2)
						{
							//versteckte Registryvalues enden immer mit .
							secData.StartupItems = (byte)(regkey.Count - 2);
						}
						else
						{
							secData.StartupItems = 0;
						}
					}

					if (oOffReader.Versionshort == "9.0" ||
					    oOffReader.Versionshort == "10.0" ||
					    oOffReader.Versionshort == "11.0")
					{
						secData.DontTrustInstalledFilesExist = true;

						_logger.Debug("Lese vertrauswürdige Quellen");
						keyValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", "DontTrustInstalledFiles");


						if (keyValue != null)
						{
							try
							{
								// Inverted mapping: a stored 0 gives true and 1 gives false, while
								// a missing, unknown or unconvertible value gives true.
								// SetDontTrustInstalledFiles writes the same inversion.
								switch (Convert.ToInt32(keyValue))
								{
									case 0:
										secData.DontTrustInstalledFiles = true;
										_logger.Debug("Quellen vertrauen: Ja");
										break;
									case 1:
										secData.DontTrustInstalledFiles = false;
										_logger.Debug("Quellen vertrauen: Nein");
										break;
									default:
										secData.DontTrustInstalledFiles = true;
										_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
										break;
								}
							}
							catch
							{
								secData.DontTrustInstalledFiles = true;
								_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
							}
						}
						else
						{
							secData.DontTrustInstalledFiles = true;
							_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
						}
					}

					_logger.Debug("Lese Sicherheitseinstellungen");
					// Version "12.0" keeps the level in "VBAWarnings" and all others in "Level";
					// SetSecurity makes the same choice, so reading and writing target the same
					// value.
					string subkey = "Level";
					if (oOffReader.Versionshort == "12.0")
					{
						subkey = "VBAWarnings"; 
					}

					keyValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", subkey);

					if (keyValue != null)
					{
						try
						{
							// Exactly one of the four level flags ends up true: 1 Low, 2 Middle, 3
							// High, 4 VeryHigh. Any other number, a conversion failure or a
							// missing value falls back to High.
							switch (Convert.ToInt32(keyValue))
							{
								case 1:
									secData.Low = true;
									_logger.Debug("Sicherheit ist niedrig");
									break;
								case 2:
									secData.Middle = true;
									_logger.Debug("Sicherheit ist mittel");
									break;
								case 3:
									secData.High = true;
									_logger.Debug("Sicherheit ist hoch");
									break;
								case 4:
									secData.VeryHigh = true;
									_logger.Debug("Sicherheit ist sehr hoch");
									break;
								default:
									secData.High = true;
									_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
									break;
							}
						}
						catch
						{
							secData.High = true;
							_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
						}
					}
					else
					{
						secData.High = true;
						_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Info("GetSecurity", ex);
			}
			finally
			{
				oRegFunctions = null;

				// secData is null here when the object was disposed, no reader was set, or an
				// exception came before it was created.
				if (OnReadSecurity != null) OnReadSecurity(secData);
			}
		}

		/// <summary>
		/// Values 1 to 4 are written unchanged and any other byte writes 3, so 0 becomes 3. The
		/// office reader is used without a null test; an exception from that, like any write
		/// failure, is only logged as a warning.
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

				string subKey = "Level"; 
				if (oOffReader.Versionshort == "12.0")
				{
					subKey = "VBAWarnings"; 
				}

				switch (Value)
				{
					case 1:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", subKey, 1);
						break;
					case 2:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", subKey, 2);
						break;
					case 3:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", subKey, 3);
						break;
					case 4:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", subKey, 4);
						break;
					default:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", subKey, 3);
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
		/// Stores 1 for true and 0 for false, the values ReadSecurity maps back.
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

				if (Value)
				{
					oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", "AccessVBOM", 1);
				}
				else
				{
					oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", "AccessVBOM", 0);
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
		/// Inverted on purpose to match ReadSecurity: true stores 0 and false stores 1.
		/// </summary>
		internal void SetDontTrustInstalledFiles(bool Value)
		{
			try
			{
				_logger.Info("SetDontTrustInstalledFiles ->");

				if (_appregdatapath == null)
				{
					return;
				}

				if (Value)
				{
					oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", "DontTrustInstalledFiles", 0);
				}
				else
				{
					oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + "\\Security", "DontTrustInstalledFiles", 1);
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
		/// Deletes each selected resiliency key in turn. The result is true once any deletion has
		/// completed, even if a later one throws; it is false when the data path is null, no flag
		/// is set, or the first deletion fails.
		/// </summary>
		internal bool SetDisabledElements(bool disabledItems, bool documentRecovery, bool startupItems)
		{
			bool retVal = false;
			try
			{
				_logger.Info("SetDisabledElements ->");

				if (_appregdatapath == null)
				{
					return retVal;
				}

				if (disabledItems)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DisabledItems", true);
					retVal = true;
					_logger.Debug("Deaktivierten Elemente gelöscht" +_appregdatapath + "\\Resiliency\\DisabledItems");
				}

				if (documentRecovery)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DocumentRecovery", true);
					retVal = true;
					_logger.Debug("Zuwiederherstellende Dokumente gelöscht" + _appregdatapath + "\\Resiliency\\DocumentRecovery");
				}

				if (startupItems)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\StartupItems", true);
					retVal = true;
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

			return retVal;
		}

		/// <summary>
		/// Deletes the whole Security key, except on version "8.0", where nothing is deleted but
		/// true is still returned. The result is false only for a null data path or an exception.
		/// </summary>
		internal bool SetSecurityStandard()
		{
			bool retVal = false;

			try
			{
				_logger.Info("SetSecurityStandard ->");

				if (_appregdatapath == null)
				{
					return retVal;
				}

				if (!oOffReader.Versionshort.Equals("8.0"))
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + "\\Security", true);
					
					_logger.Debug("Security-Ordner gelöscht");
				}

				retVal = true;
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

			return retVal;
		}
		#endregion

		#region Repair
		/// <summary>
		/// factorySettings takes precedence and selects everything under the data path; otherwise
		/// options selects only the Settings subkey. A factory reset removes the collected keys,
		/// while the options reset removes the collected values. Any exception yields false.
		/// </summary>
		internal bool Repair(bool options, bool factorySettings)
		{
			bool retVal = false;
			RegKeyList regkey = null;

			try
			{
				_logger.Info("Repair ->");

				if (_appregdatapath == null)
				{
					return retVal;
				}

				if (factorySettings)
				{
					regkey = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath, true, false);
				}
				else if (options)
				{
					regkey = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Settings", true, false);
				}

				// When a backup is requested, the export has to succeed before anything is deleted.
				// A false from Export leaves the registry untouched and the method returns false.
				retVal = true;
				if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) && regkey != null)
				{
					retVal = oRegFile.Export(regkey);
				}

				if (retVal && factorySettings != false)
				{
					oRegFunctions.DelRegistrySubKeys(regkey, true);
				}
				else if (retVal)
				{
					oRegFunctions.DelRegistryValue(regkey);
				}
			}
			catch (Exception ex)
			{
				_logger.Info("Repair", ex);
				retVal = false;
			}
			finally
			{
				// Disposes the backup helper through its setter, so the next Repair draws a new
				// backup file name, and releases the collected key list.
				if (oRegFile != null)
				{
					oRegFile = null; 
				}
				oRegFile = null;

				if (regkey != null) regkey.Dispose();
				regkey = null; 

				oRegFunctions = null;
				_logger.Info("Repair <-");
			}

			return retVal;
		}
		#endregion

		#region registry repair
		/// <summary>
		/// Builds two installer arguments: a switch chosen by delUserSettings and the product GUID
		/// looked up for displayVersion. It starts MsiExec.exe in the system directory and returns
		/// true once ProgramStart has returned. A null or empty GUID throws with a localized
		/// message, which is caught and logged, so the result is false.
		/// </summary>
		internal bool RegisterNew(bool delUserSettings, string displayVersion)
		{
			bool retVal = false;
			string[] parameter = null;
			Processing processing = null;

			try
			{
				processing = new Processing();

				parameter = new string[2];

				if (delUserSettings)
				{
					parameter[0] = "/fedcum";
				}
				else
				{
					parameter[0] = "/fedcums";
				}

				parameter[1] = oOffReader.FindInstallGUID(Evrefen.OfficeReader.OfficeReader.OfficeProducts.Publisher, displayVersion);
				_logger.Debug("Parameter[1]=" + parameter[1]);

				if (parameter[1] != null && parameter[1] != "")
				{
					Processing.ProgramStart("MsiExec.exe", Environment.SystemDirectory, parameter);
					retVal = true;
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
				if (processing != null) processing.Dispose();
				processing = null;
				parameter = null;
			}
			return retVal;
		}
		#endregion

		#region Addin...
		/// <summary>
		/// Same pattern as GetFolders; the result arrives through OnReadAddins on the ReadPubAddins
		/// thread.
		/// </summary>
		internal void GetAddins()
		{
			System.Threading.Thread thread = new System.Threading.Thread(ReadAddins);
			thread.CurrentCulture = ApplicationCulture.GetAppCulture;
			thread.Name = "ReadPubAddins";
			thread.Start();
		}

		/// <summary>
		/// Lists add-ins only for version "11.0"; other versions deliver an empty collection.
		/// Sub-key names under the Addins path are gathered from HKCU first and then HKLM. An entry
		/// equal to the Addins path itself is skipped, case-insensitively, so only child keys are
		/// read. Each child with at least one value becomes a COMAddin, and value names are matched
		/// without regard to case.
		/// </summary>
		private void ReadAddins()
		{
			Addin addin = null;
			AddinCollection addinCol = null;
			string tmp = null;
			string registryAddinsPath = null;
			RegKeyList addinRegKey = null;
			RegKeyList addinElements = null;

			try
			{
				addinCol = new AddinCollection();

				if (oOffReader == null)
				{
					return;
				}

				if (!oOffReader.Versionshort.Equals("11.0"))
				{
					return;
				}

				registryAddinsPath = @"Software\Microsoft\Office\Publisher\Addins";

				addinRegKey = oRegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser, registryAddinsPath, true, false);
				addinRegKey.AddRange(oRegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, registryAddinsPath, true, false));

				if (addinRegKey != null || addinRegKey.Count > 0)
				{
					foreach (RegKey rkey in addinRegKey)
					{
						if (!rkey.SubKey.ToLower().Equals(registryAddinsPath.ToLower()))
						{
							addinElements = oRegFunctions.GetRegistryValues(rkey.MainKey, rkey.SubKey, false, false);

							if (addinElements != null && addinElements.Count != 0)
							{
								addin = new Addin();
								addin.Addintype = "COMAddin";

								foreach (RegKey rkeyElement in addinElements)
								{
									if (rkeyElement.KeyName != null)
									{
										if (rkeyElement.KeyValue == null)
										{
											tmp = string.Empty;
										}
										else
										{
											tmp = rkeyElement.KeyValue.ToString();
										}
										// Recording the value's key lets SetAddin and DeleteAddin
										// later write to or remove the same registry location.
										addin.MainKey = rkeyElement.MainKey;
										addin.SubKey = rkeyElement.SubKey;

										if (rkeyElement.KeyName.ToLower().Equals("friendlyname".ToLower()))
										{
											addin.FriendlyName = tmp;
										}
										else if (rkeyElement.KeyName.ToLower().Equals("description".ToLower()))
										{
											addin.Description = tmp;
										}
										else if (rkeyElement.KeyName.ToLower().Equals("loadbehavior".ToLower()))
										{
											try
											{
												// The raw value is unboxed as int, so a value stored
												// as anything else throws and falls to LoadNA. 8 and
												// 9 both map to LoadOnDemand, and unlisted numbers
												// give LoadNA; e.g. a stored 3 gives
												// ConnectAtStartup.
												switch ((int)rkeyElement.KeyValue)
												{
													case 0:
														addin.LoadBehavior = Addin.LoadType.NotLoaded;
														break;
													case 1:
														addin.LoadBehavior = Addin.LoadType.LoadAtDocumentOpen;
														break;
													case 2:
														addin.LoadBehavior = Addin.LoadType.LoadFirstOnceThenLoadAtDocumentOpen;
														break;
													case 3:
														addin.LoadBehavior = Addin.LoadType.ConnectAtStartup;
														break;
													case 8:
														addin.LoadBehavior = Addin.LoadType.LoadOnDemand;
														break;
													case 9:
														addin.LoadBehavior = Addin.LoadType.LoadOnDemand;
														break;
													case 16:
														addin.LoadBehavior = Addin.LoadType.ConnectFirstOnceThenConnectAtStartup;
														break;
													default:
														addin.LoadBehavior = Addin.LoadType.LoadNA;
														break;
												}
											}
											catch
											{
												addin.LoadBehavior = Addin.LoadType.LoadNA;
											}
										}
										else if (rkeyElement.KeyName.ToLower().Equals("filename".ToLower()))
										{
											addin.FileName = tmp;
										}
										else if (rkeyElement.KeyName.ToLower().Equals("satellitedllname".ToLower()))
										{
											// Fall 2
											if (addin.FileName == null)
											{
												// This only fills an empty FileName, and a FileName
												// value read later still overwrites it, so FileName
												// wins regardless of the order in which values come
												// back.
												addin.FileName = tmp;
											}
										}
									}
								}

								// Fall 3
								if (addin.FileName == null)
								{
									// When neither value supplied a file name, it is resolved
									// through the COM class registration.
									GetAddinViaCOM(ref addin, rkey.SubKey);
								}

								addinCol.Add(addin);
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
				tmp = null;
				registryAddinsPath = null;
				if (addinRegKey != null) addinRegKey.Dispose();
				addinRegKey = null;
				if (addinElements != null) addinElements.Dispose();
				addinElements = null;
				oRegFunctions = null;

				// Fires even after an exception; the collection is null only when creating it
				// failed.
				if (OnReadAddins != null) OnReadAddins(addinCol);
			}
		}

		/// <summary>
		/// Treats the last path segment of the add-in key as a ProgID and reads the value with a
		/// null name from HKCR\&lt;ProgID&gt;\CLSID. That value is a class id, used to read
		/// HKCR\CLSID\&lt;id&gt;\InprocServer32; e.g. "...\Addins\My.Addin" leads to
		/// "My.Addin\CLSID". Resetting the helper at the end disposes the instance ReadAddins was
		/// using, so its next access creates a new one.
		/// </summary>
		private void GetAddinViaCOM(ref Addin addi, String subKey)
		{
			object val = null;
			string tmpSubKey = null;

			if (subKey == null || addi == null)
			{
				return;
			}

			tmpSubKey = subKey.Substring(subKey.LastIndexOf('\\') + 1) + @"\CLSID";

			val = oRegFunctions.GetRegistryValue(Registry.ClassesRoot, tmpSubKey, null);
			if (val != null)
			{
				tmpSubKey = @"CLSID\" + val.ToString() + @"\InprocServer32";
				val = oRegFunctions.GetRegistryValue(Registry.ClassesRoot, tmpSubKey, null);
				if (val != null)
				{
					addi.FileName = val.ToString();
				}
			}

			oRegFunctions = null;
		}

		internal void SetAddin(Addin addi)
		{
			try
			{
				if (addi == null)
				{
					return;
				}

				// Writes the enum's integer value under "LoadBehavior" at the key recorded by
				// ReadAddins; a null add-in is ignored.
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
		/// An add-in whose Addintype is "Addin" is file-based: its file is optionally copied to the
		/// backup folder and then deleted, into the recycle bin when the setting asks for it. Any
		/// other type, such as the COMAddin entries built by ReadAddins, has its registry key
		/// exported first when backups are on and is then deleted. A failed export aborts the
		/// deletion.
		/// </summary>
		internal void DeleteAddin(Addin addi)
		{
			string path = null;
			string file = null;
			RegKeyList addinElements = null;

			try
			{
				if (addi == null)
				{
					return;
				}

				if (addi.Addintype.Equals("Addin"))
				{
					// Splits at the last backslash: "C:\Tools\a.dll" gives path "C:\Tools\" and
					// file "a.dll", while a name without a backslash is used whole.
					if (addi.FileName.LastIndexOf('\\') != -1)
					{
						path = addi.FileName.Substring(0, addi.FileName.LastIndexOf('\\') + 1);
						file = addi.FileName.Substring(path.Length);
					}
					else
					{
						file = addi.FileName;
					}

					if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
					{
						// With overwrite set to false, an existing backup of the same name makes
						// the copy throw; the exception is logged and the file is not deleted.
						System.IO.File.Copy(addi.FileName, _backuppath + file, false);
					}

					oFileFunc.Delete(new string[] { addi.FileName }, (bool)Settings.GetValue(_plugin.XmlMainSection, "DelToRecycleBin", true));
				}
				else
				{

					addinElements = oRegFunctions.GetRegistryValues(addi.MainKey, addi.SubKey, true, false);

					if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) && !oRegFile.Export(addinElements))
					{
						return;
					}

					oRegFunctions.DelRegistrySubKeys(addinElements, true);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("DeleteAddin", ex);
			}
			finally
			{
				if (addinElements != null) addinElements.Dispose();
				addinElements = null;
				oRegFunctions = null;
			}
		}
		#endregion
		#endregion
	}
}
