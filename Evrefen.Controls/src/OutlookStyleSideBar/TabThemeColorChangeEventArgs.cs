using System;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.Controls.OutlookStyleSideBar
{
    /// <summary>
    /// Carries the colour scheme the side-bar tabs changed to.
    /// </summary>
    public class TabThemeColorChangeEventArgs : EventArgs
    {
        public TabThemeColorChangeEventArgs(ColorScheme colorScheme)
        {
            ColorScheme = colorScheme;
        }

        public ColorScheme ColorScheme { get; }
    }
}
