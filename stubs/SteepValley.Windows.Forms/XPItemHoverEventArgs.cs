// Stand-in for SteepValley.Windows.Forms.XPItemHoverEventArgs: index of the list item under the mouse.
using System;

namespace SteepValley.Windows.Forms
{
    public class XPItemHoverEventArgs : EventArgs
    {
        public XPItemHoverEventArgs(int item)
        {
            Item = item;
        }

        public int Item { get; }
    }
}
