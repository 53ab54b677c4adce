using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls.SpeechBubble
{
    /// <summary>
    /// A scrolling column of SpeechBubbleControls (a chat history). In VirtualMode the bubbles
    /// come from RetrieveVirtualItem, VirtualListSize times; otherwise from Items. Redraw lays them
    /// out again: bubbles whose arrow points right sit at the right edge. The header line shows
    /// SortHeaderText; clicking it raises ColumnClick.
    /// </summary>
    [DefaultEvent("RetrieveVirtualItem")]
    [ToolboxItem(true)]
    public class SpeechBubbleListControl : UserControl
    {
        private readonly List<SpeechBubbleControl> _items = new List<SpeechBubbleControl>();
        private readonly Label _header;
        private readonly Panel _body;

        public event RetrieveVirtualItemEventHandler RetrieveVirtualItem;
        public event EventHandler ColumnClick;

        public SpeechBubbleListControl()
        {
            _body = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Transparent };
            _header = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.Control, Cursor = Cursors.Hand };
            _header.Click += (s, e) => OnColumnClick(EventArgs.Empty);
            Controls.Add(_body);
            Controls.Add(_header);
            _body.Resize += (s, e) => LayoutBubbles();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<SpeechBubbleControl> Items => _items;

        [DefaultValue(false)]
        public bool VirtualMode { get; set; }

        [DefaultValue(0)]
        public int VirtualListSize { get; set; }

        [DefaultValue(false)]
        public bool AlternatePosition { get; set; }

        public string SortHeaderText
        {
            get { return _header.Text; }
            set { _header.Text = value; }
        }

        protected virtual void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs<SpeechBubbleControl> e)
        {
            RetrieveVirtualItem?.Invoke(this, e);
        }

        protected virtual void OnColumnClick(EventArgs e)
        {
            ColumnClick?.Invoke(this, e);
        }

        /// <summary>
        /// Rebuilds the list from the virtual source or from Items.
        /// </summary>
        public void Redraw()
        {
            _body.SuspendLayout();
            var old = new List<Control>();
            foreach (Control c in _body.Controls)
                old.Add(c);
            _body.Controls.Clear();
            foreach (Control c in old)
                if (!_items.Contains(c as SpeechBubbleControl))
                    c.Dispose();
            if (VirtualMode)
            {
                for (int i = 0; i < VirtualListSize; i++)
                {
                    var args = new RetrieveVirtualItemEventArgs<SpeechBubbleControl>(i);
                    OnRetrieveVirtualItem(args);
                    if (args.Item != null)
                        _body.Controls.Add(args.Item);
                }
            }
            else
            {
                foreach (SpeechBubbleControl item in _items)
                    if (item != null)
                        _body.Controls.Add(item);
            }
            LayoutBubbles();
            _body.ResumeLayout();
        }

        private void LayoutBubbles()
        {
            int y = 4 + _body.AutoScrollPosition.Y;
            int index = 0;
            foreach (Control c in _body.Controls)
            {
                bool right = c is SpeechBubbleControl bubble && bubble.BubbleArrowAlignment == HorizontalAlignment.Right;
                if (AlternatePosition)
                    right = index % 2 == 1;
                int x = right ? Math.Max(4, _body.ClientSize.Width - c.Width - 8) : 4;
                c.Location = new Point(x, y);
                y += c.Height + 6;
                index++;
            }
        }
    }
}
