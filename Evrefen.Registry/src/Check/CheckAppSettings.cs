/*
 * Scans the registry area chosen by the scan path's short name and collects entries that point at
 * missing files or folders, or keys left without content, in the base class's result list. Check
 * dispatches on that name: font values are resolved against the Windows Fonts folder, firewall
 * settings go to CheckFirewall, and the software hives go to CheckForEmptyKeys. HKCU/Software and
 * the fallback branch also turn string values into paths. ExistPathOrFile is the shared parser
 * that reduces a command-like value to a path and asks CheckExistsFileOfDirectory about it; four
 * of the five branches rely on it. ScanPath must be assigned before any helper runs, because the
 * helpers read this.ScanPath instead of taking it as a parameter.
 */
namespace Evrefen.Registry.Check
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Evrefen.Common;
    using Evrefen.Common.RegistryLib;
    using Evrefen.Registry.Data;
    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// Beschreibende Zusammenfassung für CheckAppSettings.
    /// </summary>
    internal class CheckAppSettings : CheckBase
    {
        #region Constructor

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="CheckAppSettings"/> Klasse
        /// </summary>
        /// <param name="isStopped">Stop check</param>
        internal CheckAppSettings(Func<bool> isStopped)
            : base(isStopped)
        {
        }

        #endregion

        /// <summary>
        /// Überprüft registry
        /// </summary>
        /// <param name="scanPath">ScanPath Element</param>
        /// <returns>Gibt die gefundenen Registry-Paare wieder</returns>
        public override RegKeyExList Check(ScanPath scanPath)
        {
            // Declared outside the try so the finally block can dispose whichever list a branch
            // filled; regKeyList2 only holds short-lived lists in the fallback branch and is
            // disposed inline there.
            RegKeyList regKeyList = null;
            RegKeyList regKeyList2 = null;

            // One progress counter serves the Fonts and fallback branches; only one branch runs
            // per call, so it never mixes counts.
            int cnt = 0;

            try
            {
                // Assigned first because CheckFirewall reads this.ScanPath.RegKeyEx and
                // CheckForEmptyKeys reads this.ScanPath.Category.
                this.ScanPath = scanPath;

                // A.2 Font names are missed in the registry
                if (scanPath.ShortName.Equals("Fonts", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Each value under the font key is read; its data is taken as the font file to
                    // look for.
                    regKeyList = RegFunc.GetRegistryValues(this.ScanPath.RegistryMainKey, this.ScanPath.StartSubKey, this.ScanPath.SearchSubFoldes);
                    foreach (RegKey regKey in regKeyList)
                    {
                        cnt++;
                        this.OnProgress(new ProgressEventArgs(cnt, regKeyList.Count, 0));
                        this.OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                        if (this.StopSearch)
                        {
                            // A stop request is turned into a RegistryException, which the handler
                            // below traces and swallows, so a stopped scan still returns what was
                            // found so far.
                            throw new RegistryException("Scan abgebrochen");
                        }

                        if (regKey.KeyValue != null)
                        {
                            // Path.Combine returns its second argument unchanged when that
                            // argument is rooted. A full path stored as the value is therefore
                            // checked as is, while a bare name such as "arial.ttf" is looked for
                            // under WindowsPath + "Fonts".
                            var fullPath = Path.Combine((Computerinfo.WindowsPath + "Fonts"), regKey.KeyValue.ToString());
                            if (!this.CheckExistsFileOfDirectory(fullPath))
                            {
                                this.AddToRegKeyExList(regKey);
                            }
                        }
                    }
                }
                else if (scanPath.ShortName.Equals("Firewall", StringComparison.InvariantCultureIgnoreCase))
                {
                    // A.3 Garbage in the area of network settings / firewall parameters
                    this.CheckFirewall();
                }
                else if (scanPath.ShortName.Equals("HKCU/Wow6432Node", StringComparison.InvariantCultureIgnoreCase)
                    || scanPath.ShortName.Equals("HKLM/Software", StringComparison.InvariantCultureIgnoreCase)
                    || scanPath.ShortName.Equals("HKLM/Wow6432Node", StringComparison.InvariantCultureIgnoreCase))
                {
                    // These three hives get only the empty-key pass; their values are not parsed
                    // for paths.
                    this.CheckForEmptyKeys(scanPath);
                }
                else if (scanPath.ShortName.Equals("HKCU/Software", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The empty-key pass runs first, so its findings come before the value
                    // findings from the loop below.
                    this.CheckForEmptyKeys(scanPath);

                    regKeyList = RegFunc.GetRegistrySubKeyNamesList(this.ScanPath.RegistryMainKey, this.ScanPath.StartSubKey, this.ScanPath.SearchSubFoldes, false);

                    foreach (RegKey regKey in regKeyList)
                    {
                        this.OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                        if (this.StopSearch)
                        {
                            throw new RegistryException("Scan abgebrochen");
                        }

                        // The start key itself and everything under Software\Classes are left out
                        // of the value check.
                        if (!regKey.SubKey.Equals(this.ScanPath.StartSubKey, StringComparison.InvariantCultureIgnoreCase)
                            && !regKey.SubKey.StartsWith(@"Software\Classes", StringComparison.InvariantCultureIgnoreCase))
                        {
                            RegKeyList regKeyList3 = RegFunc.GetRegistryValues(regKey, true, true, 5);

                            // The value list can be null, so it is guarded before iterating.
                            if (regKeyList3 != null)
                            {
                                foreach (RegKey regKey3 in regKeyList3)
                                {
                                    // Only string values are parsed. Values beginning with a
                                    // network scheme such as http: or ftp: are skipped, since they
                                    // are not local paths.
                                    if (regKey3.KeyValue != null && regKey3.ValueType == Microsoft.Win32.RegistryValueKind.String
                                        && !regKey3.KeyValue.ToString().StartsWith("http:", StringComparison.InvariantCultureIgnoreCase)
                                         && !regKey3.KeyValue.ToString().StartsWith("https:", StringComparison.InvariantCultureIgnoreCase)
                                        && !regKey3.KeyValue.ToString().StartsWith("ftp:", StringComparison.InvariantCultureIgnoreCase)
                                        && !regKey3.KeyValue.ToString().StartsWith("svn:", StringComparison.InvariantCultureIgnoreCase)
                                        && !regKey3.KeyValue.ToString().StartsWith("tcp:", StringComparison.InvariantCultureIgnoreCase)
                                        && !regKey3.KeyValue.ToString().StartsWith("udp:", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        var regKeyValue = regKey3.KeyValue.ToString().Replace('/', '\\');
                                        // Matches a single letter enclosed in backslashes anywhere
                                        // in the text. After slashes are turned into backslashes,
                                        // "/c/tools/a.exe" becomes "\c\tools\a.exe", and this
                                        // yields Driveletter "c" and End "tools\a.exe".
                                        var gm = Regex.Match(regKeyValue, @"\\(?<Driveletter>[a-z])\\(?<End>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

                                        // Rewrites the value only when it has no colon and is not
                                        // a UNC path. Text before the match is dropped:
                                        // "\c\tools\a.exe" becomes "c:\tools\a.exe".
                                        if (gm.Success && regKeyValue.IndexOf(':') == -1 && !regKeyValue.StartsWith(@"\\", StringComparison.Ordinal))
                                        {
                                            regKeyValue = gm.Result($@"{gm.Groups["Driveletter"].Value}:\{gm.Groups["End"].Value}");
                                        }

                                        // ExtractFile is given the possibly rewritten value. Its
                                        // result is tested only when it sets existsPath, so values
                                        // it does not treat as paths never count as missing.
                                        var exists = this.ExtractFile(regKeyValue, out bool existsPath);
                                        if (existsPath && !this.ExistPathOrFile(exists))
                                        {
                                            // Only the single value regKey3 is recorded, not the
                                            // key that contains it.
                                            this.AddToRegKeyExList(regKey3);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Check all software entries in registry
                    regKeyList = RegFunc.GetRegistrySubKeyNamesList(this.ScanPath.RegistryMainKey, this.ScanPath.StartSubKey, this.ScanPath.SearchSubFoldes, true);
                    // Built lazily, at most once per Check call, and only when an AppEvents app
                    // key is reached; scans that never meet one skip reading the names list.
                    List<string> allowAppsCache = null;
                    foreach (RegKey regKey in regKeyList)
                    {
                        cnt++;
                        this.OnProgress(new ProgressEventArgs(cnt, regKeyList.Count, 0));
                        this.OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                        if (this.StopSearch)
                        {
                            throw new RegistryException("Scan abgebrochen");
                        }

                        // Each exclusion is a case-insensitive substring test anywhere in the key
                        // path. For example, "wbem" excludes any key whose path contains that
                        // text.
                        if (!regKey.SubKey.Equals(this.ScanPath.StartSubKey, StringComparison.InvariantCultureIgnoreCase)
                            && regKey.SubKey.IndexOf(@"software\classes", StringComparison.InvariantCultureIgnoreCase) == -1
                            && regKey.SubKey.IndexOf(@"software\microsoft", StringComparison.InvariantCultureIgnoreCase) == -1
                            && regKey.SubKey.IndexOf(@"windows nt\currentversion", StringComparison.InvariantCultureIgnoreCase) == -1
                            && regKey.SubKey.IndexOf("wbem", StringComparison.InvariantCultureIgnoreCase) == -1
                            && regKey.SubKey.IndexOf(@"software\program groups", StringComparison.InvariantCultureIgnoreCase) == -1
                            && regKey.SubKey.IndexOf(@"\redemption", StringComparison.InvariantCultureIgnoreCase) == -1
                            && regKey.SubKey.IndexOf(@"software\acd systems", StringComparison.InvariantCultureIgnoreCase) == -1
                            && regKey.SubKey.IndexOf("logitech", StringComparison.InvariantCultureIgnoreCase) == -1)
                        {
                            // HKLM keys are examined only when UserRightsOK is set; keys under
                            // other roots are always examined.
                            if (this.UserRightsOK || regKey.MainKey != Microsoft.Win32.Registry.LocalMachine)
                            {
                                // Allow Apps
                                if (regKey.SubKey.IndexOf(@"appevents\schemes\apps", StringComparison.InvariantCultureIgnoreCase) != -1)
                                {
                                    if (allowAppsCache == null)
                                    {
                                        allowAppsCache = new List<string>();
                                        // The names are read from the same root as the scan, not
                                        // from the key being examined.
                                        regKeyList2 = RegFunc.GetRegistrySubKeyNamesList(this.ScanPath.RegistryMainKey, @"appevents\schemes\names", false, true);

                                        // skip .default
                                        for (int i = 1; i < regKeyList2.Count; i++)
                                        {
                                            if (this.StopSearch)
                                            {
                                                throw new RegistryException("Scan abgebrochen");
                                            }

                                            // Strips the fixed prefix, so
                                            // "appevents\schemes\names\SomeApp" becomes "SomeApp".
                                            // The loop starts at index 1, so the first entry in
                                            // the list is not added to the cache.
                                            var allowApp = regKeyList2[i].SubKey.Substring(@"appevents\schemes\names\".Length);
                                            allowAppsCache.Add(allowApp);
                                        }

                                        // Disposed and set to null so the cleanup after the match
                                        // loop does not dispose this list a second time.
                                        regKeyList2.Dispose();
                                        regKeyList2 = null;
                                    }

                                    foreach (var allowApp in allowAppsCache)
                                    {
                                        // The app name only has to occur somewhere in the key
                                        // path; no position or segment boundary is required.
                                        if (regKey.SubKey.IndexOf(allowApp, StringComparison.InvariantCultureIgnoreCase) != -1)
                                        {
                                            bool exists;
                                            // A null value name reads the key's default value.
                                            var keyValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, null, true, out exists);
                                            // Only defaults containing ":\" are tested, so values
                                            // without a drive path are ignored.
                                            if (keyValue != null && exists && keyValue.ToString().IndexOf(":\\", StringComparison.InvariantCultureIgnoreCase) != -1)
                                            {
                                                this.OnCurrentScannedKey(new StringReturnEventArgs(keyValue.ToString()));
                                                // Environment variables are expanded before the
                                                // test, so "%ProgramFiles%\x.exe" is checked at its
                                                // real location.
                                                var expand = Environment.ExpandEnvironmentVariables(keyValue.ToString());
                                                if (!this.ExistPathOrFile(expand))
                                                {
                                                    // Every value of the key is recorded, and break ends
                                                    // the name loop so the same key is not added again
                                                    // for a second matching app name.
                                                    regKeyList2 = RegFunc.GetRegistryValues(regKey.MainKey, regKey.SubKey);
                                                    this.AddToRegKeyExList(regKeyList2);
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (regKeyList2 != null)
                                    {
                                        regKeyList2.Dispose();
                                    }

                                    // Reset on every pass so the next AppEvents key starts without
                                    // a list.
                                    regKeyList2 = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (ArgumentOutOfRangeException argOutOfRange)
            {
                // An out-of-range index from the string slicing ends the scan quietly; the results
                // gathered so far are still returned.
                Trace.WriteLine(null, TraceLevel.Error, argOutOfRange, this.GetType().Name);
            }
            catch (RegistryException regExc)
            {
                Trace.WriteLine(null, TraceLevel.Error, regExc, this.GetType().Name);
            }
            catch (Exception ex)
            {
                // Unexpected exceptions are traced without the class name and rethrown, so the
                // caller sees them.
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                if (regKeyList != null)
                {
                    // Only regKeyList is released here; the fallback branch disposes regKeyList2
                    // itself.
                    regKeyList.Dispose();
                }
            }

            return this.RegKeyExList;
        }

        /// <summary>
        /// Überprüft ob ein Datei existiert
        /// </summary>
        /// <param name="value">Value-Name des Registries</param>
        /// <returns>Wahr falls die Datei existiert</returns>
        private bool ExistPathOrFile(string value)
        {
            // Starts as true, so a value whose pieces are all skipped or shorter than 7 characters
            // counts as existing.
            bool returnValue = true;
            string expandPath = null;

            string[] pathArray = null;

            try
            {
                this.OnCurrentScannedKey(new StringReturnEventArgs(value));
                // This lowered and expanded copy is used only when the value contains neither a
                // quote nor a tilde; the split branches work on the raw value.
                expandPath = value.ToLower();
                FileFunctions.ConvertEnvironmetVariable(ref expandPath);
                if (value.IndexOf('"') > -1)
                {
                    // Splitting "\"c:\p\a.exe\" /x" on quotes gives "", "c:\p\a.exe" and " /x".
                    // Only the middle piece reaches the length check below.
                    pathArray = value.Split('"');
                }
                else if (value.IndexOf('~') > -1)
                {
                    // A tilde followed by a digit marks an 8.3 short name such as
                    // "c:\progra~1\a.exe -x", which is then split on spaces. If the tilde is the
                    // last character, Substring throws and the catch-all reports the path as
                    // existing.
                    if (byte.TryParse(value.Substring(value.IndexOf('~') + 1, 1), out byte _))
                    {
                        pathArray = value.Split(' ');
                    }
                }
                else
                {
                    pathArray = new string[] { expandPath };
                }

                if (pathArray == null)
                {
                    // A tilde that is not followed by a digit leaves no pieces to check, and the
                    // value is reported missing. This return also skips the vendor whitelist
                    // below.
                    return false;
                }

                foreach (var splitPath in pathArray)
                {
                    expandPath = splitPath.Replace("\"", string.Empty);
                    expandPath = expandPath.ToLower().TrimEnd(' ');

                    // When a comma comes before the last drive marker, everything before the comma
                    // is dropped. The comma is kept and removed later by the drive-letter step.
                    if (expandPath.IndexOf(',') != -1 && expandPath.IndexOf(',') < expandPath.LastIndexOf(@":\", StringComparison.Ordinal))
                    {
                        expandPath = expandPath.Substring(expandPath.IndexOf(','), expandPath.Length - expandPath.IndexOf(','));
                    }

                    // Drops leading words before the drive path: "rundll32 c:\x.dll" becomes "
                    // c:\x.dll", and the next step removes the leading space.
                    if (expandPath.IndexOf(' ') != -1 && expandPath.IndexOf(' ') < expandPath.LastIndexOf(@":\", StringComparison.Ordinal))
                    {
                        expandPath = expandPath.Substring(expandPath.IndexOf(' '), expandPath.Length - expandPath.IndexOf(' '));
                    }

                    if (expandPath.IndexOf("msiexec", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        // Cuts everything after "msiexec.exe", which is 11 characters long, so the
                        // installer's arguments are not taken as part of the path.
                        expandPath = expandPath.Substring(0, expandPath.IndexOf("msiexec.exe", StringComparison.InvariantCultureIgnoreCase) + 11);
                    }

                    if (expandPath.IndexOf(@":\", StringComparison.Ordinal) != -1)
                    {
                        // Moves the start back to the drive letter: in " c:\x.dll" the ":\" is at
                        // index 2, so the text from index 1 is kept, giving "c:\x.dll".
                        if (expandPath.IndexOf(@":\", StringComparison.Ordinal) > 1)
                        {
                            expandPath = expandPath.Substring(expandPath.IndexOf(@":\", StringComparison.Ordinal) - 1, expandPath.Length - expandPath.IndexOf(@":\", StringComparison.Ordinal) + 1);
                        }

                        // Drops a resource index after the file name: "c:\x.dll,1" becomes
                        // "c:\x.dll". Nothing is cut when there is no comma.
                        if (expandPath.IndexOf('.') != -1 && expandPath.IndexOf('.') < expandPath.IndexOf(','))
                        {
                            expandPath = expandPath.Substring(0, expandPath.IndexOf(','));
                        }
                    }
                    else if (expandPath.IndexOf(@"\\", StringComparison.Ordinal) != -1)
                    {
                        var index = expandPath.IndexOf(@"\\", StringComparison.Ordinal) - 1;
                        // Keeps text from one character before the double backslash up to three
                        // characters past the last dot, assuming a three-letter extension.
                        expandPath = expandPath.Substring(index, expandPath.LastIndexOf('.') + 4 - index);
                    }
                    else if (splitPath.StartsWith("%"))
                    {
                        // A piece that still starts with % after expansion has an unresolved
                        // variable and is not checked.
                        continue;
                    }

                    if (expandPath.Length >= 7)
                    {
                        // Cuts anything after an embedded ".exe": "c:\a.exe -min" becomes
                        // "c:\a.exe".
                        if (!expandPath.EndsWith(".exe", StringComparison.InvariantCultureIgnoreCase) && expandPath.IndexOf(".exe", StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            expandPath = expandPath.Substring(0, expandPath.IndexOf(".exe", StringComparison.InvariantCultureIgnoreCase) + 4);
                        }
                        else if (expandPath.IndexOf('.') + 4 < expandPath.Length && expandPath.IndexOf(" ", expandPath.IndexOf('.') + 4, 1, StringComparison.Ordinal) > -1)
                        {
                            // When the character four places after the first dot is a space, the
                            // text is cut there: "c:\a.dll /s" has its dot at 4, a space at 8, and
                            // becomes "c:\a.dll".
                            expandPath = expandPath.Substring(0, expandPath.IndexOf('.') + 4);
                        }

                        returnValue = this.CheckExistsFileOfDirectory(expandPath);

                        // if we find something not existing path we break and delete
                        if (!returnValue)
                        {
                            // The first missing piece decides the result, so later pieces are not
                            // checked.
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Any parsing failure counts as existing, so unreadable values are never flagged.
                returnValue = true;
            }

            // The whitelist tests only the last piece processed. A match turns a missing result
            // back into existing.
            if (expandPath != null)
            {
                // Specal white list for Virus Scanners
                if (expandPath.IndexOf("f-secure", StringComparison.InvariantCultureIgnoreCase) != -1
                        || expandPath.IndexOf("norton", StringComparison.InvariantCultureIgnoreCase) != -1
                        || expandPath.IndexOf("symantec", StringComparison.InvariantCultureIgnoreCase) != -1

                        // white list Panda
                        || expandPath.IndexOf("palette", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Überprüft Firewall
        /// </summary>
        private void CheckFirewall()
        {
            // Each child of System is visited, so the same relative firewall key is checked under
            // every control set found there.
            var subKeys = RegFunc.GetRegistrySubKeyNames(this.ScanPath.RegKeyEx.MainKey, "System");
            if (subKeys == null)
            {
                return;
            }

            foreach (var otherSubKey in subKeys)
            {
                var regKeys = RegFunc.GetRegistryValues(this.ScanPath.RegKeyEx.MainKey, $@"System\{otherSubKey}\{this.ScanPath.RegKeyEx.SubKey}");

                if (regKeys == null)
                {
                    // A control set without a value list is skipped; the remaining control
                    // sets are still visited.
                    continue;
                }

                // The progress count restarts for each control set, so progress runs from 1 to
                // that set's value count once per set.
                int cnt = 0;
                foreach (RegKey regKey in regKeys)
                {
                    this.OnProgress(new ProgressEventArgs(++cnt, regKeys.Count, 0));

                    if (this.StopSearch)
                    {
                        throw new RegistryException("Scan abgebrochen");
                    }

                    // Unnamed entries, such as a key's default value, are skipped.
                    if (regKey == null || string.IsNullOrEmpty(regKey.KeyName))
                    {
                        continue;
                    }

                    if (regKey.KeyValue == null)
                    {
                        // RegKeyErrorType is instance state set just before each add; nothing here
                        // resets it, so it keeps the last value assigned.
                        this.RegKeyErrorType = RegKeyErrorType.UnusedKey;
                        this.AddToRegKeyExList(regKey);
                        continue;
                    }

                    string applicationName;

                    if (regKey.SubKey.EndsWith(@"\List", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // In keys ending in \List the value name itself is the application path.
                        applicationName = regKey.KeyName;
                    }
                    else
                    {
                        // Other keys hold '|'-separated settings, and the part starting with
                        // "App=" names the program: "Action=Allow|App=c:\t\a.exe" gives
                        // "App=c:\t\a.exe". A value without such a part is skipped.
                        var settings = regKey.KeyValue.ToString().Split('|');

                        // Extract application name
                        applicationName = Array.Find(settings, nameInt => nameInt.StartsWith("App=", StringComparison.InvariantCultureIgnoreCase));

                        if (string.IsNullOrEmpty(applicationName))
                        {
                            continue;
                        }

                        settings = applicationName.Split('=');

                        // The prefix is removed only when the part splits into exactly two pieces;
                        // "App=a=b" stays whole and is checked as is.
                        if (settings.Length == 2)
                        {
                            applicationName = settings[1];
                        }
                    }

                    // Missing programs are flagged as FileNotFound; existing ones are left alone.
                    if (this.ExistPathOrFile(applicationName))
                    {
                        continue;
                    }

                    this.RegKeyErrorType = RegKeyErrorType.FileNotFound;
                    this.AddToRegKeyExList(regKey);
                }
            }
        }

        /// <summary>
        /// Überprüft auf Keys ohne Inhalt
        /// </summary>
        /// <param name="scanPath">Scan-Pfad</param>
        private void CheckForEmptyKeys(ScanPath scanPath)
        {
            // The direct children of the start key are the candidates; deeper keys are reached
            // only through the branch for keys that have subkeys.
            string[] fileTypes = RegFunc.GetRegistrySubKeyNames(scanPath.RegistryMainKey, scanPath.StartSubKey);
            if (fileTypes == null)
            {
                return;
            }

            for (int i = 0; i < fileTypes.Length; i++)
            {
                // The index is zero-based, so the last report for n children is n-1 of n.
                this.OnProgress(new ProgressEventArgs(i, fileTypes.Length, 0));

                var subKey = $@"{scanPath.StartSubKey}\{fileTypes[i]}";

                // Perform no deletion at level software
                if (subKey.EndsWith("Software", StringComparison.InvariantCultureIgnoreCase) || subKey.IndexOf(@"\Windows", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    continue;
                }

                // Names ending in "Software", or containing "\Windows" anywhere (which also
                // matches longer names that begin with Windows), are skipped before any counts are
                // read.
                int subKeyCount = RegFunc.GetRegistrySubKeyCount(scanPath.RegistryMainKey, subKey);
                int subValCount = RegFunc.GetRegistryValuesCount(scanPath.RegistryMainKey, subKey, true);
                // A child with neither subkeys nor values is recorded for deletion as
                // TooFewElements.
                if (subKeyCount == 0 && subValCount == 0)
                {
                    RegKeyEx regKeyTest = new RegKeyEx
                    {
                        Delete = true,
                        Category = this.ScanPath.Category,
                        MainKey = scanPath.RegistryMainKey,
                        SubKey = subKey,
                        RegKeyErrorType = RegKeyErrorType.TooFewElements
                    };

                    Trace.WriteLine(
                        null, TraceLevel.Verbose, $"Remove {scanPath.RegistryMainKey}/{subKey} [{regKeyTest.RegKeyErrorType}]");
                    this.AddToRegKeyExList(regKeyTest);
                }
                else if (subKeyCount == 0)
                {
                    var regKeys = RegFunc.GetRegistryValues(scanPath.RegistryMainKey, subKey, false, true);
                    bool exists = true;
                    bool extensionExists = false;
                    // exists and extensionExists are overwritten for each qualifying value, so
                    // only the last string value holding a drive path decides the outcome. A key
                    // without such a value keeps exists true and is not flagged.
                    foreach (RegKey regKey in regKeys)
                    {
                        if (regKey.KeyValue != null && regKey.ValueType == Microsoft.Win32.RegistryValueKind.String && regKey.KeyValue.ToString().IndexOf($@":\", StringComparison.Ordinal) > -1
                            && !regKey.KeyValue.ToString().StartsWith("http:", StringComparison.InvariantCultureIgnoreCase)
                            && !regKey.KeyValue.ToString().StartsWith("https:", StringComparison.InvariantCultureIgnoreCase)
                            && !regKey.KeyValue.ToString().StartsWith("ftp:", StringComparison.InvariantCultureIgnoreCase)
                            && !regKey.KeyValue.ToString().StartsWith("svn:", StringComparison.InvariantCultureIgnoreCase)
                            && !regKey.KeyValue.ToString().StartsWith("tcp:", StringComparison.InvariantCultureIgnoreCase)
                            && !regKey.KeyValue.ToString().StartsWith("udp:", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var value = regKey.KeyValue.ToString().Replace('/', '\\');
                            var extension = Path.GetExtension(value);
                            // Path.GetExtension returns either an empty string or a text starting
                            // with a dot, so this is true only when the path ends in an extension,
                            // for example ".exe".
                            extensionExists = extension != null && extension.Contains(".");
                            exists = this.ExistPathOrFile(value);
                        }
                    }

                    if (!exists)
                    {
                        RegKeyEx regKeyTest = new RegKeyEx
                        {
                            Delete = true,
                            Category = this.ScanPath.Category,
                            MainKey = scanPath.RegistryMainKey,
                            SubKey = subKey,
                            RegKeyErrorType = extensionExists ? RegKeyErrorType.FileNotFound : RegKeyErrorType.DirectoryNotFound
                        };

                        Trace.WriteLine(
                            null, TraceLevel.Verbose, $"Remove {scanPath.RegistryMainKey}/{subKey} [{regKeyTest.RegKeyErrorType}]");

                        this.AddToRegKeyExList(regKeyTest);
                    }

                    regKeys.Clear();
                }
                else if (subKeyCount > 0)
                {
                    // A child ending in "Classes" is skipped even though it has subkeys.
                    if (subKey.EndsWith("Classes", StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    var regKeys = RegFunc.GetRegistrySubKeyNamesList(scanPath.RegistryMainKey, subKey, true, true);

                    if (regKeys == null)
                    {
                        continue;
                    }

                    // The whole subtree is flagged only when none of its keys holds a value.
                    if (!regKeys.Any(regKey => RegFunc.GetRegistryValuesCount(regKey.MainKey, regKey.SubKey, true) > 0))
                    {
                        // Sorting in descending order puts a child such as "A\B\C" before its
                        // parent "A\B", because the longer text with the same prefix compares
                        // greater; children are therefore listed before their parents.
                        regKeys.Sort((R1, R2) => string.Compare(R2.SubKey, R1.SubKey, StringComparison.InvariantCultureIgnoreCase));

                        foreach (RegKey regKey in regKeys)
                        {
                            RegKeyEx regKeyTest = new RegKeyEx
                            {
                                Delete = true,
                                Category = this.ScanPath.Category,
                                MainKey = regKey.MainKey,
                                SubKey = regKey.SubKey,
                                RegKeyErrorType = RegKeyErrorType.TooFewElements
                            };

                            Trace.WriteLine(
                                null, TraceLevel.Verbose, $"Remove {regKey.MainKey}/{regKey.SubKey} [{regKeyTest.RegKeyErrorType}]");
                            this.AddToRegKeyExList(regKeyTest);
                        }
                    }

                    regKeys.Clear();
                }
            }

            // The name array is cleared after use; nothing else reads it afterwards.
            Array.Clear(fileTypes, 0, fileTypes.Length);
        }
    }
}
