using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls.Helper
{
    /// <summary>
    /// Small drawing helpers shared by the controls: rectangles that never get a negative size
    /// (GDI+ throws on those) and the first non-transparent back colour up the parent chain.
    /// </summary>
    internal static class CtrlHelper
    {
        public static Rectangle CheckedRectangle(int x, int y, int width, int height)
        {
            return new Rectangle(x, y, width < 0 ? 0 : width, height < 0 ? 0 : height);
        }

        public static RectangleF CheckedRectangleF(float x, float y, float width, float height)
        {
            return new RectangleF(x, y, width < 0 ? 0 : width, height < 0 ? 0 : height);
        }

        public static Color GetNonTransparentBackColor(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (c.BackColor.A == 255)
                    return c.BackColor;
            return SystemColors.Control;
        }
    }
}
