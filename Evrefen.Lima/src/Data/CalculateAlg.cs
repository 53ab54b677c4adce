/*
 * Builds the list of checking rules that the license check applies to a key. It reads a rule
 * string from the entry assembly through GetEntryAssemblyInfo.AlgorytmFromAssembly and splits it
 * on ':'. Each segment becomes a UniCodeKey with four byte fields and an operator character. The
 * results go into a list that is created on first use and never cleared, so each call to
 * GetAlgorytm on the same instance adds the segments again. Dispose drops the list, and the
 * finalizer calls Dispose.
 */
#region

using System;
using System.Collections.Generic;
using Evrefen.Lima.Crypto;

#endregion

namespace Evrefen.Lima.Data
{
    /// <summary>
    ///     Klasse CalculateAlg
    ///     Aufgabe: Prüft die Keydatei auf einen Algorytmus und berechnet die Key
    /// </summary>
    internal class CalculateAlg
    {
        // Felder
        private List<UniCodeKey> _unicodekeys;

        /// <summary>
        /// Creates the list on first access, so callers never get null, even after Dispose has
        /// reset the field.
        /// </summary>
        private List<UniCodeKey> UnicodeKeys
        {
            get { return _unicodekeys ?? (_unicodekeys = new List<UniCodeKey>()); }
        }

        // Destruktor
        ~CalculateAlg()
        {
            Dispose();
        }

        // Methoden
        // ReSharper disable once UnusedMember.Local
        internal void Dispose()
        {
            // The next access to UnicodeKeys starts a fresh empty list.
            _unicodekeys = null;
        }

        /// <summary>
        ///     Validate den Algorytmus mit dem Key
        /// </summary>
        /// <returns>Zeichen Array</returns>
        internal List<UniCodeKey> GetAlgorytm()
        {
            UniCodeKey u;
            string[] temp;

            var entryasm = new GetEntryAssemblyInfo();
            var lic = entryasm.AlgorytmFromAssembly();
            // A null rule string means there are no rules, so the current list is returned
            // unchanged; on a first call it is empty.
            if (lic != null)
            {
                temp = lic.Split(':');
            }
            else
            {
                return UnicodeKeys;
            }

            var e = temp.GetEnumerator();
            while (e.MoveNext())
            {
                if (e.Current != null)
                {
                    // Each segment has the form A op B;C op D, with the operator twice and ';'
                    // between the pairs. For "3]7;12]5" the fields become 3, 7, 12 and 5, and the
                    // operator is ']'.
                    u = new UniCodeKey();
                    lic = e.Current.ToString();
                    // The operators are tested in the order ']', '~', '^', '['. A segment with
                    // none of them is still added with default fields. A non-numeric number or one
                    // above 255 makes Convert.ToByte throw, and so does a segment without ';'
                    // because Substring gets a negative length; these exceptions reach the caller.
                    if (lic.IndexOf(']') != -1)
                    {
                        u.Field1 = Convert.ToByte(lic.Substring(0, lic.IndexOf(']')));
                        u.Operator = ']';
                        u.Field2 = Convert.ToByte(lic.Substring(lic.IndexOf(']') + 1, lic.IndexOf(';') - lic.IndexOf(']') - 1));
                        u.Field3 = Convert.ToByte(lic.Substring(lic.IndexOf(';') + 1, lic.LastIndexOf(']') - lic.IndexOf(';') - 1));
                        u.Field4 = Convert.ToByte(lic.Substring(lic.LastIndexOf(']') + 1, lic.Length - lic.LastIndexOf(']') - 1));
                    }
                    else if (lic.IndexOf('~') != -1)
                    {
                        u.Field1 = Convert.ToByte(lic.Substring(0, lic.IndexOf('~')));
                        u.Operator = '~';
                        u.Field2 = Convert.ToByte(lic.Substring(lic.IndexOf('~') + 1, lic.IndexOf(';') - lic.IndexOf('~') - 1));
                        u.Field3 = Convert.ToByte(lic.Substring(lic.IndexOf(';') + 1, lic.LastIndexOf('~') - lic.IndexOf(';') - 1));
                        u.Field4 = Convert.ToByte(lic.Substring(lic.LastIndexOf('~') + 1, lic.Length - lic.LastIndexOf('~') - 1));
                    }
                    else if (lic.IndexOf('^') != -1)
                    {
                        u.Field1 = Convert.ToByte(lic.Substring(0, lic.IndexOf('^')));
                        u.Operator = '^';
                        u.Field2 = Convert.ToByte(lic.Substring(lic.IndexOf('^') + 1, lic.IndexOf(';') - lic.IndexOf('^') - 1));
                        u.Field3 = Convert.ToByte(lic.Substring(lic.IndexOf(';') + 1, lic.LastIndexOf('^') - lic.IndexOf(';') - 1));
                        u.Field4 = Convert.ToByte(lic.Substring(lic.LastIndexOf('^') + 1, lic.Length - lic.LastIndexOf('^') - 1));
                    }
                    else if (lic.IndexOf('[') != -1)
                    {
                        u.Field1 = Convert.ToByte(lic.Substring(0, lic.IndexOf('[')));
                        u.Operator = '[';
                        u.Field2 = Convert.ToByte(lic.Substring(lic.IndexOf('[') + 1, lic.IndexOf(';') - lic.IndexOf('[') - 1));
                        u.Field3 = Convert.ToByte(lic.Substring(lic.IndexOf(';') + 1, lic.LastIndexOf('[') - lic.IndexOf(';') - 1));
                        u.Field4 = Convert.ToByte(lic.Substring(lic.LastIndexOf('[') + 1, lic.Length - lic.LastIndexOf('[') - 1));
                    }
                    // The rule is added whichever branch filled it.
                    UnicodeKeys.Add(u);
                }
            }
            return UnicodeKeys;
        }
    }
}
