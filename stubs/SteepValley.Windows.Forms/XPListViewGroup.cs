// Stand-in for SteepValley.Windows.Forms.XPListViewGroup: a list view group with a text and a
// caller-given index (items join it through XPListViewItem.GroupIndex).
using System.Windows.Forms;

namespace SteepValley.Windows.Forms
{
    public class XPListViewGroup
    {
        public XPListViewGroup(string text, int index)
        {
            ListViewGroup = new ListViewGroup(text) { Tag = this };
            GroupIndex = index;
        }

        public string GroupText
        {
            get { return ListViewGroup.Header; }
            set { ListViewGroup.Header = value; }
        }

        public int GroupIndex { get; set; }

        internal ListViewGroup ListViewGroup { get; }
    }
}
