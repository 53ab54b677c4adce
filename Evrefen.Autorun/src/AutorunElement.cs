/*
 * Manages Windows autostart entries in two places: the Run and RunOnce values under
 * HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER, and the .lnk shortcuts in the common and per-user
 * Startup folders. ReadAutorunElements scans all six locations, turns each registry value or
 * shortcut into an AutostartSettings entry tagged with a localized Section text, collects them in
 * oAutoStartCol and hands that collection to OnReadingFinish. Add and Delete take such entries
 * back and choose registry or shortcut handling by searching the same Section text for localized
 * key words, so the Section format built while reading is what drives writing and deleting. Before
 * registry values are removed they are exported to a timestamped .reg file in the backup folder,
 * and deletion goes ahead only if that export succeeds. Helper objects are created lazily by
 * property getters and released by assigning null to those properties.
 */
using System;
using System.IO;
using System.Text;
using System.Security;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;

using Evrefen.Autorun.Shortcut;
using Evrefen.Autorun.Data;
using Evrefen.Common.Logging;
using Evrefen.Common.Settings;
using Evrefen.Common.RegistryLib;
using Evrefen.Common;

using Microsoft.Win32;

namespace Evrefen.Autorun
{
	/// <summary>
	/// Liest, legt an und löscht Autostart-Einträge aus Registry und Startmenü.
	/// </summary>
	internal class AutorunElement : IDisposable
	{
		#region Event
		/// <summary>
		/// Raised from the finally block of ReadAutorunElements with oAutoStartCol, so subscribers
		/// get the collection even when reading stopped early on an exception; in that case it may
		/// hold only part of the entries.
		/// </summary>
		internal event AutostartElementsHandler OnReadingFinish;
		#endregion

		#region Sprachtexte
		/// <summary>
		/// Text IDs resolved through Language.GetString; the localized words are joined into
		/// Section strings when reading and searched with IndexOf in Add and Delete, so both sides
		/// must use the same IDs.
		/// </summary>
		private const int globals_STARTMENU = 10045;
		private const int globals_HKEYCODE = 10046;
		private const int globals_LOCALMACHINE = 10047;
		private const int globals_CURRENTUSER = 10048;
		private const int globals_ALLWAYS = 10049;
		private const int globals_ONCE = 10050;
		#endregion

		#region Felder
		/// <summary>
		/// Backing fields for the lazily created helpers below; code goes through the properties so
		/// a missing object is created on first use.
		/// </summary>
		private Log					 _logger;
        private RegistryFunctions       _registryfunctions;
		private RegistryFile			_regfile;
		private FileFunctions		_filefunctions;
		private string				_backuppath;
		private AutostartSettingsCollection _autostartcol;
		#endregion

		#region Eigenschaften
		private RegistryFunctions oRegistryFunc
		{
			get
			{
				if(_registryfunctions==null)
				{
					_registryfunctions = new RegistryFunctions();
				}
				return _registryfunctions;
			}
			set
			{
				// Assigning null disposes the current instance, and the next get creates a fresh
				// one; Dispose relies on this.
				if(value==null && _registryfunctions != null)
				{
					_registryfunctions.Dispose();
				}
				_registryfunctions = value;
			}
		}

