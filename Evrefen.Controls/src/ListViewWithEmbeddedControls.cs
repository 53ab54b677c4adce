using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// ListView whose cells can hold controls (a picture, a progress bar …): AddEmbeddedControl
    /// puts a control into the cell at column/row and keeps it over that cell when the list is
    /// scrolled, resized or its columns change.
    /// </summary>
    [ToolboxItem(true)]
    public class ListViewWithEmbeddedControls : ListView
    {
        private const int WM_PAINT = 0x000F;

        private sealed class EmbeddedControl
        {
            public Control Control;
            public int Column;
            public int Row;
        }

        private readonly List<EmbeddedControl> _embedded = new List<EmbeddedControl>();

        public void AddEmbeddedControl(Control control, int column, int row)
        {
            if (control == null || column < 0 || row < 0)
                return;
            RemoveEmbeddedControl(GetEmbeddedControl(column, row));
            _embedded.Add(new EmbeddedControl { Control = control, Column = column, Row = row });
            control.Click += EmbeddedControl_Click;
            Controls.Add(control);
            PlaceControls();
        }

        public void RemoveEmbeddedControl(Control control)
        {
            if (control == null)
                return;
            EmbeddedControl entry = _embedded.Find(e => e.Control == control);
            if (entry == null)
                return;
            _embedded.Remove(entry);
            control.Click -= EmbeddedControl_Click;
            Controls.Remove(control);
        }

        public void ClearEmbeddedControls()
        {
            foreach (EmbeddedControl entry in _embedded.ToArray())
                RemoveEmbeddedControl(entry.Control);
        }

        public Control GetEmbeddedControl(int column, int row)
        {
            EmbeddedControl entry = _embedded.Find(e => e.Column == column && e.Row == row);
            return entry?.Control;
        }

        public Control GetControlFromEmbeddedControlList(int column, int row)
        {
            return GetEmbeddedControl(column, row);
        }

        private void EmbeddedControl_Click(object sender, System.EventArgs e)
        {
            EmbeddedControl entry = _embedded.Find(x => x.Control == sender);
            if (entry != null && entry.Row < Items.Count)
            {
                SelectedItems.Clear();
                Items[entry.Row].Selected = true;
            }
        }

        private void PlaceControls()
        {
            if (View != View.Details)
                return;
            foreach (EmbeddedControl entry in _embedded)
            {
                if (entry.Row >= Items.Count || entry.Column >= Columns.Count)
                {
                    entry.Control.Visible = false;
                    continue;
                }
                ListViewItem item = Items[entry.Row];
                Rectangle bounds = entry.Column < item.SubItems.Count && entry.Column > 0
                    ? item.SubItems[entry.Column].Bounds
                    : item.GetBounds(ItemBoundsPortion.Label);
                if (entry.Column > 0 && entry.Column >= item.SubItems.Count)
                {
                    int x = item.Bounds.X;
                    for (int i = 0; i < entry.Column; i++)
                        x += Columns[i].Width;
                    bounds = new Rectangle(x, item.Bounds.Y, Columns[entry.Column].Width, item.Bounds.Height);
                }
                if (entry.Control.Bounds != bounds)
                    entry.Control.Bounds = bounds;
                entry.Control.Visible = bounds.Bottom > 0 && bounds.Top < ClientSize.Height;
            }
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            PlaceControls();
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            PlaceControls();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT)
                PlaceControls();
            base.WndProc(ref m);
        }
    }
}
