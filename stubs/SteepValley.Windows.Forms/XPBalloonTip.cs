// Stand-in for SteepValley.Windows.Forms.XPBalloonTip: shows a balloon tooltip at a control
// (over the WinForms ToolTip in balloon mode); nothing is shown while Enabled is false.
using System.ComponentModel;
using System.Windows.Forms;

namespace SteepValley.Windows.Forms
{
    public class XPBalloonTip : Component
    {
        private readonly ToolTip _toolTip = new ToolTip { IsBalloon = true };

        public XPBalloonTip()
        {
            Enabled = true;
        }

        public XPBalloonTip(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public bool Enabled { get; set; }

        public void Show(Control control, string text)
        {
            Show(control, string.Empty, text, BalloonTipAPI.ToolTipIcon.None, 5);
        }

        /// <param name="timeout">Seconds the balloon stays open.</param>
        public void Show(Control control, string title, string text, BalloonTipAPI.ToolTipIcon icon)
        {
            Show(control, title, text, icon, 5);
        }

        public void Show(Control control, string title, string text, BalloonTipAPI.ToolTipIcon icon, int timeout)
        {
            if (!Enabled || control == null)
                return;
            _toolTip.ToolTipTitle = title ?? string.Empty;
            _toolTip.ToolTipIcon = (System.Windows.Forms.ToolTipIcon)(int)icon;
            _toolTip.Show(text ?? string.Empty, control, 0, control.Height, timeout * 1000);
        }

        public void Hide(Control control)
        {
            if (control != null)
                _toolTip.Hide(control);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
