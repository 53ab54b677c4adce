using System;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// Event data of a CollapsibleListItem: the item (GroupListItem), the mouse button or key
    /// involved, and for events coming from the details view the row (ChangedListViewItem) or
    /// tree node (Node) concerned.
    /// </summary>
    public class CollapsibleListItemEventArgs : EventArgs
    {
        public CollapsibleListItemEventArgs(CollapsibleListItem groupListItem)
        {
            GroupListItem = groupListItem;
        }

        public CollapsibleListItemEventArgs(CollapsibleListItem groupListItem, MouseButtons button)
            : this(groupListItem)
        {
            Button = button;
        }

        public CollapsibleListItem GroupListItem { get; }

        /// <summary>Same as GroupListItem.</summary>
        public CollapsibleListItem ClickedItem => GroupListItem;

        public MouseButtons Button { get; set; }

        public Keys KeyCode { get; set; }

        public ListViewItem ChangedListViewItem { get; set; }

        public TreeNode Node { get; set; }
    }
}
