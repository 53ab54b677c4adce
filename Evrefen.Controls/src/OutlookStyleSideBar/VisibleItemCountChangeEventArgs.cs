using System;

namespace Evrefen.Controls.OutlookStyleSideBar
{
    /// <summary>
    /// Carries how many side-bar items are visible now.
    /// </summary>
    public class VisibleItemCountChangeEventArgs : EventArgs
    {
        public VisibleItemCountChangeEventArgs(int visibleItemCount)
        {
            VisibleItemCount = visibleItemCount;
        }

        public int VisibleItemCount { get; }
    }
}
