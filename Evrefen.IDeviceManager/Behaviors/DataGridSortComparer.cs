/*
 * Compares two rows by reading one named property from each through reflection. It hands the two
 * values to the wrapped comparer and negates the result for descending order.
 */
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace Evrefen.iDeviceManager.Behaviors
{
    public sealed class DataGridSortComparer : IComparer
    {
        private IComparer comparer;
        private ListSortDirection sortDirection;
        private string propertyName;
        private PropertyInfo property;

        public DataGridSortComparer(IComparer comparer, ListSortDirection sortDirection, string propertyName)
        {
            this.comparer = comparer;
            this.sortDirection = sortDirection;
            this.propertyName = propertyName;
        }

        public int Compare(object x, object y)
        {
            // The property is looked up from the first x seen and reused for every later call, so
            // all compared rows must share that type.
            PropertyInfo p = this.property ?? (this.property = x.GetType().GetProperty(this.propertyName));

            object xValue = p.GetValue(x);
            object yValue = p.GetValue(y);

            int result = this.comparer.Compare(xValue, yValue);

            if (this.sortDirection == ListSortDirection.Descending)
            {
                // Negation reverses the order, e.g. a wrapped result of 1 becomes -1.
                result = -result;
            }

            return result;
        }
    }
}
