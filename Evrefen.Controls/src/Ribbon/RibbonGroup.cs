using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls.Ribbon
{
    /// <summary>
    /// A group of ribbon buttons inside a RibbonTab: a panel with its caption drawn along the
    /// bottom edge and a separator line on the right.
    /// </summary>
    [ToolboxItem(true)]
    public class RibbonGroup : Panel
    {
        private const int CaptionHeight = 16;

        public RibbonGroup()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Padding = new Padding(0, 0, 0, CaptionHeight);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var caption = new Rectangle(0, Height - CaptionHeight, Width - 2, CaptionHeight);
            TextRenderer.DrawText(e.Graphics, Text, Font, caption, RibbonControl.TextColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            using (var pen = new Pen(RibbonControl.GetColor(0.8)))
                e.Graphics.DrawLine(pen, Width - 1, 3, Width - 1, Height - 3);
        }
    }
}
