using System.Windows.Forms;

namespace Evrefen.Controls.Designers
{
    /// <summary>
    /// Design-time outline for RotationLabel.
    /// </summary>
    public class RotationLabelDesigner : BaseDesigner
    {
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);
            pe.Graphics.DrawRectangle(BorderPen, 0, 0, Control.Width - 1, Control.Height - 1);
        }
    }
}
