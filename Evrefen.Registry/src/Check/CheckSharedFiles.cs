/*
 * Finds registry entries for shared files, assemblies and MUI cache names whose referenced file no
 * longer exists, and collects them into the inherited RegKeyExList. Check first stores the scan
 * path, then picks how to read the start key from its text, and passes each candidate path to
 * ExistFile. ExistFile strips quotes, arguments and resource suffixes, then probes the file
 * system. It also sets the shared RegKeyErrorType when a file is missing. Both methods poll
 * StopSearch, and a stop ends the scan with the entries gathered so far.
 */
using System;
using System.IO;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;

namespace Evrefen.Registry.Check
{
    /// <summary>
    /// Class to search for shared files with non existent file references. 
    /// </summary>
    internal class CheckSharedFiles : CheckBase
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="isStopped">Returns true when the scan is to be stopped.</param>
        internal CheckSharedFiles(Func<bool> isStopped)
            : base(isStopped)
        {
        }

        /// <summary>
        /// Check for shared file entries with non existent file references.
        /// </summary>
        /// <param name="scanPath">Registry scan path</param>
        /// <returns>
        /// A list of RegKey objects.
        /// </returns>
        /// <exception cref="Exception" />
        public override RegKeyExList Check(ScanPath scanPath)
        {
            // Handles three layouts: assembly values under installer\assemblies, subkey lists for
            // other keys, and value names for SharedDLLs.
            RegKeyList regKeyList = null;
            RegKeyList registryValues;
            var num = 0;
            // Starts true, so a key with an empty name leaves the flag true and is never added.
            bool flag = true;
            string[] registryValueNames = null;
            try
            {
                ScanPath = scanPath;
                object registryValue;
               // True when the start key is a 32-bit view, in which case System32 paths are also
               // tried as SysWOW64.
               var Wow6432Node= !(ScanPath.StartSubKey.IndexOf("Wow6432Node", StringComparison.InvariantCultureIgnoreCase) == -1);
                // The order of these tests matters: an installer\assemblies path is read as
                // values, any other non-SharedDLLs path as subkey names, and only SharedDLLs fills
                // registryValueNames.
                if (ScanPath.StartSubKey.IndexOf("installer\\assemblies", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    regKeyList = RegFunc.GetRegistryValues(ScanPath.RegistryMainKey, ScanPath.StartSubKey);
                }
                else if (ScanPath.StartSubKey.IndexOf("shareddlls", StringComparison.InvariantCultureIgnoreCase) == -1)
                {
                    regKeyList = RegFunc.GetRegistrySubKeyNamesList(ScanPath.RegistryMainKey, ScanPath.StartSubKey, false, true);
                }
                else
                {
                    registryValueNames = RegFunc.GetRegistryValueNames(ScanPath.RegistryMainKey, ScanPath.StartSubKey);
                }
                if (regKeyList != null)
                {
                    foreach (RegKey keyvalue in regKeyList)
                    {
                        ++num;
                        OnProgress(new ProgressEventArgs(num, regKeyList.Count));
                        OnCurrentScannedKey(new StringReturnEventArgs(keyvalue.KeyName));
                        if (StopSearch)
                        {
                            throw new RegistryException("Scan abgebrochen");
                        }
                        // Unlike the help file scan, ClassesRoot is skipped here too when rights
                        // are lacking.
                        if (!UserRightsOK && (keyvalue.MainKey == Microsoft.Win32.Registry.LocalMachine || keyvalue.MainKey == Microsoft.Win32.Registry.ClassesRoot))
                        {
                            continue;
                        }

                        // For ordinary subkey lists, the key name itself is checked as a file
                        // path.
                        if (keyvalue.SubKey.IndexOf("installer\\assemblies", StringComparison.InvariantCultureIgnoreCase) == -1 && keyvalue.SubKey.IndexOf("shellnoroam\\muicache", StringComparison.InvariantCultureIgnoreCase) == -1)
                        {
                            if (!string.IsNullOrEmpty(keyvalue.KeyName))
                                flag = ExistFile(keyvalue.KeyName);
                            if (!flag)
                            {
                                AddToRegKeyExList(keyvalue);
                                // Reset after each report, so a following key with an empty name
                                // does not inherit the false result.
                                flag = true;
                            }
                        }
                        else if (keyvalue.SubKey.IndexOf("installer\\assemblies", StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            // Takes the last path segment, where '|' stands in for '\' in the
                            // encoded file path.
                            var keyname = keyvalue.SubKey.Substring(keyvalue.SubKey.LastIndexOf('\\') + 1, keyvalue.SubKey.Length - keyvalue.SubKey.LastIndexOf('\\') - 1);
                            // Assembly keys without a '|' in their last segment carry no file path
                            // and are skipped.
                            if (keyname.IndexOf('|') != -1)
                            {
                                keyname = keyname.Replace('|', '\\');
                                flag = ExistFile(keyname);
                                if (!flag)
                                {
                                    // When the file is missing, all values of that assembly key
                                    // are reported, and the list is disposed afterwards.
                                    registryValues = RegFunc.GetRegistryValues(keyvalue.MainKey, keyvalue.SubKey);
                                    AddToRegKeyExList(registryValues);
                                    if (registryValues != null)
                                    {
                                        registryValues.Dispose();
                                    }
                                    flag = true;
                                }
                            }
                        }
                        else if (keyvalue.KeyType == typeof(string))
                        {
                            var file = keyvalue.KeyName;
                            // Drops everything up to the '@', e.g. "@C:\x.dll,-101" becomes
                            // "C:\x.dll,-101" before the suffix test below.
                            if (file.IndexOf('@') != -1)
                            {
                                file = file.Substring(file.IndexOf('@') + 1, file.Length - file.IndexOf('@') - 1);
                            }
                            // Strips a resource suffix after a three-letter extension, e.g.
                            // "x.dll,-101" becomes "x.dll".
                            if (file.IndexOf('.') + 4 == file.IndexOf(','))
                            {
                                file = file.Substring(0, file.IndexOf(","));
                            }
                            flag = ExistFile(file);
                            if (!flag)
                            {
                                AddToRegKeyExList(keyvalue);
                                flag = true;
                            }
                        }
                    }
                    // The subkey path returns here, so the SharedDLLs branch below runs only when
                    // no list was read.
                    return RegKeyExList;
                }
                if (registryValueNames != null)
                {



                    // Without sufficient rights, SharedDLLs under LocalMachine or ClassesRoot are
                    // not scanned at all.
                    if (!UserRightsOK)
                    {
                        if (ScanPath.RegistryMainKey == Microsoft.Win32.Registry.LocalMachine || ScanPath.RegistryMainKey == Microsoft.Win32.Registry.ClassesRoot)
                        {
                            return RegKeyExList;
                        }
                    }
                    // Progress reports the zero-based index, so the first value shows 0 of Length
                    // and the last shows Length - 1.
                    for (int index = 0; index < registryValueNames.Length; index++)
                    {
                        OnProgress(new ProgressEventArgs(index, registryValueNames.Length));
                        OnCurrentScannedKey(new StringReturnEventArgs(registryValueNames[index]));
                        if (StopSearch)
                        {
                            throw new RegistryException("Scan abgebrochen");
                        }

                        string file = registryValueNames[index];
                        string file2 = file;

                        if (Wow6432Node && file.IndexOf("System32", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            // Lowercased first because Replace matches case exactly, e.g.
                            // "C:\Windows\System32\a.dll" becomes "c:\windows\SysWOW64\a.dll".
                            file2 = file.ToLower().Replace("system32", "SysWOW64");
                        }
                        // Flagged only when both the redirected path and the original path are
                        // missing.
                        if (!string.IsNullOrWhiteSpace(file2) && !ExistFile(file2) && !ExistFile(file))
                        {
                            bool ok;
                            // Read only to copy the value data and its type into the reported
                            // entry.
                            registryValue = RegFunc.GetRegistryValue(ScanPath.RegistryMainKey, ScanPath.StartSubKey, registryValueNames[index], true, out ok);
                            // Built here directly because the value name is the file, not a RegKey
                            // from a list.
                            RegKeyEx regKeyEx = new RegKeyEx { KeyName = registryValueNames[index], Delete = true, Category = ScanPath.Category };
                            if (registryValue != null)
                            {
                                regKeyEx.KeyType = registryValue.GetType();
                            }

                            regKeyEx.KeyValue = registryValue;
                            regKeyEx.MainKey = ScanPath.RegistryMainKey;
                            regKeyEx.SubKey = ScanPath.StartSubKey;
                            // The error type is set on the entry itself rather than through the
                            // shared field that ExistFile updates.
                            regKeyEx.RegKeyErrorType = RegKeyErrorType.FileNotFound;
                            RegKeyExList.Add(regKeyEx);
                        }
                    }
                }
            }
            catch (ObjectDisposedException ex)
            {
            }
            catch (RegistryException ex)
            {
                // A stop request arrives here as a RegistryException, so the entries collected
                // before the stop are still returned.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, GetType().Name);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, GetType().Name);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                // Any other exception is traced and rethrown to the caller, unlike in the help
                // file scan.
                throw;
            }
            finally
            {
                // Only the main list is disposed here; the per-assembly value lists are disposed
                // where they are read.
                regKeyList?.Dispose();
            }
            return RegKeyExList;
        }

        /// <summary>
        /// Check if the file or directory exists
        /// </summary>
        /// <param name="filePath">File or directory path with vairables</param>
        /// <returns>True when the file is found else false</returns>
        private bool ExistFile(string filePath)
        {
            bool flag;
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    // Returns before the error type is set, so an empty path leaves
                    // RegKeyErrorType unchanged.
                    return false;
                }
                if (StopSearch)
                {
                    // Not caught in this method, so the stop propagates to Check.
                    throw new RegistryException("Scan abgebrochen");
                }
                if (filePath.IndexOf('"') != -1)
                {
                    // Keeps the text between the first and last quote, e.g. "\"C:\a b\x.exe\" /s"
                    // becomes "C:\a b\x.exe". With a single quote the length is negative and the
                    // ArgumentOutOfRangeException below makes the result true.
                    filePath = filePath.Substring(filePath.IndexOf("\"") + 1, filePath.LastIndexOf("\"") - filePath.IndexOf("\"") - 1);
                }
                // Paths shorter than three characters make this IndexOf throw
                // ArgumentOutOfRangeException, which the catch below turns into true.
                if (filePath.IndexOf('\\', 3) != -1)
                {
                    filePath = filePath.Replace("\\\\", "\\");
                }
                if (filePath.IndexOf('/') != -1)
                {
                    filePath = filePath.Substring(0, filePath.IndexOf("/") - 1);
                }
                if (filePath.IndexOf(":\\", 3) != -1)
                {
                    // Cuts a command prefix before an embedded drive path, e.g. "rundll32
                    // C:\x.dll" finds ":\" at 10 and keeps "C:\x.dll" from index 9.
                    filePath = filePath.Substring(filePath.IndexOf(":\\", 3) - 1);
                }
                // Removes a resource index after the file, e.g. "shell32.dll,-21" becomes
                // "shell32.dll".
                if (filePath.LastIndexOf(".exe") != -1 && filePath.LastIndexOf(".exe") < filePath.LastIndexOf(","))
                {
                    filePath = filePath.Substring(0, filePath.LastIndexOf(","));
                }
                if (filePath.LastIndexOf(".dll") != -1 && filePath.LastIndexOf(".dll") < filePath.LastIndexOf(","))
                {
                    filePath = filePath.Substring(0, filePath.LastIndexOf(","));
                }
                // Removes a trailing switch, e.g. "app.exe -s" becomes "app.exe ", whose space is
                // trimmed below.
                if (filePath.LastIndexOf(".exe") != -1 && filePath.LastIndexOf(".exe") < filePath.LastIndexOf("-"))
                {
                    filePath = filePath.Substring(0, filePath.LastIndexOf("-"));
                }
                if (filePath.LastIndexOf(".dll") != -1 && filePath.LastIndexOf(".dll") < filePath.LastIndexOf("-"))
                {
                    filePath = filePath.Substring(0, filePath.LastIndexOf("-"));
                }
                // A trailing " 0" argument is cut.
                if (filePath.TrimEnd(' ').EndsWith(" 0"))
                {
                    // E.g. "C:\a.exe 0" becomes "C:\a.exe".
                    filePath = filePath.Substring(0, filePath.LastIndexOf(" 0"));
                }
                filePath = filePath.Replace("\"", "");
                filePath = filePath.TrimEnd(new char[] { ' ' });
                // A path is treated as relative when it has no ":\" at index 1 or 2, no backslash
                // in its first two characters and no "%\".
                if (filePath.IndexOf(":\\", 1, 2) == -1 && filePath.IndexOf('\\', 0, 2) == -1 && filePath.IndexOf("%\\") == -1)
                {
                    // A bare name is tried in the system folder, then the Windows folder, then
                    // Common Files, and the first hit wins.
                    var path = ComputerInfo.GetSystemPath() + filePath;
                    flag = FileFunc.FileExists(path);
                    if (!flag)
                    {
                        path = ComputerInfo.GetWindowsPath() + filePath;
                        flag = FileFunc.FileExists(path);
                        if (!flag)
                        {
                            path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\" + filePath;
                            flag = FileFunc.FileExists(path);
                        }
                    }
                }
                else
                {
                    flag = FileFunc.FileExists(filePath);
                }
                // Missing files on non-fixed drives, such as removable or network drives, count as
                // present so they are not reported.
                if (!flag && Drives.GetType(new FileInfo(filePath).Directory.Root.Name) != Drives.DriveType.Fixed)
                {
                    flag = true;
                }
            }
            catch (ObjectDisposedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                // Errors while checking count as found, so the entry is not reported.
                flag = true;
            }
            catch (ArgumentOutOfRangeException)
            {
                flag = true;
            }
            catch (NullReferenceException)
            {
                flag = true;
            }

            if (!flag)
            {
                // Set only on a miss, so the field keeps its earlier value after a successful
                // check.
                RegKeyErrorType = RegKeyErrorType.FileNotFound;
            }
            return flag;
        }
    }

}
