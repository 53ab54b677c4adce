// Stand-in for TD.SandBar.DropDownMenuItem: a toolbar button with a drop-down menu
// (ToolStripDropDownButton); Show opens the drop-down.
using System.Windows.Forms;

namespace TD.SandBar
{
    public class DropDownMenuItem : ToolbarItemBase
    {
        public DropDownMenuItem()
            : base(new ToolStripDropDownButton())
        {
            Items = new ToolbarItemCollection(((ToolStripDropDownButton)ToolStripItem).DropDownItems);
        }

        public ToolbarItemCollection Items { get; }

        public void Show()
        {
            ((ToolStripDropDownButton)ToolStripItem).ShowDropDown();
        }
    }
}
