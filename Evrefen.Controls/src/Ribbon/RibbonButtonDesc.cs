/*
 * A RibbonButton variant that paints a title line and a smaller description line next to its
 * image. It keeps its own title in a separate Text property and holds the inherited label text
 * null, so the base paint draws only the background, arrow and image. The own paint then lays out
 * the two strings below each other, with TextTopDistance and TextDistance controlling the vertical
 * spacing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Evrefen.Controls.Designers;

namespace Evrefen.Controls.Ribbon
{
    [Designer(typeof(RibbonButtonDesigner))]
    [DesignTimeVisible(true)]
    [ToolboxBitmap(typeof(Button))]
    [ToolboxItem(true)]
    [ToolboxItemFilter("System.Windows.Forms")]
    [Description("Raises an event when the user clicks it.")]
    public class RibbonButtonDesc : RibbonButton
    {
        private string _text;
        private string _descriptionText;
        private Color _foreColorDesc;
        private SolidBrush _textBrush;
        private SolidBrush _textDescBrush;
        private Font _textDescFont;
        private float _textDistance;
        private float _textTopDistance;

        public RibbonButtonDesc()
            : base()
        {
            // The title font is 11 pt and the description font is 8.25 pt, both in the control's
            // font family.
            this.Font = new Font(this.Font.FontFamily, 11f, FontStyle.Regular);
            _textDescFont = new Font(this.Font.FontFamily, 8.25f, FontStyle.Regular);
            _foreColorDesc = SystemColors.ControlText;
            _textDistance = 4f;
            // Clearing the inherited label text keeps the base paint from drawing a second copy of
            // the text.
            base.Text = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint draws the background and image first, so the strings are drawn over
            // them.
            base.OnPaint(e);

            SizeF textSize = e.Graphics.MeasureString(Text, this.Font);
            // The gap is added to the measured title height. With a measured height of 18,
            // TextTopDistance 0 and TextDistance 4, the title box starts at y 2 with height 22 and
            // the description starts at y 24.
            textSize.Height += _textDistance;
            float textLeftDistance = 6f;
            // Text starts 6 px in, plus the image width when an image is set. A 32 px image puts
            // the text at x 38.
            if (Image != null)
                textLeftDistance += this.Image.Width;
            float textTopDistance = 2f + _textTopDistance;
            float sizeWidth = this.Size.Width;

            RectangleF rect = new RectangleF(textLeftDistance, textTopDistance, sizeWidth, textSize.Height);
            RectangleF rectDesc = new RectangleF(textLeftDistance, textTopDistance + textSize.Height, sizeWidth, Size.Height - textSize.Height);

            e.Graphics.DrawString(Text, Font, TextBrush, rect);
            // NoWrap keeps the description on a single line.
            e.Graphics.DrawString(DescriptionText, DescriptionFont, DescriptionTextBrush, rectDesc, new StringFormat(StringFormatFlags.NoWrap));
        }

        protected override void RibbonButton_TextChanged(object sender, EventArgs e)
        {
            // Inside this class, this.Text resolves to this class's own Text property, not the
            // inherited control text.
            if (string.IsNullOrEmpty(this.ToolTipExtender.ToolTipText))
                this.ToolTipExtender.ToolTipText = this.Text;
            if (string.IsNullOrEmpty(this.ToolTipExtender.ToolTipTitle))
                this.ToolTipExtender.ToolTipTitle = this.Text;
        }

        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Gibt den Beschreibungstext zurück oder legt ihn fest.")]
        public string DescriptionText { get { return _descriptionText; } set { _descriptionText = value; Invalidate(); } }
        [DefaultValue(typeof(SystemColors), "ControlText")]
        [Category("Appearance")]
        [Description("Gibt die Farbe für den Beschreibungstext zurück oder legt ihn fest.")]
        public Color DescriptionForeColor { get { return _foreColorDesc; } set { _foreColorDesc = value; _textDescBrush = null; Invalidate(); } }
        [DefaultValue(typeof(Font), "8.25")]
        [Category("Appearance")]
        [Description("Gibt die Schriftart und -größe für den Beschreibungstext zurück oder legt ihn fest.")]
        public Font DescriptionFont { get { return _textDescFont; } set { _textDescFont = value; Invalidate(); } }
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Gibt den Text der Schaltfläche zurück oder legt ihn fest.")]
        public string Text { get { return _text; } set { _text = value; Invalidate(); } }
        [DefaultValue(0f)]
        [Category("Appearance")]
        [Description("Gibt den Abstand vom Schaltflächentext zum oberen Schaltflächenrand zurück oder legt ihn fest.")]
        public float TextTopDistance { get { return _textTopDistance; } set { _textTopDistance = value; Invalidate(); } }
        [DefaultValue(4f)]
        [Category("Appearance")]
        [Description("Gibt den Abstand zwischen den Texten zurück oder legt ihn fest.")]
        public float TextDistance { get { return _textDistance; } set { _textDistance = value; Invalidate(); } }

        public new ContentAlignment ImageAlign
        {
            get => base.ImageAlign;
            set
            {
                base.ImageAlign = value;
                // Clears the inherited label text again, so the base paint keeps drawing only the
                // image.
                base.Text = null;
            }
        }

        private SolidBrush TextBrush
        {
            get
            {
                // Created on first paint from RibbonControl.TextColor and reused after that.
                if (_textBrush == null)
                    this._textBrush = new SolidBrush(RibbonControl.TextColor);
                return _textBrush;
            }
        }

        private SolidBrush DescriptionTextBrush
        {
            get
            {
                if (_textDescBrush == null)
                    this._textDescBrush = new SolidBrush(DescriptionForeColor);
                return _textDescBrush;
            }
        }

        /// <summary>
        /// Maps ImageAlign to a column: left, centre or right alignments give Left, Center or
        /// Right, whatever the vertical part. Without an image it gives None.
        /// </summary>
        private PrimitivAlignment Alignment
        {
            get
            {
                if (this.Image != null)
                {
                    if (ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.TopLeft || ImageAlign == ContentAlignment.BottomLeft)
                        return PrimitivAlignment.Left;
                    else if (ImageAlign == ContentAlignment.MiddleCenter || ImageAlign == ContentAlignment.TopCenter || ImageAlign == ContentAlignment.BottomCenter)
                        return PrimitivAlignment.Center;
                    else if (ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.TopRight || ImageAlign == ContentAlignment.BottomRight)
                        return PrimitivAlignment.Right;
                    else
                        return PrimitivAlignment.None;
                }
                else
                    return PrimitivAlignment.None;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ContentAlignment TextAlign => base.TextAlign;

        private enum PrimitivAlignment : byte
        {
            None,
            Left,
            Center,
            Right,
        }
    }
}
