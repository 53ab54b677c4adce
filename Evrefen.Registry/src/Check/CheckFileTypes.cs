using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Registry.Check
{
    internal class CheckFileTypes : CheckBase
    {
        static readonly object _lockObject = new object();

        #region public methods

        internal CheckFileTypes(Func<bool> isStopped) : base(isStopped)
        {
        }

        public override RegKeyExList Check(ScanPath scanPath)
        {
            try
            {
#if TRACE
                Debug.WriteLine(GetType().Name);
#endif
                ScanPath = scanPath;
                if (string.Equals(scanPath.StartSubKey, @"software\classes\applications",
                    StringComparison.InvariantCultureIgnoreCase))
                    CheckApplicationsKeys();
                else if (string.Equals(scanPath.StartSubKey, @"software\classes",
                    StringComparison.InvariantCultureIgnoreCase))
                    CheckFileTypesKeys();
                else if (string.Equals(scanPath.StartSubKey,
                    @"software\microsoft\windows\currentversion\explorer\fileexts",
                    StringComparison.InvariantCultureIgnoreCase))
                    CheckFileExtsKeys();
            }
            catch (ObjectDisposedException)
            {
            }
            catch (ArgumentOutOfRangeException ex1)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex1, GetType().Name);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            return RegKeyExList;
        }

        #endregion

        private void CheckFileTypesKeys()
        {
            RegKeyList res = null;
            RegKeyList regKeyValues;
            int scanned = 0;
            bool blnCrossReferenceOk = true;
            try
            {
                res = RegFunc.GetRegistrySubKeyNames(ScanPath.RegistryMainKey, ScanPath.StartSubKey, false, ".", 0, 1,
                    true);
                foreach (RegKey regKey in res)
                {
                    OnProgress(new ProgressEventArgs(++scanned, res.Count));
                    OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                    if (StopSearch)
                        throw new NullReferenceException("Cancelled by user");
                    if (!UserRightsOK && (regKey.MainKey == Microsoft.Win32.Registry.LocalMachine ||
                                          regKey.MainKey == Microsoft.Win32.Registry.ClassesRoot))
                        continue;
                    if (regKey.SubKey.IndexOf(@"\.", StringComparison.CurrentCultureIgnoreCase) == -1) continue;
                    regKeyValues = RegFunc.GetRegistryValues(regKey.MainKey, regKey.SubKey, true, true);
                    if (regKeyValues == null) continue;
                    if (regKeyValues.Count == 1)
                    {
                        RegKeyErrorType = RegKeyErrorType.TooFewElements;
                        DoKeyInCollection(regKeyValues[0]);
                    }
                    else
                    {
                        foreach (RegKey regKeyValue in regKeyValues)
                        {
                            OnCurrentScannedKey(new StringReturnEventArgs(regKeyValue.SubKey));
                            if (string.IsNullOrEmpty(regKeyValue.KeyName))
                            {
                                if (regKeyValue.SubKey.IndexOf('.') > regKeyValue.SubKey.LastIndexOf('\\'))
                                {
                                    if (!ExistRegistryLink(regKeyValue.KeyValue))
                                    {
                                        blnCrossReferenceOk = false;
                                    }
                                    else
                                    {
                                        blnCrossReferenceOk = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (blnCrossReferenceOk)
                                        continue;
                                    if (regKeyValue.SubKey.IndexOf("persistenthandler",
                                        StringComparison.CurrentCultureIgnoreCase) != -1)
                                    {
                                        if (!ExistRegistryLink(regKeyValue.KeyValue)) continue;
                                        blnCrossReferenceOk = true;
                                        break;
                                    }
                                    if (regKeyValue.SubKey.IndexOf("defaulticon",
                                        StringComparison.CurrentCultureIgnoreCase) != -1)
                                    {
                                        if (regKeyValue.KeyValue == null) continue;
                                        var filePath = regKeyValue.KeyValue.ToString();
                                        if (filePath.IndexOf(',') != -1)
                                            filePath = filePath.Substring(0, filePath.IndexOf(','));
                                        if (!FileFunc.FileExists(filePath))
                                        {
                                            if (!FileFunc.FileExists(ComputerInfo.GetSystemPath() + filePath) &&
                                                !FileFunc.FileExists(ComputerInfo.GetWindowsPath() + filePath)) continue;
                                            blnCrossReferenceOk = true;
                                            break;
                                        }
                                        blnCrossReferenceOk = true;
                                        break;
                                    }
                                    if (regKeyValue.SubKey.IndexOf("contenttype",
                                        StringComparison.CurrentCultureIgnoreCase) != -1)
                                    {
                                        blnCrossReferenceOk = true;
                                        break;
                                    }
                                    if (regKeyValue.SubKey.IndexOf(@"\command",
                                        StringComparison.CurrentCultureIgnoreCase) != -1)
                                    {
                                        if (regKeyValue.KeyValue == null ||
                                            !ExistFile(regKeyValue.KeyValue.ToString())) continue;
                                        blnCrossReferenceOk = true;
                                        break;
                                    }
                                    if (!ExistRegistryLink(regKeyValue.KeyValue)) continue;
                                    blnCrossReferenceOk = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (string.Equals(regKeyValue.KeyName, "content type",
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if (!ExistRegistryLink(regKeyValue.KeyValue))
                                    {
                                        blnCrossReferenceOk = false;
                                    }
                                    else
                                    {
                                        blnCrossReferenceOk = true;
                                        break;
                                    }
                                }
                                else if (string.Equals(regKeyValue.KeyName, "bin",
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    blnCrossReferenceOk = true;
                                    break;
                                }
                                else if (string.Equals(regKeyValue.KeyName, "perceivedtype",
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if (regKeyValue.KeyValue != null)
                                    {
                                        if (regKeyValue.KeyValue.ToString().IndexOf("system",
                                            StringComparison.InvariantCultureIgnoreCase) != -1)
                                        {
                                            blnCrossReferenceOk = true;
                                            break;
                                        }
                                        blnCrossReferenceOk = false;
                                    }
                                    else
                                        blnCrossReferenceOk = false;
                                }
                            }
                        }
                        if (!blnCrossReferenceOk)
                            AddToRegKeyExList(regKeyValues);
                        regKeyValues.Dispose();
                        blnCrossReferenceOk = true;
                    }
                }
                scanned = 0;
                var subKeyNames = RegFunc.GetRegistrySubKeyNames(ScanPath.RegistryMainKey, ScanPath.StartSubKey, true);
                if (subKeyNames != null)
                {
                    subKeyNames = Array.FindAll(subKeyNames, keyName => !keyName.StartsWith("."));
                    foreach (string subKey in subKeyNames)
                    {
                        OnProgress(new ProgressEventArgs(++scanned, subKeyNames.Length));
                        if (subKey.Equals("Wow6432Node", StringComparison.InvariantCultureIgnoreCase)) continue;
                        var regKey = new RegKey
                        {
                            MainKey = ScanPath.RegistryMainKey,
                            SubKey = $@"{ScanPath.StartSubKey}\{subKey}"
                        };
                        if (regKey.SubKey.IndexOf(@"Folder\Shell", StringComparison.InvariantCultureIgnoreCase) > -1)
                            continue;
                        OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                        if (StopSearch)
                            throw new NullReferenceException("Cancelled by user");
                        if (!UserRightsOK && (regKey.MainKey == Microsoft.Win32.Registry.LocalMachine ||
                                              regKey.MainKey == Microsoft.Win32.Registry.ClassesRoot))
                            continue;
                        regKeyValues = RegFunc.GetRegistryValues(regKey.MainKey, regKey.SubKey, false, true);
                        if (regKeyValues != null && regKeyValues.Count == 1)
                        {
                            string[] keyNames = RegFunc.GetRegistrySubKeyNames(regKey.MainKey, regKey.SubKey, true);
                            if (keyNames != null && keyNames.Length == 0)
                            {
                                RegKeyErrorType = RegKeyErrorType.UnusedKey;
                                AddToRegKeyExList(regKeyValues);
                                continue;
                            }
                        }
                        regKey.SubKey = $@"{ScanPath.StartSubKey}\{subKey}\DefaultIcon";
                        OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                        regKey.KeyValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, regKey.KeyName,
                            false,
                            out bool ok);
                        if (ok && regKey.KeyValue == null)
                            regKey.KeyValue = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, string.Empty,
                                false,
                                out ok);
                        if (ok && regKey.KeyValue != null)
                        {
                            string defaultIcon = regKey.KeyValue.ToString();
                            if (string.Equals(defaultIcon, "%1") || string.Equals(defaultIcon, ","))
                                continue;
                            if (!ExistFile(defaultIcon))
                            {
                                regKeyValues = RegFunc.GetRegistryValues(regKey.MainKey,
                                    $@"{ScanPath.StartSubKey}\{subKey}", true, true);
                                if (regKeyValues != null && regKeyValues.Count == 2)
                                {
                                    RegKeyErrorType = RegKeyErrorType.UnusedKey;
                                    AddToRegKeyExList(regKeyValues);
                                }
                                else
                                {
                                    RegKeyErrorType = RegKeyErrorType.FileNotFound;
                                    AddToRegKeyExList(RegFunc.GetRegistryValues(regKey.MainKey, regKey.SubKey, true,
                                        true));
                                }
                            }
                        }
                        regKey.SubKey = $@"{ScanPath.StartSubKey}\{subKey}\Shell";
                        OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                        var shellKeys = RegFunc.GetRegistrySubKeyNames(regKey.MainKey, regKey.SubKey, false);
                        if (shellKeys != null && shellKeys.Length == 0)
                        {
                            regKeyValues = RegFunc.GetRegistryValues(regKey.MainKey,
                                $@"{ScanPath.StartSubKey}\{subKey}", true, true);
                            if (regKeyValues != null && regKeyValues.Count <= 2)
                            {
                                RegKeyErrorType = RegKeyErrorType.UnusedKey;
                                AddToRegKeyExList(regKeyValues);
                            }
                            else
                            {
                                RegKeyErrorType = RegKeyErrorType.TooFewElements;
                                AddToRegKeyExList(RegFunc.GetRegistryValues(regKey.MainKey, regKey.SubKey, true,
                                    true));
                            }
                        }
                        else
                        {
                            AddToRegKeyExList(CheckShell(regKey));
                        }
                        regKey.SubKey = $@"{ScanPath.StartSubKey}\{subKey}\CLSID";
                        OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                        RegKeyErrorType = RegKeyErrorType.CrossReferenceNotFound;

                        var clsid = RegFunc.GetRegistryValue(regKey, true, out ok);
                        if (clsid == null && ok)
                        {
                            regKey.KeyName = string.Empty;
                            clsid = RegFunc.GetRegistryValue(regKey, false, out ok);
                        }
                        if (clsid != null && ok)
                        {
                            blnCrossReferenceOk = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot,
                                $@"CLSID\{clsid}",
                                false);
                            if (!blnCrossReferenceOk)
                            {
                                blnCrossReferenceOk = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot,
                                    $@"WOW6432Node\CLSID\{clsid}", false);
                                if (!blnCrossReferenceOk)
                                {
                                    blnCrossReferenceOk = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.CurrentUser,
                                        $@"Software\CLASSES\CLSID\{clsid}", false);
                                }
                            }
                            if (!blnCrossReferenceOk)
                            {
                                AddToRegKeyExList(RegFunc.GetRegistryValues(regKey, true, true));
                            }
                        }
                        else if (ok)
                        {
                            AddToRegKeyExList(RegFunc.GetRegistryValues(regKey, true, true));
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (NullReferenceException ex1)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex1);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                res.Dispose();
            }
        }

        private void CheckApplicationsKeys()
        {
            RegKeyList res = null;
            RegKeyList regKeyValue = null;
            int scanned = 0;
            try
            {
                res = RegFunc.GetRegistrySubKeyNamesList(ScanPath.RegistryMainKey, ScanPath.StartSubKey, false, true);
                foreach (RegKey regKey in res)
                {
                    scanned++;
                    OnProgress(new ProgressEventArgs(scanned, res.Count));
                    OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                    if (StopSearch)
                        throw new RegistryException("Cancelled by user");
                    if (!UserRightsOK && (regKey.MainKey == Microsoft.Win32.Registry.LocalMachine ||
                                          regKey.MainKey == Microsoft.Win32.Registry.ClassesRoot))
                        continue;
                    if (!string.Equals(regKey.SubKey, ScanPath.StartSubKey, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (!RegFunc.ExistRegistryKeyValueName(regKey, "NoStartPage"))
                        {
                            if (RegFunc.ExistRegistryKeyName(regKey.MainKey, $@"{regKey.SubKey}\Shell", true))
                            {
                                RegKeyErrorType = RegKeyErrorType.UnusedKey;
                                if (RegFunc.GetRegistrySubKeyCount(regKey.MainKey, $@"{regKey.SubKey}\Shell", true) == 0)
                                    regKeyValue = RegFunc.GetRegistryValues(regKey.MainKey, $@"{regKey.SubKey}\Shell",
                                        true,
                                        true);
                                else
                                    regKeyValue = CheckShell(regKey.MainKey, $@"{regKey.SubKey}\Shell");
                                AddToRegKeyExList(regKeyValue);
                            }
                            var oNoOpenWith = RegFunc.GetRegistryValue(regKey.MainKey, regKey.SubKey, "NoOpenWith", true,
                                out var ok);
                            if (oNoOpenWith != null)
                            {
                                if (ok)
                                {
                                    if (oNoOpenWith.GetType() == typeof(string))
                                    {
                                        var noOpenWith = oNoOpenWith.ToString().Trim();
                                        if (noOpenWith == string.Empty)
                                        {
                                            regKeyValue = RegFunc.GetRegistryValues(regKey.MainKey, regKey.SubKey, true,
                                                true);
                                            if (regKeyValue != null && regKeyValue.Count <= 2)
                                            {
                                                RegKeyErrorType = RegKeyErrorType.UnusedKey;
                                                AddToRegKeyExList(regKeyValue);
                                            }
                                        }
                                    }
                                    regKeyValue?.Dispose();
                                    regKeyValue = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (NullReferenceException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                res?.Dispose();
            }
        }


        private void CheckFileExtsKeys()
        {
            RegKeyList res = null;
            int scanned = 0;
            try
            {
                res = RegFunc.GetRegistrySubKeyNamesList(ScanPath.RegistryMainKey, ScanPath.StartSubKey, false, true);
                lock (_lockObject)
                {
                    foreach (RegKey regKey in res)
                    {
                        scanned++;
                        OnProgress(new ProgressEventArgs(scanned, res.Count));
                        OnCurrentScannedKey(new StringReturnEventArgs(regKey.SubKey));
                        if (StopSearch)
                            throw new NullReferenceException("Cancelled by user");
                        if (!UserRightsOK && (regKey.MainKey == Microsoft.Win32.Registry.LocalMachine ||
                                              regKey.MainKey == Microsoft.Win32.Registry.ClassesRoot))
                            continue;
                        if (regKey.SubKey.IndexOf("fileexts\\.", StringComparison.CurrentCultureIgnoreCase) == -1)
                            continue;
                        if (RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot,
                            regKey.SubKey.Substring(regKey.SubKey.LastIndexOf('.')), false)) continue;
                        DoKeyInCollection(regKey);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (NullReferenceException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                res?.Dispose();
            }
        }

        private bool ExistRegistryLink(object keyValue)
        {
            var existRegistry = true;
            try
            {
                if (keyValue == null)
                    return false;
                if (StopSearch)
                    throw new RegistryException("Scan abgebrochen");
                if (!RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot, keyValue.ToString(), false))
                {
                    existRegistry = false;
                    if (keyValue.ToString().IndexOf('{') != -1)
                        existRegistry = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot,
                            $"CLSID\\{keyValue}",
                            false);
                    else
                        existRegistry = RegFunc.ExistRegistryKeyName(Microsoft.Win32.Registry.ClassesRoot,
                            $@"MIME\Database\Content Type\{keyValue}", false);
                }
            }
            catch (ObjectDisposedException ex1)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex1, GetType().Name);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            if (!existRegistry)
                RegKeyErrorType = RegKeyErrorType.CrossReferenceNotFound;
            return existRegistry;
        }

        private void DoKeyInCollection(RegKey RK)
        {
            var resArr = RegFunc.GetRegistryValues(RK.MainKey, RK.SubKey, ScanPath.SearchSubFoldes, true);
            AddToRegKeyExList(resArr);
            resArr?.Dispose();
        }

        private bool ExistFile(string filePath)
        {
            var existFile = false;

            try
            {
                if (string.IsNullOrEmpty(filePath))
                    return false;
                if (StopSearch)
                    throw new RegistryException("Scan abgebrochen");
                if (filePath.IndexOf("rundll32", StringComparison.CurrentCultureIgnoreCase) != -1 ||
                    filePath.IndexOf("shell32.dll", StringComparison.CurrentCultureIgnoreCase) != -1 ||
                    filePath.StartsWith("\"%"))
                    return true;
                filePath = ExtractFile(filePath);
                if (filePath.Length < 5)
                {
                    RegKeyErrorType = RegKeyErrorType.FileNotFound;
                    return false;
                }
                if (filePath.IndexOf(@"\temp\", StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    RegKeyErrorType = RegKeyErrorType.IsInTempDirectory;
                    return false;
                }
                existFile = CheckExistsFileOfDirectory(filePath);
            }
            catch (ObjectDisposedException ex1)
            {
                System.Diagnostics.Trace.WriteLine(ex1.Message);
                existFile = true;
            }
            catch (Exception ex)
            {
                existFile = true;
                System.Diagnostics.Trace.WriteLine(ex);
            }
            return existFile;
        }

        private RegKeyList CheckShell(RegKey regKey)
        {
            return regKey == null ? new RegKeyList(License) : CheckShell(regKey.MainKey, regKey.SubKey);
        }

        private RegKeyList CheckShell(Microsoft.Win32.RegistryKey mainKey, string subKey)
        {
            var copyRegKeyValues = new RegKeyList(License);
            if (subKey.IndexOf(@"\Folder\Shell", StringComparison.InvariantCultureIgnoreCase) > -1)
                return copyRegKeyValues;
            var regKeyValues = RegFunc.GetRegistryValues(mainKey, subKey, true, true);
            if (regKeyValues != null)
            {
                foreach (RegKey commandKey in regKeyValues.FindAll(commandKey =>
                    commandKey.SubKey != null
                    && commandKey.SubKey.EndsWith("command", StringComparison.InvariantCultureIgnoreCase)
                    && string.IsNullOrEmpty(commandKey.KeyName)))
                {
                    if (commandKey.KeyValue == null) continue;
                    if (ExistFile(commandKey.KeyValue.ToString()))
                        continue;
                    // The part of the command key below subKey is cut once; the test below only
                    // looks for it in each key.
                    var len = subKey.Length;
                    var ex = commandKey.SubKey.Substring(len,
                        commandKey.SubKey.Replace("\\command", "").Length - len);
                    var fileExit = regKeyValues.FindAll(internalKey =>
                    {
                        if (internalKey == null || internalKey.SubKey == null || subKey == null)
                            return true;
                        return internalKey.SubKey.IndexOf(ex, StringComparison.InvariantCultureIgnoreCase) > -1;
                    });
                    copyRegKeyValues.AddRange(fileExit);
                    if (copyRegKeyValues.Count <= 3)
                        RegKeyErrorType = RegKeyErrorType.UnusedKey;
                    else
                    {
                        RegKeyErrorType = RegKeyErrorType.FileNotFound;
                        copyRegKeyValues.AddRange(copyRegKeyValues.FindAll(key =>
                            key.SubKey != null && key.SubKey.EndsWith("command")));
                    }
                }
            }
            else
            {
                RegKeyErrorType = RegKeyErrorType.UnusedKey;
                copyRegKeyValues = regKeyValues;
            }
            return copyRegKeyValues;
        }
    }
}
