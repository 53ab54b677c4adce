/*
 * Scans registry keys under a given start path and collects entries that point to files or folders
 * that no longer exist. Check lists the keys, reports progress through MaximumKeys, NextKey and
 * CurrentScannedKey, and skips excluded or protected keys. Sound scheme keys are checked by their
 * default value; other keys are checked by their value names and data. Each missing target becomes
 * a RegKeyError in a shared collection that Check returns. ExistPathOrFile pulls a drive path out
 * of a registry string and tests it against the file system. Setting StopSearch during the scan
 * ends it early.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;
using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Logging;

using Evrefen.RegistryScan.Data;

namespace Evrefen.RegistryScan.Check
{
	internal class CheckAppSettings : ICheckKeys, IDisposable
	{
		#region event, delegate
			/// <summary>
			/// Raised once per scan with the number of keys to visit, before the first NextKey.
			/// </summary>
			public event ProcessHandler MaximumKeys;
			/// <summary>
			/// Raised with the 1-based index of each key as the loop reaches it, including keys
			/// that are then skipped.
			/// </summary>
			public event ProcessHandler NextKey;
			/// <summary>
			/// Raised with the subkey path or the raw or expanded value that is being examined.
			/// </summary>
			public event StringReturnEventHandler CurrentScannedKey;

			protected void OnCurrentScannedKey(StringReturnEventArgs e)
			{
				if(CurrentScannedKey != null)
					this.CurrentScannedKey(this, e);
			}

			protected void OnMaximumKeys(int value)
			{
				if(this.MaximumKeys != null)
					this.MaximumKeys(value);
			}

			protected void OnNextKey(int value)
			{
				if(this.NextKey != null)
					this.NextKey(value);
			}
		#endregion

		#region var, prop
			private Log _logger;
			/// <summary>
			/// Read after each Application.DoEvents in Check, so a UI handler can set it while a
			/// scan runs.
			/// </summary>
			private bool _stopsearch;

			public bool StopSearch
			{
				get{return this._stopsearch;}
				set{this._stopsearch = value;}
			}

			private RegistryFunctions _registryfunctions;
			public RegistryFunctions oRegFunc
			{
				get
				{
					if (_registryfunctions == null)
						_registryfunctions = new RegistryFunctions();
					return _registryfunctions;
				}
				set
				{
					// Assigning null disposes the current instance; assigning a new object
					// replaces the old one without disposing it.
					if (value == null && _registryfunctions != null)
						_registryfunctions.Dispose();
					_registryfunctions = value;
				}
			}

			private FileFunctions _filefunc;
			private FileFunctions oFileFunc
			{
				get
				{
					if (_filefunc == null)
						_filefunc = new FileFunctions();
					return _filefunc;
				}
				set
				{
					if (value == null && _filefunc != null)
						_filefunc.Dispose();
					_filefunc = value;
				}
			}

			private RegKeyErrorCollection _regkeyerrcol;
			private RegKeyErrorCollection oRegKeyErrCol
			{
				get
				{
					if (this._regkeyerrcol == null)
						this._regkeyerrcol = new RegKeyErrorCollection();
					return this._regkeyerrcol;
				}
				set
				{
					// Unlike the other setters, any assignment, including a new collection,
					// disposes the collection held before.
					if (this._regkeyerrcol != null)
					{
						this._regkeyerrcol.Dispose();
						this._regkeyerrcol = null;
					}
					this._regkeyerrcol = value;
				}
			}

			private ScanPath _scanpath;
			private ScanPath oScanPath
			{
				get
				{
					if (this._scanpath == null)
						this._scanpath = new ScanPath();
					return this._scanpath;
				}
				set{this._scanpath = value;}
			}

			private Computerinfo _computerinfo;
			private Computerinfo oComputerInfo
			{
				get
				{
					if (this._computerinfo == null)
						this._computerinfo = new Computerinfo();
					return this._computerinfo;
				}
				set
				{
					if (value == null && this._computerinfo != null)
						this._computerinfo.Dispose();
					this._computerinfo = value;
				}
			}

			/// <summary>
			/// Zero means not yet read; the role is then fetched from Computerinfo once and cached.
			/// </summary>
			private WindowsBuiltInRole _userrights;
			public bool UserRightsOK
			{
				get
				{
					if (this._userrights == 0)
						this._userrights = this.oComputerInfo.GetUserRight();
					// Guest and User roles count as lacking rights, which makes Check skip all
					// HKEY_LOCAL_MACHINE keys.
					if (WindowsBuiltInRole.Guest == this._userrights || WindowsBuiltInRole.User == this._userrights)
						return false;
					return true;
				}
			}

			private StringCollection ScanExceptionList
			{
				// Fetched anew from the application folder on every read, and Check reads it once
				// for each scanned key.
				get{return ScanExceptions.GetList(Application.StartupPath);}
			}
		#endregion

		#region create & destroy
			internal CheckAppSettings()
			{
				this._logger = LogManager.GetLogger(typeof(CheckAppSettings));
			}

			public void Dispose()
			{
				this.oRegFunc = null;
				// The returned error collection is disposed here. Callers
				// must finish with Check's result before disposing this object.
				this.oRegKeyErrCol = null;
				this.oScanPath = null;
				this.oComputerInfo = null;
				this.oFileFunc = null;
				this._logger = null;
			}
		#endregion

		#region functions
			/// <summary>
			/// Returns the shared error collection, which also holds results added before this
			/// call, since it is only reset on Dispose. Every exception is caught and logged, so a
			/// stopped or failed scan still returns what was found up to that point.
			/// </summary>
			public RegKeyErrorCollection Check(ScanPath oScanPath)
			{
				RegKeyCollection regkeycol = null;
				RegKeyCollection regschemekeycol = null;
				string[] arSoundschemeNames = null;
				int l = 0, iRegCount = 0;
				object objRegValue = null;
				bool blOK = true;
				string str = null;

				try
				{
					this._logger.Info("Check ->");

					// Stored so AddToRegKeyCol can tag every error with this scan path's Name.
					this.oScanPath = oScanPath;

					regkeycol = this.oRegFunc.GetRegistrySubKeyNames(oScanPath.RegistryMainKey, oScanPath.StartSubKey, oScanPath.SearchSubFoldes);
					this.OnMaximumKeys(regkeycol.Count);

					this._logger.Debug("Keyliste eingelesen");

					foreach (RegKey scankey in regkeycol)
					{
						l++;
						this.OnNextKey(l);
						// Lets the UI process pending messages, such as a stop request, between
						// keys.
						Application.DoEvents();
						if (this.StopSearch)
						{
							this._logger.Debug("User stop");
							// A user stop is signalled as NullReferenceException, which the
							// handler below logs only at Debug level.
							throw new NullReferenceException(Language.GetString(10053));
						}

						// All comparisons are lowercase. The exception list is matched on
						// "mainkey\subkey", for example "hkey_current_user\software\x"; the start
						// key itself and subkeys containing any of the listed fragments are
						// skipped.
						if (this.ScanExceptionList.IndexOf( string.Format("{0}\\{1}", scankey.MainKey.Name.ToLower(), scankey.SubKey.ToLower()) ) > -1
							|| scankey.SubKey.ToLower().Equals(this.oScanPath.StartSubKey.ToLower()) 
							|| scankey.SubKey.ToLower().IndexOf(@"software\classes") > -1 
							|| scankey.SubKey.ToLower().IndexOf(@"software\microsoft") > -1 
							|| scankey.SubKey.ToLower().IndexOf(@"windows nt\currentversion") > -1 
							|| scankey.SubKey.ToLower().IndexOf(@"wbem") > -1 
							|| scankey.SubKey.ToLower().IndexOf(@"software\program groups") > -1 
							|| scankey.SubKey.ToLower().IndexOf(@"\redemption") > -1 
							|| scankey.SubKey.ToLower().IndexOf(@"software\acd systems") > -1 
							|| scankey.SubKey.ToLower().IndexOf(@"logitech") > -1 
							|| scankey.SubKey.ToLower().IndexOf(@"paw-software") > -1 
							)
							continue;

						if(!this.UserRightsOK && scankey.MainKey == Registry.LocalMachine)
							continue;
							
						blOK = true;
						this._logger.Debug("Rechte OK");

						// Sound scheme application keys are handled by comparing them against the
						// list of scheme names.
						if (scankey.SubKey.ToLower().IndexOf(@"appevents\schemes\apps") > -1)
						{
							if (arSoundschemeNames == null)
							{
								regschemekeycol = this.oRegFunc.GetRegistrySubKeyNames(this.oScanPath.RegistryMainKey, @"appevents\schemes\names", false);
								// The first entry of the names listing is skipped, so with 4
								// entries the array holds 3 names. Each name is the subkey path
								// with the "appevents\schemes\names\" prefix removed.
								arSoundschemeNames = new string[regschemekeycol.Count - 1];
								for (int i = 1; i < regschemekeycol.Count; i++)
									arSoundschemeNames[i-1] = regschemekeycol[i].SubKey.Substring(@"appevents\schemes\names\".Length);

								if (regschemekeycol != null)
									regschemekeycol.Dispose();
								regschemekeycol = null;
							}
							foreach (string schemename in arSoundschemeNames)
							{
								// Case-sensitive match of the scheme name anywhere in the subkey
								// path.
								if (scankey.SubKey.IndexOf(schemename) != -1)
								{
									// A null value name reads the key's default value.
									objRegValue = this.oRegFunc.GetRegistryValue(scankey.MainKey, scankey.SubKey, null);
									if (objRegValue != null)
									{
										// Only values with a drive path are checked; other values
										// move on to the next scheme name.
										if(objRegValue.ToString().ToLower().IndexOf(@":\") == -1)
											continue;
	
										this.OnCurrentScannedKey(new StringReturnEventArgs(objRegValue.ToString()));
										str = Environment.ExpandEnvironmentVariables( objRegValue.ToString() );
										if (this.ExistPathOrFile(str) == false)
										{
											regschemekeycol = this.oRegFunc.GetRegistryValues(scankey.MainKey, scankey.SubKey, true);
											// All values of the key are reported, and the scheme
											// loop ends after the first missing target.
											this.AddToRegKeyCol(regschemekeycol);
											break;
										}
									}
									objRegValue = null;
								}
							}
							// The names are dropped after each apps key, so the next such key
							// reads the names listing again.
							if (arSoundschemeNames != null)
								Array.Clear(arSoundschemeNames, 0, arSoundschemeNames.Length);
							arSoundschemeNames = null;

							if (regschemekeycol != null)
								regschemekeycol.Dispose();
							regschemekeycol = null;
						}
						else
						{
							this.OnCurrentScannedKey(new StringReturnEventArgs(scankey.SubKey));
							// Leaf keys are checked through their values; keys with subkeys go to
							// the else branch below.
							iRegCount = this.oRegFunc.GetRegistryKeyCount(scankey.MainKey, scankey.SubKey);
							if(iRegCount == 0)
							{
								iRegCount = this.oRegFunc.GetRegistryValuesCount(scankey.MainKey, scankey.SubKey);
								// A key with neither subkeys nor values is reported as an error
								// itself.
								if(iRegCount == 0)
									blOK = false;
								else
								{
									// A key whose path also exists under HKEY_LOCAL_MACHINE is
									// left alone.
									if(this.oRegFunc.ExistRegistryKeyName(Registry.LocalMachine, scankey.SubKey))
										continue;

									regschemekeycol = this.oRegFunc.GetRegistryValues(scankey.MainKey, scankey.SubKey, false);
									foreach (RegKey regvaluekey in regschemekeycol)
									{
										blOK = true;
										// The value name is checked first and the data second, and
										// each that holds a drive path and fails ExistPathOrFile
										// is reported. blOK is reset to true after a report, so
										// the key itself is never added from this loop.
										str = regvaluekey.KeyName;
										if (str != null)
										{
											str = Environment.ExpandEnvironmentVariables(str);
											if (str.IndexOf(@":\") != -1)
											{
												blOK = this.ExistPathOrFile(str);
												if(blOK == false)
												{
													this.AddToRegKeyCol(regvaluekey);
													blOK = true;
												}
											}
										}
										if(regvaluekey.KeyValue != null)
										{
											if (blOK)
											{
												str = Environment.ExpandEnvironmentVariables(regvaluekey.KeyValue.ToString());
												if (str.IndexOf(@":\") != -1)
												{
													blOK = this.ExistPathOrFile(str);
													if(blOK == false)
													{
														this.AddToRegKeyCol(regvaluekey);
														blOK = true;
													}
												}
											}
										}
									}
									if (regschemekeycol != null)
										regschemekeycol.Dispose();
									regschemekeycol = null;
								}

								this._logger.Debug("is_exist: " + blOK.ToString());
								// Stays false only in the case of a key with no values.
								if(blOK == false)
									this.AddToRegKeyCol(scankey);
							}
							else
							{
								// Same checks as the leaf branch, applied to the values of a key
								// that has subkeys.
								if(this.oRegFunc.ExistRegistryKeyName(Registry.LocalMachine, scankey.SubKey))
									continue;

								regschemekeycol = this.oRegFunc.GetRegistryValues(scankey.MainKey, scankey.SubKey, true);
								foreach (RegKey regvaluekey in regschemekeycol)
								{
									blOK = true;
									str = regvaluekey.KeyName;
									if (str != null)
									{
										str = Environment.ExpandEnvironmentVariables(str);
										if (str.IndexOf(@":\") != -1)
										{
											blOK = this.ExistPathOrFile(str);
											if(blOK == false)
											{
												this.AddToRegKeyCol(regvaluekey);
												blOK = true;
											}
										}
									}
									if(regvaluekey.KeyValue != null)
									{
										if (blOK)
										{
											str = Environment.ExpandEnvironmentVariables(regvaluekey.KeyValue.ToString());
											if (str.IndexOf(@":\") != -1)
											{
												blOK = this.ExistPathOrFile(str);
												if(blOK == false)
												{
													this.AddToRegKeyCol(regvaluekey);
													blOK = true;
												}
											}
										}
									}
								}
								if (regschemekeycol != null)
									regschemekeycol.Dispose();
								regschemekeycol = null;
							}
							iRegCount = 0;
						}
						blOK = true;
					}

				}
				catch (ObjectDisposedException)
				{}
				catch (NullReferenceException nullex)
				{
					if (this._logger != null)
						this._logger.Debug("Check", nullex);
				}
				catch (Exception endex)
				{
					if (this._logger != null)
						this._logger.Info("Check", endex);
				}
				finally
				{
					if (regkeycol != null)
					{
						regkeycol.Dispose();
						regkeycol = null;
					}
				}
				if (this._logger != null)
					this._logger.Info("Check <-");

				// Callers get the live collection, which Dispose disposes.
				return this.oRegKeyErrCol;
			}
		#endregion

		#region help functions
			/// <summary>
			/// Copies the key's location, name, type and value into a RegKeyError marked for
			/// deletion and tagged with the current scan path's Name. Exceptions are logged and the
			/// entry is dropped.
			/// </summary>
			private void AddToRegKeyCol(RegKey RK)
			{
				try
				{
					RegKeyError regkeyerror = new RegKeyError();

					Application.DoEvents();
					regkeyerror.KeyName = RK.KeyName;
					regkeyerror.Delete = true;
					regkeyerror.KeyTarget = this.oScanPath.Name;
					regkeyerror.KeyType = RK.KeyType;
					regkeyerror.KeyValue = RK.KeyValue;
					regkeyerror.MainKey = RK.MainKey;
					regkeyerror.SubKey = RK.SubKey;

					this.oRegKeyErrCol.Add(regkeyerror);
				}
				catch (Exception ex)
				{
					this._logger.Info("AddToRegKeyCol", ex);
				}
			}

			/// <summary>
			/// Adds one error per key in the collection and always disposes the passed collection,
			/// so the caller must not use it afterwards.
			/// </summary>
			private void AddToRegKeyCol(RegKeyCollection RKCol)
			{
				try
				{
					RegKeyError regkeyerror;

					foreach (RegKey RK in RKCol)
					{
						regkeyerror = new RegKeyError();

						Application.DoEvents();
						regkeyerror.KeyName = RK.KeyName;
						regkeyerror.Delete = true;
						regkeyerror.KeyTarget = this.oScanPath.Name;
						regkeyerror.KeyType = RK.KeyType;
						regkeyerror.KeyValue = RK.KeyValue;
						regkeyerror.MainKey = RK.MainKey;
						regkeyerror.SubKey = RK.SubKey;

						this.oRegKeyErrCol.Add(regkeyerror);
					}
				}
				catch (Exception ex)
				{
					this._logger.Info("AddToRegKeyCol", ex);
				}
				finally
				{
					if (RKCol != null)
						RKCol.Dispose();
					RKCol = null;
				}
			}

			/// <summary>
			/// Returns false only when a drive path found in Value names neither an existing file
			/// nor an existing folder on a fixed drive. A string without ":\" or a known extension,
			/// or any exception, counts as existing.
			/// </summary>
			private bool ExistPathOrFile(string Value)
			{
				bool val = true;
				string path = null;
				FileInfo fi;

				try
				{
					this.OnCurrentScannedKey(new StringReturnEventArgs(Value));

					Value = Value.ToLower();
					//exe, dll, sys
					if (Value.IndexOf(".exe") != -1)
					{
						// Starts one character before ":\" so the drive letter is kept, for
						// example "x=c:\a\b.exe" gives "c:\a\b.exe".
						path = Value.Substring(Value.IndexOf(@":\") - 1);
						// The value is cut right after the first known extension. For example,
						// "\"c:\prog\app.exe\" /s" becomes "c:\prog\app.exe".
						if (path.IndexOf(".exe") != -1)
							path = path.Substring(0, path.IndexOf(".exe")+4);
					}
					else if (Value.IndexOf(".dll") != -1)
					{
						path = Value.Substring(Value.IndexOf(@":\") - 1);
						if (path.IndexOf(".dll") != -1)
							path = path.Substring(0, path.IndexOf(".dll")+4);
					}
					else if (Value.IndexOf(".sys") != -1)
					{
						path = Value.Substring(Value.IndexOf(@":\") - 1);
						if (path.IndexOf(".sys") != -1)
							path = path.Substring(0, path.IndexOf(".sys")+4);
					}
					else if(Value.IndexOf(".ini") != -1)
					{
						path = Value.Substring(Value.IndexOf(@":\") - 1);
						if (path.IndexOf(".ini") != -1)
							path = path.Substring(0, path.IndexOf(".ini")+4);
					}
					else if (Value.IndexOf(@":\") != -1)
					{
						// With no known extension, the whole rest of the string from the drive
						// letter is taken.
						path = Value.Substring(Value.IndexOf(@":\") - 1, Value.Length - (Value.IndexOf(@":\") - 1));
					}
					else
						return true;

					path = path.Replace("\"", "");

					// The search starts at index 3, past the "c:\" prefix, before doubled
					// backslashes are collapsed.
					if(path.IndexOf(@"\\", 3) != -1)
						path = path.Replace(@"\\", @"\");
					if(path.IndexOf('/') != -1)
						path = path.Substring(0, path.IndexOf(@"/") - 1);
					if(path.IndexOf(';') != -1)
						path = path.Substring(0, path.IndexOf(';'));
					// A colon beyond the drive letter ends the path, so "c:\a\b:c" becomes
					// "c:\a\b".
					if(path.IndexOf(':') > 3)
						path = path.Substring(0, path.IndexOf(':'));
					// A comma after the last dot marks a trailing index, so "c:\x\a.ico,0" becomes
					// "c:\x\a.ico".
					if(path.LastIndexOf('.') != -1 && path.LastIndexOf('.') < path.LastIndexOf(','))
						path = path.Substring(0, path.IndexOf(','));

					fi = new FileInfo(path);
					val = fi.Exists;
				}
				catch
				{
					val = true;
				}
			
				try
				{
					DirectoryInfo di = null;
					DriveInfo diDriveInfo = null;
					
					if (val == false)
					{
						// A missing file is retried as a folder.
						di = new DirectoryInfo(path);
						val = di.Exists;

						diDriveInfo = new DriveInfo(di.Root.Name);
						// Targets on removable, network or other non-fixed drives are treated as
						// existing when absent, since the drive may just be unavailable.
						if (val == false && diDriveInfo.DriveType != DriveType.Fixed)
						{
							val = true;
						}
					}
					di = null;
					diDriveInfo = null;
				}
				catch
				{
					val = true;
				}

				// Paths containing any of these fragments are always treated as existing.
				if (path.ToLower().IndexOf(@"f-secure") != -1 || path.ToLower().IndexOf(@"norton") != -1 || path.ToLower().IndexOf(@"symantec") != -1 || path.ToLower().IndexOf(@"palette") != -1)
				{
					val = true;
				}
				
				return val;
			}
		#endregion
	}
}
