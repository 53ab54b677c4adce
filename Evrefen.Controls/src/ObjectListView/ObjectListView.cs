using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Evrefen.Controls.ObjectListView
{
    /// <summary>
    /// A ListView that shows a list of model objects: each row is one object (Objects), each
    /// OLVColumn reads its cell from the object. Selection is read and set as objects
    /// (SelectedObject(s), SelectObjects). With ShowGroups the rows are grouped by the group key of
    /// the PrimarySortColumn (GroupingStrategy). EmptyListMsg is shown while there are no rows.
    /// In VirtualMode the rows are created on demand.
    /// </summary>
    [ToolboxItem(true)]
    public partial class ObjectListView : ListView
    {
        private List<object> _objects = new List<object>();
        private string _emptyListMsg;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
        }

        public CellToolTipGetterDelegate CellToolTipGetter { get; set; }

        [DefaultValue(null)]
        [Localizable(true)]
        public string EmptyListMsg
        {
            get { return _emptyListMsg; }
            set { _emptyListMsg = value; Invalidate(); }
        }

        [DefaultValue(false)]
        public bool ShowImagesOnSubItems { get; set; }

        [DefaultValue(false)]
        public bool UseExplorerTheme { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OLVColumn PrimarySortColumn { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VirtualListGroupingStrategy GroupingStrategy { get; set; }

        /// <summary>
        /// All row objects, in display order.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IEnumerable Objects
        {
            get { return _objects; }
            set
            {
                _objects = value == null ? new List<object>() : value.Cast<object>().ToList();
                BuildList();
            }
        }

        /// <summary>Number of rows.</summary>
        public virtual int GetItemCount()
        {
            return _objects.Count;
        }

        /// <summary>The row object at a row index, or null.</summary>
        public virtual object GetModelObject(int index)
        {
            return index >= 0 && index < _objects.Count ? _objects[index] : null;
        }

        protected virtual int IndexOfObject(object model)
        {
            return _objects.IndexOf(model);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList SelectedObjects
        {
            get
            {
                var list = new ArrayList();
                foreach (int index in SelectedIndices)
                    list.Add(ModelOfRow(index));
                return list;
            }
            set
            {
                SelectObjects(value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject
        {
            get { return SelectedIndices.Count == 0 ? null : ModelOfRow(SelectedIndices[0]); }
            set { SelectObjects(value == null ? new object[0] : new[] { value }); }
        }

        public void SelectObjects(IList models)
        {
            SelectedIndices.Clear();
            if (models == null)
                return;
            foreach (object model in models)
            {
                int index = RowOfModel(model);
                if (index >= 0)
                    SelectedIndices.Add(index);
            }
        }

        public void UnselectObject(object model)
        {
            int index = RowOfModel(model);
            if (index >= 0)
                SelectedIndices.Remove(index);
        }

        private object ModelOfRow(int row)
        {
            if (VirtualMode)
                return GetModelObject(row);
            return row >= 0 && row < Items.Count ? Items[row].Tag : null;
        }

        private int RowOfModel(object model)
        {
            if (VirtualMode)
                return IndexOfObject(model);
            foreach (ListViewItem item in Items)
                if (Equals(item.Tag, model))
                    return item.Index;
            return -1;
        }

        /// <summary>
        /// Shows the current objects again (after Objects or the data source changed).
        /// </summary>
        public virtual void BuildList()
        {
            if (VirtualMode)
            {
                VirtualListSize = GetItemCount();
                Invalidate();
                return;
            }
            BeginUpdate();
            try
            {
                Items.Clear();
                Groups.Clear();
                var rows = new List<object>();
                for (int i = 0; i < GetItemCount(); i++)
                    rows.Add(GetModelObject(i));
                Dictionary<object, ListViewGroup> groupOf = null;
                if (ShowGroups)
                {
                    groupOf = new Dictionary<object, ListViewGroup>();
                    foreach (OLVGroup group in (GroupingStrategy ?? new VirtualListGroupingStrategy()).GetGroups(this, rows))
                    {
                        var lvGroup = new ListViewGroup(group.Name) { Tag = group };
                        Groups.Add(lvGroup);
                        foreach (object row in group.Contents)
                            if (row != null && !groupOf.ContainsKey(row))
                                groupOf.Add(row, lvGroup);
                    }
                }
                foreach (object row in rows)
                {
                    ListViewItem item = MakeItem(row);
                    if (groupOf != null && row != null && groupOf.TryGetValue(row, out ListViewGroup g))
                        item.Group = g;
                    Items.Add(item);
                }
            }
            finally
            {
                EndUpdate();
            }
            Invalidate();
        }

        protected ListViewItem MakeItem(object row)
        {
            var columns = Columns.OfType<OLVColumn>().ToList();
            var item = new ListViewItem(columns.Count > 0 ? columns[0].GetStringValue(row) : row?.ToString()) { Tag = row };
            for (int i = 1; i < columns.Count; i++)
                item.SubItems.Add(columns[i].GetStringValue(row));
            if (columns.Count > 0)
            {
                object image = columns[0].GetImage(row);
                if (image is int index)
                    item.ImageIndex = index;
                else if (image is string key)
                    item.ImageKey = key;
            }
            if (CellToolTipGetter != null && columns.Count > 0)
                item.ToolTipText = CellToolTipGetter(columns[0], row);
            return item;
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            e.Item = MakeItem(GetModelObject(e.ItemIndex));
            base.OnRetrieveVirtualItem(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintEmptyListMsg(e.Graphics);
        }

        private const int WM_PAINT = 0x000F;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && GetItemCount() == 0 && !string.IsNullOrEmpty(_emptyListMsg) && IsHandleCreated)
                using (var g = CreateGraphics())
                    PaintEmptyListMsg(g);
        }

        private void PaintEmptyListMsg(System.Drawing.Graphics g)
        {
            if (GetItemCount() == 0 && !string.IsNullOrEmpty(_emptyListMsg))
                TextRenderer.DrawText(g, _emptyListMsg, Font, ClientRectangle, System.Drawing.SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
