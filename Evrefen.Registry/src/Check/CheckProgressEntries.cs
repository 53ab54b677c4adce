using System;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;

namespace Evrefen.Registry.Check
{
    /// <summary>
    /// Checks file extension, open/save history and application path entries. It gathers the
    /// failing values of one subkey and reports them together when the subkey changes.
    /// </summary>
    internal class CheckProgressEntries : CheckBase
    {
        internal CheckProgressEntries(Func<bool> isStopped)
            : base(isStopped)
        {
        }


        public override RegKeyExList Check(ScanPath scanPath)
        {
            RegKeyList regKeyList = null;
            // Holds the failures of the current subkey. It is flushed into the result when the
            // next subkey starts and once more after the loop.
            RegKeyList regKeyListError = new RegKeyList(License);
            string subKey = null;
            var num = 0;
            bool flag = true;
            try
            {
                ScanPath = scanPath;
                regKeyList = RegFunc.GetRegistryValues(ScanPath.RegistryMainKey, ScanPath.StartSubKey);
                foreach (RegKey keyvalue in regKeyList)
                {
                    // The first item always differs from the null subKey, so at that point an
                    // empty batch is flushed.
                    if (!keyvalue.SubKey.Equals(subKey, StringComparison.InvariantCultureIgnoreCase))
                    {

                        AddToRegKeyExList(regKeyListError);
                        regKeyListError.Clear();
                        subKey = keyvalue.SubKey;
                    }
                    ++num;
                    OnProgress(new ProgressEventArgs(num, regKeyList.Count));
                    if (keyvalue.KeyValue != null)
                        OnCurrentScannedKey(new StringReturnEventArgs(keyvalue.KeyValue.ToString()));
                    if (StopSearch)
                    {
                        throw new RegistryException("Scan abgebrochen");
                    }
                    // Without sufficient rights, entries under LocalMachine and ClassesRoot are
                    // skipped.
                    if (!UserRightsOK && (keyvalue.MainKey == Microsoft.Win32.Registry.LocalMachine || keyvalue.MainKey == Microsoft.Win32.Registry.ClassesRoot))
                    {
                        continue;
                    }

                    // The branch is chosen by the start key of the scan path, not by the subkey of
                    // each item.
                    if (ScanPath.StartSubKey.IndexOf("fileexts", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        if (keyvalue.KeyName != null && keyvalue.KeyName.Equals("progid", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (keyvalue.KeyValue != null)
                                flag = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot, keyvalue.KeyValue.ToString(), false);
                            else
                            {
                                RegKeyErrorType = RegKeyErrorType.KeyNotFound;
                                flag = false;
                            }
                        }
                        else if (keyvalue.KeyName != null && keyvalue.SubKey.IndexOf("openwithprogids", StringComparison.InvariantCultureIgnoreCase) != -1 && !RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot, keyvalue.KeyName, false))
                        {
                            RegKeyErrorType = RegKeyErrorType.KeyNotFound;
                            // A missing ProgID under OpenWithProgids reports the extension key
                            // itself, i.e. the subkey cut before "\openwithprogids", lowercased,
                            // instead of the single value.
                            AddToRegKeyExList(keyvalue.MainKey, keyvalue.SubKey.ToLower().Substring(0, keyvalue.SubKey.IndexOf("\\openwithprogids", StringComparison.InvariantCultureIgnoreCase)), true);
                        }
                    }
                    else if (ScanPath.StartSubKey.IndexOf("opensavemru", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        // Values directly under the opensavemru root are skipped. Only its
                        // per-extension subkeys are checked.
                        if (keyvalue.SubKey.IndexOf("opensavemru\\", StringComparison.InvariantCultureIgnoreCase) == -1)
                        {
                            continue;
                        }

                        if (keyvalue.KeyValue != null && keyvalue.KeyName != null && !keyvalue.KeyName.Equals("mrulist", StringComparison.InvariantCultureIgnoreCase))
                            flag = ExistFile(keyvalue.KeyValue.ToString());
                    }
                    else if (ScanPath.StartSubKey.IndexOf("app paths", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        if (string.IsNullOrEmpty(keyvalue.KeyName) && keyvalue.KeyValue != null)
                        {
                            flag = ExistFile(keyvalue.KeyValue.ToString());
                        }
                        else if (keyvalue.KeyName != null && keyvalue.KeyName.Equals("path", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (keyvalue.KeyValue != null)
                                flag = ExistDirectory(keyvalue.KeyValue.ToString());
                            else
                            {
                                RegKeyErrorType = RegKeyErrorType.DirectoryNotFound;
                                flag = false;
                            }

                        }
                        // Values on the "App Paths" root key itself are never reported.
                        if (keyvalue.SubKey.ToLower().EndsWith("app paths"))
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        // A start key matching none of the known kinds reports every value as
                        // unused.
                        RegKeyErrorType = RegKeyErrorType.UnusedKey;
                        flag = false;
                    }
                    if (!flag)
                    {
                        regKeyListError.Add(keyvalue);
                    }
                    // Resets the flag, because branches that do not assign it would otherwise
                    // inherit the previous item's result.
                    flag = true;
                }
                AddToRegKeyExList(regKeyListError);
                regKeyListError.Clear();
            }
            catch (ObjectDisposedException ex)
            {
            }
            catch (NullReferenceException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, GetType().Name);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, GetType().Name);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                regKeyList?.Dispose();
            }
            return RegKeyExList;
        }

        /// <summary>
        /// Verifies a command line or path that contains a drive. A value without ":\" is treated
        /// as missing. Parse errors count as found.
        /// </summary>
        private bool ExistFile(string filePath)
        {
            bool flag = true;
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    return false;
                }
                if (StopSearch)
                {
                    throw new RegistryException("Scan abgebrochen");
                }
                filePath = filePath.Replace("\"", "");
                if (filePath.IndexOf(":\\") != -1)
                {
                    // Drops anything before the drive letter, e.g. "rundll C:\x.dll" becomes
                    // "C:\x.dll".
                    if (filePath.IndexOf(":\\") > 1)
                    {
                        filePath = filePath.Substring(filePath.IndexOf(":\\") - 1, filePath.Length - filePath.IndexOf(":\\") + 1);
                    }
                    // If a space follows the last dot, the text after it is treated as arguments
                    // and cut off.
                    if (filePath.LastIndexOf('.') < filePath.LastIndexOf(' '))
                    {

                        filePath = filePath.Substring(0, filePath.LastIndexOf(' '));
                    }
                }
                else
                {
                    flag = false;
                }
                if (filePath.LastIndexOf('.') < filePath.LastIndexOf(' '))
                {

                    filePath = filePath.Substring(0, filePath.LastIndexOf(' '));
                }
                if (flag)
                {
                    filePath = filePath.ToLower().TrimEnd(new char[] { ' ' });
                    flag = CheckExistsFileOfDirectory(filePath);
                }
            }
            catch (ObjectDisposedException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, GetType().Name);
                flag = true;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, GetType().Name);
                flag = true;
            }
            catch (NullReferenceException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, GetType().Name);
                flag = true;
            }

            if (!flag)
            {
                RegKeyErrorType = RegKeyErrorType.FileNotFound;
            }
            return flag;
        }

        /// <summary>
        /// Checks each ';'-separated entry of a Path value. Only the result for the last non-empty
        /// entry is returned.
        /// </summary>
        private bool ExistDirectory(string path)
        {
            bool flag = false;
            try
            {

                if (string.IsNullOrEmpty(path))
                {
                    return false;
                }
                if (StopSearch)
                {
                    throw new RegistryException("Scan abgebrochen");
                }
                path = path.Replace("\\\\", "\\");
                path = path.Replace("\"", "");
                foreach (string checkPath in path.Split(new char[] { ';' }))
                {
                    if (checkPath == string.Empty)
                    {
                        continue;
                    }
                    flag = CheckExistsFileOfDirectory(checkPath);

                }
            }
            catch (ObjectDisposedException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, GetType().Name);
                flag = true;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, GetType().Name);
                flag = true;
            }
            catch (NullReferenceException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex, GetType().Name);
                flag = true;
            }


            catch (Exception ex)
            {

                // Any other failure counts as found, so the entry is not reported.
                flag = true;
            }
            if (!flag)
            {
                RegKeyErrorType = RegKeyErrorType.DirectoryNotFound;
            }
            return flag;
        }

    }
}
