using System;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// A details view a CollapsibleListItem shows below its header when expanded. The item tells
    /// it when its own check box changes (CheckedChanged); the container reports check changes and
    /// hovering over its own rows.
    /// </summary>
    public interface ICollapsibleContainer : IContainerControl
    {
        event EventHandler<ItemCheckEventArgs> ListCheckChanged;

        event EventHandler<ListViewItemMouseHoverEventArgs> ItemMouseHover;

        event EventHandler MouseHover;

        void CheckedChanged(CheckState checkState);
    }
}
