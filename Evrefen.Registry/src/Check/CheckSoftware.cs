/*
 * Checks the Windows uninstall, Windows Installer and updates registry entries under a scan path
 * and collects the ones whose files, folders or cross references cannot be found. Check walks
 * every key below the start key and sends each one to a branch by a substring of its path. The
 * branches use ExistFile, ExistDirectory, CheckUpgradeCodes, CheckInstallerComponents and
 * CheckFolders. Keys that fail are added through the base class's AddToRegKeyExList, and the
 * accumulated RegKeyExList is returned. Progress and the key being scanned are reported through
 * OnProgress and OnCurrentScannedKey. Every loop checks StopSearch and throws a RegistryException
 * to end the scan early.
 */
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;
using System;
using System.Linq;

namespace Evrefen.Registry.Check
{
    /// <summary>
    /// Im Programme und Funktionen Zweig sind folgende Registry-Unterschlüssel abzufragen: 
    /// • HKey_Local_Machine\Software\Microsoft\Windows\CurrentVersion\Uninstall
    /// • HKey_Local_Machine\Software\Microsoft\Windows\CurrentVersion\Installer\UserData
    /// • Weitere Zweige
    /// </summary>
    internal class CheckSoftware : CheckBase
    {
        /// <summary>
        /// Only hands the stop callback on to CheckBase; no state of its own is set up here.
        /// </summary>
        internal CheckSoftware(Func<bool> isStopped)
            : base(isStopped)
        {
        }

