// Stand-in for the Items collection of SteepValley's XPListView: a ListView item collection that
// puts each added XPListViewItem into the group its GroupIndex names.
using System.Windows.Forms;

namespace SteepValley.Windows.Forms
{
    public class XPListViewItemCollection : ListView.ListViewItemCollection
    {
        private readonly XPListView _owner;

        internal XPListViewItemCollection(XPListView owner)
            : base(owner)
        {
            _owner = owner;
        }

        public override ListViewItem Add(ListViewItem value)
        {
            ListViewItem item = base.Add(value);
            _owner.ApplyGroup(item);
            return item;
        }

        public new ListViewItem Insert(int index, ListViewItem item)
        {
            ListViewItem inserted = base.Insert(index, item);
            _owner.ApplyGroup(inserted);
            return inserted;
        }

        public new void AddRange(ListViewItem[] items)
        {
            foreach (ListViewItem item in items)
                Add(item);
        }
    }
}
