using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Evrefen.Controls.ThemedControls
{
    /// <summary>
    /// Task pane box: a header bar with HeaderText and a chevron, and a body holding child
    /// controls. When IsCollapsible, clicking the header collapses the box to its header
    /// (Collapsed) or opens it again (Expanded); with DisableOnCollapse the children are disabled
    /// while collapsed. Colours and fonts come from ThemeFormat.
    /// </summary>
    [ToolboxItem(true)]
    public class Taskbox : Panel, IThemed
    {
        public delegate void ExpandedHandler(object sender, EventArgs e);
        public delegate void CollapsedHandler(object sender, EventArgs e);

        private TaskboxThemeFormat _themeFormat = new TaskboxThemeFormat();
        private ThemeStyle _theme = ThemeStyle.NormalColor;
        private string _headerText;
        private bool _isExpanded = true;
        private bool _isCollapsible = true;
        private bool _headerHot;
        private int _expandedHeight;

        public event ExpandedHandler Expanded;
        public event CollapsedHandler Collapsed;

        public Taskbox()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            DisableOnCollapse = true;
            base.Padding = new Padding(4, HeaderHeight + 2, 4, 4);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TaskboxThemeFormat ThemeFormat
        {
            get { return _themeFormat; }
            set { _themeFormat = value ?? new TaskboxThemeFormat(); Invalidate(); }
        }

        [DefaultValue(ThemeStyle.NormalColor)]
        public ThemeStyle Theme
        {
            get { return _theme; }
            set { _theme = value; Invalidate(); }
        }

        [Localizable(true)]
        public string HeaderText
        {
            get { return _headerText; }
            set { _headerText = value; Invalidate(); }
        }

        [DefaultValue(true)]
        public bool IsCollapsible
        {
            get { return _isCollapsible; }
            set { _isCollapsible = value; Invalidate(); }
        }

        [DefaultValue(true)]
        public bool DisableOnCollapse { get; set; }

        [DefaultValue(true)]
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value)
                    return;
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        protected int HeaderHeight => (_themeFormat?.HeaderFont ?? Font).Height + 10;

        public void Expand()
        {
            if (_isExpanded)
                return;
            _isExpanded = true;
            if (_expandedHeight > HeaderHeight)
                Height = _expandedHeight;
            if (DisableOnCollapse)
                foreach (Control c in Controls)
                    c.Enabled = true;
            Invalidate();
            OnExpanded(EventArgs.Empty);
        }

        public void Collapse()
        {
            if (!_isExpanded)
                return;
            _isExpanded = false;
            _expandedHeight = Height;
            if (DisableOnCollapse)
                foreach (Control c in Controls)
                    c.Enabled = false;
            Height = HeaderHeight;
            Invalidate();
            OnCollapsed(EventArgs.Empty);
        }

        protected virtual void OnExpanded(EventArgs e)
        {
            Expanded?.Invoke(this, e);
        }

        protected virtual void OnCollapsed(EventArgs e)
        {
            Collapsed?.Invoke(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool hot = e.Y < HeaderHeight;
            if (hot != _headerHot)
            {
                _headerHot = hot;
                Cursor = hot && _isCollapsible ? Cursors.Hand : Cursors.Default;
                Invalidate(new Rectangle(0, 0, Width, HeaderHeight));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _headerHot = false;
            Invalidate(new Rectangle(0, 0, Width, HeaderHeight));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (_isCollapsible && e.Button == MouseButtons.Left && e.Y < HeaderHeight)
                IsExpanded = !_isExpanded;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var header = new Rectangle(0, 0, Width, HeaderHeight);
            if (header.Width <= 0)
                return;
            using (var body = new SolidBrush(_themeFormat.BodyColor))
                e.Graphics.FillRectangle(body, 0, HeaderHeight, Width, Math.Max(0, Height - HeaderHeight));
            using (var brush = new LinearGradientBrush(header, _themeFormat.LeftHeaderColor, _themeFormat.RightHeaderColor, LinearGradientMode.Horizontal))
                e.Graphics.FillRectangle(brush, header);
            using (var pen = new Pen(_themeFormat.BorderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            Color textColor = _headerHot && _isCollapsible ? _themeFormat.HeaderTextHighlightColor : _themeFormat.HeaderTextColor;
            TextRenderer.DrawText(e.Graphics, _headerText, _themeFormat.HeaderFont ?? Font, new Rectangle(8, 0, Width - 32, HeaderHeight), textColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            if (_isCollapsible)
            {
                Bitmap chevron = _isExpanded
                    ? (_headerHot ? _themeFormat.ChevronUpHighlight : _themeFormat.ChevronUp)
                    : (_headerHot ? _themeFormat.ChevronDownHighlight : _themeFormat.ChevronDown);
                if (chevron != null && chevron.Width > 1)
                    e.Graphics.DrawImage(chevron, Width - chevron.Width - 4, (HeaderHeight - chevron.Height) / 2);
                else
                    TextRenderer.DrawText(e.Graphics, _isExpanded ? "\u02C4" : "\u02C5", Font, new Rectangle(Width - 22, 0, 18, HeaderHeight), textColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
