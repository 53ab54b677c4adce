namespace Evrefen.SystemControl.Controls
{
    using System;
    using System.Windows.Forms;

    using Evrefen.Common;
    using Evrefen.SystemControl.Resources;
    using Evrefen.Web.Service.Contracts;

    /// <summary>
    /// Update check: asks the update web service (Frame.CheckForUpdates) and shows whether a newer version
    /// is online, with its download address.
    /// </summary>
    public class UpdateControl : BaseControl
    {
        private readonly Frame _frame;
        private Label lblHeader;
        private Label lblCurrentVersion;
        private Label lblResult;
        private Button btnCheckForUpdate;
        private LinkLabel lnkDownload;

        public UpdateControl(Frame frame)
            : base(frame)
        {
            // _frame must be set before SetDefaultTexts, which reads the product version from it.
            _frame = frame;
            InitializeComponent();
            Frame.CultureChanged += SetDefaultTexts;
            SetDefaultTexts(null, EventArgs.Empty);
        }

        public Label ResultLabel
        {
            get { return lblResult; }
        }

        /// <summary>Asks the web service and shows the answer; returns the online data (null when the call failed).</summary>
        public ApplicationInfoResponse CheckForUpdate()
        {
            Cursor = Cursors.WaitCursor;
            // The link is hidden before each check, so a link from an earlier answer never shows
            // next to a failed check.
            lnkDownload.Visible = false;
            try
            {
                var applicationInfo = _frame.CheckForUpdates(false);
                // A missing answer and an answer that carries an ErrorReason both count as failed.
                // That answer is still returned to the caller.
                if (applicationInfo == null || !string.IsNullOrEmpty(applicationInfo.ErrorReason))
                {
                    lblResult.Text = strings.UpdateCheckFailed;
                }
                else if (_frame.NewerVersionOnline(applicationInfo))
                {
                    // LastUpdate is set only when the service really answered, with or without a
                    // newer version.
                    _frame.CurrentDataVersion.LastUpdate = DateTime.Today;
                    lblResult.Text = string.Format(strings.UpdateNewVersion, applicationInfo.OnlineVersion);
                    lnkDownload.Text = applicationInfo.DownloadUrl;
                    // The link is shown only when the service gave a download address.
                    lnkDownload.Visible = !string.IsNullOrEmpty(applicationInfo.DownloadUrl);
                }
                else
                {
                    _frame.CurrentDataVersion.LastUpdate = DateTime.Today;
                    lblResult.Text = strings.UpdateNoNewVersion;
                }
                return applicationInfo;
            }
            finally
            {
                // The cursor is reset even when CheckForUpdates throws; the exception still
                // reaches the caller.
                Cursor = Cursors.Default;
            }
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            lblHeader.Text = strings.Update;
            lblCurrentVersion.Text = string.Format(strings.CurrentVersion, _frame.InternalProductVersion);
            btnCheckForUpdate.Text = strings.LookForUpdates;
        }

        private void InitializeComponent()
        {
            lblHeader = new Label { Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(690, 24), Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold) };
            lblCurrentVersion = new Label { Location = new System.Drawing.Point(10, 44), Size = new System.Drawing.Size(690, 24) };
            btnCheckForUpdate = new Button { Name = "btnCheckForUpdate", Location = new System.Drawing.Point(10, 74), Size = new System.Drawing.Size(250, 30) };
            lblResult = new Label { Name = "lblResult", Location = new System.Drawing.Point(10, 114), Size = new System.Drawing.Size(690, 24) };
            lnkDownload = new LinkLabel { Location = new System.Drawing.Point(10, 144), Size = new System.Drawing.Size(690, 24), Visible = false };
            btnCheckForUpdate.Click += (sender, e) => CheckForUpdate();
            lnkDownload.LinkClicked += (sender, e) => Processing.LoadURLinBrowser(lnkDownload.Text);
            Controls.AddRange(new Control[] { lblHeader, lblCurrentVersion, btnCheckForUpdate, lblResult, lnkDownload });
            Name = "UpdateControl";
        }
    }
}
