// Stand-in for TD.SandBar.MenuButtonItem: a menu entry (ToolStripMenuItem) with sub-items.
using System.Windows.Forms;

namespace TD.SandBar
{
    public class MenuButtonItem : ToolbarItemBase
    {
        public MenuButtonItem()
            : this(new ToolStripMenuItem())
        {
        }

        public MenuButtonItem(string text)
            : this()
        {
            Text = text;
        }

        protected MenuButtonItem(ToolStripMenuItem item)
            : base(item)
        {
            Items = new ToolbarItemCollection(item.DropDownItems);
        }

        public ToolbarItemCollection Items { get; }

        public override bool Checked
        {
            get { return ((ToolStripMenuItem)ToolStripItem).Checked; }
            set { ((ToolStripMenuItem)ToolStripItem).Checked = value; }
        }
    }
}
