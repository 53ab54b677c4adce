/*
 * Scans the direct subkeys of a start key for COM registrations whose targets are gone and
 * collects the stale keys into the result list inherited from CheckBase. Check looks only at
 * subkeys whose name contains a brace, and applies class, interface or type library rules
 * depending on what the path contains. Class entries have their server, handler and bitmap files
 * tested with ExistFile, and their AppID is followed across several hives. Interface entries have
 * their proxy stub class looked up with ExistRegistryLink. Both helpers set the shared
 * RegKeyErrorType when they fail, and StopSearch is polled between keys and inside the helpers so
 * a scan can be cancelled.
 */
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Windows.Forms;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Registry.Check
{
    /// <summary>
    /// Summary description for CheckActiveXCOM.
    /// </summary>
	internal class CheckActiveXCOM : CheckBase
	{
        #region Constructors / Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckActiveXCOM"/> class.
        /// </summary>
        /// <param name="isStopped">Delegate für das rekursive Suchen nach Einträgen.</param>
        internal CheckActiveXCOM(Func<bool> isStopped) : base(isStopped)
        { }

        #endregion Constructors / Destructors

        #region Methods

        /// <summary>
        /// Checkt die ActiveX und COM Dlls
        /// </summary>
        /// <param name="scanPath">Scan path und Search über Subkeys</param>
        /// <returns>Registry keys werden zurückgegeben</returns>
		public override RegKeyExList Check(ScanPath scanPath)
		{
            //Registry keys
            RegKeyList regKeyList = null;
            //Registry keys result
            RegKeyList regKeyListResult = null;
            //Callback auslösen (Fortschrittsanzeige)
            int index = 0;

            try
			{
				// The scan path is stored before any lookup because later steps, such as building
				// the AppID search prefix, read ScanPath rather than the parameter.
				ScanPath = scanPath;
				// Only the direct subkey names of the start key are listed here; deeper levels are
				// reached through the per-entry lookups below.
				regKeyList = RegFunc.GetRegistrySubKeyNamesList(ScanPath.RegistryMainKey, ScanPath.StartSubKey, false, false);
				foreach (RegKey regKey in regKeyList)
				{
					// While this flag stays true, the entry is considered sound; the checks below
					// set it to false to have the whole entry reported at the end of the
					// iteration.
					bool isInValid = true;

					index += 1;
					// Progress is raised before the stop check, so a cancelled scan still reports
					// the key it stopped on.
					OnProgress(new ProgressEventArgs(index, regKeyList.Count, 0));
					OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));

                    // Thrown outside the inner try, so the outer handler ends the whole scan and
                    // the entries gathered so far are returned.
                    if (StopSearch)
						throw new RegistryException("Scan abgebrochen");

					//Prüfen ob der Eintrag eine Gleiche Id hat { }
					if (regKey.SubKey.IndexOf("{") != -1)
					{
						// Without sufficient user rights, entries under LocalMachine or
						// ClassesRoot are skipped entirely and never reported.
						if (UserRightsOK == false && (regKey.MainKey == Microsoft.Win32.Registry.LocalMachine || regKey.MainKey == Microsoft.Win32.Registry.ClassesRoot))
							continue;
						try
						{
                            // A GUID key with neither values nor subkeys is treated as an empty
                            // leftover and marked for reporting without further checks.
                            if (RegFunc.GetRegistryValuesCount(regKey.MainKey, regKey.SubKey, false) == 0 &&
                                RegFunc.GetRegistrySubKeyCount(regKey.MainKey, regKey.SubKey) == 0)
                                isInValid = false;
                            else if (regKey.SubKey.IndexOf("clsid", StringComparison.InvariantCultureIgnoreCase) != -1)
							{
								//InprocServer32 prüfen
								bool existKey = false;
                                // existKey is used below to tell a missing InprocServer32 key
                                // apart from one that exists but holds no value.
                                object regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey + "\\inprocserver32", null, false, out existKey);
                                if (regValue != null)
								{
									// A missing in-process server file is not enough on its own:
									// the entry is first marked, then cleared again if a
									// LocalServer32 file exists. If LocalServer32 has no value,
									// the entry stays marked.
									if (ExistFile(regValue.ToString()) == false)
									{
										isInValid = false;
                                        regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey + "\\localserver32", null, false, out existKey);

                                        if (regValue != null)
                                            isInValid = ExistFile(regValue.ToString());
									}
									else
										isInValid = true;
								}
								else if (existKey == false)
								{
                                    // With no InprocServer32 key at all, LocalServer32 alone
                                    // decides. An InprocServer32 key that exists without a value
                                    // leaves the flag unchanged.
                                    regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey + "\\localserver32", null, false, out existKey);
                                    if (regValue != null)
                                        isInValid = ExistFile(regValue.ToString());
								}
                                regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey + @"\InprocHandler32", null, false, out existKey);
                                if (regValue != null)
								{
									// A handler that points at a missing file reports every value
									// of the class key at once. It then skips the remaining checks
									// for this entry, including the final report below.
									if (ExistFile(regValue.ToString()) == false)
									{
										RegKeyErrorType = RegKeyErrorType.FileNotFound;
                                        AddToRegKeyExList(RegFunc.GetRegistryValues(regKey, false, true));
                                        continue;
									}
								}
								else if (existKey == true)
								{
									// An InprocHandler32 key without a value is reported on its
									// own, but the entry's other checks still run.
									RegKeyErrorType = RegKeyErrorType.FileNotFound;
                                    AddToRegKeyExList(regKey.MainKey, string.Format(@"{0}\InprocHandler32", regKey.SubKey), true);
								}

								//AppId prüfen
								//HKEY_CLASSES_ROOT\CLSID
								//AppId = "{e0b52ae0-b7e5-11d2-b1ff-00c04fa34de4}"
								//HKEY_CLASSES_ROOT\AppID\{e0b52ae0-b7e5-11d2-b1ff-00c04fa34de4}
								//"LocalService"="OnlineUpdateService"
								//"ServiceParameters"="-Embedding"
								//HKEY_CLASSES_ROOT\Wow6432Node\CLSID
								//HKEY_CLASSES_ROOT\Wow6432Node\AppID
                                regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, "AppID", false, out existKey);
                                // The AppID counts as resolved if a matching key exists in any of
                                // six places: under the entry's hive or CurrentUser, with or
                                // without the Wow6432Node level, and with the value as stored or
                                // with its first and last characters removed.
                                if (regValue != null)
								{
									// Drops the last path segment of the start key, so a start of
									// "Software\Classes\CLSID" gives "Software\Classes\". AppId
									// keys are looked up beside the scanned key, not under it. A
									// start key without a backslash gives an empty prefix, so the
									// lookups go to the root of the hive.
									string searchKey = ScanPath.StartSubKey.Substring(0, ScanPath.StartSubKey.LastIndexOf("\\") + 1);
									// Wow6432Node is removed from the prefix so that both the
									// plain and the Wow6432Node paths below can be built from one
									// base.
									if (searchKey.IndexOf("\\Wow6432Node", StringComparison.InvariantCultureIgnoreCase) > -1)
										searchKey = searchKey.Replace("\\Wow6432Node", string.Empty);

                                    if (RegFunc.ExistRegistryKeyName(regKey.MainKey, string.Format("{0}AppId\\{1}", searchKey, regValue), false) == false)
									{
										string my = regValue.ToString();
										// Strips the first and last characters, so "{abc}" becomes
										// "abc". This covers AppId keys that are named without
										// braces.
										my = my.Substring(1, my.Length - 2);
										if (RegFunc.ExistRegistryKeyName(regKey.MainKey, string.Format("{0}AppId\\{1}", searchKey, my), false) == false)
										{
                                            if (RegFunc.ExistRegistryKeyName(regKey.MainKey, string.Format("{0}Wow6432Node\\AppId\\{1}", searchKey, regValue), false) == false)
											{
												if (RegFunc.ExistRegistryKeyName(regKey.MainKey, string.Format("{0}Wow6432Node\\AppId\\{1}", searchKey, my), false) == false)
												{
													if (RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.CurrentUser, string.Format("{0}AppId\\{1}", searchKey, regValue), false) == false)
													{
                                                        if (RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.CurrentUser, string.Format("{0}AppId\\{1}", searchKey, my), false) == false)
														{
															RegKeyErrorType = RegKeyErrorType.CrossReferenceNotFound;
															// Only the AppID value itself is reported, and the
															// flag is not touched, so the class key is kept
															// unless another check fails.
															AddToRegKeySingle(regKey.MainKey, regKey.SubKey, "AppID", regValue);
														}
													}
												}
											}
										}
									}
								}
								else if (existKey == true)
								{
									// An AppID value that exists but reads as null is reported as
									// a broken reference with no value.
									RegKeyErrorType = RegKeyErrorType.CrossReferenceNotFound;
									AddToRegKeySingle(regKey.MainKey, regKey.SubKey, "AppID", null);
								}


								//ToolboxBitmap32	"C:\\WINDOWS\\TypingAid.exe, -100"
								//"C:\\WINDOWS\\IPCinsight.exe"
								//"C:\\Programme\\CommClass\\Juvidas.ocx, 101"
								//ToolboxBitmap32	"C:\\WINDOWS\\TypingAid.exe, -100"
								//ToolboxBitmap32	"rundll32.exe csy32.dll, csDllGetClassObject {109DE69B-F0AF-45B2-AB00-247BE3A836ED}"
								//ToolboxBitmap32	"%systemroot%\\system32\\pftdc.exe, -233"
								//"C:\\Programme\\MWSNAP29\\SCCAN.ocx, 102"
                                regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey + @"\ToolboxBitmap32", null, false, out existKey);
                                // When the default read of ToolboxBitmap32 returns nothing and the
                                // key is reported missing, the read is repeated with an empty
                                // value name.
                                if (regValue == null && existKey == false)
                                    regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey + @"\ToolboxBitmap32", string.Empty, false, out existKey);

                                if (regValue != null)
                                {
                                    // Values like those in the examples above go through
                                    // ExtractFile inside ExistFile before the file is tested.
                                    if (ExistFile(regValue.ToString()) == false)
                                    {
                                        RegKeyErrorType = RegKeyErrorType.FileNotFound;
                                        AddToRegKeyExList(regKey.MainKey, string.Format(@"{0}\ToolboxBitmap32", regKey.SubKey), true);
                                    }
                                }
                                else if (existKey == true)
                                {
                                    // A ToolboxBitmap32 key that holds no value is reported as
                                    // unused rather than as a missing file.
                                    RegKeyErrorType = RegKeyErrorType.UnusedKey;
                                    AddToRegKeyExList(regKey.MainKey, string.Format(@"{0}\ToolboxBitmap32", regKey.SubKey), true);
                                }
							}
							else if (regKey.SubKey.IndexOf("interface", StringComparison.InvariantCultureIgnoreCase) != -1)
							{
								//ProxyStubClsid32
								bool existKey = false;
                                // An interface entry is judged only by its proxy stub class.
                                // ProxyStubClsid is read only when ProxyStubClsid32 has no value,
                                // and if neither has a value the entry stays unflagged.
                                object regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey + @"\proxystubclsid32", null, false, out existKey);
                                if (regValue != null)
                                    isInValid = ExistRegistryLink(regValue, "CLSID");
                                else
                                {
                                    regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey + @"\proxystubclsid", null, false, out existKey);
                                    if (regValue != null)
                                        isInValid = ExistRegistryLink(regValue, "CLSID");
                                }
							}
							else if (regKey.SubKey.IndexOf("typelib", StringComparison.InvariantCultureIgnoreCase) != -1)
							{
                                // All values below the type library key are gathered. The first
                                // win32 or win64 subkey that carries a value decides the entry by
                                // whether its file exists.
                                regKeyListResult = RegFunc.GetRegistryValues(regKey.MainKey, regKey.SubKey, true, false);
                                if (regKeyListResult != null)
                                {
                                    foreach (RegKey rk in regKeyListResult)
                                    {
                                        // Matches subkeys whose path ends in "win32", ignoring
                                        // case. For "1.0\0\win32" (length 11), LastIndexOf gives
                                        // 6, and 6 + 5 equals 11.
                                        if (rk.SubKey.LastIndexOf("win32", StringComparison.InvariantCultureIgnoreCase) + 5 == rk.SubKey.Length)
                                        {
                                            if (rk.KeyValue != null)
                                            {
                                                isInValid = ExistFile(rk.KeyValue.ToString());
                                                break;
                                            }
                                            else
                                            {
                                                // A platform subkey without a value marks the entry,
                                                // but the loop continues, so a later platform subkey
                                                // with an existing file can clear the flag again.
                                                RegKeyErrorType = RegKeyErrorType.CrossReferenceNotFound;
                                                isInValid = false;
                                            }
                                        }
                                        if (rk.SubKey.LastIndexOf("win64", StringComparison.InvariantCultureIgnoreCase) + 5 == rk.SubKey.Length)
                                        {
                                            if (rk.KeyValue != null)
                                            {
                                                isInValid = ExistFile(rk.KeyValue.ToString());
                                                break;
                                            }
                                            else
                                            {
                                                RegKeyErrorType = RegKeyErrorType.CrossReferenceNotFound;
                                                isInValid = false;
                                            }
                                        }
                                    }
                                }

                                if (regKeyListResult != null)
                                {
                                    regKeyListResult.Dispose();
                                    regKeyListResult = null;
                                }

                                //http: //msdn.microsoft.com/de-de/library/ms676020(v=vs.85).aspx
							}

							// A stop thrown here is caught by the inner RegistryException handler,
							// so the scan actually ends at the stop check at the top of the next
							// iteration.
							if (StopSearch)
								throw new RegistryException("Scan abgebrochen");

							// The entry's values, and its subkeys when the scan path asks for
							// them, are added. RegKeyErrorType still holds whatever the last
							// failing check set.
							if (isInValid == false)
							{
								try
								{
                                    regKeyListResult = RegFunc.GetRegistryValues(regKey.MainKey, regKey.SubKey, ScanPath.SearchSubFoldes, true);
									AddToRegKeyExList(regKeyListResult);

									if (regKey.SubKey.IndexOf("clsid", StringComparison.InvariantCultureIgnoreCase) != -1)
									{
                                        if (regKeyListResult != null)
                                        {
                                            regKeyListResult.Dispose();
                                            regKeyListResult = null;
                                        }

                                        // For a class entry, the ProgID named in its "progid"
                                        // value is also read from ClassesRoot, and its values are
                                        // added alongside the class.
                                        bool existKey = false;
                                        object regValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, "progid", true, out existKey);
                                        if (regValue != null && existKey == true)
                                        {
                                            regKeyListResult = RegFunc.GetRegistryValues(Microsoft.Win32.Registry.ClassesRoot, regValue.ToString(), true, true);
                                            AddToRegKeyExList(regKeyListResult);
                                        }

									}
								}
                                catch (SecurityException ex)
                                {
                                    // A permission failure while collecting the entry is logged,
                                    // and the scan moves on with whatever was already added.
                                    Trace.WriteLine(null, TraceLevel.Info, ex);
                                }

                                // The list is disposed here as well because the ProgID step may
                                // have replaced it with a second list.
                                if (regKeyListResult != null)
                                {
                                    regKeyListResult.Dispose();
                                    regKeyListResult = null;
                                }
							}
						}
						catch (RegistryException rex)
						{
                            // Any RegistryException raised by one entry, including a stop request,
                            // is logged, and the loop moves on to the next key.
                            Trace.WriteLine(null, TraceLevel.Info, rex, rex.RegKey != null ? rex.RegKey.ToString() : string.Empty);
						}
					}
				} //foreach
			}
			catch (ObjectDisposedException)
            { }
            catch (ArgumentOutOfRangeException ex)
            {
                // Out-of-range and registry errors end the scan without being rethrown, so callers
                // still receive the entries found so far. Any other exception is logged and
                // rethrown.
                Trace.WriteLine(null, TraceLevel.Error, ex, GetType().Name);
            }
            catch (RegistryException regex)
            {
                Trace.WriteLine(null, TraceLevel.Error, regex, regex.RegKey != null ? regex.RegKey.ToString() : string.Empty);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                if (regKeyList != null)
                    regKeyList.Dispose();
            }

            // Returns the list filled by the add calls on the base, including after a scan that
            // ended early.
            return RegKeyExList;
		}

		/// <summary>
		/// Exists the file.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns></returns>
		private bool ExistFile(string filePath)
		{
			bool retValue;

			try
			{
				// An empty path counts as a missing file, which makes an entry with an empty
				// server value reportable.
				if (string.IsNullOrEmpty(filePath))
					return false;

				// Unlike in Check, a stop thrown here is caught below and turned into "file
				// exists", so cancelling never produces a report.
				if (StopSearch)
					throw new RegistryException("Scan abgebrochen");

				// Paths shorter than five characters, such as "C:\x", are treated as missing.
				if (filePath.Length < 5)
					return false;

				// Values that run through rundll32 or shell32.dll are accepted without a disk
				// check. So are values with neither a drive path nor a leading environment
				// variable; a bare name like "ole32.dll" therefore always counts as existing.
				if (filePath.IndexOf("rundll32", StringComparison.InvariantCultureIgnoreCase) != -1
					|| filePath.IndexOf("shell32.dll", StringComparison.InvariantCultureIgnoreCase) != -1
					|| (filePath.IndexOf(@":\", StringComparison.InvariantCultureIgnoreCase) == -1 && filePath.StartsWith("%") == false))
					return true;

				// Any path through a "\temp\" folder counts as missing, whether or not the file is
				// there.
				if (filePath.IndexOf(@"\temp\", StringComparison.InvariantCultureIgnoreCase) != -1)
					return false;

				filePath = ExtractFile(filePath);
				retValue = CheckExistsFileOfDirectory(filePath);

				// A file not found on a drive that is not fixed still counts as existing.
				if (retValue == false && filePath != null)
				{
					if (Drives.GetType(new FileInfo(filePath).Directory.Root.Name) != Drives.DriveType.Fixed)
						retValue = true;
				}
			}
			catch (ObjectDisposedException ex)
			{
                // Every failure during the check, including a stop request, yields true, so only a
                // confirmed absence leads to a report.
                Trace.WriteLine(null, TraceLevel.Info, ex, GetType().Name);
				retValue = true;
			}
            catch (ArgumentOutOfRangeException ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex, GetType().Name);
                retValue = true;
            }
            catch (RegistryException ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex, GetType().Name);
                retValue = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex, GetType().Name);
                retValue = true;
            }

            // FileNotFound is set on the shared error type only for a false result; Check reads
            // that type when it reports the entry.
            if (retValue == false)
                RegKeyErrorType = RegKeyErrorType.FileNotFound;

            return retValue;
        }

		/// <summary>
		/// Exists the registry link.
		/// </summary>
		/// <param name="keyValue">The key value.</param>
		/// <param name="SearchSubKeyTarget">The search sub key target.</param>
		/// <returns></returns>
		private bool ExistRegistryLink(object keyValue, string SearchSubKeyTarget)
		{
			bool retValue = true;

			try
			{
				// A null reference has nothing to follow and counts as resolved.
				if (keyValue == null)
					return true;

				if (StopSearch)
					throw new RegistryException("Scan abgebrochen");

				// The target is looked for under ClassesRoot, then under its WOW6432Node branch,
				// then in the CurrentUser classes. The last lookup always uses the CLSID path,
				// whatever target was passed.
				retValue = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot, string.Format(@"{0}\{1}", SearchSubKeyTarget, keyValue), false);
				if (retValue == false)
				{
					retValue = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot, string.Format(@"WOW6432Node\{0}\{1}", SearchSubKeyTarget, keyValue), false);
					if (retValue == false)
					{
						retValue = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.CurrentUser, string.Format(@"Software\CLASSES\CLSID\{0}", keyValue), false);
					}
				}
			}
			catch (ObjectDisposedException ex)
			{
                // A failure leaves retValue at its last assigned result. That result is true if
                // the first lookup had not completed, so errors do not produce reports.
                Trace.WriteLine(null, TraceLevel.Info, ex, GetType().Name);
			}
			catch (RegistryException ex)
			{
                Trace.WriteLine(null, TraceLevel.Info, ex, GetType().Name);
			}
			catch (Exception ex)
			{
                Trace.WriteLine(null, TraceLevel.Info, ex, GetType().Name);
			}

			// CrossReferenceNotFound is set only for a confirmed miss, ready for when Check
			// reports the entry.
			if (retValue == false)
				RegKeyErrorType = RegKeyErrorType.CrossReferenceNotFound;

			return retValue;
		}

        #endregion Methods
	}
}
