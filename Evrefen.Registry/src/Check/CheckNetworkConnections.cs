/*
 * Reports as UnusedKey every value with a known value kind found in each subkey listed under the
 * scan path, except a value named mrulist in any letter case. The outer loop walks the subkey list
 * and does the progress, stop and rights checks; the inner loop reads each subkey's values and
 * adds them. ObjectDisposedException is swallowed and ArgumentOutOfRangeException is traced, and
 * both return the list so far. Any other exception, including a stop request, is traced and
 * rethrown after the subkey list is disposed.
 */
using System;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;

namespace Evrefen.Registry.Check
{
    internal class CheckNetworkConnections : CheckBase
    {
        internal CheckNetworkConnections(Func<bool> isStopped)
            : base(isStopped)
        {
        }

        public override RegKeyExList Check(ScanPath scanPath)
        {
            RegKeyList regKeyList = null;
            var num = 0;
            try
            {
                ScanPath = scanPath;
                regKeyList = RegFunc.GetRegistrySubKeyNamesList(ScanPath.RegistryMainKey, ScanPath.StartSubKey, false, true);
                foreach (RegKey keyvalue in regKeyList)
                {
                    ++num;
                    OnProgress(new ProgressEventArgs(num, regKeyList.Count));
                    if (StopSearch)
                    {
                        throw new RegistryException("Scan abgebrochen");
                    }
                    if (!UserRightsOK && keyvalue.MainKey == Microsoft.Win32.Registry.LocalMachine)
                    {
                        continue;
                    }

                    // The current-key event fires once per added value, with the subkey path,
                    // rather than once per subkey.
                    foreach (RegKey keyvalue2 in RegFunc.GetRegistryValues(keyvalue.MainKey, keyvalue.SubKey, true, true))
                    {
                        if (keyvalue2.KeyName != null && keyvalue2.KeyName.Equals("mrulist", StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }

                        if (keyvalue2.ValueType != Microsoft.Win32.RegistryValueKind.Unknown)
                        {
                            OnCurrentScannedKey(new StringReturnEventArgs(keyvalue.SubKey));
                            RegKeyErrorType = RegKeyErrorType.UnusedKey;
                            AddToRegKeyExList(keyvalue2);
                        }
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
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                regKeyList?.Dispose();
            }
            return RegKeyExList;
        }
    }
}
