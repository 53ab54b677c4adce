using System;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Lima;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP.Controls
{
    /// <summary>
    /// Licence page that FormMain puts in front while the program is not licensed: shows the
    /// licence state and takes a licence key; Licensed is raised once the checker accepts it.
    /// </summary>
    public class LicenseControl : UserControl
    {
        private readonly IFrame _frame;
        private Caption cptLicense;
        private Label lblStatus;
        private Label lblLicenseKey;
        private TextBox txtLicenseKey;
        private GlassButton btnActivate;

        public event EventHandler Licensed;

        protected virtual void OnLicensed(EventArgs e)
        {
            if (Licensed != null)
            {
                Licensed(this, e);
            }
        }

        public LicenseControl(IFrame frame)
        {
            _frame = frame;
            InitializeComponent();
            // Culture changes re-run SetDefaultTexts; the direct call with nulls fills the texts
            // once now, since the handler ignores its arguments.
            _frame.CultureChanged += SetDefaultTexts;
            SetDefaultTexts(null, null);
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptLicense.Text = strings.LicenseHeader;
            lblLicenseKey.Text = strings.LicenseKey;
            btnActivate.Text = strings.Activate;
            // Re-read on every culture change. Only DemoOn shows the remaining period; every other
            // state shows the plain licence-required text.
            lblStatus.Text = _frame.LicenseChecker.LicenseStatus == LicenseStatus.DemoOn
                ? string.Format(strings.LicenseDemoDays, _frame.LicenseChecker.RemainingPeriod)
                : strings.LicenseRequired;
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Leading and trailing whitespace is trimmed before the key is checked.
            if (_frame.LicenseChecker.Validate(txtLicenseKey.Text.Trim()))
            {
                OnLicensed(EventArgs.Empty);
            }
            else
            {
                MessageBox.Show(this, strings.LicenseKeyInvalid, strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The frame's event holds a reference to this control, so it is detached here;
                // otherwise a culture change after disposal would still write texts into disposed
                // labels.
                _frame.CultureChanged -= SetDefaultTexts;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            cptLicense = new Caption();
            lblStatus = new Label();
            lblLicenseKey = new Label();
            txtLicenseKey = new TextBox();
            btnActivate = new GlassButton();
            SuspendLayout();
            cptLicense.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cptLicense.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            cptLicense.Location = new Point(4, 5);
            cptLicense.Name = "cptLicense";
            cptLicense.Size = new Size(710, 22);
            lblStatus.Location = new Point(16, 44);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(680, 40);
            lblLicenseKey.AutoSize = true;
            lblLicenseKey.Location = new Point(16, 98);
            lblLicenseKey.Name = "lblLicenseKey";
            txtLicenseKey.Location = new Point(16, 118);
            txtLicenseKey.Name = "txtLicenseKey";
            txtLicenseKey.Size = new Size(320, 20);
            btnActivate.Location = new Point(346, 116);
            btnActivate.Name = "btnActivate";
            btnActivate.Size = new Size(100, 24);
            btnActivate.Click += btnActivate_Click;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cptLicense);
            Controls.Add(lblStatus);
            Controls.Add(lblLicenseKey);
            Controls.Add(txtLicenseKey);
            Controls.Add(btnActivate);
            Name = "LicenseControl";
            Size = new Size(718, 437);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
