/*
 * Walks the registry values read under a scan path's main key and start subkey and tries to turn
 * each value into a file path. An error entry is recorded for each value whose file is not found,
 * and for each value that has a name but no data. Entries on the exception list are skipped, and
 * so are HKLM entries when the user's role is Guest or User. Progress goes out through MaximumKeys
 * (once, with the count), NextKey (each entry) and CurrentScannedKey (each checked entry). Setting
 * StopSearch aborts the loop, and Check still returns the errors collected so far.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows.Forms;

using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.RegistryScan.Data;

namespace Evrefen.RegistryScan.Check
{
	/// <summary>
	/// Autostart 
	/// </summary>
	internal class CheckAutorun : ICheckKeys, IDisposable
	{
		/// <summary>
		/// Raised once per Check call with the number of values read, including those later
		/// skipped.
		/// </summary>
		private ProcessHandler _maximumKeys;	
		public event ProcessHandler MaximumKeys
		{
			// Synchronized instance accessors lock on this object, so concurrent subscribe and
			// unsubscribe calls cannot lose a handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_maximumKeys += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_maximumKeys -= value;
			}
		}
		/// <summary>
		/// Raised with the 1-based position of every entry before the stop test, so skipped entries
		/// advance it too.
		/// </summary>
		private ProcessHandler _nextKey;	
		public event ProcessHandler NextKey
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_nextKey += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_nextKey -= value;
			}
		}
		/// <summary>
		/// Raised with the key name only for entries that pass the exception list and the rights
		/// test.
		/// </summary>
		private StringReturnEventHandler _currentScannedKey;	
		public event StringReturnEventHandler CurrentScannedKey
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_currentScannedKey += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_currentScannedKey -= value;
			}
		}
		private Log _logger; //Logging	
		/// <summary>
		/// Polled at each loop pass in Check and at the start of ExistFile.
		/// </summary>
		private bool _stopsearch=false;
		private RegistryFunctions _registryfunctions=null; //Registry Lib
		private RegKeyErrorCollection _regkeyerrcol=null; //Error Collection
		private ScanPath _scanpath=null;
		private Computerinfo _computerinfo=null; //Computerinformationen
		private FileFunctions _filefunc = null; //File Funktionen
		/// <summary>
		/// Zero marks the role as not yet queried; UserRightsOK fills it on first read.
		/// </summary>
		private WindowsBuiltInRole _userrights=0; //Benutzerinformationen

		#region delegate

		protected void OnCurrentScannedKey(StringReturnEventArgs e) 
		{
			if (_currentScannedKey != null) 
			{
				_currentScannedKey(this, e);
			}
		}
        
		/// <summary>
		/// Handlers get only the count, with no sender, unlike CurrentScannedKey.
		/// </summary>
		protected void OnMaximumKeys(int value) 
		{
			if (_maximumKeys != null) 
			{
				_maximumKeys(value);
			}
		}
		protected void OnNextKey(int value) 
		{
			if (_nextKey != null) 
			{
				_nextKey(value);
			}
		}
		#endregion

		#region create
		internal CheckAutorun()
		{
			_logger    = LogManager.GetLogger(typeof(CheckAutorun));
		}
		/// <summary>
		/// Setting the helper properties to null disposes them through their setters. The error
		/// collection is only released, not disposed, since it is the same instance Check returns.
		/// </summary>
		public void Dispose()
		{
			oFileFunc = null; 
			oRegFunc = null;
			_regkeyerrcol = null;
			oScanPath = null;
			oComputerInfo = null;
			_logger = null;
		}

		/// <summary>
		/// Check calls Application.DoEvents inside its loop, so a UI handler can set this while a
		/// scan is running.
		/// </summary>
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
		/// Benutzerrechte
		/// </summary>
		public bool UserRightsOK
		{
			get 
			{
				// The role is queried once and cached for later reads.
				if (_userrights == 0) 
				{
					_userrights = oComputerInfo.GetUserRight();
				}
				// Only Guest and User are refused; any other role value counts as sufficient.
				if ((WindowsBuiltInRole.Guest == _userrights) || (WindowsBuiltInRole.User == _userrights)) 
				{
					return false;
				}
				return true;
			}
		}
		public RegistryFunctions oRegFunc 
		{
			get 
			{
				if (_registryfunctions == null) 
				{
					_registryfunctions = new RegistryFunctions();
				}
				return _registryfunctions;
			}
			set 
			{
				// The old instance is disposed only when the property is cleared with null;
				// assigning another instance just replaces the reference.
				if ((value == null) && (_registryfunctions != null)) 
				{
					_registryfunctions.Dispose();
				}
				_registryfunctions = value;
			}
		}
		private RegKeyErrorCollection oRegKeyErrCol 
		{
			get 
			{
				if (_regkeyerrcol == null) 
				{
					_regkeyerrcol = new RegKeyErrorCollection();
				}
				return _regkeyerrcol;
			}
			set 
			{
				// Unlike the other setters, this disposes the old collection on any assignment,
				// not only on null.
				if (_regkeyerrcol != null) 
				{
					_regkeyerrcol.Dispose();
					_regkeyerrcol = null;
				}
				_regkeyerrcol = value;
			}
		}
		private ScanPath oScanPath 
		{
			get 
			{
				if (_scanpath == null) 
				{
					_scanpath = new ScanPath();
				}
				return _scanpath;
			}
			set 
			{
				_scanpath = value;
			}
		}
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
				if ((value == null) && (_computerinfo != null)) 
				{
					_computerinfo.Dispose();
				}
				_computerinfo = value;
			}
		}
		private FileFunctions oFileFunc 
		{
			get 
			{
				if (_filefunc == null) 
				{
					_filefunc = new FileFunctions();
				}
				return _filefunc;
			}
			set 
			{
				if ((value == null) && (_filefunc != null)) 
				{
					_filefunc.Dispose();
				}
				_filefunc = value;
			}
		}
		/// <summary>
		/// ScanExceptions.GetList is called on every access, so Check calls it once per registry
		/// value.
		/// </summary>
		private StringCollection ScanExceptionList 
		{
			get 
			{
				return ScanExceptions.GetList(Application.StartupPath);
			}
		}
		#endregion

		#region Check
		/// <summary>
		/// The parameter hides the oScanPath property, so it is stored through this.oScanPath for
		/// use in each error's KeyTarget.
		/// </summary>
		public RegKeyErrorCollection Check(ScanPath oScanPath)
		{
			RegKeyCollection oRegKeyList=null;
			int nloop = 0;
			bool isExist = true;

			try 
			{                    
				_logger.Info("Check ->");
				this.oScanPath = oScanPath;
				oRegKeyList = oRegFunc.GetRegistryValues(oScanPath.RegistryMainKey,oScanPath.StartSubKey,false);
				OnMaximumKeys(oRegKeyList.Count);
				_logger.Debug("Keyliste eingelesen");

				foreach (RegKey key in oRegKeyList) 
				{
					nloop++;
					OnNextKey(nloop);
					if (StopSearch) 
					{
						_logger.Info("User stop");
						// A NullReferenceException serves as the stop signal; the matching catch
						// below logs it at debug level, and the errors found so far are still
						// returned.
						throw (new NullReferenceException(Language.GetString(10053)));
					}

					// The lookup string is the lowercased main key name and subkey joined by a
					// backslash, e.g. "hkey_local_machine\software\x", matched exactly, so list
					// entries must be lowercase to match.
					if (ScanExceptionList.IndexOf(string.Format("{0}\\{1}",key.MainKey.Name.ToLower(),key.SubKey.ToLower()))<=-1) 
					{
						//nur Administratoren und Power User dürfen HKLM auslesen
						if ((UserRightsOK) || (key.MainKey != Registry.LocalMachine)) 
						{
							_logger.Info("Rechte OK");
							
							Application.DoEvents();
							OnCurrentScannedKey(new StringReturnEventArgs(key.KeyName));
							
							// A value with data is tested as a path, a name without data is an
							// error, and an entry with neither is treated as existing.
							if (key.KeyValue != null) 
							{
								isExist = ExistFile(key.KeyValue.ToString());
							} 
							else if (key.KeyName != null) 
							{
								isExist = false; //key exist not
							} 
							else 
							{
								isExist = true;
							}
							_logger.Info("is_exist: "+ isExist);

							if (isExist == false) 
							{
								RegKeyError err = new RegKeyError();
								Application.DoEvents();
								err.KeyName = key.KeyName;
								err.Delete = true;
								err.KeyTarget = this.oScanPath.Name;
								err.KeyType = key.KeyType;
								err.KeyValue = key.KeyValue;
								err.MainKey = key.MainKey;
								err.SubKey = key.SubKey;
								// The collection is created on the first error and is never
								// cleared, so errors accumulate across Check calls on the same
								// instance.
								oRegKeyErrCol.Add(err);
								isExist = true;
							}
						}
					}
				}
				Application.DoEvents();
			}
			catch (ObjectDisposedException err) 
			{
				Trace.WriteLine(err.Message);
			}
			catch (NullReferenceException err) 
			{
				if (_logger != null) 
				{
					_logger.Debug("Check",err);
				}
			}
			catch (Exception err) 
			{
				if (_logger != null) 
				{
					_logger.Info("Check", err);
				}
			}			
			finally 
			{
				// Runs on a normal end, a stop or a failure alike, so the key list is always
				// released.
				if (oRegKeyList != null) 
				{
					oRegKeyList.Dispose();
					oRegKeyList = null;
				}
			}
			if (_logger != null) 
			{
				_logger.Info("Check <-");
			}
			// If no error was added, the getter creates an empty collection here, so the result is
			// never null.
			return oRegKeyErrCol;
		}
		#endregion

		#region ExistFile
		/// <summary>
		/// Normalizes a command line into a file path and tests it. Returns false for null or empty
		/// input. Any exception leaves the initial true, so a value that cannot be parsed is never
		/// reported as missing.
		/// </summary>
		private Boolean ExistFile(string FilePath) 
		{			
			bool fileExists = true;
			try 
			{				
				if ((FilePath == null) || (FilePath.CompareTo("") == 0) )
				{
					return false;
				}
				_logger.Info("ExistFile ->");
				if (StopSearch) 
				{
					// This throw is caught by ExistFile's own NullReferenceException handler and
					// returns true; the loop in Check stops at its next stop test.
					throw (new NullReferenceException(Language.GetString(10053)));
				}
				_logger.Debug("File: " + FilePath);
				//Anführungszeichen löschen
				
				if ( FilePath.IndexOf("\"") ==0) 
				{
					// The length is the span between the opening quote and the one that closes it. For
					// "\"C:\a.exe\" /x", quotes at 0 and 9 give Substring(1, 8) = "C:\a.exe". A quoted
					// argument after an unquoted path is left to the cuts below.
					FilePath = FilePath.Substring(1, FilePath.IndexOf("\"", 1) - 1);
				}
				//Anführungszeichen löschen :
				FilePath = FilePath.Replace("\"","" );
				//Kaputte Pfade nach CPL Test							
				if ((FilePath.IndexOf("\\\\",3)!=-1)) 
				{
					// Only triggers when a double backslash occurs at index 3 or later, but then
					// every double backslash is collapsed, including a leading one.
					FilePath = FilePath.Replace("\\\\","\\" );
				}
				//Prgrammname von Nullsoft Inst löschen
				if (FilePath.IndexOf("/")!=-1) 
				{
					// The length is one less than the slash index, which drops the slash and the
					// character before it: "C:\a.exe /S" becomes "C:\a.exe". A slash at index 0
					// gives length -1, throws, and yields true.
					FilePath = FilePath.Substring(0,FilePath.IndexOf("/")-1 );
				}
				// These extension tests are case-sensitive, unlike the comma and space tests
				// below. "C:\a.exe -b" becomes "C:\a.exe "; the trailing space is trimmed at the
				// end.
				if ((FilePath.LastIndexOf(".exe")!=-1) && (FilePath.LastIndexOf(".exe") < FilePath.LastIndexOf("-"))) 
				{
					FilePath = FilePath.Substring(0,FilePath.LastIndexOf("-"));
				}
				if ((FilePath.LastIndexOf(".dll")!=-1) && (FilePath.LastIndexOf(".dll") < FilePath.LastIndexOf("-"))) 
				{
					FilePath = FilePath.Substring(0,FilePath.LastIndexOf("-"));
				}
				if ((FilePath.LastIndexOf(".ocx")!=-1) && (FilePath.LastIndexOf(".ocx") < FilePath.LastIndexOf("-"))) 
				{
					FilePath = FilePath.Substring(0,FilePath.LastIndexOf("-"));
				}
				if ((FilePath.LastIndexOf(".tlb")!=-1) && (FilePath.LastIndexOf(".tlb") < FilePath.LastIndexOf("-"))) 
				{
					FilePath = FilePath.Substring(0,FilePath.LastIndexOf("-"));
				}
				// This cut keeps the extension: "C:\a.exe,1" becomes "C:\a.exe".
				if ((FilePath.ToLower().IndexOf(".exe")!=-1) && (FilePath.ToLower().IndexOf(".exe") < FilePath.LastIndexOf(","))) 
				{
					FilePath = FilePath.Substring(0,FilePath.ToLower().LastIndexOf(".exe")+4);
					_logger.Debug("ExistFile exe ,:" + FilePath );
				}

				if ((FilePath.ToLower().IndexOf(".dll")!=-1) && (FilePath.ToLower().IndexOf(".dll") < FilePath.LastIndexOf(","))) 
				{
					FilePath = FilePath.Substring(0,FilePath.ToLower().LastIndexOf(".dll")+4);
					_logger.Debug("ExistFile dll ,:" + FilePath );
				}
				if ((FilePath.ToLower().IndexOf(".ocx")!=-1) && (FilePath.ToLower().IndexOf(".ocx") < FilePath.LastIndexOf(","))) 
				{
					FilePath = FilePath.Substring(0,FilePath.ToLower().LastIndexOf(".ocx")+4);
					_logger.Debug("ExistFile ocx ,:" + FilePath );
				}

				//Drive abschneiden
				if (FilePath.IndexOf(":\\",3) != -1) 
				{
					// Finds a second drive spec and keeps its letter: "C:\r.exe D:\x.dll" has ":\"
					// at 10, and Substring(9) leaves "D:\x.dll", so the argument is tested instead
					// of the program.
					FilePath = FilePath.Substring(FilePath.IndexOf(":\\",3)-1 );
				}
				// , abschneiden
				if (FilePath.IndexOf(",") != -1) 
				{
					// Cuts at the last comma, which also covers a .tlb entry or a value with no
					// extension cut above.
					FilePath = FilePath.Substring(0,FilePath.LastIndexOf(",") );
				}
				// nach , " 0" abschneiden
				if (FilePath.TrimEnd(' ').EndsWith(" 0")) 
				{
					// The test trims trailing spaces, but the cut uses the last " 0" in the
					// untrimmed string.
					FilePath = FilePath.Substring(0,FilePath.LastIndexOf(" 0"));
				}

				//keine extension angegeben ist aber exe
				if ((FilePath.ToLower().IndexOf(".exe")== -1) && 
					(FilePath.ToLower().IndexOf(".dll")== -1) && 
					(FilePath.ToLower().LastIndexOf('.')== -1))
				{
					// Applies only when the path has no dot at all, e.g. "C:\W\notepad" becomes
					// "C:\W\notepad.exe".
					FilePath = FilePath + ".exe";
				}

				//wenn der Pfad am ende nicht stimmt bis zum letzten Punkt wegnehmen
				if ( (FilePath.ToLower().IndexOf(".exe ") != -1) || (FilePath.ToLower().IndexOf(".exe\\") != -1) || (FilePath.ToLower().IndexOf(".exe ") != -1)) 
				{
					// Truncates after the first ".exe" when text follows it: "C:\a.exe arg"
					// becomes "C:\a.exe".
					FilePath = FilePath.Substring(0 , FilePath.ToLower().IndexOf(".exe")+4 );
				}
				if ( (FilePath.ToLower().IndexOf(".dll ") != -1) || (FilePath.ToLower().IndexOf(".dll\\") != -1) || (FilePath.ToLower().IndexOf(".dll ") != -1)) 
				{
					FilePath = FilePath.Substring(0 , FilePath.ToLower().IndexOf(".dll")+4 );
				}
				if ( (FilePath.ToLower().IndexOf(".ocx ") != -1) || (FilePath.ToLower().IndexOf(".ocx\\") != -1) || (FilePath.ToLower().IndexOf(".ocx ") != -1)) 
				{
					FilePath = FilePath.Substring(0 , FilePath.ToLower().IndexOf(".ocx")+4 );
				}
				FilePath = FilePath.TrimEnd(new Char[]{' '});
				_logger.Debug("File: " + FilePath);
				// This is the only assignment that can yield false after the empty check.
				fileExists = oFileFunc.FileExists(FilePath);
				Application.DoEvents();
			}
			catch (ObjectDisposedException err) 
			{
				Trace.WriteLine(err.Message);
				// A disposed helper counts as existing, so no error entry is made.
				fileExists = true;
			}
			catch (ArgumentOutOfRangeException err) 
			{
				//ArgumentOutOfRangeException:
				//   startIndex cannot be greater than the length of the current instance.
				_logger.Debug("ExistFile",err);
				fileExists = true;
			}
			catch (NullReferenceException err) 
			{
				_logger.PermanentLog("ExistFile", err);
				fileExists = true;
			}
			catch (Exception err) 
			{
				// FilePath here holds the value as transformed up to the failing step.
				_logger.Debug("File: " + FilePath);
				_logger.Info("ExistFile", err);
			}
			if (_logger != null) 
			{
				_logger.Info("ExistFile <-");
			}
			return fileExists;
		}
		#endregion
		
	}
}
