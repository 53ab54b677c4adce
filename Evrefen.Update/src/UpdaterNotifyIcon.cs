using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Update
{
    /// <summary>
    /// Tray icon shown while the updater runs.
    /// </summary>
    internal class UpdaterNotifyIcon
    {
        private NotifyIcon _notifyIcon;

        internal void ShowNotifyIcon()
        {
            if (_notifyIcon == null)
            {
                _notifyIcon = new NotifyIcon();
                _notifyIcon.Icon = SystemIcons.Application;
                _notifyIcon.Text = Application.ProductName;
            }
            _notifyIcon.Visible = true;
        }

        internal void CloseNotifyIcon()
        {
            if (_notifyIcon != null)
            {
                _notifyIcon.Visible = false;
                _notifyIcon.Dispose();
                _notifyIcon = null;
            }
        }
    }
}
