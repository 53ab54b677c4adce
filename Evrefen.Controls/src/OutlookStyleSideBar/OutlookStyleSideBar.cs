/*
 * Declares a two-value visibility flag enum and six event delegate types for the Outlook-style
 * side bar. Each delegate takes the raising object plus an event-args object specific to its
 * event. So handlers for tab selection, hover, leave, theme color, height and visible-count
 * changes differ only in that second argument.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Evrefen.Controls.ThemedControls;

namespace Evrefen.Controls.OutlookStyleSideBar
{
    #region VisibleType

    /// <summary>
    /// With the Flags attribute and distinct bits 1 and 2, the values can be combined: Visible |
    /// Unvisible equals 3, and 0 names neither.
    /// </summary>
    [Flags]
    internal enum VisibleType
    {
        Visible = 1,
        Unvisible = 2
    };

    #endregion

    #region TabSelected EventHandler

    /// <summary>
    /// Selection, mouse-over and mouse-leave share OutlookStyleTabButtonEventArgs, so one handler
    /// method fits all three delegate types.
    /// </summary>
    public delegate void TabSelectedEventHandler(object sender, OutlookStyleTabButtonEventArgs e);

    #endregion

    #region TabMouseOver EventHandler

    public delegate void TabMouseOverEventHandler(object sender, OutlookStyleTabButtonEventArgs e);

    #endregion

    #region TabMouseLeave EventHandler

    public delegate void TabMouseLeaveEventHandler(object sender, OutlookStyleTabButtonEventArgs e);

    #endregion

    #region TabThemeColorChange EventHandler

    public delegate void TabThemeColorChangeEventHandler(object sender, TabThemeColorChangeEventArgs e);
    #endregion

    #region TabHeightChanged EventHandler

    public delegate void TabHeightChangedEventHandler(object sender, TabHeightChangedEventArgs e);

    #endregion

    #region VisibleItemCountChange EventHandler

    public delegate void VisibleItemCountChangeEventHandler(object sender, VisibleItemCountChangeEventArgs e);

    #endregion
}
