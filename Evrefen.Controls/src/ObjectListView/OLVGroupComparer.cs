using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// Orders groups by key (then by name) in the given sort order.
    /// </summary>
    public class OLVGroupComparer : IComparer<OLVGroup>
    {
        private readonly SortOrder _sortOrder;

        public OLVGroupComparer(SortOrder order)
        {
            _sortOrder = order;
        }

        public virtual int Compare(OLVGroup x, OLVGroup y)
        {
            int result;
            if (x == null || y == null)
                result = x == y ? 0 : (x == null ? 1 : -1);
            else if (x.Key is IComparable key && y.Key != null && x.Key.GetType() == y.Key.GetType())
                result = key.CompareTo(y.Key);
            else
                result = string.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
            return _sortOrder == SortOrder.Descending ? -result : result;
        }
    }
}
