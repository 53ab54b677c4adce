using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// GlassButton with a title (Text) and a description line below it (DescriptionText in
    /// DescriptionFont / DescriptionForeColor). The text block starts TextLeftDistance pixels
    /// right of the image and TextTopDistance pixels from the top; TextRightDistance keeps it off
    /// the right edge.
    /// </summary>
    [ToolboxItem(true)]
    public class GlassButtonDesc : GlassButton
    {
        private string _descriptionText;
        private Font _descriptionFont;
        private Color _descriptionForeColor = SystemColors.GrayText;

        public GlassButtonDesc()
        {
            TextLeftDistance = 6;
            TextTopDistance = 4;
        }

        [Localizable(true)]
        [Category("Appearance")]
        public string DescriptionText
        {
            get { return _descriptionText; }
            set { _descriptionText = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Font DescriptionFont
        {
            get { return _descriptionFont ?? Font; }
            set { _descriptionFont = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color DescriptionForeColor
        {
            get { return _descriptionForeColor; }
            set { _descriptionForeColor = value; Invalidate(); }
        }

        [Category("Layout")]
        public float TextLeftDistance { get; set; }

        [Category("Layout")]
        public float TextTopDistance { get; set; }

        [Category("Layout")]
        public float TextRightDistance { get; set; }

        protected override void PaintContent(Graphics g, Rectangle face)
        {
            int left = face.X + Padding.Left + 4;
            if (Image != null)
            {
                Rectangle imageRect = AlignRectangle(Rectangle.Inflate(face, -4, -4), Image.Size, ImageAlign);
                g.DrawImage(Image, imageRect);
                if (imageRect.Right < face.Right - 20)
                    left = imageRect.Right;
            }
            left += (int)TextLeftDistance;
            int width = face.Right - left - (int)TextRightDistance - 2;
            if (width <= 0)
                return;
            Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
            int top = face.Y + (int)TextTopDistance;
            Size titleSize = TextRenderer.MeasureText(Text ?? string.Empty, Font, new Size(width, 0), TextFormatFlags.WordBreak);
            TextRenderer.DrawText(g, Text, Font, new Rectangle(left, top, width, titleSize.Height), textColor, TextFormatFlags.WordBreak);
            TextRenderer.DrawText(g, _descriptionText, DescriptionFont,
                new Rectangle(left, top + titleSize.Height + 2, width, face.Bottom - top - titleSize.Height - 2),
                Enabled ? _descriptionForeColor : SystemColors.GrayText, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
        }
    }
}
