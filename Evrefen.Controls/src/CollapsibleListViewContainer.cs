using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// Details view for a CollapsibleListItem: a details list with the columns main key, sub key,
    /// value name, type and value (headers and sub-key width settable). Checking the item checks or
    /// unchecks all rows.
    /// </summary>
    [ToolboxItem(false)]
    public class CollapsibleListViewContainer : UserControl, ICollapsibleContainer
    {
        private readonly ListView _listView;

        public event EventHandler<ItemCheckEventArgs> ListCheckChanged;
        public event EventHandler<ListViewItemMouseHoverEventArgs> ItemMouseHover;

        public CollapsibleListViewContainer()
        {
            _listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, CheckBoxes = true, ShowItemToolTips = true };
            _listView.Columns.Add("Main key", 90);
            _listView.Columns.Add("Sub key", 180);
            _listView.Columns.Add("Value name", 100);
            _listView.Columns.Add("Type", 70);
            _listView.Columns.Add("Value", 150);
            _listView.ItemCheck += (s, e) => ListCheckChanged?.Invoke(this, e);
            _listView.ItemMouseHover += (s, e) => ItemMouseHover?.Invoke(this, e);
            _listView.MouseHover += (s, e) => OnMouseHover(e);
            Controls.Add(_listView);
        }

        [Browsable(false)]
        public ListView.ColumnHeaderCollection Columns => _listView.Columns;

        [Browsable(false)]
        public ListView.ListViewItemCollection ListItems => _listView.Items;

        [Browsable(false)]
        public ListView.SelectedListViewItemCollection SelectedListItems => _listView.SelectedItems;

        [Browsable(false)]
        public ListViewGroupCollection Groups => _listView.Groups;

        public string ColumnMainKeyText { get { return Columns[0].Text; } set { Columns[0].Text = value; } }
        public string ColumnSubKeyText { get { return Columns[1].Text; } set { Columns[1].Text = value; } }
        public int ColumnSubKeyWidth { get { return Columns[1].Width; } set { Columns[1].Width = value; } }
        public string ColumnValueNameText { get { return Columns[2].Text; } set { Columns[2].Text = value; } }
        public string ColumnTypeText { get { return Columns[3].Text; } set { Columns[3].Text = value; } }
        public string ColumnValueText { get { return Columns[4].Text; } set { Columns[4].Text = value; } }

        public void CheckedChanged(CheckState checkState)
        {
            if (checkState == CheckState.Indeterminate)
                return;
            foreach (ListViewItem item in _listView.Items)
                item.Checked = checkState == CheckState.Checked;
        }
    }
}
