/*
 * Walks the values under the scan path, passing ScanPath.SearchSubFoldes to the value read, and
 * raises progress and a fixed current-value label for each value. It returns the inherited
 * RegKeyExList, and the loop itself adds no entries. Null-reference and out-of-range errors are
 * traced and the list is returned. Any other exception, including a stop request, is traced and
 * rethrown after disposal.
 */
using System;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;

namespace Evrefen.Registry.Check
{
    internal class CheckShortCuts : CheckBase
    {
        internal CheckShortCuts(Func<bool> isStopped)
            : base(isStopped)
        {
        }

        public override RegKeyExList Check(ScanPath scanPath)
        {
            RegKeyList regKeyList = null;
            var num = 1;
            try
            {
                ScanPath = scanPath;
                // The subkey count is read once, before the values, and is the total passed with
                // every progress report.
                int registrySubKeyCount = RegFunc.GetRegistrySubKeyCount(ScanPath.RegistryMainKey, ScanPath.StartSubKey);
                if (StopSearch)
                {
                    throw new RegistryException("Scan abgebrochen");
                }
                regKeyList = RegFunc.GetRegistryValues(ScanPath.RegistryMainKey, ScanPath.StartSubKey, ScanPath.SearchSubFoldes);
                foreach (RegKey keyvalue in regKeyList)
                {
                    // num starts at 1, so the first report carries 2.
                    ++num;
                    OnProgress(new ProgressEventArgs(num, registrySubKeyCount));
                    OnCurrentScannedKey(new StringReturnEventArgs("aktueller Registry Wert"));
                    if (StopSearch)
                    {
                        throw new RegistryException("Scan abgebrochen");
                    }
                }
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
    }
}
