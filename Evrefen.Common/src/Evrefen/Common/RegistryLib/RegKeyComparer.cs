/*
 * Orders RegKey entries by the string form of their Guid and places null entries after all
 * non-null ones; RegKeyList uses it both to sort and to binary-search its items.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion Using Directives

namespace Evrefen.Common.RegistryLib
{
    /// <summary>
    /// Class RegKeyComparer
    /// </summary>
    [Serializable]
    public class RegKeyComparer : IComparer<RegKey>
    {
        #region IComparer<RegKey> Members

        /// <summary>
        /// Methode Compare
        /// </summary>
        public int Compare(RegKey x, RegKey y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null && y != null)
            {
                // A null x sorts after any non-null y.
                return 1;
            }
            else if (x != null && y == null)
            {
                return -1;
            }
            else
            {
                // Compares the lowercase, hyphenated Guid strings with culture-aware string
                // comparison.
                return x.Guid.ToString().CompareTo(y.Guid.ToString());
            }
        }

        #endregion
    }
}
