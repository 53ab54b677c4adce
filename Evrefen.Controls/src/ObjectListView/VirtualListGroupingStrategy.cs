using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// Splits the rows of a list into groups by the group key of the list's PrimarySortColumn
    /// (else its first column), in order of first appearance.
    /// </summary>
    public class VirtualListGroupingStrategy
    {
        public virtual IList<OLVGroup> GetGroups(ObjectListView listView, IEnumerable<object> objects)
        {
            var groups = new List<OLVGroup>();
            OLVColumn column = listView.PrimarySortColumn ?? listView.Columns.OfType<OLVColumn>().FirstOrDefault();
            if (column == null)
                return groups;
            var byKey = new Dictionary<string, OLVGroup>();
            foreach (object row in objects)
            {
                object key = column.GetGroupKey(row);
                string name = key?.ToString() ?? string.Empty;
                if (!byKey.TryGetValue(name, out OLVGroup group))
                {
                    group = new OLVGroup(key, name);
                    byKey.Add(name, group);
                    groups.Add(group);
                }
                group.Contents.Add(row);
            }
            return groups;
        }
    }
}
