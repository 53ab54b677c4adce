// Stand-in for TD.SandBar.ButtonItem: a toolbar button (ToolStripButton). BuddyMenu names the
// menu entry it mirrors; only stored.
using System.Windows.Forms;

namespace TD.SandBar
{
    public class ButtonItem : ToolbarItemBase
    {
        public ButtonItem()
            : base(new ToolStripButton())
        {
            Items = new ToolbarItemCollection(new ToolStripItemCollection(new ToolStrip(), new ToolStripItem[0]));
        }

        public MenuButtonItem BuddyMenu { get; set; }

        /// <summary>Sub-items (a button has none that show).</summary>
        public ToolbarItemCollection Items { get; }

        public override bool Checked
        {
            get { return ((ToolStripButton)ToolStripItem).Checked; }
            set { ((ToolStripButton)ToolStripItem).Checked = value; }
        }
    }
}
