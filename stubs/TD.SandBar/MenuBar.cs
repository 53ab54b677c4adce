// Stand-in for TD.SandBar.MenuBar: the form's main menu over MenuStrip. SetSandBarMenu attaches a
// menu to a control as its context menu (a ContextMenuStrip mirroring the menu's items, built
// each time it opens; clicking an entry activates the original item).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TD.SandBar
{
    public class MenuBar : MenuStrip
    {
        public MenuBar()
        {
            Items = new ToolbarItemCollection(base.Items);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new ToolbarItemCollection Items { get; }

        public Form OwnerForm { get; set; }

        public bool AllowMerge { get; set; }

        public Guid Guid { get; set; }

        public void SetSandBarMenu(Control control, MenuButtonItem menu)
        {
            if (control == null)
                return;
            if (menu == null)
            {
                control.ContextMenuStrip = null;
                return;
            }
            var strip = new ContextMenuStrip();
            strip.Opening += (s, e) =>
            {
                strip.Items.Clear();
                Fill(strip.Items, menu.Items);
                e.Cancel = strip.Items.Count == 0;
            };
            control.ContextMenuStrip = strip;
        }

        private static void Fill(ToolStripItemCollection target, ToolbarItemCollection items)
        {
            foreach (ToolbarItemBase item in items)
            {
                if (!item.Visible)
                    continue;
                if (item.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                var copy = new ToolStripMenuItem(item.Text, item.ToolStripItem.Image) { Enabled = item.Enabled, Checked = item.Checked };
                ToolbarItemBase source = item;
                copy.Click += (s, e) => source.PerformActivate();
                if (item is MenuButtonItem menuItem && menuItem.Items.Count > 0)
                    Fill(copy.DropDownItems, menuItem.Items);
                target.Add(copy);
            }
        }
    }
}
