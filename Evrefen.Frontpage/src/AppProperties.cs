/*
 * Reads and changes the FrontPage settings kept in the registry: the default folders, the counts
 * in the Resiliency lists, and the COM add-ins. It can also start MsiExec for a reinstall. The
 * read operations (GetSecurity, GetFolders, GetAddins) each start a named background thread with
 * the application culture. They hand back their result only through an event raised in a finally
 * block, so a subscriber is notified even after an exception or early return. Write and delete
 * operations run on the caller's thread. Registry helpers are created lazily by properties and
 * released by assigning null afterwards, so the next access builds a fresh instance. Repair and
 * registry-based add-in deletion can first export the affected keys to a .reg backup, depending on
 * the BackupBeforeDel setting.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using Microsoft.Win32;

using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;

using Evrefen.IPlug;

using Evrefen.Common;
using Evrefen.OffCommon.Data;
using Evrefen.OfficeReader;
using Evrefen.Common.Settings;
using Evrefen.Common.RessourcenManagement;

namespace Evrefen.Frontpage
{
	/// <summary>
	/// Klasse zum Lesen und Ändern der Frontpage-Einstellungen
	/// </summary>
	internal class AppProperties : IDisposable
	{
		#region Variablen
		/// <summary>
		/// These events are raised on the worker thread started by the matching Get method, not on
		/// the caller's thread. Handlers must marshal to a UI thread themselves if needed.
		/// </summary>
		internal event FoldersHandler OnReadFolders;
		internal event AddinsHandler OnReadAddins;
		internal event SecurityDataHandler OnReadSecurity;

		/// <summary>
		/// Prefix for the .reg backup files produced through oRegFile.
		/// </summary>
		private const string BACKUP_PRE_FILENAME	=	"Frontpage_";

		private Log					_logger;
		private RegistryFunctions	_regfunc;
		private RegistryFile		_regfile;
		private OfficeReader.OfficeReader		_offreader;
		private FileFunctions		_filefunctions;

		/// <summary>
		/// Registry path below HKEY_CURRENT_USER for the FrontPage settings. Most operations return
		/// early without touching the registry when it is null.
		/// </summary>
		private string	_appregdatapath;
		private	string	_backuppath;

		private Plugin		_plugin;
		private GetWindowsVersion _winver;

		private	bool	_disposed;
		#endregion


		#region Properties
		/// <summary>
		/// Lazy getter. Assigning null disposes the current helper and suppresses its finalizer, so
		/// the code nulls it at the end of operations and the next access creates a new instance.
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
				if (value == null && _regfunc != null)
				{
					_regfunc.Dispose();
					GC.SuppressFinalize(_regfunc);
				}
				_regfunc = value;
			}
		}
		/// <summary>
		/// Built with the backup directory and a freshly generated BackupFile name, so every newly
		/// created instance writes to a new random file name.
		/// </summary>
		private RegistryFile	oRegFile
		{
			get 
			{
				if (_regfile == null)
				{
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
		private Evrefen.OfficeReader.OfficeReader	oOffReader
		{
			get			{	return _offreader;					}
		}

		private FileFunctions	oFileFunc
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
				if (value == null && _filefunctions != null)		_filefunctions.Dispose();
				_filefunctions = value;
			}
		}

		/// <summary>
		/// Returns a new name on every read, using a new Random and a seven-digit number from
		/// 1000000 to 9999998, e.g. "Frontpage_4821937.reg".
		/// </summary>
		private string	BackupFile
		{
			get
			{
				Random random = new Random();
				return BACKUP_PRE_FILENAME + random.Next(1000000, 9999999) + ".reg";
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

		#region PublicFunctions
		/// <summary>
		/// Only stores its arguments; nothing touches the registry until an operation is called.
		/// offReader may be null, which ReadSecurity checks.
		/// </summary>
		internal AppProperties(string appRegDataPath, string backupPath, Plugin plugin, OfficeReader.OfficeReader offReader)
		{
			_logger				=	LogManager.GetLogger(this.GetType());

			_appregdatapath		=	appRegDataPath;
			_backuppath			=	backupPath;

			_plugin				=	plugin;
			_offreader			=	offReader;
		}

		/// <summary>
		/// The finalizer runs the same Dispose, which only sets the flag and drops or disposes
		/// helpers.
		/// </summary>
		~AppProperties()
		{
			Dispose();
		}

		/// <summary>
		/// Sets the flag that ReadSecurity checks, and releases the helpers through their property
		/// setters, which dispose them.
		/// </summary>
		public void Dispose()
		{
			_disposed			=	true;
			oRegFunctions		=	null;
			_offreader			=	null;
			oFileFunc			=	null;
		}
		internal void GetSecurity()
		{
			// Fire-and-forget: the method returns at once, and the result arrives only through
			// OnReadSecurity.
			Thread thrFunc	=	new Thread(new ThreadStart(ReadSecurity));
			thrFunc.CurrentCulture	=	ApplicationCulture.GetAppCulture;
			thrFunc.Name			=	"ReadFpgSecurity";
			thrFunc.Start();
		}
		private void ReadSecurity()
		{
			SecurityDatas	secDats	=	null;
			RegKeyCollection	regCol	=	null;

			try
			{
				// On these early returns the event still fires from finally. It receives null
				// here, or a SecurityDatas holding only VersionShort after the next check.
				if (_disposed || oOffReader == null)			return;

				secDats		=	new SecurityDatas();
				secDats.VersionShort			=	oOffReader.Versionshort;
				if (_appregdatapath == null)						return;


				#region Frontpage 2002, 2003
				// Only the version strings "10.0" and "11.0" are handled. For any other version
				// the result carries just VersionShort, with the counts left at their defaults.
				if (oOffReader.Versionshort.Equals("10.0") || oOffReader.Versionshort.Equals("11.0"))
				{
					#region DisabledItems
					regCol	=	oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DisabledItems", true);
					// Collections with two or fewer entries count as zero. Otherwise the count is
					// reduced by two, e.g. five entries give 3.
					if (regCol != null && regCol.Count > 2)
					{
						secDats.DisabledItems	=	(byte)(regCol.Count - 2);
					}
					else
					{
						secDats.DisabledItems	=	0;
					}
					_logger.Debug(secDats.DisabledItems + " deaktivierte Elemente");
					#endregion
					#region DocumentRecovery

					regCol	=	oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\DocumentRecovery", true);
					if (regCol != null && regCol.Count > 2)
					{
						secDats.DocumentRecovery		=	(byte)(regCol.Count - 2);
					}
					else
					{
						secDats.DocumentRecovery		=	0;
					}
					_logger.Debug(secDats.DocumentRecovery + " DocumentRecovery");

					#endregion
					#region StartupItems
					regCol	=	oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + "\\Resiliency\\StartupItems", true);
					if (regCol != null && regCol.Count > 2)
					{
						secDats.StartupItems	=	(byte)(regCol.Count - 2);
					}
					else
					{
						secDats.StartupItems	=	0;
					}
					#endregion
				}
				#endregion

			}
			catch(Exception exc)
			{
				_logger.Info("GetSecurity", exc);
			}
			finally
			{
				oRegFunctions	=	null;

				// Always raised, so callers waiting for the event are released even when reading
				// failed.
				if (OnReadSecurity != null)			OnReadSecurity(secDats);
			}
		}

		internal void GetFolders()
		{
			Thread thrFunc	=	new Thread(new ThreadStart(ReadFolders));
			thrFunc.CurrentCulture	=	ApplicationCulture.GetAppCulture;
			thrFunc.Name			=	"ReadFpgFolders";
			thrFunc.Start();
		}

		/// <summary>
		/// Builds two folder entries for versions 10.0 and 11.0. Any other version yields an empty
		/// collection.
		/// </summary>
		private void ReadFolders()
		{
			FolderCollection	foCol	=	null;
			Folder				fol		=	null;
			object				errStr	=	null;

			try
			{
				foCol	=	new FolderCollection();

				if (_appregdatapath == null)		return;

				#region FrontPage 2002, 2003
				if (oOffReader.Versionshort.Equals("10.0") || oOffReader.Versionshort.Equals("11.0"))
				{
					fol				=	new Folder();
					fol.MainKey		=	Registry.CurrentUser;
					fol.SubKey		=	_appregdatapath + @"\Explorer\Settings";
					fol.ValueName	=	"DefaultWebName";
					fol.Title		=	Language.GetString(30005);
					if (_appregdatapath != null)
					{
						// A null result is treated as "not set". It falls back to the "Meine
						// Websites" directory inside the user's Personal folder.
						errStr	=	oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
						if (errStr == null)
						{
							errStr	=	Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Meine Websites";
						}
						fol.FolderPath	=	errStr.ToString();
					}
					else	fol.FolderPath	=	string.Empty;
					foCol.Add(fol);
					
					fol				=	new Folder();
					fol.MainKey		=	Registry.CurrentUser;
					fol.SubKey	=	_appregdatapath + @"\Editor\ASP.Net";
					fol.ValueName	=	null;
					fol.Title		=	Language.GetString(30009);

					if (_appregdatapath != null)
					{
						// The value name is null for this entry, and a missing value becomes an
						// empty path instead of a default folder.
						errStr	=	oRegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
						if (errStr == null)
						{
							errStr	=	string.Empty;
						}
						fol.FolderPath	=	errStr.ToString();
					}
					else fol.FolderPath	=	string.Empty;
					foCol.Add(fol);
				}
				#endregion
			}
			catch (Exception exc)
			{
				_logger.Info("GetFolders", exc);
			}
			finally
			{
				oRegFunctions	=	null;
				if (OnReadFolders != null)			OnReadFolders(foCol);
			}
		}

		/// <summary>
		/// Writes each folder's path back to the key and value name it was read from. Entries with
		/// a null MainKey are skipped, and the first exception stops the remaining writes.
		/// </summary>
		internal void SetFolders(FolderCollection folderCol)
		{
			try
			{
				foreach(Folder fol in folderCol)
				{
					if (fol.MainKey != null)	oRegFunctions.SetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName, fol.FolderPath);
				}
			}
			catch (Exception exc)
			{
				_logger.Error("SetFolders", exc);
			}
			finally
			{
				oRegFunctions	=	null;
			}
		}

		/// <summary>
		/// Returns true as soon as any one deletion has been performed. If a later deletion throws,
		/// the earlier true is kept, e.g. DisabledItems succeeds, DocumentRecovery throws, and the
		/// result is still true. No backup is taken here.
		/// </summary>
		internal bool SetDisabledElements(bool disabledItems, bool documentRecovery, bool startupItems)
		{
			bool retVal	=	false;

			try
			{
				_logger.Info("SetDisabledElements ->");
				if (_appregdatapath == null)			return	retVal;

				#region Frontpage 2002, 2003
				if ((disabledItems))
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DisabledItems", true);
					retVal	=	true;
					_logger.Debug("Deaktivierten Elemente gelöscht" + _appregdatapath + @"\Resiliency\DisabledItems");
				}
				if ((documentRecovery))
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\DocumentRecovery", true);
					retVal	=	true;
					_logger.Debug("Zuwiederherstellende Dokumente gelöscht" + _appregdatapath + @"\Resiliency\DocumentRecovery");
				}
				if ((startupItems))
				{
					oRegFunctions.DelRegistrySubKeys(Registry.CurrentUser, _appregdatapath + @"\Resiliency\StartupItems", true);
					retVal	=	true;
					_logger.Debug("Autostart Elemente gelöscht" + _appregdatapath + @"\Resiliency\StartupItems");
				}
				#endregion
			}
			catch (Exception exc)
			{
				_logger.Warn("SetDisabledElements", exc);
			}
			finally
			{
				oRegFunctions	=	null;
				_logger.Info("SetDisabledElements <-");
			}

			return retVal;
		}
		/// <summary>
		/// factorySettings takes the whole application key and deletes subkeys. Otherwise only the
		/// Explorer and/or Editor keys are collected into one collection, and only their values are
		/// deleted.
		/// </summary>
		internal bool Repair(bool explorer, bool editor, bool factorySettings)
		{
			bool	retVal	=	false;
			RegKeyCollection	regCol	=	null;
			try
			{
				_logger.Info("Repair ->");
				if (_appregdatapath == null)						return retVal;

				if (factorySettings)
				{
					regCol	=	oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath, true);
				}
				else
				{
					if ((explorer))		regCol	=	oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Explorer", true);
					if ((editor))
					{
						if (regCol == null)		regCol	=	oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Editor", true);
						else					regCol.AddCollection(oRegFunctions.GetRegistryValues(Registry.CurrentUser, _appregdatapath + @"\Editor", true));
					}
				}

				// Starts as true so that deletion proceeds when no backup is requested. A
				// requested backup replaces it with the export result.
				retVal		=	true;
				// When a backup is requested, deletion runs only after Export reports success, so a
				// failed backup leaves the registry untouched.
				if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))	retVal	=	oRegFile.Export(regCol);

				if (retVal && factorySettings != false)		oRegFunctions.DelRegistrySubKeys(regCol, true);
				else if (retVal)		oRegFunctions.DelRegistryValue(regCol);
			}
			catch (Exception exc)
			{
				_logger.Info("Repair", exc);
				retVal	=	false;
			}
			finally
			{
				if (oRegFile != null)		oRegFile	=	null;
				oRegFile	=	null;
				// The collected keys are disposed on every path, including after an exception.
				if (regCol != null)						regCol.Dispose();
				regCol	=	null;
				oRegFunctions	=	null;
				_logger.Info("Repair <-");
			}
			return retVal;
		}

		/// <summary>
		/// Launches MsiExec with one of two option strings: the one without the trailing "s" when
		/// user settings are to be deleted. The second argument is the FrontPage install GUID found
		/// for displayVersion.
		/// </summary>
		internal bool RegisterNew(bool	delUserSettings, string displayVersion)
		{
			bool		retVal	=	false;
			string[]	param	=	null;
			Processing	proc	=	null;

			try
			{
				proc	=	new Processing();
				param	=	new string[2];
				if (delUserSettings)			param[0] = "/fedcum";
				else							param[0] = "/fedcums";

				param[1]	=	oOffReader.FindInstallGUID(OfficeReader.OfficeReader.OfficeProducts.Frontpage, displayVersion);
				_logger.Debug("Parameter[1]=" + param[1]);
				// A null or empty GUID goes to the else branch. It throws a NullReferenceException
				// with a localized message, which is caught and logged, so the caller just sees
				// false.
				if (param[1] != null && param[1] != "")
				{
					proc.ProgramStart(
						"MsiExec.exe", 
						Environment.SystemDirectory, 
						param);
					// True means ProgramStart returned without throwing.
					retVal	=	true;
					_logger.Debug("Erkennen und Reparieren ausgeführt");

				}
				else
				{
					_logger.Debug("Guid wurde nicht gefunden");
					throw new NullReferenceException(Evrefen.Common.Language.GetString(20029));
				}
			}
			catch (NullReferenceException nExc)
			{
				_logger.Error("RegisterNew", nExc);
			}
			catch (Exception exc)
			{
				_logger.Error("RegisterNew", exc);
			}
			finally
			{
				if (proc != null)			proc.Dispose();
				proc	=	null;

				param	=	null;
			}
			return retVal;
		}
		internal void GetAddins()
		{
			Thread thrFunc	=	new Thread(new ThreadStart(ReadAddins));
			thrFunc.CurrentCulture	=	ApplicationCulture.GetAppCulture;
			thrFunc.Name			=	"ReadFpgAddins";
			thrFunc.Start();
		}

		/// <summary>
		/// Merges the add-in subkeys from HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE, then builds one
		/// Addin of type "COMAddin" from each subkey that has at least one value.
		/// </summary>
		private void ReadAddins()
		{
			Addin				addi	=	null;
			AddinCollection		addiCol	=	null;
			string				objStr	=	null;
			string				subKey	=	null;
			RegKeyCollection	regKeyCol	=	null;
			RegKeyCollection	regKeyValCol	=	null;


			try
			{
				addiCol	=	new AddinCollection();
				if (oOffReader.Versionshort == null)			return;

				#region Frontpage 2002, 2003
				if (oOffReader.Versionshort.Equals("10.0") || oOffReader.Versionshort.Equals("11.0"))
				{
					subKey		=	@"Software\Microsoft\Office\Frontpage\Addins";
					regKeyCol	=	oRegFunctions.GetRegistrySubKeyNames(Registry.CurrentUser, subKey, true);
					if (regKeyCol == null)		regKeyCol	=	oRegFunctions.GetRegistrySubKeyNames(Registry.LocalMachine, subKey, true);
					else						regKeyCol.AddCollection(oRegFunctions.GetRegistrySubKeyNames(Registry.LocalMachine, subKey, true));
					if (regKeyCol != null && regKeyCol.Count > 0)
					{
						foreach(RegKey key in regKeyCol)
						{
							// Skips the entry for the Addins key itself, compared
							// case-insensitively, so only real add-in subkeys are read.
							if (!key.SubKey.ToLower().Equals(subKey.ToLower()))
							{
								regKeyValCol	=	oRegFunctions.GetRegistryValues(key.MainKey, key.SubKey, false);
							
								if (regKeyValCol != null && regKeyValCol.Count != 0)
								{
									addi				=	new Addin();
									addi.Addintype		=	"COMAddin";
									foreach(RegKey keyVal in regKeyValCol)
									{
										if (keyVal.KeyName != null)
										{
											if (keyVal.KeyValue == null)
											{
												objStr	=	string.Empty;
											}
											else objStr	=	keyVal.KeyValue.ToString();
										
											addi.MainKey	=	keyVal.MainKey;
											addi.SubKey		=	keyVal.SubKey;
										
											// Value names are matched case-insensitively. Unknown
											// names are ignored, but they still set MainKey and
											// SubKey.
											if (keyVal.KeyName.ToLower().Equals("friendlyname".ToLower()))			addi.FriendlyName	=	objStr;
											else if (keyVal.KeyName.ToLower().Equals("description".ToLower()))		addi.Description	=	objStr;
											else if (keyVal.KeyName.ToLower().Equals("loadbehavior".ToLower()))
											{
												try
												{
													// The unboxing cast throws when the value is not a
													// boxed int, e.g. a string. The catch then maps it
													// to NotSupported. Both 8 and 9 map to
													// ConnectedOnDemand.
													switch((int)keyVal.KeyValue)
													{
														case 0:
															addi.LoadBehavior	=	Addin.LoadType.ConnectedNoLoad;
															break;
														case 1:
															addi.LoadBehavior	=	Addin.LoadType.Connected;
															break;
														case 2:
															addi.LoadBehavior	=	Addin.LoadType.Deactivated;
															break;
														case 3:
															addi.LoadBehavior	=	Addin.LoadType.ConnectedAtStartup;
															break;
														case 8:
															addi.LoadBehavior	=	Addin.LoadType.ConnectedOnDemand;
															break;
														case 9:
															addi.LoadBehavior	=	Addin.LoadType.ConnectedOnDemand;
															break;
														case 16:
															addi.LoadBehavior	=	Addin.LoadType.ConnectedFirstRun;
															break;
														default:
															addi.LoadBehavior	=	Addin.LoadType.NotSupported;
															break;
													}
												}
												catch
												{
													addi.LoadBehavior	=	Addin.LoadType.NotSupported;
												}
											}
											else if (keyVal.KeyName.ToLower().Equals("filename".ToLower()))			addi.FileName	=	objStr;
											else if (keyVal.KeyName.ToLower().Equals("satellitedllname".ToLower()) && addi.FileName == null)			addi.FileName	=	objStr;
										}
									}
									// When no file name is found among the values, it is resolved
									// through the COM registration instead.
									if (addi.FileName == null)			GetAddinViaCOM(ref addi, key.SubKey);

									addiCol.Add(addi);
								}
							}
						}
					}
				}
				#endregion
			}
			catch (Exception exc)
			{
				_logger.Info("GetAddins", exc);
			}
			finally
			{
				subKey		=	null;
				objStr		=	null;

				if (regKeyCol != null)									regKeyCol.Dispose();
				regKeyCol		=	null;
				if (regKeyValCol != null)								regKeyValCol.Dispose();
				regKeyValCol	=	null;
				oRegFunctions	=	null;

				if (OnReadAddins != null)			OnReadAddins(addiCol);
			}
		}

		/// <summary>
		/// Takes the last segment of the add-in key as a ProgID. For "...\Addins\Foo.Connect" it
		/// reads HKCR\Foo.Connect\CLSID, then HKCR\CLSID\{that value}\InprocServer32. FileName is
		/// left unchanged if either lookup returns null.
		/// </summary>
		private void GetAddinViaCOM(ref Addin addi, string subKey)
		{
			object	objStr = null;
			string	subStr = null;

			if (subKey == null || addi == null)		return;

			subStr	=	subKey.Substring(subKey.LastIndexOf('\\') + 1) + @"\CLSID";
			objStr	=	oRegFunctions.GetRegistryValue(Registry.ClassesRoot, subStr, null);
			if (objStr != null)
			{
				subStr	=	@"CLSID\" + objStr.ToString() + @"\InprocServer32";
				objStr	=	oRegFunctions.GetRegistryValue(Registry.ClassesRoot, subStr, null);
				if (objStr != null)
				{
					addi.FileName	=	objStr.ToString();
				}
			}
			oRegFunctions	=	null;
		}

		internal void SetAddin(Addin addi)
		{
			try
			{
				if (addi == null)	return;

				// Writes the integer value of the LoadBehavior enum to the same key the add-in was
				// read from.
				oRegFunctions.SetRegistryValue(addi.MainKey, addi.SubKey, "LoadBehavior", (int)addi.LoadBehavior);
			}
			catch (Exception exc)
			{
				_logger.Error("SetAddin", exc);
			}
			finally
			{
				oRegFunctions	=	null;
				addi			=	null;
			}
		}

		internal void DeleteAddin(Addin addi)
		{
			string				path	=	null;
			string				file	=	null;
			RegKeyCollection	regKeyCol	=	null;


			try
			{
				if (addi == null)			return;
				// Add-ins of type "Addin" are file-based and are deleted from disk. All other
				// types are deleted from the registry.
				if (addi.Addintype.Equals("Addin"))
				{
					if (addi.FileName.LastIndexOf('\\') != -1)
					{
						 // Splits after the last backslash, e.g. "C:\x\a.dll" gives path "C:\x\"
						 // and file "a.dll". The backup copy is _backuppath + file joined without
						 // a separator, so _backuppath needs its own trailing one.
						 path =	addi.FileName.Substring(0, addi.FileName.LastIndexOf ('\\') +1);
						 file =	addi.FileName.Substring(path.Length);
					}
					else
					{
						file	=	addi.FileName;
					}
					if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true))
					{
						// With overwrite false, File.Copy throws when the backup file already
						// exists. The exception goes to the catch, and the add-in file is not
						// deleted.
						File.Copy(addi.FileName, _backuppath + file, false);
					}

					// DelToRecycleBin decides whether the file goes to the recycle bin.
					oFileFunc.Delete(new string[] {addi.FileName}, (bool)Settings.GetValue(_plugin.XmlMainSection, "DelToRecycleBin", true));
				}
				else
				{
					regKeyCol	=	oRegFunctions.GetRegistryValues(addi.MainKey, addi.SubKey, true);
					// If the export is requested and fails, the method returns before deleting
					// anything, and finally still releases the helpers.
					if ((bool)Settings.GetValue(_plugin.XmlMainSection, "BackupBeforeDel", true) && !oRegFile.Export(regKeyCol))			return;
					oRegFunctions.DelRegistrySubKeys(regKeyCol, true);
				}
			}
			catch (Exception exc)
			{
				_logger.Error("DeleteAddin", exc);
			}
			finally
			{
				oRegFunctions	=	null;
				oRegFile		=	null;
				addi			=	null;
			}
		}
		#endregion


	}
}