        /// <summary>
        /// Geprüfte Zweige:
        /// [HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall]               
        /// [HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData]         
        /// [HKLM\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall]
        ///  [HKLM\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Installer\UserData]  
        ///  [HKEY_USERS\S-1-5-18\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData]      
        ///  [HKCU\SOFTWARE\Classes]
        ///  [HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UpgradeCodes]
        ///  [HKLM\SOFTWARE\Microsoft\Updates]
        /// [HKLM\SOFTWARE\Wow6432Node\Microsoft\Updates]
        /// [HKU\...\Software\Microsoft\Windows\CurrentVersion\Installer\Folders]
        /// </summary>
        public override RegKeyExList Check(ScanPath scanPath)
        {
            // Scratch list shared by every branch below. The msiexec branch loads the UserData
            // product list into it only while it is null. Branches that dispose it or set it to
            // null make the next msiexec entry load it again.
            RegKeyList subKeys = null;
            // The values below each Installer\UserData product key, read the first time an msiexec
            // entry needs them and reused for every later entry of this scan.
            System.Collections.Generic.Dictionary<string, RegKeyList> productValues = new System.Collections.Generic.Dictionary<string, RegKeyList>();
            // Carries the verdict for the current key, where true means keep it. Every branch that
            // sets it to false puts it back to true after reporting. So each uninstall entry
            // starts with true, and a case that assigns nothing leaves the entry unreported.
            bool bCheck = true;

            try
            {
                // Stored before the loop so that helpers using ScanPath, such as the Category
                // copied into Installer\Folders results, see this scan's settings.
                ScanPath = scanPath;

                object value, dispName;
                // The branches below are tested in order against the key path. The first matching
                // substring decides how the key is checked; keys that match none are passed over.
                foreach (RegKey RK in RegFunc.GetRegistrySubKeyNamesList(ScanPath.RegistryMainKey, ScanPath.StartSubKey, ScanPath.SearchSubFoldes))
                {
                    if (StopSearch)
                        throw new RegistryException("Scan abgebrochen");

                    // Without sufficient user rights, HKLM keys are skipped entirely rather than
                    // checked, so none of them can be reported.
                    if (!UserRightsOK && (RK.MainKey == Microsoft.Win32.Registry.LocalMachine))
                        continue;
                    // The matching is a case-insensitive substring test, so uninstall keys under
                    // HKLM, WOW6432Node or a user hive all take this branch.
                    if (RK.SubKey.IndexOf(@"currentversion\uninstall", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        // The Uninstall root key itself is not an application entry, so only its
                        // children are judged.
                        if (RK.SubKey.Equals(ScanPath.StartSubKey, StringComparison.OrdinalIgnoreCase))
                            continue;
                        bool bNull;
                        value = RegFunc.GetRegistryValue(RK.MainKey, RK.SubKey, @"UninstallString", false, out bNull);
                        dispName = RegFunc.GetRegistryValue(RK.MainKey, RK.SubKey, @"DisplayName", false, out bNull);
                        // Only an UninstallString read with bNull set to true goes through the
                        // launcher and file checks. Otherwise the entry is judged by its subkeys,
                        // value count, default value and InstallLocation further below.
                        if ((value != null) && bNull)
                        {
                            string sUninstallString = value.ToString();

                            // An msilauncher command line is cut down to the launcher executable
                            // itself. For example, "C:\x\msilauncher /u" becomes
                            // "C:\x\msilauncher.exe", and only that file's existence decides.
                            if (sUninstallString.IndexOf(@"msilauncher", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                OnCurrentScannedKey(new StringReturnEventArgs($@"{ReduceSubKey(RK.SubKey)}\{value}"));
                                string sFile;
                                // The trailing space in the search text distinguishes a bare
                                // "msilauncher" followed by arguments, which needs ".exe"
                                // appended, from one already written as "msilauncher.exe". The +11
                                // and +15 are the lengths of the two search words.
                                if (sUninstallString.IndexOf(@"msilauncher ", StringComparison.OrdinalIgnoreCase) != -1)
                                    sFile = sUninstallString.Substring(0, sUninstallString.IndexOf(@"msilauncher ", StringComparison.OrdinalIgnoreCase) + 11) + ".exe";
                                else if (sUninstallString.IndexOf(@"msilauncher.exe", StringComparison.OrdinalIgnoreCase) != -1)
                                    sFile = sUninstallString.Substring(0, sUninstallString.IndexOf(@"msilauncher.exe", StringComparison.OrdinalIgnoreCase) + 15);
                                else
                                {
                                    // A match for "msilauncher" in neither form is not judged and
                                    // counts as present.
                                    bCheck = true;
                                    continue;
                                }

                                bCheck = ExistFile(sFile);
                            }
                            else if (sUninstallString.IndexOf(@"msiexec", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                //weiter in Installer\UserData

                                if (subKeys == null)
                                {
                                    // Collects the product keys from both the native and the
                                    // Wow6432Node UserData trees into one list. Later msiexec
                                    // entries walk this list again without reading the registry.
                                    subKeys = RegFunc.GetRegistrySubKeyNames(RK.MainKey, @"Software\Microsoft\Windows\CurrentVersion\Installer\UserData", true, "products", 0, 8);

                                    subKeys.AddRange(RegFunc.GetRegistrySubKeyNames(RK.MainKey, @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Installer\UserData", true, "products", 0, 8));
                                }
                                int iCount = 0;
                                foreach (RegKey RKUserName in subKeys)
                                {
                                    if (StopSearch)
                                        throw new RegistryException("Scan abgebrochen");

                                    iCount++;
                                    OnProgress(new ProgressEventArgs(iCount, subKeys.Count));

                                    bool bCheckInstaller = false;

                                    // The key's full path serves as the cache key, so each
                                    // product's values are read at most once per scan. The finally
                                    // block disposes them all.
                                    string productPath = $@"{RKUserName.MainKey}\{RKUserName.SubKey}";
                                    if (!productValues.TryGetValue(productPath, out RegKeyList valSubKeys))
                                    {
                                        valSubKeys = RegFunc.GetRegistryValues(RKUserName.MainKey, RKUserName.SubKey, true, true);
                                        productValues.Add(productPath, valSubKeys);
                                    }

                                    // Within one product key, the values are searched for a
                                    // reference to this uninstall entry.
                                    foreach (RegKey RKVal in valSubKeys)
                                    {
                                        if (RKVal.KeyValue == null)
                                            continue;

                                        OnCurrentScannedKey(new StringReturnEventArgs($@"{dispName} : {ReduceSubKeyOnlyLast(RKVal.SubKey)}"));

                                        // A value containing the DisplayName confirms the product
                                        // is registered. The search stops without looking for a
                                        // package file.
                                        if ((dispName != null) && RKVal.KeyValue.ToString().IndexOf(dispName.ToString(), StringComparison.InvariantCultureIgnoreCase) != -1)
                                        {
                                            bCheck = true;
                                            bCheckInstaller = true;
                                            break;
                                        }
                                        else if (RKVal.KeyValue.ToString().Equals(sUninstallString, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            // When a value equals the UninstallString exactly, the
                                            // product's LocalPackage decides: the entry is kept
                                            // only if that file exists.
                                            value = RegFunc.GetRegistryValue(RK.MainKey, RKVal.SubKey, @"LocalPackage", true, out bNull);
                                            if ((value != null) && bNull)
                                            {
                                                OnCurrentScannedKey(new StringReturnEventArgs($@"{ReduceSubKey(RKVal.SubKey)}\{value}"));

                                                bCheck = ExistFile(value.ToString());
                                                bCheckInstaller = true;
                                            }
                                        }
                                    }
                                    // The first product key that produced a decision ends the
                                    // search through the remaining products.
                                    if (bCheckInstaller)
                                        break;
                                }
                            }
                            else
                            {
                                // Any other UninstallString is treated as a command line;
                                // ExistFile pulls the file paths out of it and tests them.
                                OnCurrentScannedKey(new StringReturnEventArgs($@"{ReduceSubKey(RK.SubKey)}\{value}"));
                                bCheck = ExistFile(sUninstallString);
                            }
                        }
                        else
                        {
                            // An entry without a usable UninstallString is kept if it has any
                            // subkeys.
                            int iSubCount = RegFunc.GetRegistrySubKeyCount(RK);
                            if (iSubCount > 0)
                            {
                                bCheck = true;
                            }
                            else
                            {
                                // With no subkeys, an entry holding at most one value is reported
                                // as NoneUninstallString.
                                int iValueCount = RegFunc.GetRegistryValues(RK.MainKey, RK.SubKey, true, true).Count;

                                if (iValueCount <= 1)
                                {
                                    RegKeyErrorType = RegKeyErrorType.NoneUninstallString;
                                    bCheck = false;
                                }
                                else
                                {
                                    // A non-empty default value keeps the entry without further
                                    // checks. Only an empty or missing default goes on to the
                                    // InstallLocation test.
                                    object def = RegFunc.GetRegistryValue(RK.MainKey, RK.SubKey);
                                    if ((def == null) || (def.ToString().Trim() == string.Empty))
                                    {
                                        // A missing InstallLocation, or one naming a directory
                                        // that does not exist, reports the entry as
                                        // NoneUninstallString.
                                        object installLocation = RegFunc.GetRegistryValue(RK.MainKey, RK.SubKey, "InstallLocation", false, out bNull);
                                        if (installLocation == null)
                                        {
                                            RegKeyErrorType = RegKeyErrorType.NoneUninstallString;
                                            bCheck = false;
                                        }
                                        else if (!System.IO.Directory.Exists(installLocation.ToString()))
                                        {
                                            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, $"{RK.MainKey}\\{RK.SubKey}\\InstallLocation = {installLocation} is null or Directory not found");
                                            RegKeyErrorType = RegKeyErrorType.NoneUninstallString;
                                            bCheck = false;
                                        }
                                        else
                                        {
                                            // When the folder does exist, the entry is also kept
                                            // only if some product under a UserData user key
                                            // records the same InstallLocation in its
                                            // InstallProperties. The comparison ignores case.
                                            RegKeyList userNames = RegFunc.GetRegistrySubKeyNamesList(RK.MainKey, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData", false, true);
                                            foreach (RegKey RKUserName in userNames)
                                            {
                                                if (StopSearch)
                                                    throw new RegistryException("Scan abgebrochen");

                                                // A key whose path has exactly the length of the
                                                // UserData literal is taken to be the root itself
                                                // and skipped.
                                                if (RKUserName.SubKey.Length == @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData".Length)
                                                    continue;
                                                // Each product overwrites bCheck, so the result is
                                                // that of the last product compared unless a match
                                                // breaks out earlier. A user key with no products
                                                // leaves the previous value.
                                                RegKeyList products = RegFunc.GetRegistrySubKeyNamesList(RK.MainKey, RKUserName.SubKey + @"\Products", false, false);
                                                try
                                                {
                                                    foreach (RegKey prodName in products)
                                                    {
                                                        object location = RegFunc.GetRegistryValue(prodName.MainKey, prodName.SubKey + @"\InstallProperties", @"InstallLocation");
                                                        if ((location != null) && (string.Equals(location.ToString(), installLocation.ToString(), StringComparison.InvariantCultureIgnoreCase)))
                                                        {
                                                            bCheck = true;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            bCheck = false;
                                                        }
                                                    }
                                                }
                                                finally
                                                {
                                                    products.Dispose();
                                                }

                                                // A match under one user stops the search across the
                                                // remaining users.
                                                if (bCheck)
                                                    break;
                                            }
                                            userNames.Dispose();
                                        }
                                    }
                                }
                            }
                        }

                        // A failing entry is still kept when it is marked SystemComponent,
                        // NoRemove or NoRepair with the value 1. These are tried in that order,
                        // and the first one set wins.
                        if (!bCheck)
                        {
                            bCheck = IsSystemComponent(RK);

                            if (!bCheck)
                                bCheck = IsNoRemove(RK);

                            if (!bCheck)
                                bCheck = IsNoRepair(RK);
                        }

                        // The entry's values, including subfolders when the scan path asks for
                        // them, are added to the results. Reusing subKeys here and then disposing
                        // it means the next msiexec entry reloads the UserData product list.
                        if (!bCheck)
                        {
                            subKeys = RegFunc.GetRegistryValues(RK.MainKey, RK.SubKey, ScanPath.SearchSubFoldes);
                            AddToRegKeyExList(subKeys);
                            bCheck = true;
                            if (subKeys != null)
                            {
                                subKeys.Dispose();
                                subKeys = null;
                            }
                        }
                    }
                    else if (RK.SubKey.IndexOf(@"currentversion\installer\userdata", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        // A UserData key's Components and Patches subtrees are each checked for
                        // values pointing at missing files or folders. CheckInstallerComponents
                        // clears the list it is given.
                        subKeys = RegFunc.GetRegistrySubKeyNamesList(RK.MainKey, RK.SubKey + @"\Components", true, true);
                        if (subKeys != null)
                            CheckInstallerComponents(subKeys);

                        subKeys = RegFunc.GetRegistrySubKeyNamesList(RK.MainKey, RK.SubKey + @"\Patches", true, true);
                        if (subKeys != null)
                            CheckInstallerComponents(subKeys);
                    }
                    else if (RK.SubKey.IndexOf(@"currentversion\installer\upgradecodes", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        // Each value under an UpgradeCodes key is checked for a matching product
                        // registration under UserData.
                        subKeys = RegFunc.GetRegistryValues(RK.MainKey, RK.SubKey, true, true);
                        if (subKeys != null)
                            CheckUpgradeCodes(subKeys);

                        if (subKeys != null)
                        {
                            subKeys.Dispose();
                            subKeys = null;
                        }
                    }
                    else if (RK.SubKey.IndexOf(@"software\microsoft\updates", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        // Each subkey under Updates is checked through its uninstallcommand (a
                        // file) and location (a folder) values.
                        subKeys = RegFunc.GetRegistrySubKeyNamesList(RK.MainKey, RK.SubKey, false, true);
                        if (subKeys != null)
                        {
                            foreach (RegKey rkey in subKeys)
                            {
                                // The Updates root itself is recognised by having the same length
                                // as the literal and is skipped.
                                if (rkey.SubKey.Length == @"software\microsoft\updates".Length)
                                    continue;

                                RegKeyList subValues = RegFunc.GetRegistryValues(rkey.MainKey, rkey.SubKey, true, true);

                                int iCount = 0;
                                foreach (RegKey rkey2 in subValues)
                                {
                                    if (StopSearch)
                                        throw new RegistryException("Scan abgebrochen");

                                    iCount++;
                                    OnProgress(new ProgressEventArgs(iCount, subValues.Count));

                                    if (rkey2.KeyName == null)
                                        continue;

                                    if (rkey2.KeyValue != null)
                                        OnCurrentScannedKey(new StringReturnEventArgs($@"{ReduceSubKey(rkey2.SubKey)}\{rkey2.KeyValue}"));

                                    if (rkey2.KeyName.Equals(@"uninstallcommand", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (rkey2.KeyValue != null)
                                            bCheck = ExistFile(rkey2.KeyValue.ToString());
                                    }
                                    else if (rkey2.KeyName.Equals(@"location", StringComparison.OrdinalIgnoreCase) && rkey2.KeyValue != null)
                                    {
                                        bCheck = ExistDirectory(rkey2.KeyValue.ToString());
                                    }

                                    // On the first failing value, every value of this subkey is
                                    // reported and the remaining values are skipped.
                                    if (!bCheck)
                                    {
                                        AddToRegKeyExList(subValues);
                                        bCheck = true;
                                        break;
                                    }
                                }
                            }
                        }
                        subKeys = null;
                    }
                    else if (RK.SubKey.IndexOf(@"software\wow6432node\microsoft\updates", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        // This is the same check for the WOW6432Node Updates tree. Here, though, a
                        // failing value re-reads and reports the values of its own key and does
                        // not stop, so several failing values can each add that key's values.
                        subKeys = RegFunc.GetRegistrySubKeyNamesList(RK.MainKey, RK.SubKey, false, true);
                        if (subKeys != null)
                        {
                            foreach (RegKey rkey in subKeys)
                            {
                                if (rkey.SubKey.Length == @"software\wow6432node\microsoft\updates".Length)
                                    continue;

                                RegKeyList subValues = RegFunc.GetRegistryValues(rkey.MainKey, rkey.SubKey, true, true);

                                int iCount = 0;
                                foreach (RegKey rkey2 in subValues)
                                {
                                    if (StopSearch)
                                        throw new RegistryException("Scan abgebrochen");

                                    iCount++;
                                    OnProgress(new ProgressEventArgs(iCount, subValues.Count));

                                    if (rkey2.KeyName == null)
                                        continue;

                                    if (rkey2.KeyValue != null)
                                        OnCurrentScannedKey(new StringReturnEventArgs($@"{ReduceSubKey(rkey2.SubKey)}\{rkey2.KeyValue}"));

                                    if (rkey2.KeyName.Equals(@"uninstallcommand", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (rkey2.KeyValue != null)
                                            bCheck = ExistFile(rkey2.KeyValue.ToString());
                                    }
                                    else if (rkey2.KeyName.Equals(@"location", StringComparison.OrdinalIgnoreCase) && rkey2.KeyValue != null)
                                    {
                                        bCheck = ExistDirectory(rkey2.KeyValue.ToString());
                                    }

                                    if (!bCheck)
                                    {
                                        RegKeyList values = RegFunc.GetRegistryValues(rkey2.MainKey, rkey2.SubKey, true, true);
                                        AddToRegKeyExList(values);
                                        if (values != null)
                                            values.Dispose();

                                        bCheck = true;
                                    }
                                }
                            }
                        }
                        subKeys = null;
                    }
                    else if (RK.SubKey.IndexOf(@"\installer\folders", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        // Under Installer\Folders, the value names themselves are folder paths, so
                        // each name is tested as a directory. Progress here counts from zero.
                        string[] keyNames = RegFunc.GetRegistryValueNames(RK.MainKey, RK.SubKey);
                        for (int i = 0; i < keyNames.Length; i++)
                        {
                            OnProgress(new ProgressEventArgs(i, keyNames.Length));

                            // A missing folder is reported as a single value with Delete set and
                            // error type DirectoryNotFound. Its type and data come from the value
                            // read back.
                            if (!CheckFolders(RK, keyNames[i]))
                            {
                                bool bNull;
                                object curVal = RegFunc.GetRegistryValue(RK.MainKey, RK.SubKey, keyNames[i], true, out bNull);
                                RegKeyEx rkExTmp = new RegKeyEx
                                {
                                    KeyName = keyNames[i],
                                    Delete = true,
                                    Category = ScanPath.Category
                                };
                                if (curVal != null)
                                {
                                    rkExTmp.KeyType = curVal.GetType();
                                }
                                rkExTmp.KeyValue = curVal;
                                rkExTmp.MainKey = RK.MainKey;
                                rkExTmp.SubKey = RK.SubKey;
                                rkExTmp.RegKeyErrorType = RegKeyErrorType.DirectoryNotFound;

                                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, $"Remove {RK.MainKey}/{RK.SubKey} [{RK.KeyName}={RK.KeyValue}] [{rkExTmp.RegKeyErrorType}]");
                                AddToRegKeyExList(rkExTmp);
                            }
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (RegistryException ex)
            {
                // A cancellation raised by StopSearch arrives here as a RegistryException. It is
                // only traced, so the results gathered so far are still returned.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // ArgumentOutOfRangeException, which can come from the Substring calls above, is
                // also only traced and ends the loop.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
            catch (Exception ex)
            {
                // Any other exception is traced and then rethrown to the caller.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                // Runs on every exit, including a rethrow, so the cached product value lists are
                // always disposed.
                foreach (RegKeyList values in productValues.Values)
                {
                    if (values != null)
                        values.Dispose();
                }
            }

            // RegKeyExList is the base class's collection, filled through AddToRegKeyExList during
            // this scan.
            return RegKeyExList;
        }

        /// <summary>
        /// Reports UpgradeCodes values whose name appears in no product subkey path under any
        /// UserData user. Such values get error type CrossReferenceNotFound. Every exception,
        /// including cancellation, is traced and swallowed here, so Check carries on with its next
        /// key.
        /// </summary>
        private void CheckUpgradeCodes(System.Collections.Generic.IEnumerable<RegKey> curSubKeys)
        {
            RegKeyList subKeys = null;
            bool bCheck = false;
            try
            {
                if (curSubKeys == null)
                    return;

                foreach (RegKey RK in curSubKeys)
                {
                    // Only named values are checked; the default value has no name to look for.
                    if (RK.KeyName == null) continue;

                    if (subKeys == null)
                        subKeys = RegFunc.GetRegistrySubKeyNamesList(RK.MainKey, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData", false, true);

                    foreach (RegKey RKSub in subKeys)
                    {
                        if (StopSearch)
                            throw new RegistryException("Scan abgebrochen");

                        // The UserData root itself is in the list and is skipped by its length.
                        if (RKSub.SubKey.Length == @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData".Length)
                            continue;

                        OnCurrentScannedKey(new StringReturnEventArgs($@"{ReduceSubKey(RK.SubKey)}\{RK.KeyName}"));

                        RegKeyList products = RegFunc.GetRegistrySubKeyNamesList(RK.MainKey, RKSub.SubKey + @"\Products", false, true);

                        // The value name is looked for with a case-sensitive substring test in
                        // each product subkey path under this user.
                        if (products.Any(RK2 => !(RK2.SubKey.IndexOf(RK.KeyName) == -1)))
                        {
                            bCheck = true;
                        }
                        products.Dispose();

                        if (bCheck)
                            break;
                    }

                    // When no user's products contain the name, the value is reported.
                    if (!bCheck) // Referenzen nicht gefunden = Löschung!
                    {
                        RegKeyErrorType = RegKeyErrorType.CrossReferenceNotFound;
                        AddToRegKeyExList(RK);
                    }
                    // The flag is reset so each value is judged on its own.
                    bCheck = false;
                }
                if (subKeys != null)
                    subKeys.Dispose();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Reports Components and Patches values that name a missing file or folder. For each
        /// failing value, all values of that key are added. The caller's list is emptied at the
        /// end, and every exception, including cancellation, is only traced.
        /// </summary>
        private void CheckInstallerComponents(RegKeyList curSubKeys)
        {
            int iCount = 0;
            try
            {
                if (curSubKeys == null)
                    return;

                foreach (RegKey RK in curSubKeys)
                {
                    iCount++;
                    OnProgress(new ProgressEventArgs(iCount, curSubKeys.Count));
                    if (StopSearch)
                        throw new RegistryException("Scan abgebrochen");

                    RegKeyList valSubKeys = RegFunc.GetRegistryValues(RK.MainKey, RK.SubKey, false, true);
                    if (valSubKeys != null)
                    {
                        foreach (RegKey rkValSubKey in valSubKeys)
                        {
                            if (StopSearch)
                                throw new RegistryException("Scan abgebrochen");

                            // Requiring at least four characters keeps the fixed-offset IndexOf
                            // and Substring calls below inside the string. For example, IndexOf
                            // with start 1 and count 3 needs a length of 4.
                            if ((rkValSubKey.KeyValue == null) || (rkValSubKey.KeyValue.ToString() == "")
                                || (rkValSubKey.KeyValue.ToString().Length < 4))
                                continue;
                            OnCurrentScannedKey(new StringReturnEventArgs($@"{ReduceSubKey(rkValSubKey.SubKey)}\{rkValSubKey.KeyValue}"));

                            string path;
                            // Only the window starting at index 1 is searched, so ":\?" must
                            // follow a single leading character. Every '?' is then removed; for
                            // example "C:\?Temp" becomes "C:\Temp".
                            if (rkValSubKey.KeyValue.ToString().IndexOf(@":\?", 1, 3) != -1)
                            {
                                path = rkValSubKey.KeyValue.ToString().Replace("?", null);
                            }
                            else if (rkValSubKey.KeyValue.ToString().IndexOf(@":\", 1, 2) != -1)
                            {
                                // A plain drive path such as "C:\Temp" is used unchanged.
                                path = rkValSubKey.KeyValue.ToString();
                            }
                            else if (rkValSubKey.KeyValue.ToString().IndexOf(@"?\", 1, 2) != -1)
                            {
                                // A '?' standing in the drive-colon position, as in "C?\Temp", is
                                // turned into "C:\Temp". This replaces every "?\" in the string.
                                path = rkValSubKey.KeyValue.ToString().Replace(@"?\", @":\");
                            }
                            else if (rkValSubKey.KeyValue.ToString().Substring(2, 1) == @"\" && rkValSubKey.KeyValue.ToString().Substring(1, 1) != ":")
                            {
                                // When index 2 holds a backslash and index 1 holds some other
                                // character, every occurrence of that character becomes a colon.
                                // For example, "C|\Temp" becomes "C:\Temp".
                                path = rkValSubKey.KeyValue.ToString().Replace(rkValSubKey.KeyValue.ToString().Substring(1, 1), @":");
                            }
                            else if (rkValSubKey.KeyValue.ToString().IndexOf(@":\", 2, 2) != -1)
                            {
                                // Values that do not start in one of the shapes above are not
                                // treated as paths and are skipped.
                                continue;
                            }
                            else
                            {
                                continue;
                            }

                            // The path is cleaned by removing quotes and collapsing doubled
                            // backslashes to one before it is tested.
                            if (path.IndexOf('"') != -1)
                                path = path.Replace("\"", "");


                            if (path.IndexOf(@"\\") != -1)
                                path = path.Replace(@"\\", @"\");



                            bool bCheck;
                            // A path that does not end with a backslash is tested as a file. One
                            // that ends with a backslash is tested as a directory, whatever the
                            // value's name.
                            if (path.LastIndexOf('\\') != path.Length - 1)
                            {
                                bCheck = ExistFile(path);
                            }
                            else if ((rkValSubKey.KeyName != null) && rkValSubKey.KeyName.Equals("location", StringComparison.OrdinalIgnoreCase))
                            {
                                bCheck = ExistDirectory(path);
                            }
                            else
                            {
                                bCheck = ExistDirectory(path);
                            }

                            // A single failing value adds every value of the component key. A key
                            // with several failing values is added once for each of them.
                            if (!bCheck)
                            {
                                AddToRegKeyExList(valSubKeys);
                            }
                        }
                        valSubKeys.Dispose();
                    }
                }
                // Empties the caller's list, which in Check is the shared subKeys.
                curSubKeys.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Treats the value name as a folder path. A null name counts as present, so it is never
        /// reported.
        /// </summary>
        private bool CheckFolders(RegKey regKey, string keyName)
        {
            if (keyName == null)
                return true;

            OnCurrentScannedKey(new StringReturnEventArgs($@"{ReduceSubKey(regKey.SubKey)}\{keyName}"));

            return ExistDirectory(keyName);
        }

        /// <summary>
        /// checks whether file exists
        /// </summary>
        /// <param name="filePath">file path to check</param>
        /// <returns>true if file found, else false</returns>
        private bool ExistFile(string filePath)
        {
            // Starts as true: pieces that contain no recognisable path leave the file counted as
            // present.
            bool bCheck = true;
            string[] filePaths = null;

            try
            {
                if (string.IsNullOrEmpty(filePath))
                    return false;

                if (StopSearch)
                    throw new RegistryException("Scan abgebrochen");

                if (filePath.IndexOf('"') > -1)
                {
                    filePaths = filePath.Split('"');
                }
                else if (filePath.IndexOf('~') > -1 && filePath.IndexOf("~.") == -1)
                {
                    // An 8.3 short name, a '~' followed by a digit, contains no spaces, so the
                    // line can be split on spaces. A '~' without a following digit leaves
                    // filePaths null, and the method returns false.
                    if (byte.TryParse(filePath.Substring(filePath.IndexOf('~') + 1, 1), out byte short8FileName))
                        filePaths = filePath.Split(' ');
                }
                else
                    filePaths = new string[] { filePath };

                if (filePaths == null)
                    return false;

                foreach (string curFile in filePaths)
                {
                    // Each piece is lower-cased and stripped of quotes and trailing spaces before
                    // the drive or share part is located.
                    filePath = curFile.Replace("\"", "");
                    filePath = filePath.ToLower().TrimEnd(' ');

                    // Text before a comma or space that comes ahead of the last ":\" is dropped.
                    // For example, "rundll32.exe c:\x\y.dll" becomes " c:\x\y.dll".
                    if (filePath.IndexOf(',') != -1 && filePath.IndexOf(',') < filePath.LastIndexOf(@":\"))
                        filePath = filePath.Substring(filePath.IndexOf(','), filePath.Length - filePath.IndexOf(','));

                    if (filePath.IndexOf(' ') != -1 && filePath.IndexOf(' ') < filePath.LastIndexOf(@":\"))
                        filePath = filePath.Substring(filePath.IndexOf(' '), filePath.Length - filePath.IndexOf(' '));

                    if (filePath.IndexOf("msiexec") != -1)
                        filePath = filePath.Substring(0, filePath.IndexOf("msiexec.exe") + 11);

                    // When the drive colon sits further in than index 1, the path is cut to start
                    // at the drive letter. So " c:\x\y.dll" becomes "c:\x\y.dll".
                    if (filePath.IndexOf(@":\") != -1)
                    {
                        if (filePath.IndexOf(@":\") > 1)
                            filePath = filePath.Substring(filePath.IndexOf(@":\") - 1, filePath.Length - filePath.IndexOf(@":\") + 1);
                    }
                    else if (filePath.IndexOf(@"\\") != -1)
                    {
                        // A piece with "\\" is cut from the character before the first "\\". Its
                        // length is computed as the position of the last '.' plus 4.
                        filePath = filePath.Substring(filePath.IndexOf(@"\\") - 1, filePath.LastIndexOf('.') + 4);
                    }
                    else
                    {
                        continue;
                    }

                    // Pieces shorter than seven characters are not tested. The first tested piece
                    // that is missing ends the loop with false.
                    if (filePath.Length >= 7) // klappt dann mit Backslashes und nur Filenameendung
                    {
                        bCheck = CheckExistsFileOfDirectory(filePath);
                        if (!bCheck)
                            break;
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // Any exception during parsing or testing makes the file count as present, so a
                // malformed entry is not reported.
                bCheck = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex);
                bCheck = true;
            }
            return bCheck;
        }


        /// <summary>
        /// Strips quotes and tests the directory. An empty path fails, and any exception counts as
        /// present. Before a false result, it sets RegKeyErrorType to DirectoryNotFound.
        /// </summary>
        private bool ExistDirectory(string path)
        {
            bool bCheck;
            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    RegKeyErrorType = RegKeyErrorType.DirectoryNotFound;
                    return false;
                }

                if (StopSearch)
                    throw new RegistryException("Scan abgebrochen");

                path = path.Replace("\"", "");

                bCheck = System.IO.Directory.Exists(path);
            }
            catch (ObjectDisposedException)
            {
                bCheck = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex);
                bCheck = true;
            }

            if (!bCheck)
                RegKeyErrorType = RegKeyErrorType.DirectoryNotFound;

            return bCheck;
        }

        /// <summary>
        /// True only when NoRepair parses as the integer 1. A missing value, a null key or any
        /// exception gives false.
        /// </summary>
        private bool IsNoRepair(RegKey regKey)
        {
            try
            {
                if (regKey == null)
                    return false;
                bool bNull;
                object val = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, "NoRepair", true, out bNull);
                if (val == null)
                    return false;

                return int.TryParse(val.ToString(), out int iVal) && (iVal == 1);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True only when NoRemove parses as the integer 1. A missing value, a null key or any
        /// exception gives false.
        /// </summary>
        private bool IsNoRemove(RegKey regKey)
        {
            try
            {
                if (regKey == null)
                    return false;
                bool bNull;
                object val = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, "NoRemove", true, out bNull);
                if (val == null)
                    return false;

                return int.TryParse(val.ToString(), out int iVal) && (iVal == 1);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True only when SystemComponent parses as the integer 1. A missing value, a null key or
        /// any exception gives false.
        /// </summary>
        private bool IsSystemComponent(RegKey regKey)
        {

            try
            {
                if (regKey == null)
                    return false;
                bool bNull;
                object val = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, "SystemComponent", true, out bNull);
                if (val == null)
                    return false;

                return int.TryParse(val.ToString(), out int iVal) && (iVal == 1);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Verkürzen des Pfades um die ersten 60 Zeichen
        /// </summary>
        /// <param name="subKey"></param>
        /// <returns></returns>
        private static string ReduceSubKey(string subKey)
        {
            if (string.IsNullOrEmpty(subKey))
                return subKey;

            // Keeps everything after the first 60 characters, so a 75-character key is shown as
            // "..." followed by its last 15 characters.
            if (subKey.Length > 60)
                return $"...{subKey.Substring(60)}";
            else
                return subKey;
        }

        /// <summary>
        /// Shows "..." followed by the last backslash and the segment after it; for example "A\B\C"
        /// becomes "...\C". Strings with no backslash, or whose first backslash is at index 0, are
        /// returned unchanged.
        /// </summary>
        private static string ReduceSubKeyOnlyLast(string subKey)
        {
            if (string.IsNullOrEmpty(subKey))
                return subKey;

            if (subKey.IndexOf('\\') > 0)
                return $"...{subKey.Substring(subKey.LastIndexOf('\\'))}";
            else
                return subKey;
        }
    }
}
