using System;

namespace Evrefen.Controls.OutlookStyleSideBar
{
    /// <summary>
    /// Carries the new height of the side-bar tab buttons.
    /// </summary>
    public class TabHeightChangedEventArgs : EventArgs
    {
        public TabHeightChangedEventArgs(int tabHeight)
        {
            TabHeight = tabHeight;
        }

        public int TabHeight { get; }
    }
}
