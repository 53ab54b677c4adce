/*
 * Reads and changes Outlook settings kept in the registry and in Outlook's data files: security
 * levels, blocked attachments, add-ins, mail accounts, journaling, signatures and PST files. Each
 * Get... method starts a named worker thread that runs the matching Read... method, which gathers
 * a collection and hands it, possibly empty or null, to the matching On... event from its finally
 * block. Set, Delete, Repair and Export methods run on the caller's thread. Where the
 * BackupBeforeDel setting is on, they save registry values through a RegistryFile, or copy files
 * into the backup folder, before removing anything. Registry access goes through a lazily created
 * per-thread RegistryFunctions helper, which most methods release by assigning null when they
 * finish. Dispose sets a flag that the readers poll, so a read already running stops early.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Settings;
using Evrefen.Common.ShellLib;
using Evrefen.OffCommon.Data;
using Evrefen.Outlook.Data;

namespace Evrefen.Outlook
{
	#region AppProperties
	/// <summary>
	/// Kapselt den Zugriff auf Applikationseinstellungen in der Registry
	/// </summary>
	internal class AppProperties : IDisposable
	{
		#region Ereignisse
		/// <summary>
		/// Each event is raised from the finally block of its Read... method on that method's
		/// worker thread; DeleteSignature is the exception and raises OnReadSignatures on its
		/// caller's thread. Handlers that touch controls must therefore marshal to the UI thread.
		/// </summary>
		internal event AttachmentHandler OnReadAttach;
		internal event AddinsHandler OnReadAddins;
		internal event OLKSecurityDataHandler OnReadSecurity;
		internal event EMailProfileHandler OnReadEMailProfiles;
		internal event JournalHandler OnReadJournals;
		internal event SignatureHandler OnReadSignatures;
		internal event PSTFileHandler OnReadPSTFile;

		#endregion Ereignisse

		#region Konstanten

		private const string BACKUP_PRE_FILENAME = "Outlook_";
		/// <summary>
		/// Root of the per-user Office key; ReadAddins appends Outlook\Addins to it and reads that
		/// same path under both HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE.
		/// </summary>
		private const string OFFICEREGPATH = @"Software\Microsoft\Office\";
		/// <summary>
		/// File name of the PST repair tool. StartPSTRepairTool looks for it first in a
		/// version-dependent folder and then through registry entries.
		/// </summary>
		private const string PSTREPAIRTOOL = "SCANPST.EXE";

		#endregion Konstanten

		#region Member

		private Evrefen.Common.Logging.Log _logger;
		/// <summary>
		/// ThreadStatic gives every thread its own helper, so the reader threads started by the
		/// Get... methods never share one with the caller's thread.
		/// </summary>
		[ThreadStatic]
		private static RegistryFunctions _regfunc;
		/// <summary>
		/// Created on demand by oRegFile with the backup folder and a fresh random file name.
		/// Assigning null disposes it, so the next use starts a new backup file.
		/// </summary>
		private RegistryFile _regfile;
		private Evrefen.OfficeReader.OfficeReader _offreader;
		private Evrefen.Common.FileFunctions _filefunctions;
		/// <summary>
		/// Registry subpath of the Outlook settings under HKEY_CURRENT_USER. Most methods return
		/// early and do nothing when it is null.
		/// </summary>
		private string _appregdatapath;
		/// <summary>
		/// Folder that receives .reg backups and copies of files before they are deleted.
		/// </summary>
		private string _backuppath;
		private Plugin _plugin;
		private GetWindowsVersion _winver;
		private Processing _process;
		private Computerinfo _pcinfo;
		/// <summary>
		/// Key and IV for the DES transforms in EncryptData and DecryptData. Both are set once in
		/// the constructor, and a file can only be read back with the same pair.
		/// </summary>
		private byte[] _deskey;
		private byte[] _desiv;
		/// <summary>
		/// Set by Dispose. The reader threads check it before and inside their loops and return;
		/// their finally blocks still raise the event with what was gathered so far.
		/// </summary>
		private bool _disposed;

		#endregion Member

		#region Eigenschaften
		/// <summary>
		/// Assigning null disposes the current helper and clears the slot, and the next read
		/// creates a new one. Methods do this in finally, so each call starts with a fresh helper.
		/// </summary>
		private RegistryFunctions oRegFunctions
		{
			get
			{
				// Each thread starts with its own null slot, so the first use on a new worker
				// thread creates that thread's helper.
				if(_regfunc == null)
					_regfunc = new RegistryFunctions();

				return _regfunc;
			}
			set
			{
				if(value == null & _regfunc != null)
				{
					_regfunc.Dispose();
					GC.SuppressFinalize(_regfunc);
				}
				_regfunc = value;
			}
		}

		/// <summary>
		/// Each new RegistryFile gets the backup folder and a name from BackupFile. Exports within
		/// one call share a file until the property is set to null; a later call then writes to a
		/// new file.
		/// </summary>
		private RegistryFile oRegFile
		{
			get
			{
				if(_regfile == null)
					_regfile =  new RegistryFile(_backuppath,BackupFile);

				return _regfile;
			}
			set
			{
				if(value == null & _regfile != null)
				{
					_regfile.Dispose();
					GC.SuppressFinalize(_regfile);
				}
				_regfile = value;
			}
		}

		/// <summary>
		/// Getter only. The reader comes from the constructor and is cleared by Dispose; after
		/// that, the readers that test it for null return early.
		/// </summary>
		private Evrefen.OfficeReader.OfficeReader oOffReader
		{
			get { return _offreader; }
		}

		/// <summary>
		/// Lazy file helper; assigning null disposes it.
		/// </summary>
		private Evrefen.Common.FileFunctions oFileFunc
		{
			get
			{
				if (_filefunctions == null)
					_filefunctions = new Evrefen.Common.FileFunctions();

				return _filefunctions;
			}
			set
			{
				if (value == null & _filefunctions != null)
					_filefunctions.Dispose();
				_filefunctions = value;
			}
		}

		/// <summary>
		/// Builds a new name on every read, such as Outlook_4821337.reg. Random.Next excludes its
		/// upper bound, so the number runs from 1000000 to 9999998 and always has seven digits.
		/// </summary>
		private string BackupFile
		{
			get
			{
				Random ran = new Random();
				return BACKUP_PRE_FILENAME+ ran.Next(1000000, 9999999).ToString()+".reg";
			}
		}

		/// <summary>
		/// Created once and kept; Dispose does not clear it.
		/// </summary>
		private GetWindowsVersion WinVer
		{
			get
			{
				if(_winver == null)
					_winver = new GetWindowsVersion();

				return _winver;
			}
		}

		/// <summary>
		/// Lazy process helper; assigning null disposes it.
		/// </summary>
		private Processing oProcess
		{
			get
			{
				if(_process == null)
					_process = new Processing();

				return _process;
			}
			set
			{
				if(value == null & _process != null)
					_process.Dispose();
				_process = value;
			}
		}

		/// <summary>
		/// Lazy helper for the Windows and temp folder paths; assigning null disposes it.
		/// </summary>
		private Computerinfo oPCInfo
		{
			get
			{
				if(_pcinfo == null)
					_pcinfo = new Computerinfo();

				return _pcinfo;
			}
			set
			{
				if(value == null & _pcinfo != null)
					_pcinfo.Dispose();
				_pcinfo = value;
			}
		}
		#endregion Eigenschaften

		#region Methoden
		#region Constructor / Dipose
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="appRegDataPath">SubPFad im Registry</param>
		/// <param name="backupPath">BackupPfad</param>
		/// <param name="plugin">Plugin</param>
		/// <param name="offReader">Offreader</param>
		internal AppProperties(string appRegDataPath, string backupPath, Plugin plugin, Evrefen.OfficeReader.OfficeReader offReader)
		{
			// Only stores the arguments and the fixed key material. No registry or file access
			// happens until a method is called, and offReader may be null, which several readers
			// test.
			_logger = LogManager.GetLogger(this.GetType());
			_appregdatapath = appRegDataPath;
			_backuppath = backupPath;
			_plugin = plugin;
			_offreader = offReader;
			// Both arrays are eight bytes, the DES key and block size. Changing either makes files
			// written by ExportEMailKonten unreadable by ImportEMailKonten.
			_deskey = new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
			_desiv = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

		}

		/// <summary>
		/// Desktructor
		/// </summary>
		~AppProperties()
		{
			// Runs Dispose from the finalizer, so the helpers are also released when the object is
			// collected without an explicit call.
			this.Dispose();
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			try
			{
				// The flag is set first, so reader threads still running stop at their next check
				// before the helpers go away.
				this._disposed = true;

				// Assigning null through the properties disposes each helper. Only the current
				// thread's RegistryFunctions is affected, because that slot is ThreadStatic.
				this.oPCInfo = null;
				this.oProcess = null;
				this.oRegFunctions = null;
				_offreader = null;
				this.oFileFunc = null;
			}
			catch{}
		}
		#endregion Constructor / Dipose

		#region Methods
		#region Sicherheit
		#region ReadSecurity
		/// <summary>
		/// Sicherheitseinstellungen lesen
		/// </summary>
		internal void GetSecurity()
		{
			// The read runs on its own thread with the application culture, so this returns at
			// once and the result arrives only through OnReadSecurity.
			Thread ReadThread = new Thread(new ThreadStart(this.ReadSecurity));
			ReadThread.CurrentCulture = ApplicationCulture.GetAppCulture;
			ReadThread.Name = "ReadOLKSecurity";
			ReadThread.Start();
		}
		private void ReadSecurity()
		{
			// Stays null when the first check returns, and OnReadSecurity then receives null.
			OLKSecurityDatas oOLKData = null;
			object value = null;
			RegKeyList oCol = null;

			try
			{
				if(_disposed || oOffReader == null || oOffReader.Versionshort == null)
					return;

				oOLKData = new OLKSecurityDatas();
				oOLKData.VersionShort = oOffReader.Versionshort;
				oOLKData.OfficeProductName = oOffReader.FullAppName;

				// The version string decides what gets filled. 8.0 gets zero counts and nothing
				// else. 9.0 gets the three lower levels marked as existing and zero counts, then
				// the shared Level read. Every other version reads the registry in full.
				if(oOffReader.Versionshort.Equals("8.0"))
				{
					// Nicht unterstützte Komponenten deaktivieren
					_logger.Debug("nicht unterstützte Outlook 8 Komponenten deaktiviert");
					oOLKData.DisabledItems = 0;
					oOLKData.DocumentRecovery = 0;
					oOLKData.StartupItems = 0;
				}
				else
				{
					if(oOffReader.Versionshort.Equals("9.0"))
					{
						// Nicht unterstützte Komponenten deaktivieren
						_logger.Debug("nicht unterstützte Outlook 9 Komponenten deaktiviert");
						oOLKData.HighExist = true;
						oOLKData.MiddleExist = true;
						oOLKData.LowExist = true;
						oOLKData.DisabledItems = 0;
						oOLKData.DocumentRecovery = 0;
						oOLKData.StartupItems = 0;
					}
					else
					{
						// Nicht unterstützte Komponenten deaktivieren
						if(oOffReader.Versionshort.Equals("10.0"))
						{
							_logger.Debug("nicht unterstützte Outlook 8 Komponenten deaktiviert");
							oOLKData.VeryHighExist = false;
						}
						else
							oOLKData.VeryHighExist = true;

						oOLKData.HighExist = true;
						oOLKData.MiddleExist = true;
						oOLKData.LowExist = true;
						oOLKData.AccessVBOMExist = true;

						// Returning here still runs finally, so listeners get the object with the
						// version and the exist flags set but no registry values.
						if (_appregdatapath == null)
							return;
						// Quelle wird vertraut
						value = oRegFunctions.GetRegistryValue(Registry.CurrentUser, _appregdatapath+"\\Security", "AccessVBOM");
						// AccessVBOM: a stored 1 gives true. A 0, any other number, a value that
						// cannot be converted, or no value at all gives false.
						if(value != null)
						{
							try
							{
								switch(Convert.ToInt32(value))
								{
									case 0:
										oOLKData.AccessVBOM = false;
										_logger.Debug("Quellen vertrauen: Nein");
										break;
									case 1:
										oOLKData.AccessVBOM = true;
										_logger.Debug("Quellen vertrauen: Ja");
										break;
									default:
										oOLKData.AccessVBOM = false;
										_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
										break;
								}
							}
							catch
							{
								oOLKData.AccessVBOM = false;
								_logger.Debug("Fehler beim Lesen von AccessVBOM");
							}
						}
						else
						{
							oOLKData.AccessVBOM = false;
							_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
						}

						// lese deaktivierte Elemente
						try
						{
							// The read is recursive. Five entries give a count of 3, and two or
							// fewer give 0. The cast to byte keeps only the low eight bits, so 300
							// entries would show as 42.
							oCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser,_appregdatapath+"\\Resiliency\\DisabledItems",true, false);
							if(oCol != null && oCol.Count > 2)
								oOLKData.DisabledItems = (byte)(oCol.Count-2);
							else
								oOLKData.DisabledItems = 0;
							_logger.Debug(oOLKData.DisabledItems+" deaktivierte Elemente");
						}
						catch(Exception aex)
						{
							// Only this count has its own catch. A failure in the DocumentRecovery
							// or StartupItems reads below goes to the outer catch, and the fields
							// after it keep their defaults.
							_logger.Debug("Deaktivierte Elemente lesen",aex);
						}

						// lese zuwiederherstellende Dateien
						oCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser,_appregdatapath+"\\Resiliency\\DocumentRecovery",true, false);
						if(oCol != null && oCol.Count > 2)
							oOLKData.DocumentRecovery = (byte)(oCol.Count-2);
						else
							oOLKData.DocumentRecovery = 0;
						_logger.Debug(oOLKData.DocumentRecovery+" DocumentRecovery");

						// lese Autostart Elemente
						oCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser,_appregdatapath+"\\Resiliency\\StartupItems",true, false);
						if(oCol != null && oCol.Count > 2)
							oOLKData.StartupItems = (byte)(oCol.Count-2);
						else
							oOLKData.StartupItems = 0;

						// Lese MinToTray
						value = oRegFunctions.GetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Preferences","MinToTray");
						if(value != null)
						{
							try
							{
								// A stored 1 gives true, and so does any negative number; 0 and
								// anything above 1 give false. With no value stored, MinToTray is
								// left untouched.
								if(Convert.ToInt32(value) > 1 || Convert.ToInt32(value) == 0)
									oOLKData.MinToTray = false;
								else
									oOLKData.MinToTray = true;
							}
							catch
							{
								oOLKData.MinToTray = false;
							}
						}
					}
					// Only 10.0 and 11.0 read DontTrustInstalledFiles. 12.0 and other versions
					// skip it, and their DontTrustInstalledFilesExist stays unset.
					if(oOffReader.Versionshort == "10.0" | oOffReader.Versionshort == "11.0")
					{
						// Nicht alle Outlook 2000 haben die DontTrust Einstellung
						// also muss dieser Fehler abgefangen werden
						oOLKData.DontTrustInstalledFilesExist = true;

						_logger.Debug("Lese vertrauswürdige Quellen");
						// Installierte Dateien werden vertraut
						value = oRegFunctions.GetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","DontTrustInstalledFiles");
						if(value != null)
						{
							try
							{
								// The stored value is inverted: 0 makes the property true and 1
								// makes it false, matching what SetDontTrustInstalledFiles writes.
								// Unknown, unreadable or missing values count as true.
								switch(Convert.ToInt32(value))
								{
									case 0:
										oOLKData.DontTrustInstalledFiles = true;
										_logger.Debug("Quellen vertrauen: Ja");
										break;
									case 1:
										oOLKData.DontTrustInstalledFiles = false;
										_logger.Debug("Quellen vertrauen: Nein");
										break;
									default:
										oOLKData.DontTrustInstalledFiles = true;
										_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
										break;
								}
							}
							catch
							{
								oOLKData.DontTrustInstalledFiles = true;
								_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
							}
						}
						else
						{
							oOLKData.DontTrustInstalledFiles = true;
							_logger.Debug("Quellen vertrauen, nicht erkannt: Defaultwert");
						}
					}
					_logger.Debug("Lese Sicherheitseinstellungen");
					// Levels 1 to 4 set Low, Middle, High and VeryHigh. Any other number, an
					// unreadable value or no value sets High, the same level SetSecurity writes
					// for an unknown input.
					value = oRegFunctions.GetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","Level");
					if(value != null)
					{
						try
						{
							switch(Convert.ToInt32(value))
							{
								case 1:
									oOLKData.Low = true;
									_logger.Debug("Sicherheit ist niedrig");
									break;
								case 2:
									oOLKData.Middle = true;
									_logger.Debug("Sicherheit ist mittel");
									break;
								case 3:
									oOLKData.High = true;
									_logger.Debug("Sicherheit ist hoch");
									break;
								case 4:
									oOLKData.VeryHigh = true;
									_logger.Debug("Sicherheit ist sehr hoch");
									break;
								default:
									oOLKData.High = true;
									_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
									break;
							}
						}
						catch
						{
							oOLKData.High = true;
							_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
						}
					}
					else
					{
						oOLKData.High = true;
						_logger.Debug("Sicherheit, nicht erkannt, keinen Wert gesetzt");
					}
				}
			}
			catch(Exception ex)
			{
				_logger.Info("GetSecurity",ex);
			}
			finally
			{
				// Disposes this thread's helper before raising the event, so a handler that calls
				// back into this object on the same thread starts with a fresh one.
				oRegFunctions = null;
				if(OnReadSecurity != null)
					OnReadSecurity(oOLKData);
			}
		}
		#endregion ReadSecurity

		#region SetMinToTray
		/// <summary>
		/// Setzt wenn angegeben, Outlook in die Taskleiste
		/// </summary>
		internal void SetMinToTray(bool value)
		{
			// A null subpath makes the call do nothing. There is no catch here, so registry errors
			// reach the caller.
			if(_appregdatapath == null)
				return;

			// True writes 1. False deletes the value rather than writing 0, and ReadSecurity then
			// leaves MinToTray at its default.
			if(value)
				oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Preferences","MinToTray",1);
			else
				oRegFunctions.DelRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Preferences","MinToTray");
			this.oRegFunctions = null;

		}
		#endregion SetMinToTray

		#region SetSecurity
		/// <summary>
		/// setzt die Sicherheitseinstellungen für Outlook
		/// </summary>
		internal void SetSecurity(byte Value)
		{
			try
			{
				_logger.Info("SetSecurity ->");
				if(_appregdatapath == null)
					return;

				// Values 1 to 4 are written as given; anything else, including 0, writes 3. Errors
				// are logged as warnings and not rethrown.
				switch(Value)
				{
					case 1:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","Level",1);
						break;
					case 2:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","Level",2);
						break;
					case 3:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","Level",3);
						break;
					case 4:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","Level",4);
						break;
					default:
						oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","Level",3);
						break;
				}
			}
			catch(Exception exc)
			{
				_logger.Warn("SetSecurity",exc);
			}
			finally
			{
				oRegFunctions = null;
				_logger.Info("SetSecurity <-");
			}
		}
		#endregion SetSecurity

		#region SetAccessVBOM
		/// <summary>
		/// setzt AccessVBOM
		/// </summary>
		internal void SetAccessVBOM(bool Value)
		{
			try
			{
				_logger.Info("SetAccessVBOM ->");
				if(_appregdatapath == null)
					return;

				// Writes 1 or 0 explicitly; ReadSecurity maps exactly these two back to true and
				// false.
				if(Value)
					oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","AccessVBOM",1);
				else
					oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","AccessVBOM",0);
			}
			catch(Exception exc)
			{
				_logger.Warn("SetAccessVBOM",exc);
			}
			finally
			{
				oRegFunctions = null;
				_logger.Info("SetAccessVBOM <-");
			}
		}
		#endregion SetAccessVBOM

		#region SetDontTrustInstalledFiles
		/// <summary>
		/// setzt DontTrustInstalledFiles
		/// </summary>
		internal void SetDontTrustInstalledFiles(bool Value)
		{
			try
			{
				_logger.Info("SetDontTrustInstalledFiles ->");
				if(_appregdatapath == null)
					return;

				if(Value)
					oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","DontTrustInstalledFiles",0);
				else
					oRegFunctions.SetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","DontTrustInstalledFiles",1);
			}
			catch(Exception exc)
			{
				_logger.Warn("SetDontTrustInstalledFiles",exc);
			}
			finally
			{
				oRegFunctions = null;
				_logger.Info("SetDontTrustInstalledFiles <-");
			}
		}
		#endregion SetDontTrustInstalledFiles

		#region SetDisabledElements
		/// <summary>
		/// Alle nicht unterstützten Elemente werden gelöscht
		/// Gibt true zurück, wenn Werte gelöscht wurden
		/// </summary>
		/// <returns>true/false</returns>
		internal bool SetDisabledElements(bool disabledItems, bool documentRecovery, bool startupItems)
		{
			// Becomes true once a requested deletion has completed. If the second deletion throws
			// after the first succeeded, the method still returns true. With all three flags
			// false, it returns false without touching the registry.
			bool retValue = false;

			try
			{
				_logger.Info("SetDisabledElements ->");
				if(_appregdatapath == null)
					return retValue;

				if(disabledItems)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser,_appregdatapath+"\\Resiliency\\DisabledItems",true);
					retValue = true;
					_logger.Debug("Deaktivierten Elemente gelöscht"+_appregdatapath+"\\Resiliency\\DisabledItems");
				}
				if(documentRecovery)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser,_appregdatapath+"\\Resiliency\\DocumentRecovery",true);
					retValue = true;
					_logger.Debug("Zuwiederherstellende Dokumente gelöscht"+_appregdatapath+"\\Resiliency\\DocumentRecovery");
				}
				if(startupItems)
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser,_appregdatapath+"\\Resiliency\\StartupItems",true);
					retValue = true;
					_logger.Debug("Autostart Elemente gelöscht"+_appregdatapath+"\\Resiliency\\StartupItems");
				}
			}
			catch(Exception exc)
			{
				_logger.Warn("SetDisabledElements",exc);
			}
			finally
			{
				oRegFunctions = null;
				_logger.Info("SetDisabledElements <-");
			}

			return retValue;
		}
		#endregion SetDisabledElements

		#region SetSecurityStandard
		/// <summary>
		/// Security-Ordner wird gelöscht
		/// </summary>
		internal bool SetSecurityStandard()
		{
			bool retValue = false;

			try
			{
				_logger.Info("SetSecurityStandard ->");
				if(_appregdatapath == null)
					return retValue;

				// Outlook 8.0 skips the deletion but still returns true. A null reader throws
				// here, and the catch leaves the result false.
				if(!oOffReader.Versionshort.Equals("8.0"))
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser,_appregdatapath+"\\Security",true);
					_logger.Debug("Security-Ordner gelöscht");
				}
				retValue = true;
			}
			catch(Exception exc)
			{
				_logger.Warn("SetSecurityStandard",exc);
			}
			finally
			{
				oRegFunctions = null;
				_logger.Info("SetSecurityStandard <-");
			}

			return retValue;
		}
		#endregion SetSecurityStandard
		#endregion Sicherheit

		#region Allgemeines

		#region Repair
		/// <summary>
		/// repariert Outlook
		/// </summary>
		internal bool Repair(bool options, bool toolbars, bool savedEMail, bool olkGroin, bool factorySettings)
		{
			// False when the subpath or the reader is missing or anything throws. Otherwise it is
			// the result of the optional backup export, or true when no backup was taken.
			bool retValue = false;
			RegKeyList oCol = null;
			String[] files = null;
			 
			try
			{
				_logger.Info("Repair ->");

				if (_appregdatapath == null || oOffReader == null)
				{
					return retValue;
				}

				// A factory reset collects every value under the Outlook key recursively for
				// deletion and removes the version-specific data files at once; the other flags
				// are ignored in that case.
				if(factorySettings)
				{
					oCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser,_appregdatapath,true, false);

					if(oOffReader.Versionshort.Equals("8.0"))
					{
						files = new string[1];
						files[0] = oPCInfo.GetWindowsPath()+"\\Microsoft Outlook.fav";
						
					}
					else if(oOffReader.Versionshort.Equals("9.0"))
					{
						files = new string[2];
						files[0] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\Microsoft Outlook Internet Settings.fav";
						files[1] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\outcmd.dat";
					}
					else
					{
						files = new string[3];
						files[0] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\outlook.fav";
						files[1] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\outcmd.dat";
						files[2] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\outlook.nk2";
					}
					// DelOLKFiles backs up and deletes the files immediately, before the registry
					// step below, so a later failure does not bring them back.
					DelOLKFiles(ref files);
				}
				else
				{
					// Optionen löschen
					if(options)
						oCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser,_appregdatapath+"\\Options",false, false);

					// OParams löschen
					if(toolbars)
					{
						// Options are read non-recursively and toolbar values recursively; for 8.0
						// both end in the same list, with toolbars appended when options were
						// already collected. Other versions instead delete outcmd.dat right away.
						if(oOffReader.Versionshort.Equals("8.0"))
						{
							if (oCol == null)
								oCol = oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Explorer Toolbar", true, false);
							else
								oCol.AddRange(oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Explorer Toolbar", true, false));
						}
						else
						{
							files = new string[1];
							files[0] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\outcmd.dat";
							DelOLKFiles(ref files);
						}
					}
					if(savedEMail)
					{
						// nk2 löschen
						if(oOffReader.Versionshort.Equals("10.0") 
							|| oOffReader.Versionshort.Equals("11.0")
							|| oOffReader.Versionshort.Equals("12.0"))
						{
							// The saved-address file is deleted only for 10.0, 11.0 and 12.0;
							// other versions ignore savedEMail.
							files = new string[1];
							files[0] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\outlook.nk2";
							DelOLKFiles(ref files);
						}
					}
					// Olk löschen
					if(olkGroin)
					{
						// Picks the one favourites file for the version: for 8.0 it is in the
						// Windows folder; for 9.0 and others it is in the roaming Outlook folder,
						// under different names.
						if(oOffReader != null && oOffReader.Versionshort.Equals("8.0"))
						{
							files = new string[1];
							files[0] = oPCInfo.GetWindowsPath()+"\\Microsoft Outlook.fav";
						}
						else if(oOffReader != null && oOffReader.Versionshort.Equals("9.0"))
						{
							files = new string[1];
							files[0] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\Microsoft Outlook Internet Settings.fav";
						}
						else
						{
							files = new string[1];
							files[0] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Microsoft\\Outlook\\outlook.fav";
						}
						DelOLKFiles(ref files);
					}
				}

				// Löschen aus Registry
				retValue = true;
				// With BackupBeforeDel on, registry values are removed only if the export to the
				// backup .reg file succeeds. A false export deletes nothing and becomes the return
				// value.
				if((bool)Settings.GetValue(this._plugin.XmlMainSection,"BackupBeforeDel",true) && oCol != null)
					retValue = oRegFile.Export(oCol);
				// A factory reset deletes the collected keys together with their subkeys, while
				// the other repairs delete only the collected values.
				if(retValue && factorySettings != false)
					oRegFunctions.DelRegistrySubKeys(oCol,true);
				else if(retValue)
					oRegFunctions.DelRegistryValue(oCol);
			}
			catch(Exception ex)
			{
				this._logger.Info("Repair", ex);
				retValue = false;
			}
			finally
			{
				if(oRegFile != null)
					oRegFile = null;
				// Disposes the collected list and releases the registry helper on every exit,
				// including the early return.
				if(oCol != null)
					oCol.Dispose();
				oCol = null;
				this.oRegFunctions = null;
				_logger.Info("Repair <-");
			}

			return retValue;
		}
		#endregion Repair

		#region DelOLKFiles
		/// <summary>
		/// Takes the array by ref and sets the caller's variable to null at the end, so callers
		/// must build a new array before the next call. Only files that exist are backed up;
		/// missing ones are still passed to Delete.
		/// </summary>
		private void DelOLKFiles(ref String[] files)
		{
			string tmp = null;
			// Backup erstellen
			if((bool)Settings.GetValue(_plugin.XmlMainSection,"BackupBeforeDel",true))
			{
				foreach(string file in files)
				{
					if(File.Exists(file))
					{
						// Keeps the leading backslash: for ...\Outlook\outcmd.dat, tmp is
						// \outcmd.dat, which is appended straight to the backup path. The copy
						// overwrites an older backup of the same name.
						tmp = file.Substring(file.LastIndexOf('\\'));
						_logger.Debug("kopiere Datei="+file);
						File.Copy(file,this._backuppath+tmp,true);
					}
				}
			}
			// Dateien löschen
			oFileFunc.Delete(files,(bool)Settings.GetValue(this._plugin.XmlMainSection,"DelToRecycleBin",true));
			files = null;
		}
		#endregion DelOLKFiles

		#region RegisterNew
		/// <summary>
		/// registriert Office neu
		/// </summary>
		internal bool RegisterNew(bool delUserSettings, String displayVersion)
		{
			bool retVal = false;
			string[] args = null;
			Processing oProc = null;

			try
			{
				oProc = new Processing();

				args= new string[2];
				// The two switches differ only in a trailing s, chosen by delUserSettings. They go
				// to MsiExec together with the product code found for Outlook and displayVersion.
				if(delUserSettings)
					args[0] = "/fedcum";
				else
					args[0] = "/fedcums";

				args[1] = oOffReader.FindInstallGUID(Evrefen.OfficeReader.OfficeReader.OfficeProducts.Outlook,displayVersion);

				_logger.Debug("Parameter[1]="+args[1]);

				// True is set as soon as ProgramStart returns, so the result does not reflect how
				// MsiExec finishes.
				if (args[1] != null && (!(args[1].Equals(string.Empty))) ){
					Processing.ProgramStart("MsiExec.exe", Environment.SystemDirectory, args);
					retVal = true;

					_logger.Debug("Erkennen und Reparieren ausgeführt");
				}
				else
				{
					_logger.Debug("Guid wurde nicht gefunden");
					// The exception only carries the localized message. The first catch logs it,
					// and the result stays false.
					throw new NullReferenceException(Language.GetString(20029));
				}

			}
			catch(NullReferenceException ne)
			{
				_logger.Error("RegisterNew", ne);
			}
			catch(Exception e)
			{
				_logger.Error("RegisterNew",e);
			}
			finally
			{
				if(oProc != null)
					oProc.Dispose();
				oProc = null;
				args = null;
			}

			return retVal;
		}
		#endregion RegisterNew
		#endregion

		#region Anlagen
		#region GetAttachments
		/// <summary>
		/// Anlagen lesen
		/// </summary>
		internal void GetAttachments()
		{
			// Same pattern as GetSecurity: ReadAttachments runs on a new thread and reports
			// through OnReadAttach.
			Thread ReadThread = new Thread(new ThreadStart(this.ReadAttachments));
			ReadThread.Name = "GetAttachments";
			ReadThread.CurrentCulture = ApplicationCulture.GetAppCulture;
			ReadThread.Start();
		}
		private void ReadAttachments()
		{
			string extensions = null;
			Attachment oAttach = null;
			AttachmentCollection oAttachCol = null;
			Assembly myAssembly = null;
			Stream myStream = null;
			XmlDocument XmlDoc = null;
			XmlNodeList XmlNodes = null;

			try
			{
				// Created before the subpath check, so OnReadAttach receives an empty collection,
				// not null, when the subpath is missing.
				oAttachCol = new AttachmentCollection();

				if (_appregdatapath == null)
					return;

				// The cast expects text. A missing value gives null, which marks every extension
				// as blocked.
				extensions = (string)oRegFunctions.GetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","Level1Remove");
				myAssembly = Assembly.GetExecutingAssembly();
				myStream = myAssembly.GetManifestResourceStream( "Evrefen.Outlook.Resources.attachments.xml" );

				if( myStream != null )
				{
					XmlDoc = new XmlDocument();
					XmlDoc.Load(myStream);

					// The Language setting, default de, picks the XML branch, and only the first
					// extensions node is used. A language with no branch makes XmlNodes[0] fail,
					// so listeners get an empty collection.
					XmlNodes = XmlDoc.SelectNodes("//root/"+(string)Settings.GetValue(this._plugin.XmlMainSection,"Language","de")+"/extensions");
					foreach (XmlNode xmlNode in XmlNodes[0].ChildNodes)
					{
						oAttach = new Attachment();
						oAttach.Extension = xmlNode.Attributes["name"].Value;
						oAttach.Description = xmlNode.Attributes["description"].Value;

						if(extensions != null)
						{
							// Case-insensitive substring search. With Level1Remove set to exe;bat,
							// bat is found and left unblocked, while vbs is not found and is
							// blocked. An extension contained in a longer listed one also counts
							// as found.
							if(extensions.ToLower().IndexOf(oAttach.Extension.ToLower()) != -1)
								oAttach.Blocked = false;
							else
								oAttach.Blocked = true;
						}
						else
							oAttach.Blocked = true;

						oAttachCol.Add(oAttach);
					}
					XmlDoc = null;
					myStream.Close();
					myStream = null;
					myAssembly = null;
				}
			}
			catch(Exception ex)
			{
				_logger.Info("ReadAttachments",ex);
			}
			finally
			{
				oRegFunctions = null;
				if(OnReadAttach != null)
					OnReadAttach(oAttachCol);
			}
		}
		#endregion GetAttachments

		#region SetAttachments
		/// <summary>
		/// Anlagen schreiben
		/// </summary>
		internal void SetAttachments(AttachmentCollection attCol)
		{
			string extensions = null;
			object oValue = null;

			try
			{
				if (_appregdatapath == null)
					return;

				// Joins the unblocked extensions with a trailing semicolon: exe and bat give
				// exe;bat;, and the Remove below trims that to exe;bat. With none unblocked,
				// extensions stays null and the value is deleted.
				foreach(Attachment oAttach in attCol)
				{
					if(!oAttach.Blocked)
						extensions += oAttach.Extension+';';
				}

				// Schlüssel im Backupordner sichern
				if((bool)Settings.GetValue(_plugin.XmlMainSection,"BackupBeforeDel",true))
				{
					// Only the single Level1Remove value is exported to the backup file, and only
					// if it exists.
					oValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser,_appregdatapath+"\\Security","Level1Remove");
					if(oValue != null)
						oRegFile.Export(Registry.CurrentUser,_appregdatapath+"\\Security","Level1Remove");
				}

				if(extensions != null)
				{
					extensions = extensions.Remove(extensions.Length-1, 1);
					oRegFunctions.SetRegistryValue(Registry.CurrentUser, _appregdatapath+"\\Security", "Level1Remove", extensions);
				}
				else
					oRegFunctions.DelRegistryValue(Registry.CurrentUser, _appregdatapath+"\\Security", "Level1Remove");
				// Starts a fresh read thread, so OnReadAttach delivers the list as it is now
				// stored. Any exception, including one from this call, is swallowed by the catch
				// below.
				this.GetAttachments();
			}
			catch{}
			finally
			{
				if (this.oRegFile != null)
					this.oRegFile = null;
				// Releases both helpers on every exit, including the early return for a null
				// subpath.
				this.oRegFunctions = null;
				extensions = null;
				oValue = null;
			}
		}
		#endregion SetAttachments
		#endregion Anlagen

		#region Exchange
		#region GetExchangeSecurity
		/// <summary>
		/// Exchang Sicherheit lesen
		/// </summary>
		internal bool GetExchangeSecurity()
		{
			bool retVal = false;
			object oValue = null;

			try
			{
				// CheckAdminSettings under the user's policies key: a stored 2 gives true; any
				// other number, a missing value or one that cannot be converted gives false.
				oValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser,"Software\\Policies\\Microsoft\\Security","CheckAdminSettings");
				if(oValue != null)
				{
					try
					{
						if(Convert.ToInt32(oValue) == 2)
							retVal = true;
					}
					catch{}
				}
			}
			catch(Exception ex)
			{
				this._logger.Info("GetExchangeSecurity", ex);
			}
			finally
			{
				this.oRegFunctions = null;
				oValue = null;
			}

			return retVal;
		}
		#endregion GetExchangeSecurity

		#region SetExchangeSecurity
		/// <summary>
		/// Schreibt Exchange sicherheit
		/// </summary>
		internal void SetExchangeSecurity(bool Value)
		{
			// True writes 2, the only value GetExchangeSecurity accepts; false deletes the value.
			// There is no catch, so registry errors reach the caller.
			if(Value)
				oRegFunctions.SetRegistryValue(Registry.CurrentUser, "Software\\Policies\\Microsoft\\Security","CheckAdminSettings",2);
			else
				oRegFunctions.DelRegistryValue(Registry.CurrentUser, "Software\\Policies\\Microsoft\\Security","CheckAdminSettings");

			this.oRegFunctions = null;
		}
		#endregion SetExchangeSecurity
		#endregion Exchange

		#region Add-Ins
		#region GetAddins
		/// <summary>
		/// Liest die Addins
		/// </summary>
		internal void GetAddins()
		{
			// Starts ReadAddins on its own thread; results arrive through OnReadAddins.
			Thread ReadThread = new Thread(new ThreadStart(this.ReadAddins));
			ReadThread.CurrentCulture = ApplicationCulture.GetAppCulture;
			ReadThread.Name = "ReadOLKAddins";
			ReadThread.Start();
		}
		private void ReadAddins()
		{
			AddinCollection oAddinCol = null;
			Addin oAddin = null;
			String tmpVar = null;
			String subKey = null;
			RegKeyList oColKeys = null;
			RegKeyList oColValues = null;

			try
			{
				// The collection exists before any check, so listeners get an empty one when the
				// version is unknown or 8.0, when the reader is null, or when reading fails.
				oAddinCol = new AddinCollection();

				if(oOffReader.Versionshort == null)
					return;

				// in der Registry vorhanden ?
				if(!oOffReader.Versionshort.Equals("8.0"))
				{
					subKey = OFFICEREGPATH+@"Outlook\Addins";
					// Subkeys from HKEY_CURRENT_USER come first, then those from
					// HKEY_LOCAL_MACHINE are appended to the same list, so an add-in registered in
					// both hives appears twice.
					oColKeys = oRegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser,subKey, true, false);
					oColKeys.AddRange(oRegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine,subKey, true, false));

					if(oColKeys != null || oColKeys.Count > 0)
					{
						foreach(RegKey oKey in oColKeys)
						{
							// The list includes the Addins key itself. A case-insensitive compare
							// skips it, and every other entry is treated as one add-in.
							if(!oKey.SubKey.ToLower().Equals(subKey.ToLower()))
							{
								// Non-recursive value read; a key with no values yields no add-in.
								oColValues = oRegFunctions.GetRegistryValues(oKey.MainKey, oKey.SubKey, false, false);

								if(oColValues != null && oColValues.Count != 0)
								{
									oAddin = new Addin();
									// Every add-in read here is typed COMAddin, which sends
									// DeleteAddin down its registry branch.
									oAddin.Addintype = "COMAddin";
									foreach(RegKey oRegKey in oColValues)
									{
										// Wert ist nicht leer
										if(oRegKey.KeyName != null)
										{
											// Null values become empty text. A FileName value
											// always ends up in FileName whatever the value order,
											// and SatelliteDllName is used only when no FileName
											// value exists.
											if(oRegKey.KeyValue == null)
												tmpVar = String.Empty;
											else
												tmpVar = oRegKey.KeyValue.ToString();
											// Main-Path
											oAddin.MainKey = oRegKey.MainKey;
											// Sub-Path
											oAddin.SubKey = oRegKey.SubKey;

											// Namename
											if(oRegKey.KeyName.ToLower().Equals("friendlyname".ToLower()))
												oAddin.FriendlyName = tmpVar;
												// Beschreibung
											else if(oRegKey.KeyName.ToLower().Equals("description".ToLower()))
												oAddin.Description = tmpVar;
													// Ladeverhalten
											else if(oRegKey.KeyName.ToLower().Equals("loadbehavior".ToLower()))
											{
												try
												{
													// The cast unboxes only a boxed int; any other type
													// throws, and the catch sets error. LoadedEachTime2
													// and LoadedEachTime3 are both stored as
													// LoadedEachTime2, so SetAddin later writes that
													// member's number.
													switch((int)oRegKey.KeyValue)
													{
														case (int)Addin.LoadType.NotAvailable:
															oAddin.LoadBehavior = Addin.LoadType.NotAvailable;
															break;
														case (int)Addin.LoadType.IsLoaded:
															oAddin.LoadBehavior = Addin.LoadType.IsLoaded;
															break;
														case (int)Addin.LoadType.LoadedEachTime:
															oAddin.LoadBehavior = Addin.LoadType.LoadedEachTime;
															break;
														case (int)Addin.LoadType.IsNoConnected:
															oAddin.LoadBehavior = Addin.LoadType.IsNoConnected;
															break;
														case (int)Addin.LoadType.LoadedEachTime2:
														case (int)Addin.LoadType.LoadedEachTime3:
															oAddin.LoadBehavior = Addin.LoadType.LoadedEachTime2;
															break;
														case (int)Addin.LoadType.InternalError:
															oAddin.LoadBehavior = Addin.LoadType.InternalError;
															break;
														default:
															oAddin.LoadBehavior = Addin.LoadType.error;
															break;
													}
												}
												catch
												{
													oAddin.LoadBehavior = Addin.LoadType.error;
												}
											}
												// Dateiname eingelesen, Datei muss nicht mehr ausgewertet werden
											else if(oRegKey.KeyName.ToLower().Equals("filename".ToLower()))
												oAddin.FileName = tmpVar;
											else if(oRegKey.KeyName.ToLower().Equals("satellitedllname".ToLower()) && oAddin.FileName == null)
												oAddin.FileName = tmpVar;
										}
									}
									// eine Datei wurde nicht eingelesen, dann versuche per COM Objekt
									if(oAddin.FileName == null)
									{
										// GetAddinViaCOM releases oRegFunctions when it is done,
										// so the next registry read in this loop creates a new
										// helper.
										this.GetAddinViaCOM(ref oAddin, oKey.SubKey);
									}
									// Addin in Auflistung einfügen
									oAddinCol.Add(oAddin);
									if(oColValues != null)
										oColValues.Dispose();
									oColValues = null;
								}
							}
						}
						if(oColKeys != null)
							oColKeys.Dispose();
						oColKeys = null;
					}
				}
			}
			catch(Exception ex)
			{
				_logger.Info("GetAddins", ex);
			}
			finally
			{
				tmpVar = null;
				subKey = null;
				if(oColKeys != null)
					oColKeys.Dispose();
				oColKeys = null;
				if(oColValues != null)
					oColValues.Dispose();
				oColValues = null;
				this.oRegFunctions = null;
				if(OnReadAddins != null) 
					OnReadAddins(oAddinCol);
			}
		}
		#endregion GetAddins

		#region GetAddinViaCOM
		/// <summary>
		/// versucht den Dateinamen über die COM Registry zu finden
		/// </summary>
		private void GetAddinViaCOM(ref Addin addi, string subKey)
		{
			object tmpValue = null;
			string subValue = null;

			if(subKey == null || addi == null)
				return;

			// Uses the last segment of the add-in key as a class name. For
			// ...\Outlook\Addins\My.Addin it reads My.Addin\CLSID in HKEY_CLASSES_ROOT, passing
			// null as the value name. It then reads CLSID\<that value>\InprocServer32 the same way
			// and takes the result as the file name.
			subValue = subKey.Substring(subKey.LastIndexOf('\\')+1)+@"\CLSID";
	
			tmpValue = oRegFunctions.GetRegistryValue(Registry.ClassesRoot, subValue, null);
			// Klasse gefunden
			if(tmpValue != null)
			{
				subValue = @"CLSID\"+tmpValue.ToString()+@"\InprocServer32";
				// bei gefundener Klasse nach Dll suchen
				tmpValue =  oRegFunctions.GetRegistryValue(Registry.ClassesRoot, subValue, null);
				if(tmpValue != null)
				{
					addi.FileName = tmpValue.ToString();
				}
			}
			oRegFunctions = null;
		}
		#endregion GetAddinViaCOM

		#region SetAddin
		/// <summary>
		/// schreibt Addin
		/// </summary>
		internal void SetAddin(Addin addi)
		{
			try
			{
				if(addi == null)
					return;

				// Writes the enum's number as LoadBehavior into the add-in's own key, in whichever
				// hive it was read from.
				oRegFunctions.SetRegistryValue(addi.MainKey, addi.SubKey, "LoadBehavior", (int)addi.LoadBehavior);
			}
			catch(Exception ex)
			{
				_logger.Error("SetAddin", ex);
			}
			finally
			{
				oRegFunctions = null;
				addi = null;
			}
		}
		#endregion SetAddin

		#region DeleteAddin
		/// <summary>
		/// Löscht die Addins (Dateien und Registry)
		/// </summary>
		internal void DeleteAddin(Addin addi)
		{
			string path = null;
			string fname = null;
			RegKeyList oCol = null;

			try
			{
				if(addi == null)
					return;

				// Only entries typed Addin are handled as files. ReadAddins produces COMAddin
				// entries, which take the registry branch: values are exported recursively, and a
				// failed export returns without deleting.
				if(addi.Addintype.Equals("Addin"))
				{
					// Namen ermitteln
					if(addi.FileName.LastIndexOf('\\') != -1)
					{
						// Splits at the last backslash: C:\Tools\my.dll gives path C:\Tools\ and
						// fname my.dll, and a bare name is used whole. The backup copy does not
						// overwrite, so an existing backup of the same name throws and the file is
						// not deleted.
						path = addi.FileName.Substring(0,addi.FileName.LastIndexOf('\\')+1);
						fname = addi.FileName.Substring(path.Length);
					}
					else
						fname = addi.FileName;

					// Ordner Backup ?
					if((bool)Settings.GetValue(_plugin.XmlMainSection,"BackupBeforeDel",true))
						File.Copy(addi.FileName,_backuppath+fname,false);

					// löschen
					oFileFunc.Delete(new string[] {addi.FileName}, (bool)Settings.GetValue(_plugin.XmlMainSection,"DelToRecycleBin",true));
				}
				else
				{
					// Registry Schlüssel verarbeiten
					oCol = oRegFunctions.GetRegistryValues(addi.MainKey, addi.SubKey, true, false);
					// Ordner Backup
					if((bool)Settings.GetValue(_plugin.XmlMainSection,"BackupBeforeDel",true) && !oRegFile.Export(oCol))
						return;
					// löschen
					oRegFunctions.DelRegistrySubKeys(oCol, true);
				}
			}
			catch(Exception e)
			{
				_logger.Error("DeleteAddin",e);
			}
			finally
			{
				// Releases both helpers; a failed export returns through here too, leaving the
				// registry unchanged.
				oRegFile = null;
				oRegFunctions = null;
			}
		}
		#endregion DeleteAddin
		#endregion Add-Ins

		#region EMailKonten
		#region GetEMailKonten
		/// <summary>
		/// E-Mailkonten einlesen
		/// </summary>
		internal void GetEMailKonten()
		{
			// Starts ReadEMailKonten on a new thread; OnReadEMailProfiles carries the result.
			Thread ReadThread = new Thread(new ThreadStart(this.ReadEMailKonten));
			ReadThread.CurrentCulture = ApplicationCulture.GetAppCulture;
			ReadThread.Name = "ReadEMail-Konten";
			ReadThread.Start();
		}
		private void ReadEMailKonten()
		{
			RegKeyList oCol = null;
			RegKeyList oCol2 = null;
			EMailCollection oEvalCol = null;
			EMail oEval = null;
			object retVal = null;
			string ProfileKey = null;

			try
			{
				// Created first, so OnReadEMailProfiles gets an empty collection, not null, on an
				// early return or an error.
				oEvalCol =  new EMailCollection();
				if((oOffReader == null) || (_disposed))
					return;

				// Prüfung Version
				if(oOffReader.Versionshort.Equals("9.0"))
				{
					// Outlook 9.0 keeps its accounts under a fixed Account Manager key. Values
					// there are read as text, while the 10.0 to 12.0 branch below decodes byte
					// arrays.
					ProfileKey = @"Software\Microsoft\Office\Outlook\OMI Account Manager\Accounts";

					// Alle Profilnamen lesen
					oCol = oRegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser, ProfileKey, true, false);
					if(oCol != null)
					{
						// Prüfung alle Profilnamen lesen
						foreach(RegKey oKey in oCol)
						{
							if(_disposed)
								return;
							// Skips the Accounts key itself and keeps only subkeys whose path
							// contains \000. A subkey without an SMTP Display Name is ignored. All
							// 9.0 accounts get the same localized profile label.
							if(oKey.SubKey.Length != ProfileKey.Length && oKey.SubKey.LastIndexOf("\\000") != -1)
							{
								// Lese Namen
								retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "SMTP Display Name");
								if(retVal != null)
								{
									oEval = new EMail();
									oEval.Profile = Language.GetString(50030);
									// MainSubPath
									oEval.MainKey = oKey.MainKey;
									oEval.SubKey = oKey.SubKey;
									oEval.DoBackup = true;
									// Name
									oEval.Name = retVal.ToString();

									// Konto
									retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "Account Name");
									if(retVal != null)
										oEval.Account = retVal.ToString();
									else
										oEval.Account = string.Empty;
										
									// EMail-Adresse
									retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "SMTP Email Address");
									if(retVal != null)
										oEval.EMailAddress = retVal.ToString();
									else
										oEval.EMailAddress = string.Empty;
										
									// POP3-Server
									retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "POP3 Server");
									if(retVal != null)
										oEval.POP3Server = retVal.ToString();
									else
										oEval.POP3Server = string.Empty;
										
									// SMTP-Server
									retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "SMTP Server");
									if(retVal != null)
										oEval.SMTPServer = retVal.ToString();
									else
										oEval.SMTPServer = string.Empty;
										
									oEvalCol.Add(oEval);
								}
							}
						}
						if(oCol != null)
							oCol.Clear();
						oCol = null;
					}
				}
				else if(oOffReader.Versionshort.Equals("10.0")
					|| oOffReader.Versionshort.Equals("11.0")
					|| oOffReader.Versionshort.Equals("12.0"))
				{
					// Profiles live under the Windows NT key on NT systems and under the plain
					// Windows key otherwise; SetStandardProfile and ReadPSTFiles choose the same
					// way.
					if(WinVer.IsNT)
						ProfileKey = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
					else
						ProfileKey = @"Software\Microsoft\Windows Messaging Subsystem\Profiles";

					// Alle Profilnamen lesen
					oCol = oRegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser,ProfileKey, false, false);
					if(oCol != null)
					{
						// Alle Konten der Profile lesen
						foreach(RegKey ProfKey in oCol)
						{
							if(_disposed)
								return;
							// Profile names are read one level deep, and each profile is then
							// walked recursively for account subkeys containing \000. The profile
							// name is the text after ProfileKey and its backslash:
							// ...\Profiles\Outlook gives Outlook.
							if(ProfKey.SubKey.Length != ProfileKey.Length)
							{
								oCol2 = oRegFunctions.GetRegistrySubKeyNamesList(ProfKey.MainKey,ProfKey.SubKey,true, false);
								foreach(RegKey oKey in oCol2)
								{
									if(_disposed)
										return;
									if(oKey.SubKey.LastIndexOf("\\000") != -1)
									{
										// Lese Namen
										retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "Display Name");
										// Display Name is required. The cast to byte[] throws for
										// any other type; the outer catch logs that and ends the
										// whole read with the accounts found so far.
										if(retVal != null)
										{
											oEval = new EMail();
											// Profil
											oEval.Profile = ProfKey.SubKey.Substring(ProfileKey.Length+1);
											// MainSubPath
											oEval.MainKey = oKey.MainKey;
											oEval.SubKey = oKey.SubKey;
											oEval.DoBackup = true;
											// Name
											oEval.Name = RegistryFunctions.ConvertByteArray2Text((byte[])retVal);

											// Konto
											retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "Account Name");
											if(retVal != null)
												oEval.Account = RegistryFunctions.ConvertByteArray2Text((byte[])retVal);
											else
												oEval.Account = string.Empty;
											
											// EMail-Adresse
											retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "Email");
											if(retVal != null)
												oEval.EMailAddress = RegistryFunctions.ConvertByteArray2Text((byte[])retVal);
											else
												oEval.EMailAddress = string.Empty;
											
											// POP3-Server
											retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "POP3 Server");
											if(retVal != null)
												oEval.POP3Server = RegistryFunctions.ConvertByteArray2Text((byte[])retVal);
											else
												oEval.POP3Server = string.Empty;
											
											// SMTP-Server
											retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, "SMTP Server");
											if(retVal != null)
												oEval.SMTPServer = RegistryFunctions.ConvertByteArray2Text((byte[])retVal);
											else
												oEval.SMTPServer = string.Empty;
											
											oEvalCol.Add(oEval);
										}
									}
								}
								if(oCol2 != null)
									oCol2.Clear();
								oCol2 = null;
							}
						}
					}
					// After the accounts, one extra entry is added, even when no account was
					// found. It carries only LoadDefaultProfile and has no name or key set.
					// PickLogonProfile 1 gives false; any other value, or none, gives true.
					retVal = oRegFunctions.GetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Exchange\Client\Options", "PickLogonProfile");
					oEval = new EMail();
					if(retVal != null)
					{
						if(retVal.ToString().Equals("1"))
							oEval.LoadDefaultProfile = false;
						else
							oEval.LoadDefaultProfile = true;
					}
					else
						oEval.LoadDefaultProfile = true;
					oEvalCol.Add(oEval);
				}
			}
			catch(Exception exc)
			{
				this._logger.Info("ReadEMailKonten", exc);
			}
			finally
			{
				if(oCol != null)
					oCol.Clear();
				oCol = null;
				oRegFunctions = null;

				if(OnReadEMailProfiles != null)
					OnReadEMailProfiles(oEvalCol,false);
			}
		}
		#endregion GetEMailKonten

		#region SetProfile
		/// <summary>
		/// Setze Standardprofil
		/// ruft den Eventhandler aus der Profilliste auf
		/// </summary>
		internal void SetStandardProfile(object sender, StringReturnEventArgs e)
		{
			string subKey = null;

			// Wired as an event handler from the profile list; e.Text becomes DefaultProfile under
			// the same profiles key the readers use. There is no catch, so errors reach the event
			// source.
			if(WinVer.IsNT)
				subKey = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
			else
				subKey = @"Software\Microsoft\Windows Messaging Subsystem\Profiles";
			
			oRegFunctions.SetRegistryValue(Registry.CurrentUser,subKey, "DefaultProfile", e.Text);
		}
		#endregion SetProfile

		#region SetOnlyDefaultProfile
		/// <summary>
		/// Schreibe, ob nur das Defaultprofil geladen wird
		/// </summary>
		internal void SetLoadOnlyDefaultProfile(bool Value)
		{
			string subKey = null;

			// Stores text, not a number: true writes 0 and false writes 1, which ReadEMailKonten
			// compares against the string 1.
			subKey = @"Software\Microsoft\Exchange\Client\Options";
			try
			{
				if(Value)
					oRegFunctions.SetRegistryValue(Registry.CurrentUser,subKey, "PickLogonProfile", "0");
				else
					oRegFunctions.SetRegistryValue(Registry.CurrentUser,subKey, "PickLogonProfile", "1");
			}
			catch(Exception e)
			{
				_logger.Warn("SetLoadOnlyDefaultProfile",e);
			}
		}
		#endregion SetLoadOnlyDefaultProfile

		#region ExportEMailKonten
		/// <summary>
		/// Export nach Outlook
		/// </summary>
		/// <param name="emCol"></param>
		/// <param name="exportFilePath"></param>
		internal bool ExportEMailKonten(EMailCollection emCol, string exportFilePath, bool single)
		{
			bool retVal = false;
			RegKeyList oldCol = null;
			RegKeyList newCol = null;
			EMailCollection oEmCol = null;
			String[] profiles = null;
			RegistryFile oRegFile = null;
			string subPath = null;
			string TempFileName = null;

			try
			{
				_logger.Info("ExportEMailKonten ->");

				if(emCol == null || exportFilePath == null)
				{
					return false;
				}
			
				_logger.Debug("Konten: "+emCol.Count);
				_logger.Debug("Exportpfad: "+exportFilePath);
				_logger.Debug("single: "+single);

				// Collects distinct profile names in first-seen order, each new one filling the
				// first empty slot. The array is sized for one profile per account, so accounts in
				// profiles A, B, A give [A, B, null].
				profiles = new string[emCol.Count];
				foreach(EMail Konto in emCol)
				{
					if(Konto != null)
					{
						for(int i=0; i<profiles.Length;i++)
						{
							if(profiles[i] == null)
							{
								profiles[i] = Konto.Profile;
								_logger.Debug(Konto.Profile+" hinzugefügt");
								break;
							}
							else if(profiles[i].Equals(Konto.Profile))
							{
								break;
							}
						}
					}
				}
				_logger.Debug("profiles angelegt");

				for(int i=0; i<profiles.Length;i++)
				{
					// Schleife durchs Profil
					if(profiles[i] != null)
					{
						_logger.Debug("profile: "+profiles[i]);
						// The indexer returns the accounts of one profile; a null result skips
						// that profile.
						oEmCol = emCol[profiles[i]];
						if(oEmCol != null)
							_logger.Debug("Collection mit "+oEmCol.Count+" angelegt");
						else
						{
							_logger.Debug("Collection = null");
							continue;
						}
						if(!single)
						{
							// Whole-profile export. 9.0 uses the first account's key as is. Other
							// versions cut the first account's key at the profile name, so
							// ...\Profiles\Outlook\9375\00000002 with profile Outlook becomes
							// ...\Profiles\Outlook. That subtree is then read recursively.
							if(oOffReader.Versionshort.Equals("9.0"))
								subPath = oEmCol[0].SubKey;
							else
								subPath = oEmCol[0].SubKey.Substring(0,oEmCol[0].SubKey.IndexOf(profiles[i]))+profiles[i];
							_logger.Debug("subkey: "+subPath);
							if(newCol == null)
								newCol = oRegFunctions.GetRegistryValues(oEmCol[0].MainKey, subPath, true, false);
							else
								newCol.AddRange(oRegFunctions.GetRegistryValues(oEmCol[0].MainKey, subPath, true, false));

							_logger.Debug("reg2Col Count: "+newCol.Count);
						}
						else
						{
							// Single mode reads only each account's own key, recursively,
							// collecting into oldCol and then into newCol.
							foreach(EMail TmpKonto in oEmCol)
							{
								// Übertrage Registrypfadwerte ins Stammregistry durch neue Collectionabfrage
								// und Schreibe diese initial in die Exportregistrycollection
								// danach sukzesives anfügen
								if(oldCol == null)
									oldCol = oRegFunctions.GetRegistryValues(TmpKonto.MainKey, TmpKonto.SubKey, true, false);
								else
									oldCol.AddRange(oRegFunctions.GetRegistryValues(TmpKonto.MainKey, TmpKonto.SubKey, true, false));
								_logger.Debug("regCol Count: "+oldCol.Count);
							}
						
							if(newCol == null)
								newCol = oldCol;
							else
								newCol.AddRange(oldCol);
						}

						if(oEmCol != null)
							oEmCol.Clear();
						oEmCol = null;
					}
				}
				_logger.Debug("reg2Col gefüllt");

				if(newCol != null)
				{
					// Writes a plain .reg file to exportFilePath, copies it to ~OColkbkp.tmp in
					// the temp folder, then encrypts the copy back over exportFilePath. The final
					// file holds only ciphertext, and the temp copy is deleted afterwards.
					oRegFile = new RegistryFile(exportFilePath);
					retVal = oRegFile.Export(newCol, true);
					_logger.Debug("exportiert");
					
					if(retVal)
					{
						TempFileName = this.oPCInfo.GetTempPath()+"~OColkbkp.tmp";
						File.Copy(exportFilePath, TempFileName, true);
						_logger.Debug("kopiert");
						
						if(!EncryptData(TempFileName,exportFilePath)) 
							throw new IOException(Language.GetString(50021));
						
						if(File.Exists(TempFileName))
							File.Delete(TempFileName);
					}
				}
			}
			catch(Exception e)
			{
				_logger.Error("DoEMailBackup",e);
			}
			finally
			{
				if(oldCol != null)
					oldCol.Clear();
				oldCol = null;
				if(newCol != null)
					newCol.Clear();
				newCol = null;
				if(oEmCol != null)
					oEmCol.Clear();
				oEmCol = null;
				profiles = null;
				if(oRegFile != null)
					oRegFile.Dispose();
				oRegFile = null;
				this.oRegFunctions = null;
				_logger.Info("ExportEMailKonten <-");
			}

			return retVal;
		}

		/// <summary>
		/// Überladen
		/// </summary>
		/// <param name="emCol"></param>
		/// <param name="exportFilePath"></param>
		internal bool ExportEMailKonten(EMailCollection emCol, string exportFilePath)
		{
			// Exports whole profiles, not single accounts.
			return this.ExportEMailKonten(emCol,exportFilePath,false);
		}
		#endregion ExportEMailKonten

		#region ImportEMailKonten
		/// <summary>
		/// Importiert Registrydatei in Outlook
		/// </summary>
		internal bool ImportEMailKonten(string importFilePath)
		{
			string[] args = null;
			string FilePath = null;

			// Unlike most methods here, this one lets exceptions reach the caller, including those
			// from starting regedit.
			if(!File.Exists(importFilePath))
				throw new FileNotFoundException(Language.GetString(50019),importFilePath);

			// Decrypts into the same temp name ExportEMailKonten uses and imports it with regedit
			// /s, which merges without asking. It then waits for regedit to exit and deletes the
			// plain copy.
			FilePath = this.oPCInfo.GetTempPath()+"~OColkbkp.tmp";

			if(this.DecryptData(importFilePath,FilePath))
			{
				args = new string[2];
				args[0]="/s";
				args[1]=FilePath;

				if(File.Exists(FilePath))
				{
					Process proc = Processing.ProgramStart("regedit.exe", oPCInfo.GetWindowsPath(),args);
					proc.WaitForExit();
					File.Delete(FilePath);
				}
				else
				{
					this._logger.Info(FilePath+" nicht gefunden");
				}
			}
			else
			{
				// A file that cannot be decrypted, such as a plain .reg or one written with other
				// key material, ends here; $ in the message is replaced by the path.
				throw new FormatException(Language.GetString(50031).Replace("$",importFilePath));
			}

			return true;
		}
		#endregion ImportEMailKonten
		#endregion EMailKonten

		#region Journalfunktionen
		#region GetJournal
		/// <summary>
		/// Liest die Journalfunktionen
		/// </summary>
		internal void GetJournal()
		{
			// Starts ReadJournal on its own thread; OnReadJournals carries the result.
			Thread ReadThread = new Thread(new ThreadStart(this.ReadJournal));
			ReadThread.CurrentCulture = ApplicationCulture.GetAppCulture;
			ReadThread.Name = "ReadJournal";
			ReadThread.Start();
		}
		private void ReadJournal()
		{
			object tmpValue = null;
			Journal oJournal = null;
			JournalCollection oJournalCol = null;
			Assembly myAssembly = null;
			Stream myStream = null;
			XmlDocument XmlDoc = null;
			XmlNodeList XmlNodes = null;

			try
			{
				// Created before the disposed check, so listeners get an empty collection on an
				// early return.
				oJournalCol = new JournalCollection();
				if(_disposed)
					return;

				myAssembly = Assembly.GetExecutingAssembly();
				myStream = myAssembly.GetManifestResourceStream( "Evrefen.Outlook.Resources.journals.xml" );

				if( myStream != null )
				{
					XmlDoc = new XmlDocument();
					XmlDoc.Load(myStream);
					
					// The XML lists the journal types per language. Each child's name attribute
					// also names the key under Journaling that supplies the current state.
					XmlNodes = XmlDoc.SelectNodes("//root/"+(string)Settings.GetValue(this._plugin.XmlMainSection,"Language","de")+"/journals");
					foreach (XmlNode xmlNode in XmlNodes[0].ChildNodes)
					{
						if(_disposed)
							return;
						oJournal = new Journal();
						oJournal.Name = xmlNode.Attributes["name"].Value;
					
						// A Description stored in the registry overrides the one from the XML.
						tmpValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser,@"Software\Microsoft\Shared Tools\Outlook\Journaling\"+oJournal.Name,"Description");
						if(tmpValue != null)
							oJournal.Description = tmpValue.ToString();
						else
							oJournal.Description = xmlNode.Attributes["description"].Value;

						// Only AutoJournaled equal to 1 sets UserEntry; other, missing or
						// unreadable values clear it.
						tmpValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser,@"Software\Microsoft\Shared Tools\Outlook\Journaling\"+oJournal.Name,"AutoJournaled");
						if(tmpValue != null)
						{
							try
							{
								if(Convert.ToInt32(tmpValue) == 1)
									oJournal.UserEntry = true;
								else
									oJournal.UserEntry = false;
							}
							catch
							{
								oJournal.UserEntry = false;
							}
						}
						else
							oJournal.UserEntry = false;

						tmpValue = oRegFunctions.GetRegistryValue(Registry.CurrentUser,@"Software\Microsoft\Shared Tools\Outlook\Journaling\"+oJournal.Name,"Enabled");
						if(tmpValue != null)
						{
							try
							{
								// Convert.ToBoolean turns a stored 0 into false and any other
								// number into true; a missing or unconvertible value gives false.
								if(Convert.ToBoolean(tmpValue))
									oJournal.Enabled = true;
								else
									oJournal.Enabled = false;
							}
							catch
							{
								oJournal.Enabled = false;
							}
						}
						else
							oJournal.Enabled = false;

						oJournalCol.Add(oJournal);
					}
					XmlDoc = null;
					myStream.Close();
					myStream = null;
					myAssembly = null;
				}
			}
			catch(Exception exc)
			{
				this._logger.Info("ReadJournal", exc);
			}
			finally
			{
				oRegFunctions = null;
				if(OnReadJournals != null)
					OnReadJournals(oJournalCol);
			}

		}
		#endregion GetJournal

		#region SetJournal
		/// <summary>
		/// Setzt die Journalfunktionen
		/// </summary>
		internal void SetJournal(JournalCollection jourCol)
		{
			// Enabled entries get a 1, and the others lose the value, which ReadJournal reads back
			// as false. Only Enabled is written; UserEntry and Description are not stored.
			if(jourCol == null)
				return;

			foreach(Journal oJournal in jourCol)
			{
				if(oJournal.Enabled)
					oRegFunctions.SetRegistryValue(Registry.CurrentUser,@"Software\Microsoft\Shared Tools\Outlook\Journaling\"+oJournal.Name,"Enabled", 1);
				else
					oRegFunctions.DelRegistryValue(Registry.CurrentUser,@"Software\Microsoft\Shared Tools\Outlook\Journaling\"+oJournal.Name,"Enabled");
			}

		}
		#endregion SetJournal
		#endregion Journalfunktionen

		#region Signatur
		#region De-/Encryption
		private bool EncryptData(string inName, string outName) 
		{
			bool retValue = false;
			System.Security.Cryptography.DES des = new DESCryptoServiceProvider();
			StringBuilder sb = new StringBuilder();
			System.Text.UTF8Encoding encoding =  new System.Text.UTF8Encoding();
			StreamReader rd = null;
			FileStream fsOut = null;
			CryptoStream cs = null;
			byte[] bytes = null;
			string line = null;
		
			try
			{
				// Reads the input as text line by line and appends CRLF after every line,
				// including the last. Any line endings become CRLF, and a file without a final
				// newline gains one.
				using(rd = new StreamReader(inName))
				{
					while ((line = rd.ReadLine()) != null)
					{
						sb.Append(line + "\r\n");
						bytes = encoding.GetBytes(line);
					}
				}
				rd.Close();

				// OpenOrCreate plus SetLength(0) empties an existing file in place, which lets
				// exportFilePath be replaced by the encrypted form of its own copy.
				fsOut = new FileStream(outName,FileMode.OpenOrCreate,FileAccess.Write);
				fsOut.SetLength(0);

				// DESCryptoServiceProvider defaults to CBC with PKCS7 padding, so the output is a
				// whole number of eight-byte blocks, 1 to 8 bytes longer than the UTF-8 text.
				cs = new CryptoStream(fsOut,des.CreateEncryptor(this._deskey, this._desiv),CryptoStreamMode.Write);
 
				bytes = encoding.GetBytes(sb.ToString());
				cs.Write(bytes,0,bytes.Length);
				cs.FlushFinalBlock();
				cs.Close();
 
				fsOut.Close();
				retValue = true;
			}
			catch(Exception e)
			{
				_logger.Info("EncryptData",e);
			}
			finally
			{
				if(cs != null)
					cs.Close();
				if(fsOut != null)
					fsOut.Close();
				// Clear releases the provider's key data. The streams are closed in the try and
				// again here, which matters only when an exception skipped the first close.
				des.Clear();
				des = null;
			}
	 
			return retValue;
		} 

		private bool DecryptData(string inName, string outName) 
		{
			bool retValue = false;
			System.Security.Cryptography.DES des = new DESCryptoServiceProvider();
			FileStream fIn = null;
			FileStream fsOut = null;
			CryptoStream cs = null;

			// Read buffer; its size only sets how many bytes go to the decryptor per step.
			byte[] bytes = new byte[100];
			long rdlen = 0;              
			long totlen = 0;     
			int len = 0;         
			string tmpFile = null;

			try
			{
				// Streams the input in 100-byte reads through a decrypting CryptoStream into
				// outName; the loop ends when the bytes read reach the input's length.
				fIn = new FileStream(inName,FileMode.Open,FileAccess.Read);
				fsOut = new FileStream(outName,FileMode.OpenOrCreate,FileAccess.Write);

				totlen = fIn.Length;    
				cs = new CryptoStream(fsOut,des.CreateDecryptor(this._deskey, this._desiv),CryptoStreamMode.Write);

				while(rdlen < totlen) 
				{   
					len = fIn.Read(bytes,0,100); 
					cs.Write(bytes, 0, len);
					rdlen = rdlen + len;
				}

				// FlushFinalBlock strips the padding. It throws a CryptographicException when the
				// key, IV or data do not match, which is caught below and yields false.
				cs.FlushFinalBlock(); 

				if(cs != null)
					cs.Close();
				des.Clear();
				des = null;

				// The decrypted file is copied to a sibling with 1 appended to its name, then read
				// back line by line and rewritten into outName with WriteLine, so every line ends
				// with the writer's newline. The sibling is deleted afterwards.
				tmpFile = outName+"1";

				File.Copy(outName, tmpFile, true);

				// Überflüssige Nullzeichen entfernen
				StreamReader rd = new StreamReader(tmpFile);
				StreamWriter sw = new StreamWriter(outName,false);

				string line;

				while ((line = rd.ReadLine()) != null)
				{
					sw.WriteLine(line);
				}

				rd.Close();

				if(File.Exists(tmpFile))
					File.Delete(tmpFile);

				sw.Close();
				retValue = true;
			}
			catch(System.Security.Cryptography.CryptographicException ce) 
			{
				_logger.Info("DecryptData",ce);
			}
			catch(Exception e)
			{
				this._logger.Info("DecryptData", e);
			}
			finally 
			{
				if(fsOut != null)
					fsOut.Close();
				if(fIn != null)
					fIn.Close();
			}

			return retValue;
		}
		#endregion De-/Encryption

		#region Get
		/// <summary>
		/// Liest Signaturen ein
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		internal void GetSignatures(object sender, EventArgs e)
		{
			// Has an event-handler signature so it can be wired to a UI event; sender and e are
			// ignored.
			Thread ReadThread = new Thread(new ThreadStart(this.ReadSignatures));
			ReadThread.CurrentCulture = ApplicationCulture.GetAppCulture;
			ReadThread.Name = "ReadSignatures";
			ReadThread.Start();
		}
		private void ReadSignatures()
		{
			string fileName = null;
			string path = null;
			Signature oEval = null;
			SignatureCollection oCol = null;

			try
			{
				// Created first, so listeners get an empty collection when the object is disposed
				// or the Signatures folder does not exist.
				oCol = new SignatureCollection();

				if(_disposed)
					return;

				path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+@"\Microsoft\Signatures\";
				if(!Directory.Exists(path))
					return;

				// Each .rtf in the roaming Signatures folder defines one signature. The .htm and
				// .txt names are derived from it whether or not those files exist: Work.rtf gives
				// Name Work, Work.htm and Work.txt.
				foreach(string file in Directory.GetFiles(path,"*.rtf"))
				{
					if(_disposed)
						return;
					fileName = file.Substring(file.LastIndexOf('\\')+1);
					oEval = new Signature();
					oEval.Name = fileName.Substring(0,fileName.LastIndexOf(".rtf"));
					oEval.RTFFile=fileName;
					oEval.HTMFile=oEval.Name+".htm";
					oEval.TXTFile=oEval.Name+".txt";
					oEval.Path=path;
					oCol.Add(oEval);
				}
			}
			catch(Exception exc)
			{
				this._logger.Info("ReadSignatures", exc);
			}
			finally
			{
				if(OnReadSignatures != null)
					OnReadSignatures(oCol);
			}
		}
		#endregion Get

		#region Export
		internal void ExportSignatures(SignatureCollection signCol, string targetPath)
		{
			// Asks before overwriting only when the .txt file already exists at the target, and No
			// skips that signature. The three copies overwrite and run in the order txt, rtf, htm.
			// A missing source file stops that signature after the earlier copies; the error is
			// logged and the loop goes on.
			foreach(Signature oEval in signCol)
			{
				try
				{
					if(File.Exists(targetPath+'\\'+oEval.TXTFile))
					{
						if( DialogResult.No == MessageBox.Show(Language.GetString(70004).Replace("$", oEval.Name),Language.GetString(20035),MessageBoxButtons.YesNo,MessageBoxIcon.Question) )
							continue;
					}

					File.Copy(oEval.Path+'\\'+oEval.TXTFile, targetPath+'\\'+oEval.TXTFile,true);
					File.Copy(oEval.Path+'\\'+oEval.RTFFile, targetPath+'\\'+oEval.RTFFile,true);
					File.Copy(oEval.Path+'\\'+oEval.HTMFile, targetPath+'\\'+oEval.HTMFile,true);
				}
				catch(Exception exc)
				{
					this._logger.Info("ExportSignature",exc);
				}
			}
		}
		#endregion Export

		#region Import
		internal void ImportSignatures(string[] files)
		{
			string fileName = null;
			string targetPath = null;
			string message = null;

			// The folder is created if missing. Each existing file is copied under its own name,
			// and a name already present prompts with the name minus its extension, where No skips
			// it. Source files that do not exist are skipped without notice.
			targetPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+@"\Microsoft\Signatures\";
			if(!Directory.Exists(targetPath))
			{
				Directory.CreateDirectory(targetPath);
			}

			foreach(string file in files)
			{
				if(File.Exists(file))
				{
					fileName = file.Substring(file.LastIndexOf('\\')+1);
					message = fileName.Substring(0,fileName.LastIndexOf('.'));
					try
					{
						if(File.Exists(targetPath+'\\'+fileName))
						{
							if( DialogResult.No == MessageBox.Show(Language.GetString(70004).Replace("$", message),Language.GetString(20035),MessageBoxButtons.YesNo,MessageBoxIcon.Question) )
								continue;
						}
						File.Copy(file,targetPath+fileName, true);
					}
					catch(Exception exc)
					{
						this._logger.Info("ImportSignature",exc);
					}
				}
			}
		}
		#endregion Import

		#region Delete
		internal void DeleteSignature(SignatureCollection signCol)
		{
			// The setting is read once for the whole batch.
			bool deltoBin = (bool)Settings.GetValue(_plugin.XmlMainSection,"DelToRecycleBin",true);

			foreach(Signature oEval in signCol)
			{
				try
				{
					oFileFunc.Delete(oEval.Path, oEval.TXTFile,deltoBin);
					oFileFunc.Delete(oEval.Path, oEval.RTFFile,deltoBin);
					oFileFunc.Delete(oEval.Path, oEval.HTMFile,deltoBin);
				}
				catch(Exception exc)
				{
					this._logger.Info("DeleteSignature", exc);
				}
			}
			// Runs the read on the calling thread rather than a new one, so OnReadSignatures fires
			// on the caller's thread before this method returns.
			ReadSignatures();
		}
		#endregion Delete
		#endregion Signatur

		#region PST-Dateien
		#region GetPSTFiles
		internal void GetPSTFiles(object sender, EventArgs e)
		{
			// Event-handler signature like GetSignatures; ReadPSTFiles reports through
			// OnReadPSTFile.
			Thread ReadThread = new Thread(new ThreadStart(this.ReadPSTFiles));
			ReadThread.CurrentCulture = ApplicationCulture.GetAppCulture;
			ReadThread.Name = "ReadPSTFiles";
			ReadThread.Start();
		}
		private void ReadPSTFiles()
		{
			RegKeyList oCol = null;
			RegKeyList oCol2 = null;
			PSTFileCollection oEvalCol = null;
			PSTFile oEval = null;
			object retVal = null;
			string ProfileKey = null;
			string version = null;
			// char1 and char2 become the fourth character of the registry value names read below.
			// Their defaults, f and e, stay for any version not listed.
			char char1 = 'f';
			char char2 = 'e';

			try
			{
				_logger.Info("ReadPSTFiles ->");

				oEvalCol =  new PSTFileCollection();
				if(_disposed)
					return;
				if(oOffReader == null || oOffReader.Versionshort == null)
					return;
				if(oOffReader.Versionshort.Equals("8.0"))
					return;

				// 9.0 and 10.0 read 001e6700, 001e3001 and 001e3004. 11.0 reads 001f6700 with
				// 001e3001 and 001e3004. 12.0 reads 001f6700, 001f3001 and 001f3004.
				if(oOffReader.Versionshort.Equals("9.0") || oOffReader.Versionshort.Equals("10.0"))
				{
					char1 = 'e';
				}
				else if(oOffReader.Versionshort.Equals("11.0") || oOffReader.Versionshort.Equals("12.0"))
				{
					char1 = 'f';
					if(oOffReader.Versionshort.Equals("12.0"))
						char2 = 'f';
				}
				
				_logger.Debug(oOffReader.Versionshort+" = "+version);

				if(WinVer.IsNT)
				{
					ProfileKey = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
					_logger.Debug("isNT");
				}
				else
					ProfileKey = @"Software\Microsoft\Windows Messaging Subsystem\Profiles";

				// Alle Profilnamen lesen
				oCol = oRegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser,ProfileKey, false, false);
				if(oCol != null)
				{
					// Alle Konten der Profile lesen
					foreach(RegKey ProfKey in oCol)
					{
						if(_disposed)
							return;
						if(ProfKey.SubKey.Length != ProfileKey.Length)
						{
							oCol2 = oRegFunctions.GetRegistrySubKeyNamesList(ProfKey.MainKey,ProfKey.SubKey,true, false);
							foreach(RegKey oKey in oCol2)
							{
								// Unlike the account read, this keeps only subkeys whose path does
								// not contain \000; a subkey without the file path value is
								// ignored.
								if(oKey.SubKey.LastIndexOf("\\000") == -1)
								{
									// Lese Namen
									retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, string.Format("001{0}6700",char1));
									if(retVal != null)
									{
										oEval = new PSTFile();
										// Profil
										oEval.Profile = ProfKey.SubKey.Substring(ProfileKey.Length+1);
										// MainSubPath
										oEval.DoBackup = false;
							
										_logger.Debug("Profil: "+oEval.Profile);

										// Dateipfad
										if(retVal is byte[])
											oEval.FilePath = RegistryFunctions.ConvertByteArray2Text((byte[])retVal);
										else
											oEval.FilePath = retVal.ToString();

										// The file name is the text after the last backslash. The
										// size comes from the file on disk and is formatted by
										// ConvertFileSize2String.
										_logger.Debug("Filepath: "+oEval.FilePath);

										// Dateiname
										oEval.FileName = oEval.FilePath.Substring(oEval.FilePath.LastIndexOf('\\')+1);
										// Dateigröße
										oEval.FileSize = this.oFileFunc.FileLength(oEval.FilePath);
										// Dateigröße fromatiert
										oEval.FormatedSize = this.ConvertFileSize2String(oEval.FileSize);

										_logger.Debug("Size: "+oEval.FormatedSize);

										// Name
										retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, string.Format("001{0}3001",char2));
										if(retVal != null)
										{
											if(retVal is byte[])
												oEval.Name = RegistryFunctions.ConvertByteArray2Text((byte[])retVal);
											else											
												oEval.Name = retVal.ToString();
										}
										else
											oEval.Name = string.Empty;

										_logger.Debug("Name: "+oEval.Name);

										// Comment
										retVal = oRegFunctions.GetRegistryValue(oKey.MainKey, oKey.SubKey, string.Format("001{0}3004",char2));
										if(retVal != null)
										{
											if(retVal is byte[])
												oEval.Comment = RegistryFunctions.ConvertByteArray2Text((byte[])retVal);
											else											
												oEval.Comment = retVal.ToString();
										}
										else
											oEval.Comment = string.Empty;

										oEvalCol.Add(oEval);
									}
								}
							}
							if(oCol2 != null)
								oCol2.Clear();
							oCol2 = null;
						}
					}
				}
			}
			catch(Exception exc)
			{
				this._logger.Info("ReadPSTFileKonten", exc);
			}
			finally
			{
				if(oCol != null)
					oCol.Clear();
				oCol = null;
				oRegFunctions = null;

				if(OnReadPSTFile != null)
					OnReadPSTFile(oEvalCol);

				this._logger.Info("ReadPSTFiles <-");
			}
		}
		#endregion GetPSTFiles

		#region ExportPSTFiles
		internal void ExportPSTFiles(PSTFileCollection pstCol, string targetPath, IntPtr handle)
		{
			string[] source = null;
			string[] target = null;

			try
			{
				_logger.Info("ExportPSTFiles ->");

				// Appends a backslash when the last character is not one: D:\Backup becomes
				// D:\Backup\, and D:\Backup\ stays as it is. An empty path stays empty, because -1
				// is not below -1.
				if (targetPath.LastIndexOf('\\') < (targetPath.Length - 1))
					targetPath += '\\';

				// One shell copy handles all files. Source and target arrays are parallel, each
				// PST keeps its file name in the target folder, and the window handle is passed as
				// the operation's owner.
				ShellFileOperation op = new ShellFileOperation();
				source = new string[pstCol.Count];
				target = new string[pstCol.Count];
				for(int i = 0; i < pstCol.Count; i++)
				{
					_logger.Debug("Quelldatei: "+pstCol[i].FilePath);
					source[i] = pstCol[i].FilePath;
					target[i] = targetPath+pstCol[i].FileName;
					_logger.Debug("Zieldatei: "+target[i]);
				}
				
				_logger.Debug("Shellvorbereitung");
				op.Operation = ShellFileOperation.FileOperations.FO_COPY;
				op.OwnerWindow = handle;
				op.SourceFiles = source;
				op.DestFiles = target;
				
				_logger.Debug("Shellaufruf");
				op.DoOperation();
			}
			catch(Exception exc)
			{
				this._logger.Error("ExportPSTFiles", exc);
			}
			finally
			{
				_logger.Info("ExportPSTFiles <-");
			}
		}
		#endregion ExportPSTFiles

		#region ImportPSTFiles
		internal string[] ImportPSTFiles(PSTFileCollection pstCol, string[] sourceFiles, IntPtr handle)
		{
			string fileName = null;
			string[] target = null;
			string[] tmpFiles = null;
			string source = null;
			string tmpSource = null;
			string tmpTarget = null;
			bool retVal = false;

			try
			{
				_logger.Info("ImportPSTFiles ->");
				_logger.Debug("Quelldateien: "+sourceFiles.Length);

				// Each source file is matched case-insensitively by file name against the known
				// PST files, taking the first match only. For example, E:\a.pst with a known A.PST
				// at C:\Data\a.pst is copied to C:\Data\a.pst, while E:\x.pst with no match is
				// returned to the caller.
				foreach(string file in sourceFiles)
				{
					if(file != null)
					{
						retVal = false;
						fileName = file.Substring(file.LastIndexOf('\\')+1);
						for(int i = 0; i < pstCol.Count; i++)
						{
							if(pstCol[i] != null)
							if((pstCol[i].FileName != null) && (pstCol[i].FileName.ToLower().Equals(fileName.ToLower())))
							{
								_logger.Debug("Quelldatei: "+file);
								// Matched pairs are gathered as semicolon-joined strings and split
								// into parallel arrays below, so entry n of the sources pairs with
								// entry n of the targets.
								if(tmpSource != null)
								{
									tmpSource += ';';
									tmpTarget += ';';
								}
								tmpSource += file;
								tmpTarget += pstCol[i].FilePath;
								_logger.Debug("Zieldatei: "+tmpTarget+" in Profil "+pstCol[i].Profile);
								retVal = true;
								break;
							}
						}
						if(!retVal)
						{
							_logger.Debug(file+" ohne Profil");
							if(source != null)
								source += ';';
							source += file;
						}
					}
				}
				sourceFiles = null;
				ShellFileOperation op = new ShellFileOperation();

				if(tmpSource != null)
					sourceFiles = tmpSource.Split(';');
				if(tmpTarget != null)
					target = tmpTarget.Split(';');
				if(source != null)
					tmpFiles = source.Split(';');

				if(sourceFiles != null)
				{
					_logger.Debug("Shellvorbereitung");

					op.Operation = ShellFileOperation.FileOperations.FO_COPY;
					op.OwnerWindow = handle;
					op.SourceFiles = sourceFiles;
					op.DestFiles = target;

					_logger.Debug("Shellaufruf");
				
					op.DoOperation();
				}
			}
			catch(Exception exc)
			{
				this._logger.Error("ImportPSTFiles", exc);
			}
			_logger.Info("ImportPSTFiles <-");

			// Returns the unmatched files, or null when every file matched.
			return tmpFiles;
		}

		internal bool ImportPSTFiles(string targetPath, string[] sourceFiles, IntPtr handle)
		{
			string fileName = null;
			bool retVal = true;
			string[] target = null;

			try
			{
				_logger.Info("ImportPSTFiles 2 ->");

				// Same trailing-backslash rule as ExportPSTFiles. A null sourceFiles returns
				// false.
				if(targetPath.LastIndexOf('\\') < (targetPath.Length-1))
					targetPath += '\\';

				if(sourceFiles == null)
					return false;

				// Targets run parallel to the sources; a null source leaves a null target, which
				// the final check skips.
				target = new string[sourceFiles.Length];

				for(int i = 0; i < sourceFiles.Length; i++)
				{
					if(sourceFiles[i] != null)
					{
						_logger.Debug("Quelldatei: "+sourceFiles[i]);
						fileName = sourceFiles[i].Substring(sourceFiles[i].LastIndexOf('\\')+1);
						target[i] = targetPath+fileName;
						_logger.Debug("Zieldatei: "+target[i]);
					}
				}
				ShellFileOperation op = new ShellFileOperation();

				_logger.Debug("Shellvorbereitung");

				op.Operation = ShellFileOperation.FileOperations.FO_COPY;
				op.OwnerWindow = handle;
				op.SourceFiles = sourceFiles;
				op.DestFiles = target;

				_logger.Debug("Shellaufruf");
				
				op.DoOperation();

				// After the copy, the result turns false if any expected target file is missing.
				for(int i = 0; i < target.Length; i++)
				{
					if(target[i] != null && !File.Exists(target[i]))
						retVal = false;
				}
				
			}
			catch(Exception exc)
			{
				this._logger.Error("ImportPSTFiles 2", exc);
			}
			_logger.Info("ImportPSTFiles 2 <-");

			return retVal;
		}
		#endregion ImportPSTFiles

		#region StartPSTRepairTool
		internal void StartPSTRepairTool(object sender, EventArgs e)
		{
			string path = null;
			RegKeyList oCol = null;
			bool retVal = false;
			object oValue = null;

			try
			{
				_logger.Info("StartPSTRepairTool ->");

				if(oOffReader != null)
				{
					// Picks the folder by version and OS, with the installed UI culture's LCID in
					// the path: LCID 1033 on NT with 9.0 gives ...\System\MAPI\1033\NT\. Other
					// versions use the Office install path, and a null reader leaves path null.
					if(oOffReader.Versionshort == "9.0" && WinVer.IsNT)
					{
						path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)+"\\System\\MAPI\\"+System.Globalization.CultureInfo.InstalledUICulture.LCID+"\\NT\\";
					}
					else if(oOffReader.Versionshort == "9.0" && !WinVer.IsNT)
					{
						path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)+"\\System\\MAPI\\"+System.Globalization.CultureInfo.InstalledUICulture.LCID+"\\95\\";
					}
					else if(oOffReader.Versionshort == "10.0")
					{
						path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)+"\\System\\MAPI\\"+System.Globalization.CultureInfo.InstalledUICulture.LCID+"\\";
					}
					else if(oOffReader.Versionshort == "11.0")
					{
						path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)+"\\System\\MSMAPI\\"+System.Globalization.CultureInfo.InstalledUICulture.LCID+"\\";
					}
					else
						path = oOffReader.Installpath;
				}

				_logger.Debug("Ordner: "+path);

				// Ordner im Programm
				if(File.Exists(path+AppProperties.PSTREPAIRTOOL))
				{
					Processing.ProgramStart(AppProperties.PSTREPAIRTOOL, path);
				}
				else
				{
					// nach Ordner in der Registry suchen
					_logger.Debug("Ordner aus Registry lesen");
					// NT fallback: the first SharedDlls value name that contains the tool name,
					// compared case-insensitively, is taken as the tool's full path. Elsewhere,
					// the folder comes from the scanpst.hlp entry under Windows\Help, with a
					// backslash added when needed.
					if(WinVer.IsNT)
					{
						_logger.Debug("IsNT");
						oCol = oRegFunctions.GetRegistryValues(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDlls", false, false);
						foreach(RegKey oKey in oCol)
						{
							if(oKey.KeyName != null && oKey.KeyName.ToLower().IndexOf(AppProperties.PSTREPAIRTOOL.ToLower()) != -1)
							{
								path = oKey.KeyName;
								_logger.Debug("ToolPath: "+path);
								retVal = true;
								break;
							}
						}
					}
					else
					{
						_logger.Debug("Is not NT");
						oValue = oRegFunctions.GetRegistryValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\Help", "scanpst.hlp");
						if(oValue != null)
						{
							path = oValue.ToString();
							_logger.Debug("Path from Registry: "+path);
							if(path.LastIndexOf('\\') < (path.Length - 1))
								path += '\\';
							path = path+AppProperties.PSTREPAIRTOOL;
							_logger.Debug("ToolPath: "+path);
							if(File.Exists(path))
								retVal = true;
						}
					}

					// When neither fallback finds the tool, the FileNotFoundException is caught
					// below and only logged as a warning, so the caller sees no error.
					if(!retVal)
						throw new FileNotFoundException(Language.GetString(80011), AppProperties.PSTREPAIRTOOL);
					
					_logger.Debug("Tool found -> now start it");
					Processing.ProgramStart(path);
				}
			}
			catch(FileNotFoundException fe)
			{
				this._logger.Warn("StartPSTRepairTool", fe);
			}
			catch(Exception ex)
			{
				this._logger.Info("StartPSTRepairTool", ex);
			}
			finally
			{
				if(oCol != null)
					oCol.Dispose();
				oCol = null;
				_logger.Info("StartPSTRepairTool <-");
			}
		}
		#endregion StartPSTRepairTool
		#endregion PST-Dateien

		#region private Methoden

		internal string ConvertFileSize2String(long fileSize)
		{
			string retVal = null;

			try
			{
				// Thresholds are in bytes. Below 100 shows 0 KB and 100 to 999 shows 1 KB. Up to
				// 9,999,999 divides by 1024, so 5,000,000 gives 4882 KB. Larger sizes divide by
				// 1,024,000, so 52,428,800 gives 51 MB. Integer division truncates, and a negative
				// size shows 0 KB.
				if(fileSize < 100)
					retVal = "0 KB";
				else if(fileSize < 1000)
					retVal = "1 KB";
				else if(fileSize < 10000000)
				{
					fileSize = fileSize /1024;
					retVal = fileSize.ToString("d")+" KB";
				}
				else
				{
					fileSize = fileSize / 1024000;
					retVal = fileSize.ToString("d")+" MB";
				}

			}
			catch(Exception exc)
			{
				this._logger.Info("GetFormatedFileSize", exc);
			}

			return retVal;
		}
		#endregion private Methoden
		#endregion Methods
		#endregion Methoden
	}
	#endregion AppProperties

}
