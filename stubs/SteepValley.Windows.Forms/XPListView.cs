// Stand-in for SteepValley.Windows.Forms.XPListView: a ListView with index-numbered groups,
// the ExtendedView views (Tile falls back to LargeIcon), ItemHover (raised when the mouse moves
// onto another item) and Autosize (stretches column AutosizeColumnIndex to the free width).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SteepValley.Windows.Forms
{
    public class XPListView : ListView
    {
        public delegate void XPItemHoverEventHandler(object sender, XPItemHoverEventArgs e);

        private readonly XPListViewItemCollection _items;
        private readonly XPListViewGroupCollection _groups;
        private int _hoverIndex = -1;

        public event XPItemHoverEventHandler ItemHover;

        public XPListView()
        {
            _items = new XPListViewItemCollection(this);
            _groups = new XPListViewGroupCollection(this);
            AutosizeColumnIndex = -1;
        }

        public XPListView(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new XPListViewItemCollection Items => _items;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new XPListViewGroupCollection Groups => _groups;

        public new ExtendedView View
        {
            get { return base.View == System.Windows.Forms.View.Tile ? ExtendedView.Tile : (ExtendedView)(int)base.View; }
            set { base.View = value == ExtendedView.Tile ? System.Windows.Forms.View.LargeIcon : (View)(int)value; }
        }

        public bool Autosize { get; set; }

        public int AutosizeColumnIndex { get; set; }

        public int[] TileColumns { get; set; }

        internal void ApplyGroup(ListViewItem item)
        {
            if (item is XPListViewItem xpItem && xpItem.GroupIndex >= 0)
            {
                XPListViewGroup group = _groups.FindByIndex(xpItem.GroupIndex);
                if (group != null)
                    item.Group = group.ListViewGroup;
            }
        }

        protected virtual void OnItemHover(XPItemHoverEventArgs e)
        {
            ItemHover?.Invoke(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ListViewItem item = GetItemAt(e.X, e.Y);
            int index = item == null ? -1 : item.Index;
            if (index != _hoverIndex)
            {
                _hoverIndex = index;
                if (index >= 0)
                    OnItemHover(new XPItemHoverEventArgs(index));
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _hoverIndex = -1;
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (Autosize && AutosizeColumnIndex >= 0 && AutosizeColumnIndex < Columns.Count)
            {
                int others = 0;
                for (int i = 0; i < Columns.Count; i++)
                    if (i != AutosizeColumnIndex)
                        others += Columns[i].Width;
                int width = ClientSize.Width - others;
                if (width > 20)
                    Columns[AutosizeColumnIndex].Width = width;
            }
        }
    }
}
