using System;

namespace Evrefen.Controls.OutlookStyleSideBar
{
    /// <summary>
    /// Names the side-bar tab button an event is about (selected, hovered or left).
    /// </summary>
    public class OutlookStyleTabButtonEventArgs : EventArgs
    {
        public OutlookStyleTabButtonEventArgs(object tabButton)
        {
            TabButton = tabButton;
        }

        public object TabButton { get; }
    }
}