		private RegistryFile oRegFile
		{
			get
			{
				// Every get drops the previous reference and builds a new RegistryFile, so each
				// export writes to a file named after the current time.
				if(_regfile!=null)
				{
					_regfile = null;
				}

				// The name is Autorun_ plus year, two-digit month and day, an underscore, then
				// two-digit hour, minute and second, then .reg; for example month 3 is appended as
				// 03 and second 7 as 07.
				StringBuilder sb = new StringBuilder();
				sb.Append("Autorun_");
				sb.Append(DateTime.Today.Year);
				if(DateTime.Today.Month<10)
				{
					sb.Append("0"+DateTime.Today.Month.ToString());
				}
				else
				{
					sb.Append(DateTime.Today.Month);
				}
				if(DateTime.Today.Day<10)
				{
					sb.Append("0"+DateTime.Today.Day.ToString());
				}
				else
				{
					sb.Append(DateTime.Today.Day);
				}
				sb.Append('_');
				if(DateTime.Now.Hour<10)
				{
					sb.Append("0"+DateTime.Now.Hour.ToString());
				}
				else
				{
					sb.Append(DateTime.Now.Hour);
				}
				if(DateTime.Now.Minute<10)
				{
					sb.Append("0"+DateTime.Now.Minute.ToString());
				}
				else
				{
					sb.Append(DateTime.Now.Minute);
				}
				if(DateTime.Now.Second<10)
				{
					sb.Append("0"+DateTime.Now.Second.ToString());
				}
				else
				{
					sb.Append(DateTime.Now.Second);
				}
				sb.Append(".reg");

				if(_regfile==null)
				{
					// The file is placed in BackupPath, which always ends with a backslash.
					_regfile = new RegistryFile(BackupPath, sb.ToString());
				}
				sb.Remove(0,sb.Length);
				return _regfile;
			}
			set
			{
				// DelRegistry assigns null after each export, which disposes that RegistryFile.
				if(value==null && _regfile != null)
				{
					_regfile.Dispose();
				}
				_regfile = value;
			}
		}

		private FileFunctions oFileFunctions
		{
			get
			{
				if(_filefunctions==null)
				{
					_filefunctions = new FileFunctions();
				}
				return _filefunctions;
			}
			set
			{
				if(value==null && _filefunctions != null)
				{
					_filefunctions.Dispose();
				}
				_filefunctions = new FileFunctions();
			}
		}

		/// <summary>
		/// Pfad zur Datei in der die gelöschten Registry-Einträge 
		/// gesichert werden
		/// </summary>
		private string BackupPath
		{
			get
			{  
				// Appends a trailing backslash on read and stores it back, so callers can
				// concatenate a file name directly.
				if(!_backuppath.EndsWith("\\"))
				{
					_backuppath += "\\";
				}
				return _backuppath;  
			}
			set
			{
			_backuppath = value;
			}
		}

		/// <summary>
		/// enthält die gelesenen Autostart-Einträge
		/// </summary>
		internal AutostartSettingsCollection oAutoStartCol
		{
			get
			{
				if(_autostartcol==null)
				{
					_autostartcol = new AutostartSettingsCollection();
				}
				return _autostartcol;
			}
			set
			{
				// ReadAutorunElements assigns null here to dispose the previous results; the
				// getter then hands out a new empty collection.
				if(value==null && _autostartcol != null)
				{
					_autostartcol.Dispose();
				}
				_autostartcol = value;
			}
		}
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Only stores the backup folder and gets a logger; the helpers are created on first use.
		/// </summary>
		internal AutorunElement(string BackupPath)
		{
			_logger = LogManager.GetLogger( typeof(AutorunElement));
			this.BackupPath = BackupPath;
		}
		#endregion

		#region Destruktoren
		/// <summary>
		/// The finalizer calls the same Dispose, which releases the helpers through their
		/// null-assigning setters.
		/// </summary>
		~AutorunElement()
		{
			Dispose();
		}
		#endregion

		#region IDisposable-Member
		public void Dispose()
		{
			// Each null assignment runs the matching setter, which disposes the held object if
			// there is one.
			oRegistryFunc = null;
			oRegFile = null;
            oFileFunctions = null;
        }
		#endregion

