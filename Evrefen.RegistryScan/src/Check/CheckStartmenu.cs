/*
 * Finds start menu entries in the registry whose program folders no longer exist and returns their
 * values as a RegKeyErrorCollection. Check walks the subkeys under the ScanPath start key,
 * skipping keys on the exception list and, for users without enough rights, HKEY_LOCAL_MACHINE
 * keys. It reads the Programs subkeys of each start menu key and asks ExistDirectory about each
 * one. Missing folders go to DoKeyInCollection, which appends their values to the lazily created
 * error collection that Check returns. Progress is reported through the three events, and setting
 * StopSearch ends a running scan early while keeping the results found so far.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;
using System.Collections.Specialized;
using Evrefen.RegistryScan.Data;
using Evrefen.Common.Logging;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;

namespace Evrefen.RegistryScan.Check
{
	/// <summary>
	/// Checks the start menu registry entries for missing program folders.
	/// </summary>
	internal class CheckStartmenu : ICheckKeys, IDisposable
	{
		/// <summary>
		/// Raised with the number of Programs subkeys under each start menu key, so progress
		/// restarts for every such key; NextKey then counts up from 1.
		/// </summary>
		public event ProcessHandler MaximumKeys;
		public event ProcessHandler NextKey;
		public event StringReturnEventHandler CurrentScannedKey;

		private Log _logger;
		private bool _stopsearch;
		private RegistryFunctions _registryfunctions;
		private RegKeyErrorCollection _regkeyerrcol;
		private ScanPath _scanpath;
		private Computerinfo _computerinfo;
		private WindowsBuiltInRole _userrights;

		#region Properties
		public bool StopSearch
		{
			get{return this._stopsearch;}
			set{this._stopsearch=value;}
		}

		public bool UserRightsOK
		{
			get
			{
				// WindowsBuiltInRole has no member with value 0, so the default marks the role as
				// not yet read; it is fetched once and cached.
				if(default(WindowsBuiltInRole)==this._userrights)
					this._userrights = this.oComputerInfo.GetUserRight();
				// Only Guest and User are rejected; any other role, such as Administrator or
				// PowerUser, counts as sufficient.
				if(WindowsBuiltInRole.Guest == this._userrights || WindowsBuiltInRole.User == this._userrights)
					return false;
				else
					return true;
			}
		}
		#endregion

		#region Objects
		public RegistryFunctions oRegFunc
		{
			get
			{
				if(this._registryfunctions==null)
					this._registryfunctions = new RegistryFunctions();
				return this._registryfunctions;
			}
			set
			{
				// The old instance is disposed only when null is assigned; assigning another
				// instance replaces it without disposing.
				if(value==null && this._registryfunctions!=null)
					this._registryfunctions.Dispose();
				this._registryfunctions = value;
			}
		}

		private RegKeyErrorCollection oRegKeyErrCol
		{
			get
			{
				if(this._regkeyerrcol==null)
					this._regkeyerrcol=new RegKeyErrorCollection();
				return this._regkeyerrcol;
			}
			set
			{
				// The old collection is disposed on every assignment, so Dispose also disposes the
				// collection that Check returned to its caller.
				if(this._regkeyerrcol!=null)
				{
					this._regkeyerrcol.Dispose();
					this._regkeyerrcol=null;
				}
				this._regkeyerrcol = value;
			}
		}

		private ScanPath oScanPath
		{
			get
			{
				if(this._scanpath==null)
					this._scanpath = new ScanPath();
				return this._scanpath;
			}
			set{
				this._scanpath = value;
			}
		}

		private Computerinfo oComputerInfo
		{
			get
			{
				if(this._computerinfo==null)
					this._computerinfo=new Computerinfo();
				return this._computerinfo; 
			}
			set
			{
				if(value==null && this._computerinfo!=null)
					this._computerinfo.Dispose();
				this._computerinfo=value;
			}
		}
		#endregion

		private StringCollection ScanExceptionList
		{
			get
			{
				// The list is read again on every access, so Check rereads it once per subkey.
				return ScanExceptions.GetList(Application.StartupPath);
			}
		}

		protected void OnCurrentScannedKey(StringReturnEventArgs e)
		{
			if(this.CurrentScannedKey!=null)
				this.CurrentScannedKey(this,e);
		}

		protected void OnMaximumKeys(int value)
		{
			if(this.MaximumKeys!=null)
				this.MaximumKeys(value);
		}

		protected void OnNextKey(int value)
		{
			if(this.NextKey!=null)
				this.NextKey(value);
		}


		internal CheckStartmenu()
		{
			this._logger = LogManager.GetLogger(typeof(CheckStartmenu));
		}

		public void Dispose()
		{
			this.oRegFunc=null;
			this.oRegKeyErrCol=null;
			this.oScanPath=null;
			this.oComputerInfo=null;
			this._logger=null;
		}

		#region Check Function
		/// <summary>
		/// Gibt ein Objekt vom Typ RegKeyErrorCollection wider, dass nicht vorhandene Startmenuekeys enthält
		/// </summary>
		/// <param name="oScanPath"> Definiert was gefunden werden soll und wo gesucht werden soll</param>
		/// <returns>Gibt Objekt vom Typ RegKeyErrorCollection zurück</returns>
		public RegKeyErrorCollection Check(ScanPath oScanPath)
		{
			RegKeyCollection oSubKeys=null;
			RegKeyCollection oValues=null;
			int i=0;
			
			try
			{
				this._logger.Info("Check ->");
				
				// Stored so that DoKeyInCollection can read SearchSubFoldes and Name.
				this.oScanPath = oScanPath;

				oSubKeys=this.oRegFunc.GetRegistrySubKeyNames(oScanPath.RegistryMainKey,
					oScanPath.StartSubKey,false);
				this._logger.Debug("Keyliste eingelesen");

				foreach (RegKey oSubKey in oSubKeys)
				{
					if(this.StopSearch)
					{
						this._logger.Debug("User stop");
						// A user stop is signalled with a NullReferenceException; the matching
						// catch below logs it only at Debug level and the partial result is still
						// returned.
						throw new NullReferenceException(Language.GetString(10053));
					}

					//prüfen, dass kein Local machine und kein Nicht-Admin-Systemuser
					if(this.ScanExceptionList.IndexOf(string.Format("{0}\\{1}",oSubKey.MainKey.Name.ToLower(),oSubKey.SubKey.ToLower()))<=-1)
					{
						if(this.UserRightsOK||oSubKey.MainKey!=Registry.LocalMachine)
						{
							// Processes pending window messages between keys so the UI stays
							// responsive during the scan.
							Application.DoEvents();

							// Only subkeys whose path contains "start menu", ignoring case, are
							// examined.
							if(oSubKey.SubKey.ToLower().IndexOf("start menu")!=-1)
							{
								oValues = this.oRegFunc.GetRegistrySubKeyNames(oSubKey.MainKey,oSubKey.SubKey+"\\Programs",true);
								if(oValues!=null)
								{
									this.OnMaximumKeys(oValues.Count);
									foreach (RegKey oValue in oValues)
									{
										i++;
										this.OnNextKey(i);				
										this.OnCurrentScannedKey(new StringReturnEventArgs(oValue.SubKey));
										// The registry subkey path itself is treated as a folder
										// path; ExistDirectory maps its tail to the Programs
										// folder on disk.
										if(!ExistDirectory(oValue.SubKey))
										{
											DoKeyInCollection(oValue);
										}
									}
									// Resets the counter so the next start menu key reports
									// progress from 1 again.
									i=0;
									oValues.Dispose();
									oValues=null;
								}
							}
						}
					}
				}
				Application.DoEvents();
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
			}
			catch(NullReferenceException exc)
			{
				if(this._logger!=null)this._logger.Debug("Check",exc);
			}
			catch(Exception exc)
			{
				if(this._logger!=null)this._logger.Info("Check",exc);
			}
			finally
			{
				if(oSubKeys != null)
				{
					oSubKeys.Dispose();
					oSubKeys=null;
				}
			}

			if(this._logger!=null)this._logger.Info("Check <-");
			// Reached even after a caught exception; the collection is never cleared, so repeated
			// calls on the same instance accumulate errors.
			return oRegKeyErrCol;
		}

		/// <summary>
		/// prüft ob ein Verzeichnis existiert
		/// </summary>
		/// <param name="Path">Verzeichnis das geprüft werden soll</param>
		/// <returns>bool</returns>
		private bool ExistDirectory(string Path)
		{
			bool is_exist=false;
			string oPath=null;
			object oKeyValue=null;

			try
			{
				// Returning false here reports the key as missing, and skips the closing log line.
				if(Path==null || Path.CompareTo("")==0)
				{
					return false;
				}

				this._logger.Info("ExistDirectory ->");
				if(this.StopSearch)
				{
					throw new NullReferenceException(Language.GetString(10053));
				}

				Path=Path.Replace("\"","");
				this._logger.Debug("Path: "+Path);
				//Prüfen ob Programs Path enthalten bzw. relativ angegeben
				if(Path.LastIndexOf("Programs\\")!=-1)
				{
					// Nine is the length of "Programs\". For example, "...\Start
					// Menu\Programs\Foo\Bar" becomes "Foo\Bar" and is appended to the per-user
					// Programs folder.
					Path=Path.Substring(Path.LastIndexOf("Programs\\")+9,Path.Length-Path.LastIndexOf("Programs\\")-9);
					oKeyValue = this.oRegFunc.GetRegistryValue(Registry.CurrentUser, "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", "Programs");
					// If the per-user Programs value cannot be read, the common folder is never
					// tried and the result stays false.
					if(oKeyValue!=null)
					{
						oPath=oKeyValue.ToString()+"\\"+Path;
						this._logger.Debug("Path 2: "+oPath);
						is_exist=Directory.Exists(oPath);
						if(!is_exist)
						{
							// Falls back to the all-users "Common Programs" folder before
							// reporting the entry as missing.
							oKeyValue=this.oRegFunc.GetRegistryValue(Registry.LocalMachine, "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", "Common Programs");
							if(oKeyValue!=null)
							{
								oPath=oKeyValue.ToString()+"\\"+Path;
								this._logger.Debug("Path 3: "+oPath);
								is_exist=Directory.Exists(oPath);
							}
						}
					}
				}
				else
				{
					// Paths without "Programs\" (matched case-sensitively) are treated as existing
					// and never reported.
					is_exist=true;
				}

				this._logger.Debug("is_exist: "+is_exist.ToString());
				Application.DoEvents();
			}
			catch(ObjectDisposedException exc)
			{
				Trace.WriteLine(exc.Message);
				// Every caught exception, including the StopSearch exception thrown above, counts
				// as existing, so a failure never marks a key for deletion.
				is_exist=true;
			}
			catch(ArgumentOutOfRangeException exc)
			{
				this._logger.Debug("ExistDirectory", exc);
				is_exist=true;
			}
			catch(NullReferenceException exc)
			{
				this._logger.Debug("ExistDirectory", exc);
				is_exist=true;
			}
			catch(Exception exc)
			{
				this._logger.Info("ExistDirectory", exc);
				is_exist=true;
			}
			if(this._logger!=null)this._logger.Info("ExistDirectory <-");
			return is_exist;
		}

		/// <summary>
		/// ließt ein bestimmten Key mit seinen Subkeys und fügt es der RegKeyErrorCollection hinzu
		/// </summary>
		/// <param name="RK"></param>
		private void DoKeyInCollection(RegKey RK)
		{
			RegKeyCollection oSubKeys=null;

			this._logger.Debug("DoKeyInCollection");
			// Reads the values of the missing entry, recursing into subkeys when the scan path
			// asks for it.
			oSubKeys = this.oRegFunc.GetRegistryValues(RK.MainKey, RK.SubKey,this.oScanPath.SearchSubFoldes);
			
			foreach (RegKey tok in oSubKeys)
			{
				RegKeyError RKErr = new RegKeyError();
				Application.DoEvents();
				RKErr.KeyName	= tok.KeyName;
				// Marks each entry as selected for removal, and KeyTarget files it under the scan
				// path's name.
				RKErr.Delete	= true;
				RKErr.KeyTarget	= this.oScanPath.Name;
				RKErr.KeyType	= tok.KeyType;
				RKErr.KeyValue	= tok.KeyValue;
				RKErr.MainKey	= tok.MainKey;
				RKErr.SubKey	= tok.SubKey;
				this.oRegKeyErrCol.Add(RKErr);
			}

			if(oSubKeys!=null)
			{
				oSubKeys.Dispose();
				oSubKeys=null;
			}
		}
		#endregion
	}
}
