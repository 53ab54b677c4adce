/*
 * Scans registry file-association data and gathers entries it judges orphaned into a
 * RegKeyErrorCollection, each marked for deletion. Check picks one of three scans from the scan
 * path's start subkey: extension keys under software\classes, application keys under
 * software\classes\applications, or Explorer's FileExts keys. Each scan lists subkeys through
 * RegistryFunctions, raises progress events, skips excluded keys (and HKLM and HKCR keys for the
 * Guest or User role), tests each key with ExistRegistryLink, ExistFile or a direct lookup, and
 * hands failures to a DoKeyInCollection overload. A stop request travels as a
 * NullReferenceException that the scan's own catch swallows, so results gathered so far are still
 * returned.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;
using Evrefen.RegistryScan.Data;


namespace Evrefen.RegistryScan.Check
{
	/// <summary>
	/// Check never clears the error collection, so calling Check again on the same instance adds to
	/// the results of earlier calls.
	/// </summary>
	internal class CheckFileTypes : ICheckKeys, IDisposable
	{
		#region events
		/// <summary>
		/// Raised once per scan with the number of subkeys listed, before any key is examined.
		/// </summary>
		public event ProcessHandler MaximumKeys;

		/// <summary>
		/// Raised with a 1-based position before the stop, exclusion and rights checks, so skipped
		/// keys still advance the count.
		/// </summary>
		public event ProcessHandler NextKey;

		/// <summary>
		/// Only the extension scan raises this, once for each value it examines under an extension
		/// key.
		/// </summary>
		public event StringReturnEventHandler CurrentScannedKey;
		#endregion
		#region properties
		/// <summary>
		/// Read at the start of each key and inside ExistRegistryLink and ExistFile; when true,
		/// those places throw a NullReferenceException that their own catch blocks absorb.
		/// </summary>
		public bool StopSearch
		{
			get
			{
				return _stopsearch;
			}
			set
			{
				_stopsearch = value;
			}
		}
		/// <summary>
		/// False only for the Guest and User roles, which makes every scan skip keys under HKLM and
		/// HKCR.
		/// </summary>
		public bool UserRightsOK
		{
			get
			{
				// 0 is not a WindowsBuiltInRole member, so it marks a role not read yet; the role
				// is fetched once and cached.
				if(_userrights== 0)
				{
					_userrights = oComputerInfo.GetUserRight();
				}
				if(System.Security.Principal.WindowsBuiltInRole.Guest == _userrights ||
					System.Security.Principal.WindowsBuiltInRole.User == _userrights)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Created on first use; assigning null disposes the current instance, while assigning
		/// another object replaces it without disposing it.
		/// </summary>
		public RegistryFunctions oRegFunc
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
				if(value == null && _registryfunctions != null)
				{
					_registryfunctions.Dispose();
				}
				_registryfunctions = value;
			}
		}

		/// <summary>
		/// Unlike the other setters, this one disposes the current collection on any assignment,
		/// not only on null.
		/// </summary>
		RegKeyErrorCollection oRegKeyErrCol
		{
			get
			{
				if(_regkeyerrcol == null)
				{
					_regkeyerrcol = new RegKeyErrorCollection();
				}
				return _regkeyerrcol;
			}
			set
			{
				if(_regkeyerrcol != null)
				{
					_regkeyerrcol.Dispose();
					_regkeyerrcol = null;
				}
				_regkeyerrcol = value;
			}
		}

		private FileFunctions oFileFunc
		{
			get
			{
				if(_filefunc==null)
				{
					_filefunc = new FileFunctions();
				}
				return _filefunc;
			}
			set
			{
				if(value == null && _filefunc != null)
				{
					_filefunc.Dispose();
				}
				_filefunc = value;
			}
		}
		
		private ScanPath oScanPath
		{
			get
			{
				if(_scanpath == null)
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
				if(_computerinfo==null)
				{
					_computerinfo = new Computerinfo();
				}
				return _computerinfo;
			}
			set
			{
				if(value == null && _computerinfo != null)
				{
					_computerinfo.Dispose();
				}
				_computerinfo = value;
			}
		}

		/// <summary>
		/// Read anew on every access, which means once per key in each scan loop; a key is skipped
		/// only when an entry equals the lowercase "hive name\subkey" string exactly.
		/// </summary>
		private StringCollection ScanExceptionList
		{
			get
			{
				return ScanExceptions.GetList(System.Windows.Forms.Application.StartupPath);
			}
		}
		#endregion
		protected void OnCurrentScannedKey(StringReturnEventArgs e)
		{
			if (CurrentScannedKey != null) 
			{
				CurrentScannedKey(this,e);
			}
		}
		protected void OnMaximumKeys(int value)
		{
			if (MaximumKeys != null) 
			{
				MaximumKeys(value);
			}
		}
		protected void OnNextKey(int value)
		{
			if (NextKey != null) 
			{
				NextKey(value);
			}
		}

		/// <summary>
		/// The logger is the one field set here; every other helper is created lazily by its
		/// property.
		/// </summary>
		internal CheckFileTypes()
		{
			_logger = LogManager.GetLogger(typeof(CheckFileTypes));
		}

		/// <summary>
		/// Clearing the field first means the Dispose call below finds no error collection and
		/// leaves the one handed out by Check undisposed.
		/// </summary>
		~CheckFileTypes()
		{
			_regkeyerrcol = null;
			this.Dispose();
		}

		/// <summary>
		/// Goes through the setters, so the registry, file and computer helpers and the error
		/// collection are disposed, while the scan path is only dropped. The error collection is
		/// the one Check returned, so a caller must be done with it before calling this.
		/// </summary>
		public void Dispose()
		{
			oFileFunc = null;
			oRegFunc = null;
			oRegKeyErrCol = null;
			oScanPath = null;
			oComputerInfo = null;
			_logger = null;
		}

		/// <summary>
		/// Stores the scan path for the helpers (DoKeyInCollection reads its Name), runs the
		/// matching scan and returns the shared error collection.
		/// </summary>
		public RegKeyErrorCollection Check(ScanPath oScanPath)
		{
			try
			{
				_logger.Info("Check ->");
				this.oScanPath = oScanPath;
				// The comparisons are exact on the lowercased subkey; any other start subkey runs
				// no scan and returns the collection unchanged.
				if(oScanPath.StartSubKey.ToLower() == "software\\classes\\applications")
				{
					CheckApplicationsKeys();
				}
				else if(oScanPath.StartSubKey.ToLower() == "software\\classes")
				{
					CheckFileTypesKeys();
				}
				else if(oScanPath.StartSubKey.ToLower() == "software\\microsoft\\windows\\currentversion\\explorer" + 
					"\\fileexts")
				{
					CheckFileExtsKeys();
				}
			}
			catch(System.ObjectDisposedException)
			{
			}
			catch(System.NullReferenceException nullex)
			{
				if(_logger!=null)
				{
					_logger.Debug("Check", nullex);
				}
			}
			catch(Exception ex)
			{
				if(_logger!=null)
				{
					_logger.Info("Check", ex);
				}
			}
			// All exceptions are swallowed above, so Check always reaches this point and returns
			// whatever was collected.
			if(_logger!=null)
			{
				_logger.Info("Check <-");
			}
			// The getter creates an empty collection if no error was ever added.
			return this.oRegKeyErrCol;
		}

		/// <summary>
		/// Flags extension keys whose values point to nothing that exists. For each extension it
		/// walks the values one by one, and the last decision left in hasNext settles whether the
		/// whole set of values is reported.
		/// </summary>
		private void CheckFileTypesKeys()
		{
			RegKeyCollection oRegKeyCol = null;
			RegKeyCollection oRegValueCol = null;
			int i = 0;
			bool hasNext = true;
			string filePath = null;
			try
			{
				_logger.Info("CheckFileTypesKeys ->");
				oScanPath = this.oScanPath;
				// Disposed in the finally block, also when a stop or an error ends the loop.
				oRegKeyCol = oRegFunc.GetRegistrySubKeyNames(oScanPath.RegistryMainKey,
					oScanPath.StartSubKey, false, ".", 0, 1);
				this.OnMaximumKeys(oRegKeyCol.Count);
				_logger.Debug("Keyliste eingelesen");
				foreach(RegKey oRegKey in oRegKeyCol)
				{
					i++;
					this.OnNextKey(i);
					if(this.StopSearch == true)
					{
						_logger.Debug("User stop");
						// Caught by this method's NullReferenceException handler, which only logs
						// at debug level, so a stop ends the scan quietly.
						throw new NullReferenceException(Language.GetString(10053));
					}
					// Exclusion entries are matched as lowercase "hive name\subkey" strings.
					if(ScanExceptionList.IndexOf(String.Format("{0}\\{1}", oRegKey.MainKey.Name.ToLower(),
						oRegKey.SubKey.ToLower())) > -1)
					{
						continue;
					}
					if(this.UserRightsOK == false && (oRegKey.MainKey == Registry.LocalMachine || oRegKey.MainKey == Registry.ClassesRoot))
					{
						continue;
					}
					// Processes pending window messages between keys so the UI stays responsive
					// during a long scan.
					Application.DoEvents();
					// Only subkeys containing "\." are examined, i.e. extension keys such as
					// software\classes\.txt and keys beneath them.
					if(oRegKey.SubKey.ToLower().IndexOf("\\.")!= -1)
					{
						// Read with the recursive flag set, so values of subkeys below the
						// extension come back in the same collection.
						oRegValueCol = oRegFunc.GetRegistryValues(oRegKey.MainKey,
							oRegKey.SubKey, true);
						if(oRegValueCol !=null)
						{
							// A key with a single value has nothing to check it against;
							// DoKeyInCollection rereads that value's key and reports all its
							// values.
							if(oRegValueCol.Count == 1)
							{
								_logger.Debug("Count = 1");
								this.DoKeyInCollection((RegKey)oRegValueCol[0]);
							}
							else
							{
								// In this loop, break means valid evidence was found (hasNext
								// true), while continue with hasNext false means this entry failed
								// and later entries may still rescue the extension.
								foreach(RegKey oRK in oRegValueCol)
								{
									_logger.Debug("RK1 = "+oRK.SubKey);
									this.OnCurrentScannedKey(new StringReturnEventArgs(oRK.SubKey));
                                    if (oRK.KeyName == null || oRK.KeyName.Length == 0)
                                    {
                                        // Picks the extension key's own default value: in
                                        // software\classes\.txt the first dot (17) is past the
                                        // last backslash (16), but in
                                        // software\classes\.txt\shellnew the last backslash is at
                                        // 21.
                                        if (oRK.SubKey.IndexOf('.') > oRK.SubKey.LastIndexOf('\\'))
                                        {
                                            // The default value is expected to name a ProgID or
                                            // other HKCR key; ExistRegistryLink also tries the
                                            // CLSID and MIME paths.
                                            if (!this.ExistRegistryLink(oRK.KeyValue))
                                            {
                                                hasNext = false;
                                                continue;
                                            }
                                            hasNext = true;
                                            break;
                                        }
                                        // Default values of deeper subkeys are skipped while
                                        // hasNext is still true, so they are weighed only after an
                                        // earlier entry failed.
                                        if(hasNext == true)
                                        {
                                            continue;
                                        }
                                        // The handler value is tested like any link; a value
                                        // containing '{' is looked up under HKCR\CLSID.
                                        if(oRK.SubKey.ToLower().IndexOf("persistenthandler") != -1)
                                        {
                                            if(!this.ExistRegistryLink(oRK.KeyValue))
                                            {
                                                hasNext = false;
                                                continue;
                                            }
                                            hasNext = true;
                                            break;
                                        }
                                        if(oRK.SubKey.ToLower().IndexOf("defaulticon") != -1)
                                        {   //CLSID\{085295BC-AB26-11D6-89D1-0006294B2CA0}\DefaultIcon
                                            if(oRK.KeyValue == null)
                                            {
                                                continue;
                                            }
                                            // An icon value such as C:\x.dll,3 is cut at the comma
                                            // to C:\x.dll before the file check.
                                            filePath = oRK.KeyValue.ToString();
                                            if(filePath.IndexOf(',') != -1)
                                            {
                                                filePath = filePath.Substring(0, filePath.IndexOf(','));
                                            }
                                            if(!oFileFunc.FileExists(filePath))
                                            {
                                                // A path not found as written is retried with the
                                                // system path and then the Windows path put in
                                                // front, joined without an added separator.
                                                if(oFileFunc.FileExists(oComputerInfo.GetSystemPath() + filePath))
                                                {
                                                    hasNext = true;
                                                    break;
                                                }
                                                if(!oFileFunc.FileExists(oComputerInfo.GetWindowsPath() + filePath))
                                                {
                                                    hasNext = false;
                                                    continue;
                                                }
                                                hasNext = true;
                                                break;
                                            }
                                            hasNext = true;
                                            break;
                                        }
                                        // Any default value under a contenttype subkey counts as
                                        // valid without a lookup.
                                        if(oRK.SubKey.ToLower().IndexOf("contenttype") != -1 )
                                        {
                                            hasNext = true;
                                            break;
                                        }
                                        if(oRK.SubKey.ToLower().IndexOf("\\command") != -1)
                                        {
                                            // A command line must resolve to an existing file
                                            // through ExistFile's parsing.
                                            if(oRK.KeyValue != null && this.ExistFile(oRK.KeyValue.ToString()))
                                            {
                                                hasNext = true;
                                                break;
                                            }
                                            hasNext = false;
                                            continue;
                                        }
                                        // Any other default value must name a key in HKCR, CLSID
                                        // or the MIME database.
                                        if(!this.ExistRegistryLink(oRK.KeyValue))
                                        {
                                            hasNext = false;
                                            continue;
                                        }
                                        hasNext = true;
                                        break;
                                    }
                                    else if(oRK.KeyName.ToLower().CompareTo("content type") == 0)
                                    {
                                        // A MIME type such as text/plain passes when
                                        // HKCR\MIME\Database\Content Type\text/plain exists.
                                        if(!this.ExistRegistryLink(oRK.KeyValue))
                                        {
                                            hasNext = false;
                                            continue;
                                        }
                                        hasNext = true;
                                        break;
                                    }
                                    else if(oRK.KeyName.ToLower().CompareTo("bin") == 0)
                                    {
                                        // A value named "bin" is accepted outright.
                                        hasNext = true;
                                        break;
                                    }
                                    else if(oRK.KeyName.ToLower().CompareTo("perceivedtype") == 0)
                                    {
                                        // Only a PerceivedType containing "system" settles the
                                        // extension as valid; any other value, or none, sets
                                        // hasNext false without leaving the loop, so later entries
                                        // can still rescue it. Value names not handled here leave
                                        // hasNext unchanged.
                                        if(oRK.KeyValue != null)
                                        {
                                            if(oRK.KeyValue.ToString().ToLower().IndexOf("system") != -1)
                                            {
                                                hasNext = true;
                                                break;
                                            }
                                            else
                                            {
                                                hasNext = false;
                                            }
                                        }
                                        else
                                        {
                                            hasNext = false;
                                        }
                                    }
								}
								// hasNext is false only when the last deciding entry failed, and
								// then every value under the extension is reported.
								if(hasNext == false)
								{
									this.DoKeyInCollection(oRegValueCol);
								}
								oRegValueCol.Dispose();
								oRegValueCol = null;
								// Reset so the next extension key starts from true again.
								hasNext = true;
							}
						}
					}
				}
				Application.DoEvents();
				_logger.Info("CheckFileTypesKeys <-");
			}//try
			catch(System.ObjectDisposedException)
			{
			}
			catch(System.NullReferenceException nullex)
			{
				if(_logger!=null)
				{
					_logger.Debug("CheckFileTypesKeys", nullex);
				}
			}
			catch(Exception ex)
			{
				if(_logger!=null)
				{
					_logger.Info("CheckFileTypesKeys", ex);
				}
			}
			finally
			{
				if(oRegKeyCol!=null)
				{
					oRegKeyCol.Dispose();
					oRegKeyCol = null;
				}
			}
		}

		/// <summary>
		/// Reports application keys whose NoOpenWith value is a blank string and which hold at most
		/// two values in all, counted recursively.
		/// </summary>
		private void CheckApplicationsKeys()
		{
			RegKeyCollection oRegKeyCol = null;
			RegKeyCollection oRegValueCol = null;
			int i = 0;
            object mOValue = null;
			try
			{
				_logger.Info("CheckApplicationsKeys ->");
				oScanPath = this.oScanPath;
				oRegKeyCol = oRegFunc.GetRegistrySubKeyNames(oScanPath.RegistryMainKey,
					oScanPath.StartSubKey, false);
				// The lock is taken on the listed collection for the whole loop.
				lock(oRegKeyCol)
				{
					this.OnMaximumKeys(oRegKeyCol.Count);
					_logger.Debug("Keyliste eingelesen");
					foreach(RegKey oRegKey in oRegKeyCol)
					{
						i++;
						this.OnNextKey(i);
						if(this.StopSearch == true)
						{
							_logger.Debug("User stop");
							throw new NullReferenceException(Language.GetString(10053));
						}
						if(ScanExceptionList.IndexOf(String.Format("{0}\\{1}", oRegKey.MainKey.Name.ToLower(),
							oRegKey.SubKey.ToLower())) > -1)
						{
							continue;
						}
						if(this.UserRightsOK == false && (oRegKey.MainKey == Registry.LocalMachine || oRegKey.MainKey == Registry.ClassesRoot))
						{
							continue;
						}
						Application.DoEvents();
						// A key without NoOpenWith returns null and is passed over.
						mOValue = oRegFunc.GetRegistryValue(oRegKey.MainKey, oRegKey.SubKey,"NoOpenWith");
						if(mOValue != null)
						{
                            // Only a string that is empty or all spaces qualifies; a value of any
                            // other type is not examined further.
                            if(mOValue.GetType() == typeof(string) && mOValue.ToString().Trim() == String.Empty)
							{
								oRegValueCol = oRegFunc.GetRegistryValues(oRegKey.MainKey,
									oRegKey.SubKey, true);
								// With two or fewer entries the key holds little beyond
								// NoOpenWith, and all of its entries are reported.
								if(oRegValueCol !=null && oRegValueCol.Count <= 2)
								{
									this.DoKeyInCollection(oRegValueCol);
								}
							}
							// The value list exists only when the blank-string branch read it.
							if(oRegValueCol !=null)
							{
								oRegValueCol.Dispose();
								oRegValueCol = null;
							}
						}
					}
				}
				Application.DoEvents();
				_logger.Info("CheckApplicationsKeys <-");
			}//try
			catch(System.ObjectDisposedException)
			{
			}
			catch(System.NullReferenceException nullex)
			{
				if(_logger!=null)
				{
					_logger.Debug("CheckApplicationsKeys", nullex);
				}
			}
			catch(Exception ex)
			{
				if(_logger!=null)
				{
					_logger.Info("CheckApplicationsKeys", ex);
				}
			}
			finally
			{
				if(oRegKeyCol!=null)
				{
					oRegKeyCol.Dispose();
					oRegKeyCol = null;
				}
			}
		}

		/// <summary>
		/// Reports Explorer FileExts entries whose extension has no key in HKCR.
		/// </summary>
		private void CheckFileExtsKeys()
		{
			RegKeyCollection oRegKeyCol = null;
			int i = 0;
			try
			{
				_logger.Info("CheckFileExtsKeys ->");
				oScanPath = this.oScanPath;
				oRegKeyCol = oRegFunc.GetRegistrySubKeyNames(oScanPath.RegistryMainKey,
					oScanPath.StartSubKey, false);
				lock(oRegKeyCol)
				{
					this.OnMaximumKeys(oRegKeyCol.Count);
					_logger.Debug("Keyliste eingelesen");
					foreach(RegKey oRegKey in oRegKeyCol)
					{
						i++;
						this.OnNextKey(i);
						if(this.StopSearch == true)
						{
							_logger.Debug("User stop");
							throw new NullReferenceException(Language.GetString(10053));
						}
						if(ScanExceptionList.IndexOf(String.Format("{0}\\{1}", oRegKey.MainKey.Name.ToLower(),
							oRegKey.SubKey.ToLower())) > -1)
						{
							continue;
						}
						if(this.UserRightsOK == false && (oRegKey.MainKey == Registry.LocalMachine || oRegKey.MainKey == Registry.ClassesRoot))
						{
							continue;
						}
						Application.DoEvents();
						// The extension is the text from the last dot: a subkey ending in
						// FileExts\.abc is checked against HKCR\.abc.
						if(oRegKey.SubKey.ToLower().IndexOf("fileexts\\.") != -1 &&
							!oRegFunc.ExistRegistryKeyName(Registry.ClassesRoot,
							oRegKey.SubKey.Substring(oRegKey.SubKey.LastIndexOf('.'))))
						{
							// This overload rereads the key's values recursively, so everything
							// under that FileExts entry is reported.
							this.DoKeyInCollection(oRegKey);
						}
					}
				}
				Application.DoEvents();
				_logger.Info("CheckFileExtsKeys <-");
			}//try
			catch(System.ObjectDisposedException)
			{
			}
			catch(System.NullReferenceException nullex)
			{
				if(_logger!=null)
				{
					_logger.Debug("CheckFileExtsKeys", nullex);
				}
			}
			catch(Exception ex)
			{
				if(_logger!=null)
				{
					_logger.Info("CheckFileExtsKeys", ex);
				}
			}
			finally
			{
				if(oRegKeyCol!=null)
				{
					oRegKeyCol.Dispose();
					oRegKeyCol = null;
				}
			}
		}

		/// <summary>
		/// Tests whether a value names something registered: first an HKCR key of that name, then
		/// HKCR\CLSID\&lt;value&gt; when it contains '{', otherwise HKCR\MIME\Database\Content
		/// Type\&lt;value&gt;. A null value counts as missing.
		/// </summary>
		private bool ExistRegistryLink(object KeyValue)
		{
			// Starts true, so a stop or an exception before a lookup fails makes the link count as
			// existing.
			bool pass = true;
			try
			{
				_logger.Info("ExistRegistryLink ->");
				if(KeyValue == null)
				{
					return false;
				}
				if(this.StopSearch == true)
				{
					throw new NullReferenceException(Language.GetString(10053));
				}
				// A ProgID such as txtfile passes here when HKCR\txtfile exists.
				if(!oRegFunc.ExistRegistryKeyName(Registry.ClassesRoot,KeyValue.ToString()))
				{
					_logger.Debug("not in HKCR");
					pass = false;
					if(KeyValue.ToString().IndexOf('{')!= -1)
					{
						if(!oRegFunc.ExistRegistryKeyName(Registry.ClassesRoot,
							"CLSID\\" +KeyValue.ToString()))
						{
							_logger.Debug("not in CLSID");
							pass = false;
						}
						else
						{
							pass = true;
						}
					}
					else
					{
						if(!oRegFunc.ExistRegistryKeyName(Registry.ClassesRoot,
							"MIME\\Database\\Content Type\\"+KeyValue.ToString()))
						{
							_logger.Debug("not in MIMETypes");
							pass = false;
						}
						else
						{
							pass = true;
						}
					}
				}
				Application.DoEvents();
			}
			catch(System.ObjectDisposedException objdisposedex)
			{
				Trace.WriteLine(objdisposedex.Message);
			}
			catch(System.NullReferenceException nullex)
			{
				_logger.PermanentLog("ExistTypeLibLink", nullex);
			}
			catch(Exception ex)
			{
				_logger.Info("ExistTypeLibLink", ex);
			}
			if(_logger!=null)
			{
				_logger.Info("ExistRegistryLink <-");
			}
			return pass;
		}

		/// <summary>
		/// Reports a key found through one of its entries: rather than using RK itself, it rereads
		/// every value under RK's key, recursively, and adds each as an error.
		/// </summary>
		private void DoKeyInCollection(RegKey RK)
		{
			RegKeyCollection oRegValueCol = null;
			oRegValueCol = oRegFunc.GetRegistryValues(RK.MainKey,
				RK.SubKey, true);

			//Add as error
			_logger.Debug("DoKeyInCollection");
			
			foreach(RegKey oRKE in oRegValueCol)
			{
				RegKeyError oRegKeyError = new RegKeyError();

				Application.DoEvents();
				oRegKeyError.KeyName = oRKE.KeyName;
				// Every reported entry is marked for deletion and tagged with the current scan
				// path's name.
				oRegKeyError.Delete = true;
				oRegKeyError.KeyTarget = oScanPath.Name;
				oRegKeyError.KeyType = oRKE.KeyType;
				oRegKeyError.KeyValue = oRKE.KeyValue;
				oRegKeyError.MainKey = oRKE.MainKey;
				oRegKeyError.SubKey = oRKE.SubKey;
				this.oRegKeyErrCol.Add(oRegKeyError);
			}
			if(oRegValueCol != null)
			{
				oRegValueCol.Dispose();
				oRegValueCol = null;
			}
		}

		/// <summary>
		/// Adds the given entries as they are; the caller keeps the collection and disposes it.
		/// </summary>
		private void DoKeyInCollection(RegKeyCollection RKCol)
		{
			//Add as error

			_logger.Debug("DoKeyInCollection Col ->");
			
			foreach(RegKey oRKE in RKCol)
			{
				RegKeyError oRegKeyError = new RegKeyError();
							
				Application.DoEvents();
				oRegKeyError.KeyName = oRKE.KeyName;
				oRegKeyError.Delete = true;
				oRegKeyError.KeyTarget = oScanPath.Name;
				oRegKeyError.KeyType = oRKE.KeyType;
				oRegKeyError.KeyValue = oRKE.KeyValue;
				oRegKeyError.MainKey = oRKE.MainKey;
				oRegKeyError.SubKey = oRKE.SubKey;
				this.oRegKeyErrCol.Add(oRegKeyError);
			}
			_logger.Debug("DoKeyInCollection Col <-");
		}

		/// <summary>
		/// Cuts a shell command line down to one file path and tests that the file exists. The cuts
		/// below run in a fixed order, and later ones assume earlier ones removed quotes and
		/// switches.
		/// </summary>
		private bool ExistFile(string filePath)
		{
			// Any exception leaves or sets pass true, so a value that cannot be parsed is treated
			// as existing and is not reported.
			bool pass = true;
			try
			{
				_logger.Info("ExistFile ->");
				if(filePath == null || filePath.Length == 0)
				{
					return false;
				}
				if(this.StopSearch == true)
				{
					throw new NullReferenceException(Language.GetString(10053));
				}

				_logger.Debug("ExistFile start:" + filePath);
				// Anything shorter than a bare name like a.exe (5 characters) counts as missing.
				if(filePath.Length < 5)
				{
					_logger.Debug("ExistFile length error:" + filePath.Length.ToString());
					return false;
				}
				// Commands going through rundll32 or shell32.dll are accepted without a file
				// check.
				if(filePath.ToLower().IndexOf("rundll32") != -1 || filePath.ToLower().IndexOf("shell32.dll")!=-1)
				{
					return true;
				}
				// Paths under a temp folder are reported as missing without a check.
				if(filePath.ToLower().IndexOf("\\temp\\") != -1)
				{
					return false;
				}
				if(filePath.IndexOf("\"") == 0)
				{
					// The quote at index 0 and the one that closes it: "C:\a.exe" "%1" has them at
					// 0 and 9, so Substring(1, 8) yields C:\a.exe. A quoted argument after an
					// unquoted path, as in C:\a.exe "%1", is left to the cuts below.
					filePath = filePath.Substring(1, filePath.IndexOf("\"", 1) - 1);
				}
				//netbench5 u2004x2.exe
				if(filePath.IndexOf("\\\\",3) != -1)
				{
					// The search starts at index 3, so a doubled backslash only at the very start
					// does not trigger this; once triggered, every doubled backslash is collapsed,
					// a leading one included.
					filePath = filePath.Replace("\\\\", "\\");
				}
				// Drops the slash and the character before it: C:\a.exe /s has its slash at 9, so
				// Substring(0, 8) gives C:\a.exe.
				if(filePath.IndexOf("/")!= -1)
				{
					//netbench5 u2004x2.exe
					filePath = filePath.Substring(0, filePath.IndexOf("/")-1);
					_logger.Debug("ExistFile /:" + filePath);
				}
				// A dash after the extension starts an argument: C:\a.exe -k becomes C:\a.exe with
				// a trailing space, trimmed later. These four checks compare without lowering
				// case.
				if(filePath.LastIndexOf(".exe") != -1 &&
					filePath.LastIndexOf(".exe") < filePath.LastIndexOf("-"))
				{
					filePath = filePath.Substring(0, filePath.LastIndexOf("-"));
					_logger.Debug("ExistFile -:" + filePath);
				}
				if(filePath.LastIndexOf(".dll") != -1 &&
					filePath.LastIndexOf(".dll") < filePath.LastIndexOf("-"))
				{
					filePath = filePath.Substring(0, filePath.LastIndexOf("-"));
					_logger.Debug("ExistFile -:" + filePath);
				}
				if(filePath.LastIndexOf(".ocx") != -1 &&
					filePath.LastIndexOf(".ocx") < filePath.LastIndexOf("-"))
				{
					filePath = filePath.Substring(0, filePath.LastIndexOf("-"));
					_logger.Debug("ExistFile -:" + filePath);
				}
				if(filePath.LastIndexOf(".tlb") != -1 &&
					filePath.LastIndexOf(".tlb") < filePath.LastIndexOf("-"))
				{
					filePath = filePath.Substring(0, filePath.LastIndexOf("-"));
					_logger.Debug("ExistFile -:" + filePath);
				}
				// A second drive path later in the string replaces everything before it: in x
				// C:\a.exe the ":\" found at 3 keeps the text from index 2, C:\a.exe.
				if(filePath.IndexOf(":\\",3) != -1)
				{
					filePath = filePath.Substring(filePath.IndexOf(":\\",3) - 1);
					_logger.Debug("ExistFile :\\" + filePath);
				}
				// This cut keeps the extension: C:\a.exe,0 becomes C:\a.exe.
				if(filePath.ToLower().IndexOf(".exe")!=-1 &&
                    filePath.ToLower().IndexOf(".exe") < filePath.LastIndexOf(","))
				{
					filePath = filePath.Substring(0, filePath.ToLower().LastIndexOf(".exe") + 4);
					_logger.Debug("ExistFile exe ,:" + filePath);
				}
				// Same cut as for .exe: C:\b.dll,1 becomes C:\b.dll.
				if(filePath.ToLower().IndexOf(".dll") != -1 && 
                    filePath.ToLower().IndexOf(".dll") < filePath.LastIndexOf(","))
				{
					filePath = filePath.Substring(0, filePath.ToLower().LastIndexOf(".dll") + 4);
					_logger.Debug("ExistFile dll ,:" + filePath);
				}
				if(filePath.ToLower().IndexOf(".ocx") != -1 &&
                    filePath.ToLower().IndexOf(".ocx") < filePath.LastIndexOf(","))
				{
					filePath = filePath.Substring(0, filePath.ToLower().LastIndexOf(".ocx") + 4);
					_logger.Debug("ExistFile ocx ,:" + filePath);
				}
				//HL932S.exe 0
				if(filePath.TrimEnd(' ').EndsWith(" 0"))
				{
					// The test ignores trailing spaces, and the cut at the last " 0" removes the
					// zero and anything after it.
					filePath = filePath.Substring(0, filePath.LastIndexOf(" 0"));
					_logger.Debug("ExistFile 0:" + filePath);
				}
				// A name with no dot at all gets .exe appended: C:\Tools\app becomes
				// C:\Tools\app.exe.
				if(filePath.ToLower().IndexOf(".exe") == -1 &&
					filePath.ToLower().IndexOf(".dll") == -1 &&
					filePath.ToLower().LastIndexOf('.') == -1)
				{
					filePath += ".exe";
					_logger.Debug("ExistFile extension:" + filePath);
				}
				// Text after the first .exe followed by a space or backslash is dropped: C:\a.exe
				// %1 becomes C:\a.exe.
				if(filePath.ToLower().IndexOf(".exe ")!=-1 || filePath.ToLower().IndexOf(".exe\\") != -1)
				{
					filePath = filePath.Substring(0, filePath.ToLower().IndexOf(".exe") + 4);
					_logger.Debug("ExistFile .exe\\:" + filePath);
				}
				if(filePath.ToLower().IndexOf(".dll ")!=-1 || filePath.ToLower().IndexOf(".dll\\") != -1)
				{
					filePath = filePath.Substring(0, filePath.ToLower().IndexOf(".dll") + 4);
					_logger.Debug("ExistFile dll\\:" + filePath);
				}
				if(filePath.ToLower().IndexOf(".ocx ")!=-1 || filePath.ToLower().IndexOf(".ocx\\") != -1)
				{
					filePath = filePath.Substring(0, filePath.ToLower().IndexOf(".ocx") + 4);
					_logger.Debug("ExistFile ocx\\:" + filePath);
				}
				// Quotes still left and trailing spaces are removed only now, after all the cuts.
				filePath = filePath.Replace("\"", "");
				filePath = filePath.TrimEnd(' ');
				_logger.Debug("File: " + filePath);
				// Only this file check decides the result for paths that reached this point.
				pass = oFileFunc.FileExists(filePath);
				_logger.Debug("ExistFile exist4:" + pass.ToString());
				Application.DoEvents();
			}
			catch(System.ObjectDisposedException objdisposedex)
			{
				Trace.WriteLine(objdisposedex.Message);
				pass = true;
			}
			catch(System.ArgumentOutOfRangeException rangeex)
			{
				_logger.Debug("ExistFile", rangeex);
				// A cut whose index falls outside the string, such as a slash at index 0, ends
				// here and the file counts as existing.
				pass = true;
			}
			catch(System.NullReferenceException nullex)
			{
				_logger.PermanentLog("ExistFile", nullex);
				pass = true;
			}
			catch(Exception ex)
			{
				pass = true;
				_logger.Debug("File: " + filePath);
				_logger.Info("ExistFile", ex);
			}
			if(_logger!=null)
			{
				_logger.Info("ExistFile <-");
			}
			return pass;
		}
		#region private declarations
		/// <summary>
		/// Set through StopSearch and read between keys and inside the two link checks.
		/// </summary>
		private bool _stopsearch;
		
		private Evrefen.Common.Logging.Log _logger;

		private RegistryFunctions _registryfunctions;
	
		private RegKeyErrorCollection _regkeyerrcol;

		private FileFunctions _filefunc;
	
		private ScanPath _scanpath;
	
		private Computerinfo _computerinfo;

		/// <summary>
		/// Stays 0 until UserRightsOK first reads the role.
		/// </summary>
		private WindowsBuiltInRole _userrights;
		#endregion
	}
}