		#region Methoden
		#region Add
		/// <summary>
		/// Creates one autostart entry and returns whether it was written. If Section contains the
		/// localized registry word, a string value named LinkName is set under Run when Section
		/// contains the always word, otherwise under RunOnce. It goes into HKEY_LOCAL_MACHINE when
		/// the local-machine word appears, otherwise HKEY_CURRENT_USER. Without the registry word,
		/// a shortcut is saved in the matching Startup folder. Exceptions are logged and give
		/// false.
		/// </summary>
		internal bool Add(AutostartSettings autoset)
		{	
			RegKey oRegKey = null;
			bool nResult = false;
			Shortcut.ShellShortcut myLink = null;
			string Link=null;
			object RegValue = null;
			try
			{
				if (autoset.Section.IndexOf(Language.GetString(globals_HKEYCODE)) != -1)	
				{		
					oRegKey = new RegKey();
					if (autoset.Section.IndexOf(Language.GetString(globals_LOCALMACHINE)) != -1)
					{
						oRegKey.MainKey = Microsoft.Win32.Registry.LocalMachine;
					}
					else 
					{
						oRegKey.MainKey = Microsoft.Win32.Registry.CurrentUser;		
					}
					if (autoset.Section.IndexOf(Language.GetString(globals_ALLWAYS)) != -1)
					{
						oRegKey.SubKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
					}
					else 
					{
						oRegKey.SubKey = "Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
					}					
					oRegKey.KeyName = autoset.LinkName;
					// Quotes the program path when it contains a space so the command line splits
					// correctly; e.g. C:\Program Files\App\app.exe with StartParameter -min gives
					// "C:\Program Files\App\app.exe" -min, while C:\App\app.exe gives
					// C:\App\app.exe -min.
					if (autoset.AppFileName.IndexOf(" ") != -1)
					{
						if (autoset.StartParameter.Length > 0)
						{
							oRegKey.KeyValue = "\"" + autoset.AppFileName + "\" " + autoset.StartParameter;
						}
						else
						{
							oRegKey.KeyValue = "\"" + autoset.AppFileName + "\"";
						}
					}
					else if (autoset.StartParameter.Length > 0)
					{
						oRegKey.KeyValue = autoset.AppFileName + " " + autoset.StartParameter;
					}
					else 
					{
						oRegKey.KeyValue = autoset.AppFileName;
					}					
					nResult = oRegistryFunc.SetRegistryValue(oRegKey.MainKey, oRegKey.SubKey, 
						oRegKey.KeyName, oRegKey.KeyValue);
				}
				else 
				{
					if (autoset.Section.IndexOf(Language.GetString(globals_LOCALMACHINE)) != -1)
					{
						// The Startup folder path is read from the Explorer Shell Folders key, and
						// the shortcut file is named after Description.
						RegValue=oRegistryFunc.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine, 
							"Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", "Common Startup");
                        if(RegValue != null)
						{
                            Link = RegValue.ToString()+"\\"+autoset.Description+".lnk";
							myLink = new Evrefen.Autorun.Shortcut.ShellShortcut(Link);
						}
					}
					else 
					{
						RegValue=oRegistryFunc.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, 
							"Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", "Startup");
						if(RegValue != null)
						{
							Link = RegValue.ToString()+"\\"+autoset.Description+".lnk";
							myLink = new Evrefen.Autorun.Shortcut.ShellShortcut(Link);
						}
					}
					// Relies on the Shell Folders value being present; without it this access
					// throws, which is logged and gives false.
					myLink.Path = autoset.AppFileName;
					myLink.Arguments = autoset.StartParameter;
					myLink.Description = autoset.Description;
					myLink.IconPath = autoset.IconPath;
					myLink.IconIndex = autoset.IconIndex;
					myLink.WorkingDirectory = autoset.WorkingDirectory;
					myLink.WindowStyle = autoset.WindowsStyle;
					myLink.Save();
					// Success is judged by the .lnk file existing after Save.
					nResult = File.Exists(Link);
				}
			}
			catch(Exception exp)
			{
				_logger.Info("Add", exp);
			}
			finally
			{
				// The shortcut and registry key objects are disposed whether or not writing
				// succeeded.
				if(myLink!=null)
				{
					myLink.Dispose();
					myLink = null;
				}
				if(oRegKey!=null)
				{
					oRegKey.Dispose();
					oRegKey = null;
				}
				RegValue = null;
				Link = null;
			}
			return nResult;
		}
		#endregion Add

		#region Löschen
		/// <summary>
		/// Removes one entry. A registry entry is put into a one-item list and goes through
		/// DelRegistry, which backs it up first. A shortcut entry is deleted as the file at
		/// LinkFilePath, sent to the recycle bin unless the DelToRecycleBin setting in
		/// mainXmlSection is false (default true).
		/// </summary>
		internal bool Delete(AutostartSettings autoset, string mainXmlSection)
		{
			RegKey oRegKey = null;
			RegKeyList oRegKeyCol = null;
			bool deleted = false;
			string[] FilesToDelete = null;

			try
			{
				oRegKeyCol = new RegKeyList();
				// Holds exactly one path; it stays empty for registry entries.
				FilesToDelete = new string[1];

				if (autoset.Section.IndexOf(Language.GetString(globals_HKEYCODE)) != -1)	
				{
					oRegKey = new RegKey();
					if (autoset.Section.IndexOf(Language.GetString(globals_LOCALMACHINE)) != -1)
					{
						oRegKey.MainKey = Microsoft.Win32.Registry.LocalMachine;
					}
					else 
					{
						oRegKey.MainKey = Microsoft.Win32.Registry.CurrentUser;		
					}
					if (autoset.Section.IndexOf(Language.GetString(globals_ALLWAYS)) != -1)
					{
						oRegKey.SubKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
					}
					else 
					{
						oRegKey.SubKey = "Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
					}					
					oRegKey.KeyName = autoset.LinkName;
					oRegKey.KeyType = typeof(string);
					oRegKey.KeyValue = autoset.AppFileName + autoset.StartParameter;

					oRegKeyCol.Add(oRegKey);
				}
				else 
				{
					FilesToDelete[0] = autoset.LinkFilePath;
				}
				// DelRegistry runs in both cases; with an empty list it returns false without
				// touching the registry, and the file branch below then overwrites that result.
				deleted = DelRegistry(oRegKeyCol);
				// oRegKey is only set in the registry branch, so it marks which kind of entry this
				// was.
				if(oRegKey == null)
				{
					deleted = oFileFunctions.Delete(FilesToDelete,
						(bool)Evrefen.Common.Settings.Settings.GetValue(mainXmlSection, "DelToRecycleBin", true));
				}
			}
			catch (Exception exp)
			{
				_logger.Info("Delete single", exp);
			}
			finally
			{
				if(autoset!=null)
				{
					autoset = null;
				}
				if(oRegKeyCol!=null)
				{
					oRegKeyCol.Dispose();
					oRegKeyCol = null;
				}
				if(oRegKey!=null)
				{
					oRegKey.Dispose();
					oRegKey = null;
				}
				if(FilesToDelete!=null)
				{
					FilesToDelete = null;
				}
			}
			return deleted;
		}

		/// <summary>
		/// Removes many entries in one pass. Registry values are gathered into one list for a
		/// single backup-and-delete, and shortcut paths go into an array deleted to the recycle
		/// bin. Returns the registry result, the file result, or both joined with AND when both
		/// kinds were present. The passed collection is disposed in finally, so callers must not
		/// use it afterwards.
		/// </summary>
		internal bool Delete(AutostartSettingsCollection autosetcol)
		{
			RegKey oRegKey = null;
			RegKeyList oRegKeyCol = null;
			bool deleted = false;
			string[] FilesToDelete = null;
			int i = 0;
			bool delReg = false;
			bool delFiles = false;

			try
			{
				oRegKeyCol = new RegKeyList();
				// Sized to the whole collection and indexed by position, so slots belonging to
				// registry entries stay null.
				FilesToDelete = new string[autosetcol.Count];
				foreach(AutostartSettings autoset in autosetcol)
				{
					if (autoset.Section.IndexOf(Language.GetString(globals_HKEYCODE)) != -1)	
					{
						// A new RegKey is made for each entry; oRegKey ends up referring only to
						// the last one, which the finally block disposes.
						oRegKey = new RegKey();
						if (autoset.Section.IndexOf(Language.GetString(globals_LOCALMACHINE)) != -1)
						{
							oRegKey.MainKey = Microsoft.Win32.Registry.LocalMachine;
						}
						else 
						{
							oRegKey.MainKey = Microsoft.Win32.Registry.CurrentUser;		
						}
						if (autoset.Section.IndexOf(Language.GetString(globals_ALLWAYS)) != -1)
						{
							oRegKey.SubKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
						}
						else 
						{
							oRegKey.SubKey = "Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";
						}					
						oRegKey.KeyName = autoset.LinkName;
						oRegKey.KeyType = typeof(string);
						oRegKey.KeyValue = autoset.AppFileName + autoset.StartParameter;

						oRegKeyCol.Add(oRegKey);
						delReg = true;
					}
					else 
					{
						FilesToDelete[i] = autoset.LinkFilePath;
						delFiles = true;
					}
					i++;
				}
				if(delReg)
				{
					deleted = DelRegistry(oRegKeyCol);
					_logger.PermanentLog("Registryeinträge gelöscht="+deleted.ToString());
				}
				// Also runs when the collection held no registry entries at all, including when it
				// was empty.
				if(delFiles || !delReg)
				{
					bool filesDeleted = oFileFunctions.Delete(FilesToDelete, true);
					// Example: registry deletion true and file deletion false gives false; with
					// only shortcuts, the file result alone is returned.
					deleted = delReg ? (deleted && filesDeleted) : filesDeleted;
					_logger.PermanentLog("Starteinträge gelöscht="+filesDeleted.ToString());
				}
			}
			catch (Exception exp)
			{
				_logger.Info("Delete Collection", exp);
			}
			finally
			{
				if(autosetcol!=null)
				{
					autosetcol.Dispose();
					autosetcol = null;
				}
				if(oRegKeyCol!=null)
				{
					 oRegKeyCol.Dispose();
					oRegKeyCol = null;
				}
				if(oRegKey!=null)
				{
					oRegKey.Dispose();
					oRegKey = null;
				}
				if(FilesToDelete!=null)
				{
					FilesToDelete = null;
				}
			}
			return deleted;
		}

		/// <returns>false wenn der Registry-Eintrag nicht gelöscht wurde</returns>
		private bool DelRegistry(RegKeyList RKCol)
		{	
			// Exports the given values to a new timestamped .reg file in BackupPath and deletes
			// them only if that export succeeded, so nothing is removed without a backup. An empty
			// list gives false. The list is disposed here, and the RegistryFile is released by
			// setting oRegFile to null.
			bool nResult = false;
			try
			{
				if(RKCol.Count>0)
				{
					nResult = oRegFile.Export(RKCol);
					if(nResult)
					{
						nResult = oRegistryFunc.DelRegistryValue(RKCol);
					}
				}
			}
			catch(Exception exp)
			{
				_logger.Info("DelRegistry", exp);
			}
			finally
			{
				if(RKCol!=null)
				{
					 RKCol.Dispose();
					RKCol = null;
				}
				oRegFile = null;
			}			
			return nResult;
		}
		#endregion

		#region Registry lesen
		/// <summary>
		/// Rebuilds oAutoStartCol from scratch under a lock on this instance. It reads four
		/// registry keys in the order HKLM Run, HKLM RunOnce, HKCU Run, HKCU RunOnce, then the .lnk
		/// files of the common and per-user Startup folders. Each Section is localized words joined
		/// with " / ", which Add and Delete later search.
		/// </summary>
		internal void ReadAutorunElements()
		{
			RegKeyList RKCol = null;
			string Section = null;
			DirectoryInfo Dir = null;
			object RegValue = null;
				
			try
			{
				_logger.Info("ReadAutorunElements ->");
				lock(this)
				{
					// The getter never returns null, so this always disposes the previous results
					// before reading.
					if(oAutoStartCol!=null)
					{
						oAutoStartCol = null;
					}
						
					Section = Language.GetString(globals_HKEYCODE) +" / " + Language.GetString(globals_LOCALMACHINE) +" / "+Language.GetString(globals_ALLWAYS);

					RKCol = oRegistryFunc.GetRegistryValues(Microsoft.Win32.Registry.LocalMachine, 
						"Software\\Microsoft\\Windows\\CurrentVersion\\Run", false, false);
					// Each list is disposed right after its values have been copied into
					// AutostartSettings objects.
					ProcressRegistryValues(RKCol, Section);
                    RKCol.Dispose();

					Section = Language.GetString(globals_HKEYCODE) +" / " + Language.GetString(globals_LOCALMACHINE) +" / "+Language.GetString(globals_ONCE);

					RKCol = oRegistryFunc.GetRegistryValues(Microsoft.Win32.Registry.LocalMachine, 
						"Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce", false, false);
					ProcressRegistryValues(RKCol, Section);
                    RKCol.Dispose();

					Section = Language.GetString(globals_HKEYCODE) +" / " + Language.GetString(globals_CURRENTUSER) +" / "+Language.GetString(globals_ALLWAYS);

					RKCol = oRegistryFunc.GetRegistryValues(Microsoft.Win32.Registry.CurrentUser, 
						"Software\\Microsoft\\Windows\\CurrentVersion\\Run", false, false);
					ProcressRegistryValues(RKCol, Section);
                    RKCol.Dispose();

					Section = Language.GetString(globals_HKEYCODE) +" / " + Language.GetString(globals_CURRENTUSER) +" / "+Language.GetString(globals_ONCE);

					RKCol = oRegistryFunc.GetRegistryValues(Microsoft.Win32.Registry.CurrentUser, 
						"Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce", false, false);
					ProcressRegistryValues(RKCol, Section);
                    RKCol.Dispose();
                    
					//StartmenüStart
					Section = Language.GetString(globals_STARTMENU) +" / " + Language.GetString(globals_LOCALMACHINE);

                    RegValue = oRegistryFunc.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine, 
                        "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", "Common Startup");
					// Relies on the Shell Folders value being present; otherwise ToString throws,
					// the outer catch logs it, and the per-user folder is not read.
					Dir = new DirectoryInfo(RegValue.ToString());
					ProgressStartmenuValues(Dir.GetFiles("*.lnk"), Section);
                    Dir = null;
                    
					Section = Language.GetString(globals_STARTMENU) +" / " + Language.GetString(globals_CURRENTUSER);
					RegValue = oRegistryFunc.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, 
						"Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", "Startup");
                    Dir = new DirectoryInfo(RegValue.ToString());
					ProgressStartmenuValues(Dir.GetFiles("*.lnk"), Section);
                    Dir = null;
				}
			}
			catch (Exception exp)
			{
				_logger.Info("ReadAutorunElements", exp);
			}
			finally
			{
				// Runs even after an exception, so subscribers are always notified.
				if(OnReadingFinish!=null)
				{
					OnReadingFinish(oAutoStartCol);
				}
				_logger.Info("ReadAutorunElements <-");
			}
		}

		/// <summary>
		/// Turns each non-empty registry command line into an AutostartSettings with the given
		/// Section. It splits the line into program path and arguments and searches for the program
		/// when that path does not exist. A failure on one value is logged and only that value is
		/// skipped.
		/// </summary>
		private void ProcressRegistryValues(RegKeyList RKC, string Section)
		{
			AutostartSettings oAutoset = null;
			string Value=null;
			string Value2=null;
			string AppPath=null;
			string PathFile=null;
			string[] ArPath=null;
			bool boolResult = false;
			object RegValue=null;

			try
			{
                _logger.Info("ProcressRegistryValues ->");
                lock (this)
				{
                    foreach (RegKey oRegKey in RKC)
                    {
                        try
                        {
                            if (oRegKey.KeyValue == null || oRegKey.KeyValue.ToString().Length == 0)
                            {
                                continue;
                            }
                            _logger.Debug("Autorun der Registry verarbeiten");
							_logger.Debug("MainKey="+oRegKey.MainKey.Name);
							_logger.Debug("KeyName="+oRegKey.KeyName);
							_logger.Debug("KeyValue="+oRegKey.KeyValue.ToString());
							// Quotes are removed first so the split below works on plain text;
							// e.g. "C:\Program Files\App\app.exe" -min becomes C:\Program
							// Files\App\app.exe -min.
							Value = oRegKey.KeyValue.ToString().Replace("\"","");

							// With a dot present, the path ends right after the first .exe,
							// matched in any case, or else after .dll. The example gives PathFile
							// C:\Program Files\App\app.exe, AppPath C:\Program Files\App and
							// arguments -min once leading spaces are trimmed.
							if(Value.IndexOf('.')!=-1)
							{
								if(Value.ToLower().IndexOf(".exe")!=-1)
								{
									PathFile = Value.Substring(0, Value.ToLower().IndexOf(".exe") + 4);
								}
								else if(Value.IndexOf(".dll")!=-1)
								{
									PathFile = Value.Substring(0, Value.ToLower().IndexOf(".dll")+4);
								}
								else 
								{
									PathFile = Value;
								}

								// A working directory is only derived for drive paths or UNC
								// paths, taking everything before the last backslash.
								if(PathFile.IndexOf(":\\")!=-1|| PathFile.IndexOf("\\\\")!=-1)
								{
									AppPath = PathFile.Substring(0, PathFile.LastIndexOf('\\'));
								}
								Value2 = Value.Substring(PathFile.Length, Value.Length - PathFile.Length);
								Value2 = Value2.TrimStart(' ');
							}
							else 
							{
								// Without a dot, the first space-separated word is taken as the
								// program name and .exe is appended.
								PathFile = Value.Substring(0, Value.IndexOf(' ')) + ".exe";
								Value2 = Value.Substring(PathFile.Length, Value.Length - PathFile.Length);
								Value2 = Value2.TrimStart(' ');
							}
							// When the file is not found as written, the search goes in order:
							// directories in the PATH variable, then each other environment
							// variable's value as a prefix, then the App Paths default value, then
							// the directories in its Path value. The first hit replaces PathFile;
							// if none hits, the unresolved name is kept.
							if(!File.Exists(PathFile))
							{
								foreach(DictionaryEntry sysenv in Environment.GetEnvironmentVariables())
								{
									if(sysenv.Key.ToString().ToLower().CompareTo("path")==0)
									{
										ArPath = sysenv.Value.ToString().Split(';');
										foreach(string Path in ArPath)
										{
											if(Path.LastIndexOf('\\')!=Path.Length)
											{
												AppPath = Path+'\\';
											}
											else 
											{
												AppPath = Path;
											}
											if(File.Exists(AppPath+PathFile))
											{
												PathFile = AppPath+PathFile;
												boolResult = true;
												break;
											}
										}
										// If no PATH directory matched, the loop keeps trying the
										// remaining environment variables.
										if(!boolResult)
										{
											continue;
										}
										break;
									}
									else 
									{
										// Other variables are tried by concatenating their value
										// directly with the name, without adding a backslash.
										if(File.Exists(sysenv.Value+PathFile))
										{
											AppPath = sysenv.Value.ToString();
											boolResult = true;
											PathFile = AppPath+PathFile;
											break;
										}
									}
								}
								if(!boolResult)
								{
									// The App Paths subkey is named after the program file; a null
									// value name reads its default value, which is used if it
									// points to an existing file.
									RegValue = oRegistryFunc.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine, 
										"Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\"+PathFile, null);
									if(RegValue!=null)
									{
										Value = RegValue.ToString().Replace("\"","");
										if(File.Exists(Value))
										{
											PathFile = Value;
											boolResult = true;
										}
									}

									if(!boolResult)
									{
										RegValue = oRegistryFunc.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine, 
											"Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\"+PathFile, "Path");
										if(RegValue!=null)
										{
											ArPath = RegValue.ToString().Split(';');
											foreach(string Path in ArPath)
											{
												Value = Path.Replace("\"","");
												// Adds a backslash only when the entry does not
												// already end with one.
												if(Value.LastIndexOf('\\')<Value.Length - 1)
												{
													Value = Path+'\\';
												}
												if(File.Exists(Value + PathFile))
												{	
													PathFile = Value + PathFile;
													boolResult = true;
													break;
												}
											}
										}
									}
								}
							}
							// Registry entries use the value name for both Description and
							// LinkName, and the resolved program as icon source with index 0.
							oAutoset = new AutostartSettings();
							oAutoset.Description = oRegKey.KeyName;
							oAutoset.LinkName = oRegKey.KeyName;
							oAutoset.WorkingDirectory = AppPath;
							oAutoset.AppFileName = PathFile;
							oAutoset.StartParameter = Value2;
							oAutoset.IconIndex = 0;
							oAutoset.IconPath = PathFile;
							oAutoset.Section = Section;
							oAutoStartCol.Add(oAutoset);

							// Reset so the next value does not inherit results from this one.
							AppPath = null;
							Value = null;
							Value2 = null;
							PathFile = null;
							ArPath = null;
							boolResult = false;
							RegValue = null;
						}
						catch (Exception exp)
						{
							_logger.Info("ProcressRegistryValues intern", exp);
						}
					}
				}
			}
			catch (Exception exp)
			{
				_logger.Info("ProcressRegistryValues", exp);
			}
			_logger.Info("ProcressRegistryValues <-");
		}

		/// <summary>
		/// Copies each shortcut's target, arguments, icon, window style and working directory into
		/// an AutostartSettings. LinkFilePath is kept so Delete can remove the file. A null array
		/// returns at once, and a shortcut that fails to load is logged and skipped.
		/// </summary>
		private void ProgressStartmenuValues(FileInfo[] fileInfoArray, string Section)
		{
			Evrefen.Autorun.Shortcut.ShellShortcut link = null;
			AutostartSettings oAutoset = null;
			try
			{
				if (fileInfoArray == null)
				{
					return;
				}
				_logger.Info("ProcressStartmenuValues ->");
				lock(this)
				{
					foreach(FileInfo Info in fileInfoArray)
					{
						try
						{
							_logger.Debug("Autorun des Startmenüs verarbeiten");
							_logger.Debug("Datei="+Info.FullName);

							link = new Evrefen.Autorun.Shortcut.ShellShortcut(Info.FullName);
							oAutoset = new AutostartSettings();
							oAutoset.Description = link.Description;
						

							// LinkName is the file name without its last extension, e.g. App.lnk
							// gives App; a name whose only dot is at position 0 is kept whole.
							if(Info.Name.LastIndexOf('.')>0)
							{
								oAutoset.LinkName = Info.Name.Substring(0, Info.Name.LastIndexOf('.'));
							}
							else 
							{
								oAutoset.LinkName = Info.Name;
							}
							oAutoset.AppFileName = link.Path;
							oAutoset.LinkFilePath = Info.FullName;
							oAutoset.IconIndex = link.IconIndex;
							oAutoset.IconPath = link.IconPath;
							oAutoset.Icon = link.Icon;
							oAutoset.Section = Section;
							oAutoset.StartParameter = link.Arguments;
							oAutoset.WindowsStyle = link.WindowStyle;
							oAutoset.WorkingDirectory = link.WorkingDirectory;
							oAutoStartCol.Add(oAutoset);
							_logger.Debug("Datenobjekt in Collection gespeichert");
							link.Dispose();
						}
						catch (Exception exp)
						{
							_logger.Info("ProcressStartmenuValues intern", exp);
						}
						finally
						{
							link = null;
						}
					}
				}
			}
			catch (Exception exp)
			{
				_logger.Info("ProcressStartmenuValues", exp);
			}
			_logger.Info("ProcressStartmenuValues <-");
		}
		#endregion
		#endregion
	}
}
