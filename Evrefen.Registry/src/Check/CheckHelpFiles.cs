/*
 * Scans registry values under the scan path, treating each value's data as a folder and its name
 * as a file in it, and records entries whose file is missing or zero length. Check drives the loop
 * and raises progress and current-name events. ExistFile cleans the joined path and resolves names
 * with no drive, UNC prefix or %\ marker against the Windows Help folder. Both write the inherited
 * RegKeyErrorType, so an entry is added with whichever error type was set last.
 */
using System;
using System.IO;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;

namespace Evrefen.Registry.Check
{
    internal class CheckHelpFiles : CheckBase
    {
        internal CheckHelpFiles(Func<bool> isStopped)
            : base(isStopped)
        {
        }

        public override RegKeyExList Check(ScanPath scanPath)
        {
            RegKeyList regKeyList = null;
            int num = 0;
            try
            {
                ScanPath = scanPath;
                regKeyList = RegFunc.GetRegistryValues(ScanPath.RegistryMainKey, ScanPath.StartSubKey, false, true);
                foreach (RegKey keyvalue in regKeyList)
                {
                    ++num;
                    OnProgress(new ProgressEventArgs(num, regKeyList.Count));
                    OnCurrentScannedKey(new StringReturnEventArgs(keyvalue.KeyName));
                    // A stop request throws here, and the catch-all below traces it, so the
                    // entries found so far are still returned.
                    if (StopSearch)
                    {
                        throw new RegistryException("Scan abgebrochen");
                    }
                    if (!UserRightsOK && keyvalue.MainKey == Microsoft.Win32.Registry.LocalMachine)
                    {
                        continue;
                    }

                    bool flag;
                    // Data C:\Windows\Help with name x.hlp gives C:\Windows\Help\x.hlp. A name
                    // without data is reported as missing, and a value without a name is never
                    // reported.
                    if ((keyvalue.KeyValue != null && keyvalue.KeyName != null))
                    {
                        var path = keyvalue.KeyValue.ToString();
                        if (!path.EndsWith("\\"))
                        {
                            path += "\\";
                        }

                        flag = ExistFile(path + keyvalue.KeyName);
                        if (flag)
                        {
                            // This is set before the size test so that a zero-length file is added
                            // as FileIsEmpty; a false from ExistFile has already set FileNotFound.
                            RegKeyErrorType = RegKeyErrorType.FileIsEmpty;
                            flag = new FileInfo(path + keyvalue.KeyName).Length > 0L;
                        }
                    }
                    else if ((keyvalue.KeyValue == null && keyvalue.KeyName != null))
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                    if (!flag)
                    {
                        AddToRegKeyExList(keyvalue);
                    }
                }
            }
            catch (ObjectDisposedException ex)
            {
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, GetType().Name);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex, GetType().Name);
            }
            finally
            {
                regKeyList?.Dispose();
            }
            return RegKeyExList;
        }

        /// <summary>
        /// Returns true for an existing file and also when parsing the path throws, so malformed
        /// entries are not reported. Null or empty input returns false without touching the error
        /// type.
        /// </summary>
        private bool ExistFile(string filePath)
        {
            bool flag;
            try
            {
                if (filePath == null || filePath.CompareTo("") == 0)
                {
                    return false;
                }
                // RegistryException is not among the catches below, so a stop request here reaches
                // the catch-all in Check.
                if (StopSearch)
                {
                    throw new RegistryException("Scan abgebrochen");
                }
                // Keeps the text between the first and last quote, so "C:\Help\a.hlp" /x becomes
                // C:\Help\a.hlp. A lone quote gives a length of -1, which throws
                // ArgumentOutOfRangeException and yields true.
                if (filePath.IndexOf("\"") != -1)
                {
                    filePath = filePath.Substring(filePath.IndexOf("\"") + 1, filePath.LastIndexOf("\"") - filePath.IndexOf("\"") - 1);
                }
                // If a doubled separator occurs from index 3 on, all doubled separators in the
                // string collapse. Strings shorter than three characters throw here and count as
                // existing.
                if (filePath.IndexOf("\\\\", 3) != -1)
                {
                    filePath = filePath.Replace("\\\\", "\\");
                }
                filePath = filePath.Replace("\"", "");
                filePath = filePath.TrimEnd(new char[] { ' ' });
                // With no drive colon near the start, no leading double backslash and no %\
                // marker, the name is looked up under the Windows Help folder.
                if (filePath.IndexOf(":\\", 1, 2) == -1 && filePath.IndexOf("\\\\", 0, 2) == -1 && filePath.IndexOf("%\\") == -1)
                {
                    string path = ComputerInfo.GetWindowsPath() + "Help\\" + filePath;
                    flag = FileFunc.FileExists(path);
                }
                else
                {
                    // Any exception from this lookup counts as not found.
                    try
                    {
                        flag = FileFunc.FileExists(filePath);
                    }
                    catch
                    {
                        flag = false;
                    }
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
    }
}
