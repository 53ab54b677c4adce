// Stand-in for TD.Eyefinder.HeaderControl: a panel with a header strip on top that shows Image and
// Text in HeaderFont; child controls sit below the strip.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.Eyefinder
{
    public class HeaderControl : Panel
    {
        private Font _headerFont;
        private Image _image;
        private HeaderStyle _headerStyle;

        public HeaderControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            UpdatePadding();
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        public Font HeaderFont
        {
            get { return _headerFont ?? Font; }
            set { _headerFont = value; UpdatePadding(); Invalidate(); }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; Invalidate(); }
        }

        public HeaderStyle HeaderStyle
        {
            get { return _headerStyle; }
            set { _headerStyle = value; UpdatePadding(); Invalidate(); }
        }

        private int HeaderHeight => HeaderFont.Height + (_headerStyle == HeaderStyle.Large ? 12 : 6);

        private void UpdatePadding()
        {
            Padding = new Padding(0, HeaderHeight, 0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var header = new Rectangle(0, 0, Width, HeaderHeight);
            Color back = _headerStyle == HeaderStyle.Secondary ? SystemColors.ControlLight : SystemColors.ActiveCaption;
            using (var brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, header);
            int x = 4;
            if (_image != null)
            {
                e.Graphics.DrawImage(_image, x, (HeaderHeight - 16) / 2, 16, 16);
                x += 20;
            }
            TextRenderer.DrawText(e.Graphics, Text, HeaderFont, new Rectangle(x, 0, Width - x, HeaderHeight),
                _headerStyle == HeaderStyle.Secondary ? SystemColors.ControlText : SystemColors.ActiveCaptionText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
