// Stand-in for SteepValley.Windows.Forms.XPListViewItem: a ListViewItem that names its group by
// index (XPListViewGroup.GroupIndex); the XPListView puts it into that group.
using System.Windows.Forms;

namespace SteepValley.Windows.Forms
{
    public class XPListViewItem : ListViewItem
    {
        private int _groupIndex = -1;

        public XPListViewItem()
        {
        }

        public XPListViewItem(string text)
            : base(text)
        {
        }

        public int GroupIndex
        {
            get { return _groupIndex; }
            set
            {
                _groupIndex = value;
                (ListView as XPListView)?.ApplyGroup(this);
            }
        }
    }
}
