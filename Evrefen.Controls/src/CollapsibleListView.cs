using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// A scrolling list of CollapsibleListItems stacked top to bottom, each as wide as the view.
    /// With ShowWaitingText (and no items) it shows WaitingText instead; LoadingProgress is a bar
    /// at the bottom the caller can show while filling the list. BeginUpdate/EndUpdate hold the
    /// layout while many items are added. ListItemsChanged follows every change of Items.
    /// </summary>
    [ToolboxItem(true)]
    public class CollapsibleListView : UserControl
    {
        private readonly CollapsibleListItemCollection _items;
        private readonly Panel _list;
        private readonly ProgressBar _loadingProgress;
        private bool _showWaitingText;
        private string _waitingText;
        private Font _waitingTextFont;
        private Color _waitingTextForeColor = SystemColors.GrayText;
        private int _updateCount;

        public event EventHandler ListItemsChanged;

        public CollapsibleListView()
        {
            _items = new CollapsibleListItemCollection(this);
            _list = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Transparent };
            _list.Paint += List_Paint;
            _list.Resize += (s, e) => LayoutItems();
            _loadingProgress = new ProgressBar { Dock = DockStyle.Bottom, Height = 14, Visible = false };
            Controls.Add(_list);
            Controls.Add(_loadingProgress);
            BackColor = SystemColors.Window;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CollapsibleListItemCollection Items => _items;

        [Browsable(false)]
        public ProgressBar LoadingProgress => _loadingProgress;

        /// <summary>Items whose check box is checked.</summary>
        [Browsable(false)]
        public List<CollapsibleListItem> CheckedItems
        {
            get
            {
                var list = new List<CollapsibleListItem>();
                foreach (CollapsibleListItem item in _items)
                    if (item.CheckboxCheckState == CheckState.Checked)
                        list.Add(item);
                return list;
            }
        }

        /// <summary>Items that are expanded (opened by a click).</summary>
        [Browsable(false)]
        public List<CollapsibleListItem> SelectedItems
        {
            get
            {
                var list = new List<CollapsibleListItem>();
                foreach (CollapsibleListItem item in _items)
                    if (item.IsExpanded)
                        list.Add(item);
                return list;
            }
        }

        [DefaultValue(false)]
        public bool ShowWaitingText
        {
            get { return _showWaitingText; }
            set { _showWaitingText = value; _list.Invalidate(); }
        }

        [Localizable(true)]
        public string WaitingText
        {
            get { return _waitingText; }
            set { _waitingText = value; _list.Invalidate(); }
        }

        public Font WaitingTextFont
        {
            get { return _waitingTextFont ?? Font; }
            set { _waitingTextFont = value; _list.Invalidate(); }
        }

        public Color WaitingTextForeColor
        {
            get { return _waitingTextForeColor; }
            set { _waitingTextForeColor = value; _list.Invalidate(); }
        }

        public override bool AutoScroll
        {
            get { return _list != null ? _list.AutoScroll : base.AutoScroll; }
            set { if (_list != null) _list.AutoScroll = value; }
        }

        public void BeginUpdate()
        {
            _updateCount++;
            _list.SuspendLayout();
        }

        public void EndUpdate()
        {
            if (_updateCount > 0)
                _updateCount--;
            _list.ResumeLayout();
            if (_updateCount == 0)
                LayoutItems();
        }

        internal void OnItemAdded(CollapsibleListItem item)
        {
            item.SizeChanged += Item_SizeChanged;
            _list.Controls.Add(item);
            Changed();
        }

        internal void OnItemRemoved(CollapsibleListItem item)
        {
            item.SizeChanged -= Item_SizeChanged;
            _list.Controls.Remove(item);
            Changed();
        }

        private void Changed()
        {
            if (_updateCount == 0)
                LayoutItems();
            ListItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Item_SizeChanged(object sender, EventArgs e)
        {
            if (_updateCount == 0)
                LayoutItems();
        }

        private bool _inLayout;

        private void LayoutItems()
        {
            if (_inLayout)
                return;
            _inLayout = true;
            try
            {
                int y = _list.AutoScrollPosition.Y;
                int width = Math.Max(10, _list.ClientSize.Width);
                foreach (CollapsibleListItem item in _items)
                {
                    item.SetBounds(0, y, width, item.Height);
                    y += item.Height;
                }
                _list.Invalidate();
            }
            finally
            {
                _inLayout = false;
            }
        }

        private void List_Paint(object sender, PaintEventArgs e)
        {
            if (_showWaitingText && _items.Count == 0 && !string.IsNullOrEmpty(_waitingText))
                TextRenderer.DrawText(e.Graphics, _waitingText, WaitingTextFont, _list.ClientRectangle, _waitingTextForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
