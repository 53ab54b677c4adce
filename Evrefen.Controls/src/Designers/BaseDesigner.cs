using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

namespace Evrefen.Controls.Designers
{
    /// <summary>
    /// Design-time base of the library's control designers: gives them a dashed outline pen so
    /// controls without a visible border can still be seen on the design surface.
    /// </summary>
    public class BaseDesigner : ControlDesigner
    {
        private Pen _borderPen;

        protected Pen BorderPen
        {
            get { return _borderPen ?? (_borderPen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash }); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _borderPen != null)
                _borderPen.Dispose();
            base.Dispose(disposing);
        }
    }
}
