/*
 * Walks registry trees depth-first from each root key in the search parameters, reporting every
 * visited key and every key name, value name or value data that matches the search word. Start
 * resets the counters and the stop flag, then for each non-null root searches the values of the
 * start subkey (unless OnlyKeys is set) and hands it to EnumRegKeys, which for every child calls
 * EnumRegValues and then itself. Phrase chooses substring or whole-string matching, and
 * CaseSensitiv chooses exact or invariant-culture ignore-case comparison. Application.DoEvents
 * between items keeps the UI pumping and gives IsStopped a chance to change. Progress, visited
 * keys and hits leave through base-class events.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Security;
using System.Windows.Forms;
using Microsoft.Win32;

#endregion Using Directives

namespace Evrefen.Common.RegistryLib
{
    /// <summary>
    /// Class Search
    /// </summary>
    public class Search : SearchAPI
    {
        #region Constructors and Destructors

        /// <summary>
        /// Constructor Search
        /// </summary>
        public Search()
            : this(true)
        {
        }

        /// <summary>
        /// Constructor Search
        /// </summary>
        public Search(bool raiseStatusEvents)
            : base(raiseStatusEvents)
        {
        }

        /// <summary>
        /// Destructor Search
        /// </summary>
        ~Search()
        {
            Dispose();
        }
        #endregion Constructors and Destructors

        #region Methods

        /// <summary>
        /// Methode Start
        /// </summary>
        public override void Start(SearchParams searchParams)
        {
            // Null input is rejected before any state changes, so a failed call leaves the
            // previous run's settings and counters untouched.
            if (searchParams == null)
            {
                throw (new NullReferenceException("Der Parameter searchParams darf nicht null sein"));
            }

            if (searchParams.MainKeys == null)
            {
                throw (new NullReferenceException("Die Eigenschaft MainKeys im Objekt searchParams darf nicht null sein"));
            }

            // The enumeration methods read their match settings through SearchParams and take no
            // parameter for them, so the settings are stored before any enumeration starts.
            _searchparams = searchParams;
            _turbocounter = 0;
            _searchedkeys = 0;
            _turbocounter = 0;
            _searchedkeys = 0;
            // Clearing the flag lets a search run again after an earlier stop; left set, the first
            // loop check below would break at once.
            IsStopped = false;

            // A stop does not end this loop, but each later root's enumeration loops break on
            // their first item, so nothing more is reported and OnFinish is still raised.
            foreach (RegistryKey mainKey in searchParams.MainKeys)
            {
                Application.DoEvents();

                if (mainKey != null)
                {
                    // EnumRegKeys only searches the values of the children it visits, so the start
                    // key's own values are searched here; the start key's name itself is never
                    // matched.
                    if (!searchParams.OnlyKeys)
                    {
                        EnumRegValues(mainKey, searchParams.StartSubKey);
                    }

                    EnumRegKeys(mainKey, searchParams.StartSubKey);
                }
            }

            // Raised once after all roots, whether the search completed or was stopped.
            OnFinish(null);
        }

        /// <summary>
        /// Methode EnumRegKeys - .NET
        /// </summary>
        /// <param name="keyRoot">the registry main key</param>
        /// <param name="subKey">the registry sub key</param>
        private void EnumRegKeys(RegistryKey keyRoot, string subKey)
        {
            // Declared outside the try so the finally block can close the handle whichever path
            // leaves the method.
            RegistryKey rk = null;
            string newSubKey = null;

            if (keyRoot == null)
            {
                return;
            }

            try
            {
                // An empty subkey selects keyRoot itself and also marks the top level for path
                // building below.
                if (subKey == null)
                {
                    subKey = string.Empty;
                }

                try
                {
                    // Opened read-only; a SecurityException skips this whole branch after tracing
                    // its path, while other failures fall to the outer catch.
                    rk = keyRoot.OpenSubKey(subKey, false);
                }
                catch (SecurityException)
                {
                    System.Diagnostics.Trace.WriteLine(subKey);
                    return;
                }

                // OpenSubKey yields null when the key no longer exists, for example when it was
                // deleted after its parent was listed.
                if (rk == null)
                {
                    return;
                }

                foreach (string curSubKey in rk.GetSubKeyNames())
                {
                    Application.DoEvents();

                    if (IsStopped)
                    {
                        break;
                    }

                    // Counts each child name visited, including children that later turn out to be
                    // unreadable; root keys are not counted.
                    _searchedkeys++;
                    OnSearchedKeyCount(new EventArgs<int>(_searchedkeys));

                    // The path stays relative to keyRoot: subKey "" with child "Software" gives
                    // "Software", and subKey "Software" with child "Classes" gives
                    // "Software\Classes".
                    if (string.Equals(subKey, string.Empty))
                    {
                        newSubKey = curSubKey;
                    }
                    else
                    {
                        newSubKey = subKey + '\\' + curSubKey;
                    }

                    // Every visited key is reported before it is tested, so listeners see progress
                    // even when nothing matches.
                    RaiseCurrentScanedKeyEvent(keyRoot, newSubKey, null, null);

                    // With Phrase set, a search for "Run" matches "RunOnce"; without it, only the
                    // name "Run" matches, or "run" too when CaseSensitiv is off. The
                    // case-sensitive IndexOf uses current-culture rules, while the == test is
                    // ordinal.
                    if (SearchParams.Phrase)
                    {
                        if (SearchParams.CaseSensitiv)
                        {
                            if (curSubKey != null && curSubKey.ToString().IndexOf(SearchParams.SearchWord) != -1)
                            {
                                RaiseKeyFoundEvent(keyRoot, newSubKey, null, null);
                            }
                        }
                        else
                        {
                            if (curSubKey != null && curSubKey.ToString().IndexOf(SearchParams.SearchWord, StringComparison.InvariantCultureIgnoreCase) != -1)
                            {
                                RaiseKeyFoundEvent(keyRoot, newSubKey, null, null);
                            }
                        }
                    }
                    else
                    {
                        if (SearchParams.CaseSensitiv)
                        {
                            if (curSubKey != null && curSubKey.ToString() == SearchParams.SearchWord)
                            {
                                RaiseKeyFoundEvent(keyRoot, newSubKey, null, null);
                            }
                        }
                        else
                        {
                            if (curSubKey != null && string.Equals(curSubKey.ToString(), SearchParams.SearchWord, StringComparison.InvariantCultureIgnoreCase))
                            {
                                RaiseKeyFoundEvent(keyRoot, newSubKey, null, null);
                            }
                        }
                    }

                    // A child's values are searched before its subkeys, giving a pre-order walk.
                    if (!SearchParams.OnlyKeys)
                    {
                        EnumRegValues(keyRoot, newSubKey);
                    }

                    // Recursion depth follows the nesting depth of the registry, and each level
                    // keeps its handle open until its children are done.
                    EnumRegKeys(keyRoot, newSubKey);
                }
            }
            catch (Exception ex)
            {
                // Any other failure ends the remaining children of this key; it is only traced and
                // never reaches the caller of Start.
                System.Diagnostics.Trace.WriteLine(string.Format("\tEnumRegKeys .NET:\n{0}", ex));
            }
            finally
            {
                // Only the handle opened here is closed; keyRoot belongs to the caller.
                if (rk != null)
                {
                    rk.Close();
                }
            }
        }

        /// <summary>
        /// Methode EnumRegValues - .NET
        /// </summary>
        /// <param name="mainKey">the registry main key</param>
        /// <param name="subKey">the registry sub key</param>
        private void EnumRegValues(RegistryKey mainKey, string subKey)
        {
            object curValue = null;
            RegistryKey rk = null;

            if (mainKey == null)
            {
                return;
            }

            try
            {
                if (subKey == null)
                {
                    subKey = string.Empty;
                }

                try
                {
                    // The one-argument overload opens the key read-only.
                    rk = mainKey.OpenSubKey(subKey);
                }
                catch (SecurityException ex)
                {
                    System.Diagnostics.Trace.WriteLine(".NET " + ex);
                    return;
                }

                if (rk == null)
                {
                    return;
                }

                // The key's default value appears in this list under an empty name when it is set.
                foreach (string curValueKey in rk.GetValueNames())
                {
                    Application.DoEvents();

                    if (IsStopped)
                    {
                        break;
                    }

                    /* Wenn der Wert bei einem Schlüssel eines fremden Benutzers nicht ermittelt werden kann,
                     * dann wird der Name trotzdem in der Liste angezeigt. Einzig der Wert wird nicht angezeigt.
                     */
                    try
                    {
                        curValue = rk.GetValue(curValueKey);
                    }
                    catch
                    {
                        // ignore
                    }

                    // The name is tested first and the data only when the name fails, so each
                    // value raises at most one hit. Data is compared through ToString, so a DWORD
                    // of 255 matches the search word "255".
                    if (SearchParams.Phrase)
                    {
                        if (SearchParams.CaseSensitiv)
                        {
                            if (curValueKey != null && curValueKey.IndexOf(SearchParams.SearchWord) != -1)
                            {
                                RaiseKeyFoundEvent(mainKey, subKey, curValueKey, curValue);
                            }
                            else if (curValue != null && curValue.ToString().IndexOf(SearchParams.SearchWord) != -1)
                            {
                                RaiseKeyFoundEvent(mainKey, subKey, curValueKey, curValue);
                            }
                        }
                        else
                        {
                            if (curValueKey != null && curValueKey.IndexOf(SearchParams.SearchWord, StringComparison.InvariantCultureIgnoreCase) != -1)
                            {
                                RaiseKeyFoundEvent(mainKey, subKey, curValueKey, curValue);
                            }
                            else if (curValue != null && curValue.ToString().IndexOf(SearchParams.SearchWord, StringComparison.InvariantCultureIgnoreCase) != -1)
                            {
                                RaiseKeyFoundEvent(mainKey, subKey, curValueKey, curValue);
                            }
                        }
                    }
                    else
                    {
                        if (SearchParams.CaseSensitiv)
                        {
                            if (curValueKey != null && curValueKey == SearchParams.SearchWord)
                            {
                                RaiseKeyFoundEvent(mainKey, subKey, curValueKey, curValue);
                            }
                            else if (curValue != null && curValue.ToString() == SearchParams.SearchWord)
                            {
                                RaiseKeyFoundEvent(mainKey, subKey, curValueKey, curValue);
                            }
                        }
                        else
                        {
                            if (curValueKey != null && string.Equals(curValueKey, SearchParams.SearchWord, StringComparison.InvariantCultureIgnoreCase))
                            {
                                RaiseKeyFoundEvent(mainKey, subKey, curValueKey, curValue);
                            }
                            else if (curValue != null && string.Equals(curValue.ToString(), SearchParams.SearchWord, StringComparison.InvariantCultureIgnoreCase))
                            {
                                RaiseKeyFoundEvent(mainKey, subKey, curValueKey, curValue);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the value loop for this key only; the caller continues with
                // the next subkey.
                System.Diagnostics.Trace.WriteLine(string.Format("\tEnumRegValues .NET:\n{0}", ex));
            }
        }
        #endregion Methods
    }
}
