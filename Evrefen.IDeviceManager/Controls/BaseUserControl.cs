using System;
using System.Windows.Forms;
using Evrefen.IDeviceLib;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The base of the device views: DependencyLessUserControl's events, limits and list helpers
    /// plus the device's file transfers.
    /// </summary>
    public partial class BaseUserControl : DependencyLessUserControl, IBaseUserControl
    {
        public BaseUserControl()
        {
        }

        public BaseUserControl(Frame frame, params ListType[] listTypes)
            : base(frame, listTypes)
        {
        }

        public virtual void SetFileView(View view)
        {
        }

        protected virtual void DownloadFinished(TransferResult result)
        {
            OnDownloaded(EventArgs.Empty);
        }

        protected virtual void DownloadForSendAttatchedEmailFinished(TransferResult result)
        {
        }

        // Hooks for the views that follow changes of the device's file system.
        protected virtual void IDevice_CreatedFile(object sender, EventArgs e) { }

        protected virtual void IDevice_CreatedDirectory(object sender, EventArgs e) { }

        protected virtual void IDevice_DeletedDirectory(object sender, EventArgs e) { }

        protected virtual void IDevice_RenamedFileOrDirectory(object sender, System.IO.RenamedEventArgs e) { }
    }
}
