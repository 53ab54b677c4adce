using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// One entry of a CollapsibleListView: a header row with a check box and the Text (several
    /// lines allowed). Clicking the header expands or collapses the item and then raises
    /// ItemClicked, where IsExpanded is the new state (the handler may set DetailsContainer);
    /// expanded, the DetailsContainer is shown below the header. Right click raises
    /// ItemRightClicked, hovering ItemHover, the check box CheckStateChanged.
    /// </summary>
    [ToolboxItem(false)]
    public class CollapsibleListItem : UserControl
    {
        private const int DetailsHeight = 160;
        private readonly CheckBox _checkBox;
        private readonly Label _header;
        private readonly ToolTip _toolTip = new ToolTip();
        private ICollapsibleContainer _detailsContainer;
        private bool _isExpanded;
        private string _toolTipText;
        private bool _showToolTip;

        public event EventHandler<CollapsibleListItemEventArgs> ItemClicked;
        public event EventHandler<CollapsibleListItemEventArgs> ItemRightClicked;
        public event EventHandler<CollapsibleListItemEventArgs> ItemHover;
        public event EventHandler<CollapsibleListItemEventArgs> Expanded;
        public event EventHandler<CollapsibleListItemEventArgs> Collapsed;
        public event EventHandler<CollapsibleListItemEventArgs> CheckStateChanged;

        public CollapsibleListItem()
        {
            _checkBox = new CheckBox { Location = new Point(4, 4), Size = new Size(16, 16), ThreeState = false };
            _header = new Label { Location = new Point(24, 2), AutoSize = false, BackColor = Color.Transparent };
            _checkBox.CheckStateChanged += (s, e) => OnCheckStateChanged(new CollapsibleListItemEventArgs(this));
            _header.MouseUp += (s, e) => OnHeaderMouseUp(e);
            _header.MouseHover += (s, e) => OnItemHover(new CollapsibleListItemEventArgs(this));
            Controls.Add(_checkBox);
            Controls.Add(_header);
            BackColor = SystemColors.Window;
            Height = HeaderHeight;
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return _header.Text; }
            set
            {
                _header.Text = value;
                Relayout();
            }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                _header.Font = value;
                Relayout();
            }
        }

        public CheckState CheckboxCheckState
        {
            get { return _checkBox.CheckState; }
            set { _checkBox.CheckState = value; }
        }

        public string CheckboxToolTip
        {
            get { return _toolTip.GetToolTip(_checkBox); }
            set { _toolTip.SetToolTip(_checkBox, value); }
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;
                _toolTip.SetToolTip(_header, _showToolTip ? value : null);
            }
        }

        public bool ShowToolTip
        {
            get { return _showToolTip; }
            set
            {
                _showToolTip = value;
                _toolTip.SetToolTip(_header, value ? _toolTipText : null);
            }
        }

        /// <summary>
        /// The details view shown while expanded (a Control implementing ICollapsibleContainer).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICollapsibleContainer DetailsContainer
        {
            get { return _detailsContainer; }
            set
            {
                if (_detailsContainer is Control old && old != value as Control)
                    Controls.Remove(old);
                _detailsContainer = value;
                if (_isExpanded)
                    ShowDetails();
            }
        }

        public bool IsExpanded => _isExpanded;

        private int HeaderHeight
        {
            get
            {
                int width = Math.Max(10, Width - 28);
                int textHeight = TextRenderer.MeasureText(_header.Text ?? string.Empty, Font, new Size(width, 0), TextFormatFlags.WordBreak).Height;
                return Math.Max(22, textHeight + 6);
            }
        }

        public void Expand()
        {
            if (_isExpanded)
                return;
            _isExpanded = true;
            ShowDetails();
            Relayout();
            Expanded?.Invoke(this, new CollapsibleListItemEventArgs(this));
        }

        public void Collapse()
        {
            if (!_isExpanded)
                return;
            _isExpanded = false;
            if (_detailsContainer is Control details)
                Controls.Remove(details);
            Relayout();
            Collapsed?.Invoke(this, new CollapsibleListItemEventArgs(this));
        }

        /// <summary>Acts as a left click on the header.</summary>
        public void PerformClick()
        {
            OnHeaderMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        private void ShowDetails()
        {
            if (_detailsContainer is Control details && !Controls.Contains(details))
            {
                details.Dock = DockStyle.None;
                Controls.Add(details);
            }
            Relayout();
        }

        private void OnHeaderMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ItemRightClicked?.Invoke(this, new CollapsibleListItemEventArgs(this, e.Button));
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;
            if (_isExpanded)
                Collapse();
            else
                Expand();
            ItemClicked?.Invoke(this, new CollapsibleListItemEventArgs(this, e.Button));
        }

        protected virtual void OnItemHover(CollapsibleListItemEventArgs e)
        {
            ItemHover?.Invoke(this, e);
        }

        protected virtual void OnCheckStateChanged(CollapsibleListItemEventArgs e)
        {
            _detailsContainer?.CheckedChanged(_checkBox.CheckState);
            CheckStateChanged?.Invoke(this, e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Relayout();
        }

        private bool _inLayout;

        private void Relayout()
        {
            if (_inLayout)
                return;
            _inLayout = true;
            try
            {
                int header = HeaderHeight;
                _header.Size = new Size(Math.Max(10, Width - 28), header - 4);
                int height = header;
                if (_isExpanded && _detailsContainer is Control details)
                {
                    details.Bounds = new Rectangle(2, header, Math.Max(10, Width - 4), DetailsHeight);
                    height += DetailsHeight + 2;
                }
                Height = height;
            }
            finally
            {
                _inLayout = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlLight, 0, Height - 1, Width, Height - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
