/*
 * Outlines a LineChart while it is edited in the designer. Initialize captures the typed control
 * once, and each adornment paint draws BorderPen around the control's current size.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Evrefen.Controls.ChartControls;
using Evrefen.Controls.ChartControls.Bar;
using Evrefen.Controls.ChartControls.Line;
using Evrefen.Controls.ChartControls.Pie;
using Evrefen.Controls.Designers;

namespace Evrefen.Controls.ChartControls.Designers
{
    public class LineChartDesigner : BaseDesigner
    {
        private LineChart _control;

        #region IDesigner

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            // Valid only after base.Initialize has set Control; any component other than a
            // LineChart makes the cast throw.
            _control = (LineChart)Control;
        }

        #endregion

        protected override void OnPaintAdornments(PaintEventArgs e)
        {
            base.OnPaintAdornments(e);

            // For an 80 by 40 chart this draws from (0,0) to (79,39), keeping all four edges
            // inside the control.
            e.Graphics.DrawRectangle(BorderPen, 0, 0, _control.Width - 1, _control.Height - 1);

        }

    }
}
