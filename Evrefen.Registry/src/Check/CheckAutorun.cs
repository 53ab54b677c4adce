/*
 * Flags autorun values whose command line points at a file that no longer exists. Check walks the
 * values directly under the scan path's start key and hands each value's text to ExistFile.
 * ExistFile splits off a rundll32 prefix, strips quotes, switches and arguments down to one or two
 * path candidates, and asks CheckExistsFileOfDirectory about each. When it reports a miss it sets
 * RegKeyErrorType to FileNotFound, just before Check adds that value, so each added entry is added
 * right after that assignment.
 */
namespace Evrefen.Registry.Check
{
    using System;
    using System.Diagnostics;
    using Evrefen.Common;
    using Evrefen.Common.RegistryLib;
    using Evrefen.Registry.Data;
    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// Check Autorun
    /// </summary>
    internal class CheckAutorun : CheckBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="CheckAutorun"/> Klasse.
        /// </summary>
        /// <param name="isStopped">Stop check</param>
        internal CheckAutorun(Func<bool> isStopped)
            : base(isStopped)
        {
        }

        /// <summary>
        /// Check registry
        /// </summary>
        /// <param name="scanPath">ScanPath element</param>
        /// <returns>Collection of invalid registry keys</returns>
        public override RegKeyExList Check(ScanPath scanPath)
        {
            RegKeyList regKeyList = null;
            int cnt = 0;
            try
            {
                this.ScanPath = scanPath;
                // The false argument limits the read to values directly under the start key.
                regKeyList = RegFunc.GetRegistryValues(this.ScanPath.RegistryMainKey, this.ScanPath.StartSubKey, false);
                foreach (RegKey regKey in regKeyList)
                {
                    cnt++;
                    this.OnProgress(new ProgressEventArgs(cnt, regKeyList.Count, 0));
                    // The unnamed default value is skipped, and so is the stop check for it.
                    if (!string.IsNullOrEmpty(regKey.KeyName))
                    {
                        this.OnCurrentScannedKey(new StringReturnEventArgs(regKey.KeyName));
                        if (this.StopSearch)
                        {
                            // This method has no RegistryException clause of its own, unlike
                            // CheckAppSettings.Check, so a stop here reaches the general handler,
                            // which traces and rethrows it.
                            throw new RegistryException("Scan abgebrochen");
                        }

                        // HKLM values are examined only when UserRightsOK is set.
                        if (this.UserRightsOK || regKey.MainKey != Microsoft.Win32.Registry.LocalMachine)
                        {
                            // An empty value is skipped rather than flagged, while text that fails
                            // ExistFile is recorded.
                            if (regKey.KeyValue == null || this.ExistFile(regKey.KeyValue.ToString()))
                            {
                                continue;
                            }

                            this.AddToRegKeyExList(regKey);
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex, this.GetType().Name);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
            finally
            {
                if (regKeyList != null)
                {
                    regKeyList.Dispose();
                }
            }

            return this.RegKeyExList;
        }

        /// <summary>
        /// Check file
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <returns>Returns true if file exists</returns>
        private bool ExistFile(string filePath)
        {
            bool returnValues = true;
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    // Empty text is reported as not existing. Check never passes null, so this
                    // covers a value that is an empty string.
                    return false;
                }

                if (this.StopSearch)
                {
                    // The exception is caught by this method's own handler, which returns true, so
                    // the value is left unflagged; the loop in Check then stops.
                    throw new RegistryException("Scan abgebrochen");
                }

                // By default the whole value is the only candidate.
                string[] splitValues = new string[] { filePath };

                // rundll32 harddisk protection.dll,LaunchHardDiskProtection
                // rundll32.exe URLInUrl.dll,AddOrRemoveProgramsRegisterApplication
                if (filePath.StartsWith("rundll32", StringComparison.InvariantCultureIgnoreCase))
                {
                    // "rundll32.exe" gives index 12; otherwise the fallback test always matches,
                    // because the outer check already requires the "rundll32" prefix, and gives 8.
                    // "rundll32 x.dll,Run" becomes the pair "rundll32" and "x.dll,Run", so both
                    // the host and the library are checked.
                    int rundll32Index = filePath.StartsWith("rundll32.exe", StringComparison.InvariantCultureIgnoreCase) ? 12 : -1;
                    if (rundll32Index == -1)
                    {
                        rundll32Index = filePath.StartsWith("rundll32", StringComparison.InvariantCultureIgnoreCase) ? 8 : -1;
                    }

                    if (rundll32Index > 0)
                    {
                        splitValues = new string[] { filePath.Substring(0, rundll32Index).Trim(), filePath.Substring(rundll32Index, filePath.Length - rundll32Index).Trim() };
                    }
                }

                foreach (string splitValue in splitValues)
                {
                    string pathTest = splitValue;

                    // A value starting with a quote keeps only the quoted part. If there is no
                    // closing quote, Substring throws and the value is treated as existing.
                    if (pathTest.IndexOf("\"") == 0)
                    {
                        // Keeps the text between the opening quote and the one that closes it. A
                        // quoted argument after an unquoted path is left to the cuts below.
                        pathTest = pathTest.Substring(1, pathTest.IndexOf("\"", 1) - 1);
                    }

                    pathTest = pathTest.Replace("\"", string.Empty);

                    // A doubled backslash found at index 3 or later makes Replace collapse every
                    // doubled backslash in the text.
                    if (pathTest.IndexOf(@"\\", 3) != -1)
                    {
                        pathTest = pathTest.Replace(@"\\", @"\");
                    }

                    // Remove not needed informations
                    if (pathTest.IndexOf(@"/") != -1)
                    {
                        // Drops the slash and the character before it: "c:\a.exe /s" has its slash
                        // at 9 and becomes "c:\a.exe".
                        pathTest = pathTest.Substring(0, pathTest.IndexOf(@"/") - 1);
                    }

                    // A dash after the extension starts an argument: "c:\a.exe -min" becomes
                    // "c:\a.exe ", and the trailing space is trimmed later.
                    if (pathTest.LastIndexOf(@".exe", StringComparison.InvariantCultureIgnoreCase) != -1
                        && pathTest.LastIndexOf(@".exe", StringComparison.InvariantCultureIgnoreCase) < pathTest.LastIndexOf(@"-"))
                    {
                        pathTest = pathTest.Substring(0, pathTest.LastIndexOf(@"-"));
                    }

                    if (pathTest.LastIndexOf(@".dll", StringComparison.InvariantCultureIgnoreCase) != -1
                        && pathTest.LastIndexOf(@".dll", StringComparison.InvariantCultureIgnoreCase) < pathTest.LastIndexOf(@"-"))
                    {
                        pathTest = pathTest.Substring(0, pathTest.LastIndexOf(@"-"));
                    }

                    if (pathTest.LastIndexOf(@".ocx", StringComparison.InvariantCultureIgnoreCase) != -1
                        && pathTest.LastIndexOf(@".ocx", StringComparison.InvariantCultureIgnoreCase) < pathTest.LastIndexOf(@"-"))
                    {
                        pathTest = pathTest.Substring(0, pathTest.LastIndexOf(@"-"));
                    }

                    if (pathTest.LastIndexOf(@".tlb", StringComparison.InvariantCultureIgnoreCase) != -1
                        && pathTest.LastIndexOf(@".tlb", StringComparison.InvariantCultureIgnoreCase) < pathTest.LastIndexOf(@"-"))
                    {
                        pathTest = pathTest.Substring(0, pathTest.LastIndexOf(@"-"));
                    }

                    // Remove arguments
                    if (pathTest.IndexOf(@".exe", StringComparison.InvariantCultureIgnoreCase) != -1
                        && pathTest.IndexOf(@".exe", StringComparison.InvariantCultureIgnoreCase) < pathTest.LastIndexOf(","))
                    {
                        // "c:\a.exe,0" is cut after the last ".exe", giving "c:\a.exe"; the
                        // lower-cased copy finds the same index, because lowering does not change
                        // the length.
                        pathTest = pathTest.Substring(0, pathTest.ToLower().LastIndexOf(".exe") + 4);
                    }

                    if (pathTest.IndexOf(@".dll", StringComparison.InvariantCultureIgnoreCase) != -1
                        && pathTest.IndexOf(@".dll", StringComparison.InvariantCultureIgnoreCase) < pathTest.LastIndexOf(","))
                    {
                        pathTest = pathTest.Substring(0, pathTest.ToLower().LastIndexOf(".dll") + 4);
                    }

                    if (pathTest.IndexOf(@".ocx", StringComparison.InvariantCultureIgnoreCase) != -1
                        && pathTest.IndexOf(@".ocx", StringComparison.InvariantCultureIgnoreCase) < pathTest.LastIndexOf(","))
                    {
                        pathTest = pathTest.Substring(0, pathTest.ToLower().LastIndexOf(".ocx") + 4);
                    }

                    // The search starts at 3, so a drive letter at the front is not matched. "cmd
                    // c:\x.exe" has ":\" at 5 and becomes "c:\x.exe".
                    if (pathTest.IndexOf(@":\", 3) != -1)
                    {
                        pathTest = pathTest.Substring(pathTest.IndexOf(@":\", 3) - 1);
                    }

                    // Whatever follows the last comma is dropped, even when no extension was found
                    // before it.
                    if (pathTest.IndexOf(",") != -1)
                    {
                        pathTest = pathTest.Substring(0, pathTest.LastIndexOf(","));
                    }

                    // Cuts a trailing " 0" argument.
                    if (pathTest.TrimEnd(' ').EndsWith(" 0"))
                    {
                        // Removes a trailing " 0" argument, so "c:\x.exe 0" becomes "c:\x.exe".
                        pathTest = pathTest.Substring(0, pathTest.LastIndexOf(" 0"));
                    }

                    pathTest = pathTest.Trim();

                    // A name with no dot at all gets ".exe" appended, so "rundll32" is checked as
                    // "rundll32.exe".
                    if (pathTest.IndexOf(@".exe", StringComparison.InvariantCultureIgnoreCase) == -1
                        && pathTest.IndexOf(@".dll", StringComparison.InvariantCultureIgnoreCase) == -1
                        && pathTest.LastIndexOf('.') == -1)
                    {
                        pathTest = pathTest + ".exe";
                    }

                    // Arguments or path text after the first ".exe " or ".exe\" are cut off,
                    // ending the path at the extension.
                    if (pathTest.IndexOf(@".exe ", StringComparison.InvariantCultureIgnoreCase) != -1
                        || pathTest.IndexOf(@".exe\", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        pathTest = pathTest.Substring(0, pathTest.IndexOf(@".exe", StringComparison.InvariantCultureIgnoreCase) + 4);
                    }

                    if (pathTest.IndexOf(@".dll ", StringComparison.InvariantCultureIgnoreCase) != -1
                        || pathTest.IndexOf(@".dll\", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        pathTest = pathTest.Substring(0, pathTest.IndexOf(@".dll", StringComparison.InvariantCultureIgnoreCase) + 4);
                    }

                    if (pathTest.IndexOf(@".ocx ", StringComparison.InvariantCultureIgnoreCase) != -1
                        || pathTest.IndexOf(@".ocx\", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        pathTest = pathTest.Substring(0, pathTest.IndexOf(@".ocx", StringComparison.InvariantCultureIgnoreCase) + 4);
                    }

                    pathTest = pathTest.TrimEnd(' ');
                    returnValues = this.CheckExistsFileOfDirectory(pathTest);

                    // Stops at the first missing candidate, so false means at least one candidate
                    // is missing.
                    if (!returnValues)
                    {
                        break;
                    }
                }
            }
            catch (ObjectDisposedException objDisposedEx)
            {
                // Each handled failure is logged at Info level and counts as existing, so a value
                // that cannot be parsed is never flagged.
                Trace.WriteLine(null, TraceLevel.Info, objDisposedEx, this.GetType().Name);
                returnValues = true;
            }
            catch (ArgumentOutOfRangeException argOutOfRange)
            {
                Trace.WriteLine(null, TraceLevel.Info, argOutOfRange, this.GetType().Name);
                returnValues = true;
            }
            catch (NullReferenceException nulEx)
            {
                Trace.WriteLine(null, TraceLevel.Info, nulEx, this.GetType().Name);
                returnValues = true;
            }
            catch (RegistryException regExc)
            {
                Trace.WriteLine(null, TraceLevel.Info, regExc, this.GetType().Name);
                returnValues = true;
            }

            // The error type is set only on a miss, which is the only case in which Check adds the
            // value.
            if (!returnValues)
            {
                this.RegKeyErrorType = RegKeyErrorType.FileNotFound;
            }

            return returnValues;
        }
    }
}
