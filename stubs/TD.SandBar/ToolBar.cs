// Stand-in for TD.SandBar.ToolBar: a toolbar over ToolStrip holding bar items.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TD.SandBar
{
    public class ToolBar : ToolStrip
    {
        public ToolBar()
        {
            Items = new ToolbarItemCollection(base.Items);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new ToolbarItemCollection Items { get; }

        public bool AllowMerge { get; set; }

        public Guid Guid { get; set; }

        public bool Stretch
        {
            get { return Dock == DockStyle.Top || Dock == DockStyle.Bottom; }
            set { if (value && Dock == DockStyle.None) Dock = DockStyle.Top; }
        }

        public bool DrawActionsButton
        {
            get { return GripStyle == ToolStripGripStyle.Visible; }
            set { GripStyle = value ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden; }
        }

        public bool AddRemoveButtonsVisible { get; set; }
    }
}
