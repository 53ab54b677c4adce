using System;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls.Extenders;

namespace Evrefen.Controls.Ribbon
{
    /// <summary>
    /// Borderless window that shows a ToolTipExtender (image, bold title, text) below a ribbon element.
    /// </summary>
    public class FormRibbonToolTip : Form
    {
        private readonly Timer _closeTimer;
        private ToolTipExtender _extender;

        public FormRibbonToolTip()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = SystemColors.Info;
            Size = new Size(220, 60);
            _closeTimer = new Timer();
            _closeTimer.Tick += (s, e) => Hide();
        }

        protected override bool ShowWithoutActivation => true;

        public void Show(Control owner, Point location, ToolTipExtender extender)
        {
            _extender = extender;
            Location = location;
            _closeTimer.Stop();
            if (extender.Duration > 0)
            {
                _closeTimer.Interval = extender.Duration;
                _closeTimer.Start();
            }
            if (!Visible)
                Show(owner.FindForm());
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_extender == null)
                return;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            int left = 4;
            if (_extender.Image != null)
            {
                e.Graphics.DrawImage(_extender.Image, 4, 4, 16, 16);
                left = 24;
            }
            using (var bold = new Font(Font, FontStyle.Bold))
                e.Graphics.DrawString(_extender.ToolTipTitle ?? string.Empty, bold, SystemBrushes.InfoText, left, 4);
            e.Graphics.DrawString(_extender.ToolTipText ?? string.Empty, Font, SystemBrushes.InfoText, new RectangleF(left, 22, Width - left - 4, Height - 26));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _closeTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
