using System;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceManager.DataTransfer;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// Sends files to the iManager app on the device over the local network (FileTransfer);
    /// each file counts against the upload limit.
    /// </summary>
    [Limitation]
    public class FileUploadControl : BaseUserControl
    {
        private readonly Label StatusLabel;
        private readonly Button UploadButton;

        public FileUploadControl(Frame frame)
            : base(frame)
        {
            StatusLabel = new Label { Name = "StatusLabel", Dock = DockStyle.Top, Height = 50 };
            UploadButton = new Button { Name = "UploadButton", Dock = DockStyle.Top, Height = 30, Text = Strings.UploadFile.FormatPlaceHolders(string.Empty) };
            UploadButton.Click += UploadButton_Click;
            Controls.Add(UploadButton);
            Controls.Add(StatusLabel);
            // The status is read on Load and again in the finally block after every upload
            // attempt.
            Load += (sender, e) => ShowStatus();
        }

        private void ShowStatus()
        {
            StatusLabel.Text = Frame.ShakeHandsEngine.IsConnected
                ? Strings.IManagerConnectedWith.FormatPlaceHolders(Frame.ShakeHandsEngine.AppInfo.MachineName)
                : Strings.IManagerNotConnected;
        }

        /// <summary>
        /// async void: every failure is caught here, because an exception escaping the handler
        /// would not reach a caller.
        /// </summary>
        private async void UploadButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Multiselect = true, Filter = Strings.IManagerUploadFileOpenFilter })
            {
                // The limit is checked once for the whole batch after the dialog closes, not file
                // by file.
                if (dialog.ShowDialog(this) != DialogResult.OK || IsLimitReached(LimitationType.Upload, GetType(), true))
                    return;
                try
                {
                    OnUploading(new EventArgs<string>(Strings.UploadFile.FormatPlaceHolders(null)));
                    var fileTransfer = new FileTransfer(Frame);
                    // One unit per selected file is counted, and only when SendFilesAsync reports
                    // success; a failed send counts nothing.
                    if (await fileTransfer.SendFilesAsync(dialog.FileNames))
                    {
                        foreach (var file in dialog.FileNames)
                            GetLimitProvider(LimitationType.Upload)?.Subtract(GetType());
                    }
                    else
                        MessageBox.Show(this, Strings.CouldNotUploadFile, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception ex)
                {
                    // Exceptions are only traced; the user sees no message for them.
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
                finally
                {
                    OnUploaded(new EventArgs<string>(null));
                    ShowStatus();
                }
            }
        }
    }
}
