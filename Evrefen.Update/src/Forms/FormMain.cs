/*
 * Shows the update progress of a Controller and turns button clicks into events for it. The
 * Controller reports each step (connection, version found, download progress, save result) through
 * the internal methods, and each of them goes through OnFormThread, so controls are only touched
 * on the form's thread. Download and Install are enabled only once the matching step has been
 * reported, and the AutoDownload and AutoInstall flags click them at that point. The Close button
 * and closing the window both raise Exit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Update.Forms
{
    /// <summary>
    /// Updater window: shows the connection state and whether a newer version exists, and offers
    /// download, install, retry, the log file and close. The Controller calls in from its own
    /// thread, so every call is passed to the form's thread.
    /// </summary>
    internal class FormMain : Form
    {
        private readonly Controller _controller;
        private Label lblStatus;
        private ProgressBar progressBar;
        private Button btnDownload;
        private Button btnSetup;
        private Button btnReConnect;
        private Button btnLog;
        private Button btnClose;

        internal event ExitHandler Exit;
        internal event ReConnectHandler ReConnect;
        internal event StartDownloadHandler StartDownload;
        internal event StartSetupHandler StartSetup;
        internal event ShowLogFileHandler ShowLogFile;

        internal FormMain(Controller oController)
        {
            _controller = oController;
            InitializeComponent();
            Text = string.Format("Update {0} {1}", _controller.CalledProgramName, _controller.CalledProgramVersion);
        }

        /// <summary>
        /// Download and Retry disable themselves before raising their event, so a repeated click
        /// cannot start the step twice until a later report enables them again.
        /// </summary>
        private void InitializeComponent()
        {
            lblStatus = new Label { Location = new Point(12, 12), Size = new Size(360, 40), Text = "Connecting to the update server..." };
            progressBar = new ProgressBar { Location = new Point(12, 56), Size = new Size(360, 18) };
            btnDownload = new Button { Location = new Point(12, 84), Size = new Size(85, 23), Text = "Download", Enabled = false };
            btnSetup = new Button { Location = new Point(103, 84), Size = new Size(85, 23), Text = "Install", Enabled = false };
            btnReConnect = new Button { Location = new Point(194, 84), Size = new Size(85, 23), Text = "Retry", Enabled = false };
            btnLog = new Button { Location = new Point(12, 113), Size = new Size(85, 23), Text = "Log file" };
            btnClose = new Button { Location = new Point(287, 113), Size = new Size(85, 23), Text = "Close" };
            btnDownload.Click += (s, e) => { btnDownload.Enabled = false; StartDownload?.Invoke(); };
            btnSetup.Click += (s, e) => StartSetup?.Invoke();
            btnReConnect.Click += (s, e) => { btnReConnect.Enabled = false; ReConnect?.Invoke(); };
            btnLog.Click += (s, e) => ShowLogFile?.Invoke();
            btnClose.Click += (s, e) => Exit?.Invoke();
            FormClosed += (s, e) => Exit?.Invoke();
            ClientSize = new Size(384, 148);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.AddRange(new Control[] { lblStatus, progressBar, btnDownload, btnSetup, btnReConnect, btnLog, btnClose });
        }

        /// <summary>
        /// Calls after disposal are dropped; from another thread BeginInvoke queues the call
        /// without waiting, so the Controller's thread never blocks on the form.
        /// </summary>
        private void OnFormThread(MethodInvoker method)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(method);
            else
                method();
        }

        internal void Connected(bool connected)
        {
            OnFormThread(() =>
            {
                lblStatus.Text = connected ? "Connected, looking for a newer version..." : "No connection to the update server.";
                btnReConnect.Enabled = !connected;
            });
        }

        internal void NewerVersionYes()
        {
            OnFormThread(() =>
            {
                lblStatus.Text = string.Format("Version {0} is available ({1} bytes).", _controller.OnlineFileVersion, _controller.DownloadFileSize);
                btnDownload.Enabled = true;
                if (_controller.AutoDownload)
                    btnDownload.PerformClick();
            });
        }

        internal void NewerVersionNo()
        {
            OnFormThread(() => lblStatus.Text = "No newer version is available.");
        }

        internal void DownloadProgess(int bytesRead, int totalBytes)
        {
            OnFormThread(() =>
            {
                // Maximum grows to bytesRead when needed, since a Value above Maximum throws; with
                // totalBytes 0 and bytesRead 500 both become 500.
                progressBar.Maximum = Math.Max(totalBytes, bytesRead);
                progressBar.Value = bytesRead;
            });
        }

        internal void SaveSuccessfully()
        {
            OnFormThread(() =>
            {
                lblStatus.Text = string.Format("Saved {0} in {1}.", _controller.DownloadFileName, _controller.SavePath);
                btnSetup.Enabled = true;
                if (_controller.AutoInstall)
                    btnSetup.PerformClick();
            });
        }

        internal void SaveError()
        {
            OnFormThread(() =>
            {
                lblStatus.Text = string.Format("{0} could not be saved in {1}.", _controller.DownloadFileName, _controller.SavePath);
                btnDownload.Enabled = true;
            });
        }
    }
}
