/*
 * Reads and changes Excel's per-user settings in the registry and on disk: standard folders, macro
 * security values, resiliency lists, toolbar files and add-ins. Each Get method starts a named
 * worker thread whose Read method builds a collection and, when someone has subscribed, raises the
 * matching event from its finally block. Subscribers therefore get a result even after an error,
 * and that result may be partial or null. The Set, Repair and Delete methods run on the caller's
 * thread and catch and log their own exceptions. Registry access goes through a per-thread helper
 * that each operation releases at its end, while version strings from the OfficeReader choose key
 * names, fallbacks and file names.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.OfficeReader;

using Evrefen.Common.Logging;
using Evrefen.OffCommon.Data;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Settings;

namespace Evrefen.Excel
{
	/// <summary>
	/// One instance is shared by the worker threads. Only the registry helper is per thread; fields
	/// such as _offreader and _filefunctions are used by the Read methods without a lock.
	/// </summary>
	internal class AppProperties : IDisposable
	{
		#region private Datafields
		/// <summary>
		/// Prefix of the random .reg backup name built by BackupFile.
		/// </summary>
		private const string BACKUP_PRE_FILENAME = "Excel_";

		/// <summary>
		/// Backing delegates of the three events. The Read methods invoke them directly from their
		/// finally blocks, so handlers run on the worker thread, not on the caller's.
		/// </summary>
		private FoldersHandler _onReadFolders;
		private AddinsHandler _onReadAddins;
		private SecurityDataHandler _onReadSecurity;

		private Log _logger = null;

		/// <summary>
		/// Has no initializer because a ThreadStatic initializer would run for only one thread.
		/// Every thread starts at null and the oRegFunctions getter fills its slot.
		/// </summary>
		[ThreadStatic]
		private static RegistryFunctions _regfunc;

		/// <summary>
		/// Export target for registry backups. Repair clears it, so the next backup gets a fresh
		/// random file name.
		/// </summary>
		private RegistryFile _regfile = null;

		private OfficeReader.OfficeReader _offreader;

		private FileFunctions _filefunctions = null;

		/// <summary>
		/// Registry path of the Excel settings under HKEY_CURRENT_USER. It may be null, in which
		/// case most operations return early without touching the registry.
		/// </summary>
		private string _appregdatapath = null;
		/// <summary>
		/// Target folder for backup copies. File names are appended to it directly, with no
		/// separator added.
		/// </summary>
		private string _backuppath = null;

		private Plugin _plugin = null;
		private GetWindowsVersion _winver = null;
		#endregion
		#region Public Events
		/// <summary>
		/// The accessors are marked Synchronized, so concurrent subscribe and unsubscribe calls on
		/// this instance are serialized.
		/// </summary>
		internal event FoldersHandler OnReadFolders
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { _onReadFolders += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { _onReadFolders -= value; }
		}

		internal event AddinsHandler OnReadAddins
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { _onReadAddins += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { _onReadAddins -= value; }
		}

		internal event SecurityDataHandler OnReadSecurity
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { _onReadSecurity += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { _onReadSecurity -= value; }
		}
		#endregion
		#region Properties
		/// <summary>
		/// One helper per thread, as the reads run on their own threads. Every operation sets this to
		/// null in its finally, which disposes its thread's helper. The getter then builds a new one
		/// on next use, so each call works with a fresh helper.
		/// </summary>
		private RegistryFunctions oRegFunctions
		{
			get
			{
				if (_regfunc == null)
				{ _regfunc = new RegistryFunctions(); }
				return _regfunc;
			}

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
		/// Created on first use with a name from BackupFile. Setting it to null disposes it, and
		/// the next use builds a new file with a new random name.
		/// </summary>
		private RegistryFile oRegFile
		{
			get
			{
				if (_regfile == null)
				{ _regfile = new RegistryFile(_backuppath, BackupFile); }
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

		private OfficeReader.OfficeReader oOffReader
		{
			get { return _offreader; }
		}

		private FileFunctions oFileFunc
		{
			get
			{
				if (_filefunctions == null)
				{ _filefunctions = new FileFunctions(); }
				return _filefunctions;
			}
			set
			{
				if (value == null && _filefunctions != null)
				{ _filefunctions.Dispose(); }
				_filefunctions = value;
			}
		}

		/// <summary>
		/// Each read builds a new name. Random.Next's upper bound is exclusive, so the number
		/// always has seven digits, e.g. Excel_4821937.reg. Only the oRegFile getter reads it, once
		/// per RegistryFile.
		/// </summary>
		private string BackupFile
		{
			get
			{
				Random rnd = new Random();
				return BACKUP_PRE_FILENAME + rnd.Next(1000000, 9999999) + ".reg";
			}
		}

		private GetWindowsVersion WinVer
		{
			get
			{
				if (_winver == null)
				{ _winver = new GetWindowsVersion(); }
				return _winver;
			}
		}
		#endregion
		#region Construktor/Dekonstruktor
		/// <summary>
		/// The OfficeReader is kept as given; its Versionshort and Installpath drive every version
		/// branch below.
		/// </summary>
		internal AppProperties(string appRegDataPath, string backupPath, Plugin plugin, OfficeReader.OfficeReader offReader)
		{
			_logger = LogManager.GetLogger(GetType());

			_appregdatapath = appRegDataPath;
			_backuppath = backupPath;
			_plugin = plugin;

			_offreader = offReader;
		}

		~AppProperties() { Dispose(); }

		/// <summary>
		/// Sets _disposed first, so a ReadSecurity that has not yet started returns at once.
		/// Because the registry helper is per thread, clearing oRegFunctions here releases only the
		/// calling thread's helper.
		/// </summary>
		public void Dispose()
		{
			_disposed = true;

			oRegFunctions = null;
			// ReadSecurity and ReadAddins check for this null and return; ReadFolders does not.
			_offreader = null;

			oFileFunc = null;

			oComputerInfo = null;
		}
		#endregion
		#region Folderhandling

		/// <summary>
		/// Returns at once; the folder list arrives later through OnReadFolders on the worker
		/// thread. The thread is given the application's culture instead of the default one.
		/// </summary>
		internal void GetFolders()
		{
			Thread runner = new Thread(ReadFolders);

			runner.CurrentCulture = ApplicationCulture.GetAppCulture;
			runner.Name = "ReadExlFolders";
			runner.Start();
		}

		/// <summary>
		/// For version 8.0 it yields two folders under \Microsoft Excel, DefaultPath and
		/// AltStartup, both falling back to My Documents. Every other version gets three folders
		/// under \Options: AltStartup falls back to the install XLStart folder, and AutoRecoverPath
		/// falls back to an Excel folder chosen by the Windows family.
		/// </summary>
		private void ReadFolders()
		{
			FolderCollection folderCol = null;
			Folder folderClass = null;

			object zw = null;

			try
			{
				folderCol = new FolderCollection();

				if (oOffReader.Versionshort.Equals("8.0"))
				{
					folderClass = new Folder();
					folderClass.MainKey = Registry.CurrentUser;
					folderClass.SubKey = _appregdatapath + @"\Microsoft Excel";
					folderClass.ValueName = "DefaultPath";
					folderClass.Title = Evrefen.Common.Language.GetString(30005);
					if (_appregdatapath != null)
					{
						// A missing value is replaced by a default folder; with no registry path
						// the entry keeps an empty path instead.
						zw = oRegFunctions.GetRegistryValue(folderClass.MainKey, folderClass.SubKey, folderClass.ValueName);
						if (zw == null)
						{ zw = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); }
						folderClass.FolderPath = zw.ToString();
					}
					else
					{ folderClass.FolderPath = string.Empty; }

					folderCol.Add(folderClass);

					// Without a registry path the 8.0 branch ends after the first folder, and the
					// finally block still raises the event with that one entry.
					if (_appregdatapath == null)
					{ return; }

					folderClass = new Folder();
					folderClass.MainKey = Registry.CurrentUser;
					folderClass.SubKey = _appregdatapath + @"\Microsoft Excel";
					folderClass.ValueName = "AltStartup";
					folderClass.Title = Evrefen.Common.Language.GetString(30009);
					if (_appregdatapath != null)
					{
						zw = oRegFunctions.GetRegistryValue(folderClass.MainKey, folderClass.SubKey, folderClass.ValueName);
						if (zw == null)
						{ zw = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); }
						folderClass.FolderPath = zw.ToString();
					}
					else
					{ folderClass.FolderPath = string.Empty; }

					folderCol.Add(folderClass);
				}
				else
				{
					folderClass = new Folder();
					folderClass.MainKey = Registry.CurrentUser;
					// In this branch a null _appregdatapath still gives all three entries, each
					// with an empty FolderPath and a SubKey of just \Options.
					folderClass.SubKey = _appregdatapath + @"\Options";
					folderClass.ValueName = "DefaultPath";
					folderClass.Title = Evrefen.Common.Language.GetString(30005);
					if (_appregdatapath != null)
					{
						zw = oRegFunctions.GetRegistryValue(folderClass.MainKey, folderClass.SubKey, folderClass.ValueName);
						if (zw == null)
						{ zw = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); }
						folderClass.FolderPath = zw.ToString();
					}
					else
					{ folderClass.FolderPath = string.Empty; }
					folderCol.Add(folderClass);

					folderClass = new Folder();
					folderClass.MainKey = Registry.CurrentUser;
					folderClass.SubKey = _appregdatapath + @"\Options";
					folderClass.ValueName = "AltStartup";
					folderClass.Title = Evrefen.Common.Language.GetString(30009);
					if (_appregdatapath != null)
					{
						zw = oRegFunctions.GetRegistryValue(folderClass.MainKey, folderClass.SubKey, folderClass.ValueName);
						if (zw == null)
						{ zw = oOffReader.Installpath + @"XLStart"; }
						folderClass.FolderPath = zw.ToString();
					}
					else
					{ folderClass.FolderPath = string.Empty; }
					folderCol.Add(folderClass);

					folderClass = new Folder();
					folderClass.MainKey = Registry.CurrentUser;
					folderClass.SubKey = _appregdatapath + @"\Options";
					folderClass.ValueName = "AutoRecoverPath";
					folderClass.Title = Evrefen.Common.Language.GetString(30010);
					if (_appregdatapath != null)
					{
						zw = oRegFunctions.GetRegistryValue(folderClass.MainKey, folderClass.SubKey, folderClass.ValueName);
						if (zw == null)
						{
							// IsNT picks the per-user application data folder; otherwise the
							// system directory is used.
							if (WinVer.IsNT)
							{ zw = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel"; }
							else
							{ zw = (System.Environment.SystemDirectory + @"\Microsoft\Excel"); }
						}
						folderClass.FolderPath = zw.ToString();
					}
					else
					{ folderClass.FolderPath = string.Empty; }
					folderCol.Add(folderClass);
				}
			}

			catch (Exception fe)
			{
				// Failures are only logged; folderCol keeps what was added before the error.
				_logger.Info("GetFolders", fe);
			}

			finally
			{
				// Releases this worker thread's helper first. The event is then raised, possibly
				// with a partial list.
				oRegFunctions = null;

				if (_onReadFolders != null)
				{ _onReadFolders(folderCol); }
			}
		}

		/// <summary>
		/// Writes each folder's path back to the value it was read from. Entries without MainKey
		/// are skipped, and an empty path is written as is. The first failure stops the loop and
		/// leaves earlier writes in place; a null collection is logged the same way.
		/// </summary>
		internal void SetFolders(FolderCollection folderCol)
		{
			try
			{
				foreach (Folder folderClass in folderCol)
				{
					if (folderClass.MainKey != null)
					{ oRegFunctions.SetRegistryValue(folderClass.MainKey, folderClass.SubKey, folderClass.ValueName, folderClass.FolderPath); }
				}
			}

			catch (Exception fe)
			{ _logger.Error("SetFolders", fe); }

			finally
			{ oRegFunctions = null; }
		}
		#endregion
		#region Securityhandling
		/// <summary>
		/// Same pattern as GetFolders; the result arrives through OnReadSecurity.
		/// </summary>
		internal void GetSecurity()
		{
			Thread runner = new Thread(ReadSecurity);

			runner.CurrentCulture = ApplicationCulture.GetAppCulture;
			runner.Name = "ReadExlSecurity";
			runner.Start();
		}

		/// <summary>
		/// Builds a SecurityDatas whose Exist flags tell the caller which options this version
		/// supports and whose other fields hold the current values. d stays null if the instance is
		/// disposed or has no OfficeReader, and handlers then receive that null.
		/// </summary>
		private void ReadSecurity()
		{
			SecurityDatas d = null;
			object zw = null;
			RegKeyList regKeyCol = null;

			try
			{
				if (_disposed || oOffReader == null) { return; }

				d = new SecurityDatas();
				d.VersionShort = oOffReader.Versionshort;

				// Version 8.0 gets only zero counts: no Exist flag and no security level is set.
				if (oOffReader.Versionshort.Equals("8.0"))
				{
					_logger.Debug("nicht unterstützte Excel 8 Komponenten deaktiviert");
					d.DisabledItems = 0;
					d.DocumentRecovery = 0;
					d.StartupItems = 0;
				}
				else
				{
					// Version 9.0 offers High, Middle and Low but no AccessVBOM or resiliency
					// lists. It goes straight to the trust and level reads below.
					if (oOffReader.Versionshort.Equals("9.0"))
					{
						_logger.Debug("nicht unterstützte Excel 9 Komponenten deaktiviert");
						d.HighExist = true;
						d.MiddleExist = true;
						d.LowExist = true;
						d.DisabledItems = 0;
						d.DocumentRecovery = 0;
						d.StartupItems = 0;
					}
					else
					{
						// Version 10.0 lacks VeryHigh; every later version gets it.
						if (oOffReader.Versionshort.Equals("10.0")) { _logger.Debug("nicht unterstützte Excel 8 Komponenten deaktiviert"); }
						else
						{ d.VeryHighExist = true; }
						d.HighExist = true;
						d.MiddleExist = true;
						d.LowExist = true;
						d.AccessVBOMExist = true;

						// Returning here still runs the finally block, so the handler gets d with
						// only the Exist flags filled in.
						if (_appregdatapath == null) { return; }

						zw = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "AccessVBOM");
						if (zw != null)
						{
							try
							{
								// Only 1 means true. A 0, any other number, a value Convert cannot
								// turn into an int, and a missing value all read as false, which
								// matches what SetAccessVBOM writes.
								switch (Convert.ToInt32(zw))
								{
									case 0:
										d.AccessVBOM = false;
										_logger.Debug("Quellen vertrauen: Nein");
										break;
									case 1:
										d.AccessVBOM = true;
										_logger.Debug("Quellen vertrauen: Ja");
										break;
									default:
										d.AccessVBOM = false;
										_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
										break;
								}
							}
							catch
							{
								d.AccessVBOM = false;
								_logger.Debug("Fehler beim Lesen von AccessVBOM");
							}
						}
						else
						{
							d.AccessVBOM = false;
							_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
						}

						// Two entries of the returned list are not counted as items: 5 entries
						// give 3, and 2 or fewer give 0. The difference is stored as a byte, and
						// the same rule holds for the next two lists.
						regKeyCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DisabledItems", true, false);
						if (regKeyCol != null && regKeyCol.Count > 2)
						{ d.DisabledItems = (byte)(regKeyCol.Count - 2); }
						else
						{ d.DisabledItems = 0; }
						_logger.Debug(d.DisabledItems + " deaktivierte Elemente");

						regKeyCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DocumentRecovery", true, false);
						if (regKeyCol != null && regKeyCol.Count > 2)
						{ d.DocumentRecovery = (byte)(regKeyCol.Count - 2); }
						else
						{ d.DocumentRecovery = 0; }
						_logger.Debug(d.DocumentRecovery + " DocumentRecovery");

						regKeyCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Resiliency\StartupItems", true, false);
						if (regKeyCol != null && regKeyCol.Count > 2)
						{ d.StartupItems = (byte)(regKeyCol.Count - 2); }
						else
						{ d.StartupItems = 0; }
					}
					// Only these three versions report the installed-files trust option.
					if (oOffReader.Versionshort == "9.0" ||
						oOffReader.Versionshort == "10.0" ||
						oOffReader.Versionshort == "11.0")
					{
						d.DontTrustInstalledFilesExist = true;

						_logger.Debug("Lese vertrauswürdige Quellen");
						zw = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "DontTrustInstalledFiles");
						if (zw != null)
						{
							try
							{
								// The flag is the reverse of the stored number: 0 sets
								// DontTrustInstalledFiles true and 1 sets it false. Anything else,
								// including a missing or unreadable value, also gives true.
								// SetDontTrustInstalledFiles writes the same reversed mapping.
								switch (Convert.ToInt32(zw))
								{
									case 0:
										d.DontTrustInstalledFiles = true;
										_logger.Debug("Quellen vertrauen: Ja");
										break;
									case 1:
										d.DontTrustInstalledFiles = false;
										_logger.Debug("Quellen vertrauen: Nein");
										break;
									default:
										d.DontTrustInstalledFiles = true;
										_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
										break;
								}
							}
							catch
							{
								d.DontTrustInstalledFiles = true;
								_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
							}
						}
						else
						{
							d.DontTrustInstalledFiles = true;
							_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
						}
					}

					_logger.Debug("Lese Sicherheitseinstellungen");
					// Version 12.0 keeps the level in VBAWarnings and the others keep it in Level;
					// SetSecurity picks the name the same way.
					string value = "Level";
					if (oOffReader.Versionshort == "12.0")
					{ value = "VBAWarnings"; }
					zw = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", value);
					if (zw != null)
					{
						try
						{
							// 1 to 4 map to Low, Middle, High and VeryHigh. Any other number, an
							// unreadable value or a missing value shows High, matching SetSecurity
							// writing 3 for unknown input.
							switch (Convert.ToInt32(zw))
							{
								case 1:
									d.Low = true;
									_logger.Debug("Sicherheit ist niedrig");
									break;
								case 2:
									d.Middle = true;
									_logger.Debug("Sicherheit ist mittel");
									break;
								case 3:
									d.High = true;
									_logger.Debug("Sicherheit ist hoch");
									break;
								case 4:
									d.VeryHigh = true;
									_logger.Debug("Sicherheit ist sehr hoch");
									break;
								default:
									d.High = true;
									_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
									break;
							}
						}
						catch
						{
							d.High = true;
							_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
						}
					}
					else
					{
						d.High = true;
						_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
					}
				}
			}

			catch (Exception fe)
			{
				_logger.Info("GetSecurity", fe);
			}

			finally
			{
				// d reaches handlers even after an exception, with whatever fields were set by
				// then.
				oRegFunctions = null;

				if (_onReadSecurity != null)
				{ _onReadSecurity(d); }
			}
		}

		/// <summary>
		/// Value uses the same 1 to 4 scale that ReadSecurity maps; for example 2 writes 2
		/// (Middle), while 0 or 7 write 3.
		/// </summary>
		internal void SetSecurity(byte Value)
		{
			try
			{
				_logger.Info("SetSecurity ->");
				if (_appregdatapath == null) { return; }

				string value = "Level";
				if (oOffReader.Versionshort == "12.0")
				{ value = "VBAWarnings"; }

				switch (Value)
				{
					case 1:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", value, 1);
						break;
					case 2:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", value, 2);
						break;
					case 3:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", value, 3);
						break;
					case 4:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", value, 4);
						break;
					default:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", value, 3);
						break;
				}
			}

			catch (Exception fe)
			{
				_logger.Warn("SetSecurity", fe);
			}

			finally
			{
				oRegFunctions = null;
				_logger.Info("SetSecurity <-");
			}
		}

		/// <summary>
		/// Writes the number that ReadSecurity maps back to the same bool.
		/// </summary>
		internal void SetAccessVBOM(bool Value)
		{
			try
			{
				_logger.Info("SetAccessVBOM ->");
				if (_appregdatapath == null) { return; }

				if (Value)
				{ oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "AccessVBOM", 1); }
				else
				{ oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "AccessVBOM", 0); }
			}

			catch (Exception fe)
			{
				_logger.Warn("SetAccessVBOM", fe);
			}

			finally
			{
				oRegFunctions = null;
				_logger.Info("SetAccessVBOM <-");
			}
		}

		/// <summary>
		/// A Value of true writes 0, so a later ReadSecurity reports DontTrustInstalledFiles as
		/// true again.
		/// </summary>
		internal void SetDontTrustInstalledFiles(bool Value)
		{
			try
			{
				_logger.Info("SetDontTrustInstalledFiles ->");
				if (_appregdatapath == null) { return; }

				if (Value)
				{ oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "DontTrustInstalledFiles", 0); }
				else
				{ oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Security", "DontTrustInstalledFiles", 1); }
			}

			catch (Exception fe)
			{
				_logger.Warn("SetDontTrustInstalledFiles", fe);
			}

			finally
			{
				oRegFunctions = null;
				_logger.Info("SetDontTrustInstalledFiles <-");
			}
		}

		/// <summary>
		/// Returns true once any requested list was deleted, even if a later deletion then throws.
		/// Returns false when nothing was requested, when the registry path is null, or when the
		/// first requested deletion fails.
		/// </summary>
		internal bool SetDisabledElements(bool disabledItems, bool documentRecovery, bool startupItems)
		{
			bool retVal = false;
			try
			{
				_logger.Info("SetDisabledElements ->");
				if (_appregdatapath == null) { return retVal; }

				if (disabledItems)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DisabledItems", true);
					retVal = true;
					_logger.Debug("Deaktivierten Elemente gelöscht" + _appregdatapath + @"\Resiliency\DisabledItems");
				}

				if (documentRecovery)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DocumentRecovery", true);
					retVal = true;
					_logger.Debug("Zuwiederherstellende Dokumente gelöscht" + _appregdatapath + @"\Resiliency\DocumentRecovery");
				}

				if (startupItems)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\StartupItems", true);
					retVal = true;
					_logger.Debug("Autostart Elemente gelöscht" + _appregdatapath + @"\Resiliency\StartupItems");
				}
			}

			catch (Exception fe)
			{
				_logger.Warn("SetDisabledElements", fe);
			}

			finally
			{
				oRegFunctions = null;
				_logger.Info("SetDisabledElements <-");
			}
			return retVal;
		}

		/// <summary>
		/// Deletes the whole \Security key, including every value the Set methods above write.
		/// Version 8.0 deletes nothing yet still reports true.
		/// </summary>
		internal bool SetSecurityStandard()
		{
			bool retVal = false;
			try
			{
				_logger.Info("SetSecurityStandard ->");
				if (_appregdatapath == null) { return retVal; }

				if (!oOffReader.Versionshort.Equals("8.0"))
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Security", true);
					_logger.Debug("Security-Ordner gelöscht");
				}
				retVal = true;
			}
			catch (Exception fe)
			{
				_logger.Warn("SetSecurityStandard", fe);
			}
			finally
			{
				oRegFunctions = null;
				_logger.Info("SetSecurityStandard <-");
			}
			return retVal;
		}
		#endregion
		#region Repairhandling
		/// <summary>
		/// Gathers the registry values to reset into regKeyCol, backs them up, deletes them, then
		/// removes toolbar files. factorySettings takes every value under the registry path and
		/// overrides options and toolbar for the registry step; toolbar still applies to the file
		/// step. Returns false if the path is null, the export fails or any step throws, even when
		/// some deletions have already happened.
		/// </summary>
		internal bool Repair(bool options, bool toolbar, bool factorySettings)
		{
			bool retVal = false;
			RegKey regKey = null;
			RegKeyList regKeyCol = null;
			string path = null;
			string fileName = null;

			object zw = null;

			try
			{
				_logger.Info("Repair ->");
				if (_appregdatapath == null) { return retVal; }

				if (factorySettings)
				{ regKeyCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath, true, false); }
				else
				{
					// The CmdBarData value is reset only for 8.0; for other versions the toolbar
					// step below works on files alone.
					if (toolbar && oOffReader.Versionshort.Equals("8.0"))
					{
						zw = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath + @"\Microsoft Excel", "CmdBarData");
						if (zw != null)
						{
							regKey = new RegKey();
							regKey.MainKey = Registry.CurrentUser;
							regKey.SubKey = _appregdatapath + @"\Microsoft Excel";
							regKey.KeyName = "CmdBarData";
							regKey.KeyType = zw.GetType();
							regKey.KeyValue = zw;
							regKeyCol = new RegKeyList();
							regKeyCol.Add(regKey);
						}
					}

					if (options)
					{
						// regKeyCol is null here unless the CmdBarData entry was found, so options
						// either starts the list or extends it.
						if (regKeyCol == null)
						{ regKeyCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Options", true, false); }
						else
						{ regKeyCol.AddRange(oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Options", true, false)); }
					}
				}

				retVal = true;
				if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
				{ retVal = oRegFile.Export(regKeyCol); }

				// A failed export leaves retVal false, so no registry entry is deleted. With
				// BackupBeforeDel off, the entries are deleted without a backup. Factory settings
				// delete whole subkeys; the other modes delete single values.
				if (retVal && factorySettings != false)
				{ oRegFunctions.DelRegistrySubKeys(regKeyCol, true); }
				else if (retVal)
				{ oRegFunctions.DelRegistryValue(regKeyCol); }

				// The toolbar file name comes from the text before the first dot of the version:
				// "8.0" gives Excel8.xls, "9.0" gives Excel.xlb, and "11.0" gives Excel11.xlb.
				if (toolbar)
				{
					if (oOffReader.Versionshort.Equals("8.0"))
					{
						// On 8.0 outside the NT family the file sits in the Windows folder's
						// Vorlagen subfolder.
						if (WinVer.IsNT)
						{ path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel\"; }
						else
						{ path = oComputerInfo.GetWindowsPath() + @"\Vorlagen\"; }
						fileName = @"Excel" + oOffReader.Versionshort.Substring(0, oOffReader.Versionshort.IndexOf('.')) + ".xls";
					}
					else if (oOffReader.Versionshort.Equals("9.0"))
					{
						path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel\";
						fileName = @"Excel.xlb";
					}
					else
					{
						path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel\";
						fileName = @"Excel" + oOffReader.Versionshort.Substring(0, oOffReader.Versionshort.IndexOf('.')) + ".xlb";
					}

					// Each copy's name begins with the time of the repair, so the copy that an earlier
					// repair left stays and the copy does not fail on it.
					if (File.Exists(path + fileName))
					{
						if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
						{ File.Copy(path + @"\" + fileName, _backuppath + DateTime.Now.ToString("yyyyMMddHHmmssffff") + "_" + fileName, false); }
						oFileFunc.Delete(path, fileName, (bool)Settings.GetValue(_plugin.XmlMainSection, "DelToRecycleBin", true));
					}

					// Version 12.0 also has Excel12.qat in the same folder, which is backed up and
					// deleted the same way.
					if (oOffReader.Versionshort == "12.0")
					{
						fileName = @"Excel12.qat";
						if (File.Exists(path + fileName))
						{
							if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
							{ File.Copy(path + @"\" + fileName, _backuppath + DateTime.Now.ToString("yyyyMMddHHmmssffff") + "_" + fileName, false); }
							oFileFunc.Delete(path, fileName, (bool)Settings.GetValue(_plugin.XmlMainSection, "DelToRecycleBin", true));
						}
					}
				}
			}

			catch (Exception fe)
			{
				// Any failure, including one after deletions, returns false.
				_logger.Info("Repair", fe);
				retVal = false;
			}
			finally
			{
				// Clearing oRegFile disposes the export file object, so the next backup starts a
				// new file with a new random name.
				if (oRegFile != null)
				{ oRegFile = null; }
				oRegFile = null;

				if (regKeyCol != null)
				{ regKeyCol.Dispose(); }
				regKeyCol = null;
				oRegFunctions = null;
				_logger.Info("Repair <-");
			}
			return retVal;
		}

		/// <summary>
		/// Runs MsiExec.exe from the system directory with a reinstall switch and the Excel product
		/// code that the OfficeReader finds for displayVersion. Returns true as soon as
		/// ProgramStart has returned, and false when no code is found or anything throws.
		/// </summary>
		internal bool RegisterNew(bool delUserSettings, string displayVersion)
		{
			bool retVal;
			string[] argv = null;
			Processing oProcessing = null;

			try
			{
				oProcessing = new Processing();
				argv = new string[2];

				// The two switches differ only by the trailing s.
				if (delUserSettings)
				{
					argv[0] = "/fedcum";
				}
				else
				{
					argv[0] = "/fedcums";
				}

				argv[1] = oOffReader.FindInstallGUID(OfficeReader.OfficeReader.OfficeProducts.Excel, displayVersion);
				_logger.Debug("Parameter[1]=" + argv[1]);

				// A null or empty code becomes a NullReferenceException carrying a localized
				// message, which the first catch logs like any other error.
				if (argv[1] != null && argv[1] != "")
				{
					Processing.ProgramStart(@"MsiExec.exe", System.Environment.SystemDirectory, argv);
					retVal = true;
					_logger.Debug("Erkennen und Reparieren ausgeführt");
				}
				else
				{
					_logger.Debug("Guid wurde nicht gefunden");
					throw new NullReferenceException(Evrefen.Common.Language.GetString(20029));
				}
			}

			catch (NullReferenceException ne)
			{
				_logger.Error("RegisterNew", ne);
				retVal = false;
			}
			catch (Exception fe)
			{
				_logger.Error("RegisterNew", fe);
				retVal = false;
			}

			finally
			{
				if (oProcessing != null)
				{ oProcessing.Dispose(); }
				oProcessing = null;
				argv = null;
			}

			return retVal;
		}
		#endregion
		#region Addinhandling
		/// <summary>
		/// Same pattern as GetFolders; the add-in list arrives through OnReadAddins.
		/// </summary>
		internal void GetAddins()
		{
			Thread runner = new Thread(ReadAddins);

			runner.CurrentCulture = ApplicationCulture.GetAppCulture;
			runner.Name = "ReadIopAddins";
			runner.Start();
		}

		/// <summary>
		/// Collects file add-ins from fixed folders. For versions other than 8.0 it then adds COM
		/// add-ins registered under the Office Addins key of both HKEY_CURRENT_USER and
		/// HKEY_LOCAL_MACHINE. A null OfficeReader or version returns at once, and handlers then
		/// get an empty collection.
		/// </summary>
		private void ReadAddins()
		{
			Addin addClass = null;
			AddinCollection addCol = null;
			string path = null;
			string subKey = null;
			string strKeyName = null;

			RegKeyList regKeyCol = null;
			RegKeyList regValCol = null;

			try
			{
				addCol = new AddinCollection();

				if (oOffReader == null || oOffReader.Versionshort == null) { return; }

				// Only the first folder depends on the version; the next four are scanned for
				// every version. Missing folders are skipped by the overload.
				if (oOffReader.Versionshort.Equals("8.0"))
				{ path = oOffReader.Installpath + "\\Addins"; }
				else
				{ path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Addins"; }

				ReadAddins(ref addCol, path);

				path = oOffReader.Installpath + "\\Makro";
				ReadAddins(ref addCol, path);
				path = oOffReader.Installpath + "\\Makro\\Analyse";
				ReadAddins(ref addCol, path);
				path = oOffReader.Installpath + "\\XLStart";
				ReadAddins(ref addCol, path);

				path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Excel\\XLStart";
				ReadAddins(ref addCol, path);

				if (!oOffReader.Versionshort.Equals("8.0"))
				{
					subKey = @"Software\Microsoft\Office\Excel\Addins";

					regKeyCol = oRegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser, subKey, true, false);
					// Entries from both hives go into one list, so an add-in registered in both
					// appears twice.
					regKeyCol.AddRange(oRegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, subKey, true, false));

					if (regKeyCol != null || regKeyCol.Count > 0)
					{
						foreach (RegKey keyRow in regKeyCol)
						{
							// The list includes the Addins key itself. A case-insensitive
							// comparison skips it, so only add-in subkeys become entries.
							if (!keyRow.SubKey.ToLower().Equals(subKey.ToLower()))
							{
								regValCol = oRegFunctions.GetRegistryValues(keyRow.MainKey, keyRow.SubKey, false, false);
								if (regValCol != null && regValCol.Count != 0)
								{
									addClass = new Addin();
									addClass.Addintype = "COMAddin";
									// Value names are compared case-insensitively and unknown
									// names are ignored. A null value becomes an empty string.
									foreach (RegKey regRow in regValCol)
									{
										if (regRow.KeyName != null)
										{
											if (regRow.KeyValue == null)
											{ strKeyName = string.Empty; }
											else
											{ strKeyName = regRow.KeyValue.ToString(); }

											addClass.MainKey = regRow.MainKey;
											addClass.SubKey = regRow.SubKey;

											if (regRow.KeyName.ToLower().Equals("friendlyname".ToLower()))
											{ addClass.FriendlyName = strKeyName; }
											else if (regRow.KeyName.ToLower().Equals("description".ToLower()))
											{ addClass.Description = strKeyName; }
											else if (regRow.KeyName.ToLower().Equals("loadbehavior".ToLower()))
											{
												try
												{
													// The unboxing cast only succeeds for a value stored
													// as int; any other type throws and gives Unknown.
													// Both 8 and 9 mean OnDemand.
													switch ((int)regRow.KeyValue)
													{
														case 0:
															addClass.LoadBehavior = Addin.LoadType.Manual;
															break;
														case 1:
															addClass.LoadBehavior = Addin.LoadType.Automatical;
															break;
														case 2:
															addClass.LoadBehavior = Addin.LoadType.StartupUnloaded;
															break;
														case 3:
															addClass.LoadBehavior = Addin.LoadType.Startup;
															break;
														case 8:
															addClass.LoadBehavior = Addin.LoadType.OnDemand;
															break;
														case 9:
															addClass.LoadBehavior = Addin.LoadType.OnDemand;
															break;
														case 16:
															addClass.LoadBehavior = Addin.LoadType.FirstTime;
															break;
														default:
															addClass.LoadBehavior = Addin.LoadType.Unknown;
															break;
													}
												}
												catch
												{ addClass.LoadBehavior = Addin.LoadType.Unknown; }
											}
											else if (regRow.KeyName.ToLower().Equals("filename".ToLower()))
											{ addClass.FileName = strKeyName; }
											else if (regRow.KeyName.ToLower().Equals("satellitedllname".ToLower()) && addClass.FileName == null)
											{ addClass.FileName = strKeyName; }
										}
									}
									// SatelliteDllName is only a fallback: a FileName value read
									// later replaces it, and one read earlier blocks it. With
									// neither, the file is looked up through the COM class
									// registration.
									if (addClass.FileName == null)
									{ GetAddinViaCOM(ref addClass, keyRow.SubKey); }
									addCol.Add(addClass);
								}
							}
						}
					}
				}
			}

			catch (Exception re)
			{
				_logger.Info("GetAddins", re);
			}

			finally
			{
				path = null;
				subKey = null;
				strKeyName = null;
				if (regKeyCol != null)
				{ regKeyCol.Dispose(); }
				regKeyCol = null;

				if (regValCol != null)
				{ regValCol.Dispose(); }
				regValCol = null;

				oRegFunctions = null;

				if (_onReadAddins != null)
				{ _onReadAddins(addCol); }
			}
		}

		/// <summary>
		/// Adds every .xlt or .xla file directly in folder, not in its subfolders, whose name does
		/// not begin with '~'; the extension match ignores case. Description and friendly name come
		/// from oFileFunc when it returns text. Otherwise they are a localized text and the file
		/// name.
		/// </summary>
		private void ReadAddins(ref AddinCollection addCol, string folder)
		{
			Addin addClass = null;
			DirectoryInfo dir = null;
			string fileDes = null;

			if (folder == null) { return; }
			if (!Directory.Exists(folder)) { return; }

			dir = new DirectoryInfo(folder);

			foreach (FileInfo file in dir.GetFiles())
			{
				// IndexOf searches the first character only, so a leading '~' excludes the file
				// but one elsewhere in the name does not.
				if (file.Name.IndexOf('~', 0, 1) == -1)
				{
					if (file.Extension.ToLower().Equals(".xlt".ToLower()) || file.Extension.ToLower().Equals(".xla".ToLower()))
					{
						addClass = new Addin();
						addClass.FileName = file.FullName;
						addClass.Addintype = "Addin";
						fileDes = oFileFunc.ReadFileDescription(file.FullName);
						if (fileDes == null || fileDes.Equals(string.Empty))
						{ addClass.Description = Evrefen.Common.Language.GetString(40012); }
						else
						{ addClass.Description = fileDes; }
						// File add-ins are always listed as loading automatically.
						addClass.LoadBehavior = Addin.LoadType.Automatical;
						fileDes = oFileFunc.ReadProductName(file.FullName);
						if (fileDes == null || fileDes.Equals(string.Empty))
						{ fileDes = file.Name; }
						addClass.FriendlyName = fileDes;
						addCol.Add(addClass);
					}
				}
			}

			folder = null;
			dir = null;
		}

		/// <summary>
		/// Resolves a COM add-in's DLL. The last segment of subKey is used as a key name under
		/// HKEY_CLASSES_ROOT and its CLSID is read with a null value name. The same read on
		/// CLSID\&lt;that value&gt;\InprocServer32 then gives FileName. E.g. ...\Addins\Foo.Connect
		/// looks up Foo.Connect\CLSID. If either value is missing, FileName stays null.
		/// </summary>
		private void GetAddinViaCOM(ref Addin addi, string subKey)
		{
			object zw = null;
			string clsID = null;

			if (subKey == null || addi == null) { return; }

			clsID = subKey.Substring(subKey.LastIndexOf('\\') + 1) + @"\CLSID";
			zw = oRegFunctions.GetRegistryValue(Registry.ClassesRoot, clsID, null);
			if (zw != null)
			{
				clsID = @"CLSID\" + zw.ToString() + @"\InprocServer32";
				zw = oRegFunctions.GetRegistryValue(Registry.ClassesRoot, clsID, null);
				if (zw != null)
				{ addi.FileName = zw.ToString(); }
			}
			// Releases the calling thread's helper while ReadAddins is still looping over add-ins;
			// its next access builds a new one.
			oRegFunctions = null;
		}

		/// <summary>
		/// Writes the enum's integer value to LoadBehavior under the add-in's own registry key.
		/// </summary>
		internal void SetAddin(Addin addi)
		{
			try
			{
				if (addi == null) { return; }

				oRegFunctions.SetRegistryValue(addi.MainKey, addi.SubKey, "LoadBehavior", (int)addi.LoadBehavior);
			}

			catch (Exception re)
			{ _logger.Error("SetAddin", re); }

			finally
			{
				oRegFunctions = null;
				addi = null;
			}
		}

		/// <summary>
		/// File add-ins (type "Addin") are backed up and deleted as files. Every other type is
		/// treated as a registry add-in, whose key subtree is exported and deleted.
		/// </summary>
		internal void DeleteAddin(Addin addi)
		{
			string path = null;
			string fileName = null;

			RegKeyList regKeyCol = null;

			try
			{
				if (addi == null) { return; }

				if (addi.Addintype.Equals("Addin"))
				{
					if (addi.FileName.LastIndexOf('\\') != -1)
					{
						// path keeps its trailing backslash, so fileName is the rest: C:\x\a.xla
						// gives C:\x\ and a.xla.
						path = addi.FileName.Substring(0, addi.FileName.LastIndexOf('\\') + 1);
						fileName = addi.FileName.Substring(path.Length);
					}
					else
					{ fileName = addi.FileName; }

					// Copy does not overwrite. An earlier backup of the same name makes it throw,
					// which is logged and leaves the add-in file in place.
					if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
					{ File.Copy(addi.FileName, _backuppath + fileName, false); }

					oFileFunc.Delete(new string[] { addi.FileName }, (bool)Settings.GetValue(_plugin.XmlMainSection, "DelToRecycleBin", true));
				}
				else
				{
					regKeyCol = oRegFunctions.GetRegistryValues(addi.MainKey, addi.SubKey, true, false);
					// As in Repair, a failed export leaves the subtree in place.
					if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) && !oRegFile.Export(regKeyCol))
					{ return; }
					oRegFunctions.DelRegistrySubKeys(regKeyCol, true);
				}
			}

			catch (Exception re)
			{
				_logger.Error("DeleteAddin", re);
			}
			finally
			{
				if (regKeyCol != null)
				{ regKeyCol.Dispose(); }
				regKeyCol = null;
				oRegFunctions = null;
			}
		}
		#endregion
		/// <summary>
		/// Made on first use, which happens only on Repair's non-NT 8.0 path; Dispose releases it.
		/// </summary>
		private Computerinfo _computerinfo = null;
		/// <summary>
		/// Set by Dispose; only ReadSecurity checks it.
		/// </summary>
		private bool _disposed = false;
		private Computerinfo oComputerInfo
		{
			get
			{
				if (_computerinfo == null)
				{ _computerinfo = new Computerinfo(); }
				return _computerinfo;
			}
			set
			{
				if (value == null && _computerinfo != null)
				{ _computerinfo.Dispose(); }
				_computerinfo = value;
			}
		}
	}
}
