/*
 * Finds Start Menu program entries in the registry whose matching folder no longer exists on disk,
 * and collects the values of those keys as results. Check walks the subkeys below the scan path,
 * keeps those whose path contains "start menu", and lists the entries under each one's Programs
 * subkey. ExistDirectory maps each entry onto the per-user Programs folder and then onto the
 * common one. DoKeyInCollection adds the entries it rejects. Progress, the stop flag and the
 * result list all live on the shared CheckBase state.
 */
namespace Evrefen.Registry.Check
{
    using Microsoft.Win32;
    using Evrefen.Common;
    using Evrefen.Common.RegistryLib;
    using System;
    using System.IO;

    internal class CheckStartmenu : CheckBase
    {
        internal CheckStartmenu(Func<bool> isStopped) : base(isStopped)
        {
        }

        /// <summary>
        /// Returns base.RegKeyExList as it stands when the walk ends or is cut short, so a stopped
        /// or failed scan still yields the entries found so far.
        /// </summary>
        public override Data.RegKeyExList Check(Data.ScanPath scanPath)
        {
            RegKeyList registrySubKeyNamesList = null;
            RegKeyList list2;
            int current = 0;
            try
            {
                // Stored on the base before anything else, because DoKeyInCollection reads
                // ScanPath.SearchSubFoldes from it.
                base.ScanPath = scanPath;
                registrySubKeyNamesList = RegFunc.GetRegistrySubKeyNamesList(base.ScanPath.RegistryMainKey, base.ScanPath.StartSubKey, false, true);
                foreach (RegKey key in registrySubKeyNamesList)
                {
                    // LocalMachine keys are skipped unless the base reports sufficient user
                    // rights; keys under other hives are always checked.
                    if (base.UserRightsOK || (key.MainKey != Registry.LocalMachine))
                    {
                        if (key.SubKey.IndexOf("start menu", StringComparison.InvariantCultureIgnoreCase) == -1)
                        {
                            continue;
                        }
                        list2 = RegFunc.GetRegistrySubKeyNamesList(key.MainKey, key.SubKey + @"\Programs", true, true);
                        if (list2 != null)
                        {
                            foreach (RegKey key2 in list2)
                            {
                                // The counter runs per Programs list, so with 4 entries the calls
                                // report 1/4 through 4/4.
                                current++;
                                base.OnProgress(new ProgressEventArgs(current, list2.Count, 0));
                                base.OnCurrentScannedKey(new StringReturnEventArgs(key2.SubKey));
                                // Stopping is signalled by throwing, which lands in the
                                // RegistryException handler below and ends the whole walk.
                                if (base.StopSearch)
                                {
                                    throw new Evrefen.Common.RegistryLib.RegistryException("Scan abgebrochen");
                                }
                                if (!this.ExistDirectory(key2.SubKey))
                                {
                                    this.DoKeyInCollection(key2);
                                }
                            }
                            // Reset so the next Start Menu key's progress starts again from 1.
                            current = 0;
                            list2.Dispose();
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (ArgumentOutOfRangeException exception)
            {
                // Logged but not rethrown, so the caller still gets the partial result list.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exception, base.GetType().Name);
            }
            catch (Evrefen.Common.RegistryLib.RegistryException exception2)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exception2, base.GetType().Name);
            }
            catch (Exception exception3)
            {
                // Any other exception is logged and rethrown after the finally block disposes the
                // outer list.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exception3);
                throw;
            }
            finally
            {
                if (registrySubKeyNamesList != null)
                {
                    registrySubKeyNamesList.Dispose();
                }
            }
            return base.RegKeyExList;
        }

        /// <summary>
        /// Returns true unless a folder derived from the path is confirmed missing. On false it
        /// also leaves DirectoryNotFound in the shared error type, which is still set when
        /// DoKeyInCollection runs next.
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
                if (base.StopSearch)
                {
                    throw new Evrefen.Common.RegistryLib.RegistryException("Scan abgebrochen");
                }
                // Quotes are stripped before searching for the folder name.
                path = path.Replace("\"", "");
                if (path.LastIndexOf(@"Programs\") != -1)
                {
                    object registryValue;
                    bool exists;
                    // 9 is the length of "Programs\". For example, "...\Start
                    // Menu\Programs\Games\Chess" becomes "Games\Chess".
                    path = path.Substring(path.LastIndexOf(@"Programs\") + 9, ((path.Length - path.LastIndexOf(@"Programs\")) - 9));
                    // If this per-user value is absent, the common folder is never tried and the
                    // result stays false.
                    registryValue = RegFunc.GetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Programs", true, out exists);
                    if ((registryValue != null) && exists)
                    {
                        flag = Directory.Exists(registryValue + @"\" + path);
                        if (!flag)
                        {
                            // Tried only when the entry is missing from the per-user Programs
                            // folder.
                            registryValue = RegFunc.GetRegistryValue(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Common Programs", true, out exists);
                            if (registryValue != null)
                            {
                                flag = Directory.Exists(registryValue + @"\" + path);
                            }
                        }
                    }
                }
                else
                {
                    // Paths without a Programs segment cannot be mapped to a folder, so they count
                    // as existing and are never reported.
                    flag = true;
                }
            }
            catch (ObjectDisposedException exception)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exception, base.GetType().Name);
                flag = true;
            }
            catch (Exception exception2)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exception2, base.GetType().Name);
                // Failures, including the stop exception thrown above, count as existing, so an
                // error never marks a key as missing.
                flag = true;
            }
            if (!flag)
            {
                base.RegKeyErrorType = Data.RegKeyErrorType.DirectoryNotFound;
            }
            return flag;
        }

        private void DoKeyInCollection(RegKey RK)
        {
            // Values are read with the scan path's subfolder setting and handed to the base's
            // result list. The list is then disposed.
            RegKeyList registryValues = RegFunc.GetRegistryValues(RK.MainKey, RK.SubKey, base.ScanPath.SearchSubFoldes, true, new uint?());
            this.AddToRegKeyExList(registryValues);
            if (registryValues != null)
            {
                registryValues.Dispose();
            }
        }
    }
}
