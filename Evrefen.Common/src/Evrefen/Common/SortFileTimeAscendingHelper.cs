using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Evrefen.Common
{
    /// <summary>
    /// Orders STATURL entries by ftLastVisited, oldest first.
    /// </summary>
    internal class SortFileTimeAscendingHelper : IComparer<STATURL>
    {
        /// <summary>
        /// Uses Unmanaged API CompareFileTime to compare two file times
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern int CompareFileTime([In] ref System.Runtime.InteropServices.ComTypes.FILETIME lpFileTime1, [In] ref System.Runtime.InteropServices.ComTypes.FILETIME lpFileTime2);

        #region IComparer<STATURL> Members

        public int Compare(STATURL a, STATURL b)
        {
            // CompareFileTime returns -1, 0 or 1, which IComparer accepts as is.
            return CompareFileTime(ref a.ftLastVisited, ref b.ftLastVisited);
        }

        #endregion

        /// <summary>
        /// Sorting IEnumerator items accroding to accessing date
        /// </summary>
        /// <returns>SortFileTimeAscendingHelper</returns>
        public static IComparer<STATURL> SortFileTimeAscending()
        {
            // A new comparer is returned each call; it holds no state.
            return new SortFileTimeAscendingHelper();
        }
    }
}
