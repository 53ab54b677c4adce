using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// Dotted divider line: points of PointSize pixels in PointColor, SpacingSize pixels apart,
    /// each with a ShadowSize shadow in ShadowColor, along DirectionX.
    /// </summary>
    [ToolboxItem(true)]
    public class Divider : Control
    {
        private Direction _direction = Direction.Horizontal;
        private Size _pointSize = new Size(2, 2);
        private Size _shadowSize = new Size(1, 1);
        private Size _spacingSize = new Size(2, 2);
        private Color _pointColor = SystemColors.ControlDark;
        private Color _shadowColor = SystemColors.ControlLightLight;

        public Divider()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw
                     | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            TabStop = false;
        }

        public Direction DirectionX { get { return _direction; } set { _direction = value; Invalidate(); } }

        /// <summary>Same as DirectionX.</summary>
        [Browsable(false)]
        public Direction Direction { get { return _direction; } set { DirectionX = value; } }

        public Size PointSize { get { return _pointSize; } set { _pointSize = new Size(System.Math.Max(1, value.Width), System.Math.Max(1, value.Height)); Invalidate(); } }
        public Size ShadowSize { get { return _shadowSize; } set { _shadowSize = value; Invalidate(); } }
        public Size SpacingSize { get { return _spacingSize; } set { _spacingSize = value; Invalidate(); } }
        public Color PointColor { get { return _pointColor; } set { _pointColor = value; Invalidate(); } }
        public Color ShadowColor { get { return _shadowColor; } set { _shadowColor = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            bool horizontal = _direction == Direction.Horizontal;
            int length = horizontal ? Width : Height;
            int point = horizontal ? _pointSize.Width : _pointSize.Height;
            int step = point + (horizontal ? _spacingSize.Width : _spacingSize.Height);
            int across = ((horizontal ? Height : Width) - (horizontal ? _pointSize.Height : _pointSize.Width)) / 2;
            int shadow = horizontal ? _shadowSize.Height : _shadowSize.Width;
            using (var pointBrush = new SolidBrush(_pointColor))
            using (var shadowBrush = new SolidBrush(_shadowColor))
            for (int pos = 0; pos + point <= length; pos += step)
            {
                int x = horizontal ? pos : across;
                int y = horizontal ? across : pos;
                if (shadow > 0)
                    e.Graphics.FillRectangle(shadowBrush, x + 1, y + 1, _pointSize.Width, _pointSize.Height);
                e.Graphics.FillRectangle(pointBrush, x, y, _pointSize.Width, _pointSize.Height);
            }
        }
    }
}
