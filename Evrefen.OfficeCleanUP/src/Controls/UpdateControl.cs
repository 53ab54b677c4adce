using System;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.OfficeCleanUP.Resources;
using Evrefen.Web.Service.Contracts;

namespace Evrefen.OfficeCleanUP.Controls
{
    /// <summary>
    /// Update page of the service tab: shows the running version, asks the web service for the
    /// current one and offers its download page when a newer version is online.
    /// </summary>
    public class UpdateControl : UserControl
    {
        private readonly Frame _frame;
        private ApplicationInfoResponse _applicationInfo;
        private Caption cptUpdate;
        private Label lblVersion;
        private Label lblResult;
        private GlassButton btnLookForUpdates;
        private LinkLabel lnkDownload;

        public UpdateControl(Frame frame)
        {
            _frame = frame;
            InitializeComponent();
            _frame.CultureChanged += SetDefaultTexts;
            // Must run after InitializeComponent, since it writes to the controls created there;
            // the handler ignores its arguments.
            SetDefaultTexts(null, null);
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptUpdate.Text = strings.Update;
            btnLookForUpdates.Text = strings.LookForUpdates;
            lnkDownload.Text = strings.UpdateItem;
            lblVersion.Text = string.Format(strings.Version, _frame.InternalProductVersion);
        }

        private async void btnLookForUpdates_Click(object sender, EventArgs e)
        {
            // Disabling blocks a second overlapping check while the await is pending; the link is
            // hidden so a result from an earlier check does not stay visible.
            btnLookForUpdates.Enabled = false;
            lnkDownload.Visible = false;
            _applicationInfo = await _frame.CheckForUpdates();
            // A null response means the check failed.
            if (_applicationInfo == null)
            {
                lblResult.Text = strings.UpdateCheckFailed;
            }
            else if (_frame.NewerVersionOnline(_applicationInfo))
            {
                lblResult.Text = strings.UpdateAvailable + ": " + string.Format(strings.Version, _applicationInfo.OnlineVersion);
                // The link appears only when the service sent a non-empty download URL.
                lnkDownload.Visible = !string.IsNullOrEmpty(_applicationInfo.DownloadUrl);
            }
            else
            {
                lblResult.Text = strings.NoUpdateAvailable;
            }
            btnLookForUpdates.Enabled = true;
        }

        private void lnkDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_applicationInfo != null)
            {
                Processing.LoadURLinBrowser(_applicationInfo.DownloadUrl);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The frame's event holds a reference to this control, so the handler must be
                // removed here or a later culture change would update a disposed control.
                _frame.CultureChanged -= SetDefaultTexts;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            cptUpdate = new Caption();
            lblVersion = new Label();
            lblResult = new Label();
            btnLookForUpdates = new GlassButton();
            lnkDownload = new LinkLabel();
            SuspendLayout();
            cptUpdate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cptUpdate.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            cptUpdate.Location = new Point(4, 5);
            cptUpdate.Name = "cptUpdate";
            cptUpdate.Size = new Size(710, 22);
            lblVersion.AutoSize = true;
            lblVersion.Location = new Point(16, 44);
            lblVersion.Name = "lblVersion";
            btnLookForUpdates.Location = new Point(16, 70);
            btnLookForUpdates.Name = "btnLookForUpdates";
            btnLookForUpdates.Size = new Size(160, 24);
            btnLookForUpdates.Click += btnLookForUpdates_Click;
            lblResult.Location = new Point(16, 104);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(680, 20);
            lnkDownload.AutoSize = true;
            lnkDownload.Location = new Point(16, 128);
            lnkDownload.Name = "lnkDownload";
            lnkDownload.Visible = false;
            lnkDownload.LinkClicked += lnkDownload_LinkClicked;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cptUpdate);
            Controls.Add(lblVersion);
            Controls.Add(btnLookForUpdates);
            Controls.Add(lblResult);
            Controls.Add(lnkDownload);
            Name = "UpdateControl";
            Size = new Size(718, 437);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
