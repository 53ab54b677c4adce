using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// Panel with a separately sized and coloured border on each side. AllBorderSize_Same /
    /// AllBorderColors_Same make the other sides follow the top border.
    /// </summary>
    [ToolboxItem(true)]
    public class BorderPanel : Panel
    {
        private int _top, _bottom, _left, _right;
        private Color _topColor = Color.Gray, _bottomColor = Color.Gray, _leftColor = Color.Gray, _rightColor = Color.Gray;
        private bool _allSizeSame, _allColorsSame;

        public BorderPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [DefaultValue(0)] public int TopBorderSize { get { return _top; } set { _top = value; Changed(); } }
        [DefaultValue(0)] public int BottomBorderSize { get { return _allSizeSame ? _top : _bottom; } set { _bottom = value; Changed(); } }
        [DefaultValue(0)] public int LeftBorderSize { get { return _allSizeSame ? _top : _left; } set { _left = value; Changed(); } }
        [DefaultValue(0)] public int RightBorderSize { get { return _allSizeSame ? _top : _right; } set { _right = value; Changed(); } }

        public Color TopBorderColor { get { return _topColor; } set { _topColor = value; Invalidate(); } }
        public Color BottomBorderColor { get { return _allColorsSame ? _topColor : _bottomColor; } set { _bottomColor = value; Invalidate(); } }
        public Color LeftBorderColor { get { return _allColorsSame ? _topColor : _leftColor; } set { _leftColor = value; Invalidate(); } }
        public Color RightBorderColor { get { return _allColorsSame ? _topColor : _rightColor; } set { _rightColor = value; Invalidate(); } }

        [DefaultValue(false)]
        public bool AllBorderSize_Same { get { return _allSizeSame; } set { _allSizeSame = value; Changed(); } }

        [DefaultValue(false)]
        public bool AllBorderColors_Same { get { return _allColorsSame; } set { _allColorsSame = value; Invalidate(); } }

        private void Changed()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Fill(e.Graphics, TopBorderColor, 0, 0, Width, TopBorderSize);
            Fill(e.Graphics, BottomBorderColor, 0, Height - BottomBorderSize, Width, BottomBorderSize);
            Fill(e.Graphics, LeftBorderColor, 0, 0, LeftBorderSize, Height);
            Fill(e.Graphics, RightBorderColor, Width - RightBorderSize, 0, RightBorderSize, Height);
        }

        private static void Fill(Graphics g, Color color, int x, int y, int w, int h)
        {
            if (w <= 0 || h <= 0)
                return;
            using (var brush = new SolidBrush(color))
                g.FillRectangle(brush, x, y, w, h);
        }
    }
}
