// Stand-in for TD.SandBar.ToolbarItemBase: the base of all bar items, over a WinForms ToolStripItem.
// Activate is raised when the item is clicked.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
    [ToolboxItem(false)]
    public abstract class ToolbarItemBase : Component
    {
        private Icon _icon;
        private Shortcut _shortcut;

        protected ToolbarItemBase(ToolStripItem item)
        {
            ToolStripItem = item;
            item.Click += (s, e) => OnActivate(EventArgs.Empty);
        }

        public event EventHandler Activate;

        /// <summary>The WinForms item that shows this one.</summary>
        [Browsable(false)]
        public ToolStripItem ToolStripItem { get; }

        public string Text
        {
            get { return ToolStripItem.Text; }
            set { ToolStripItem.Text = value; }
        }

        public bool Visible
        {
            get { return ToolStripItem.Available; }
            set { ToolStripItem.Available = value; }
        }

        public bool Enabled
        {
            get { return ToolStripItem.Enabled; }
            set { ToolStripItem.Enabled = value; }
        }

        public object Tag { get; set; }

        public string ToolTipText
        {
            get { return ToolStripItem.ToolTipText; }
            set { ToolStripItem.ToolTipText = value; }
        }

        public Icon Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                ToolStripItem.Image = value?.ToBitmap();
            }
        }

        public virtual bool Checked { get; set; }

        public Shortcut Shortcut
        {
            get { return _shortcut; }
            set
            {
                _shortcut = value;
                if (ToolStripItem is ToolStripMenuItem menuItem)
                    menuItem.ShortcutKeys = (Keys)value;
            }
        }

        /// <summary>Starts a new group (separator before the item); only stored.</summary>
        public bool BeginGroup { get; set; }

        public ItemMergeAction MergeAction { get; set; }

        public int MergeIndex { get; set; }

        protected virtual void OnActivate(EventArgs e)
        {
            Activate?.Invoke(this, e);
        }

        /// <summary>Raises Activate as a click would.</summary>
        public void PerformActivate()
        {
            OnActivate(EventArgs.Empty);
        }
    }
}
