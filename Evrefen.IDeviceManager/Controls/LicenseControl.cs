using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceManager.Resources;
using Evrefen.Lima;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// Shows the licence status and takes a Pro-Edition key: the key is checked by the licence
    /// checker (Evrefen.Lima) and then validated online; LicenseValid is raised once it holds.
    /// </summary>
    public class LicenseControl : UserControl
    {
        private readonly Frame _frame;
        private readonly Label _statusLabel;
        private readonly TextBox _keyTextBox;
        private readonly Button _activateButton;

        public event EventHandler LicenseValid;

        public LicenseControl(Frame frame)
        {
            _frame = frame ?? throw new ArgumentNullException(nameof(frame));
            _statusLabel = new Label { Name = "StatusLabel", Dock = DockStyle.Top, Height = 50, TextAlign = ContentAlignment.MiddleLeft };
            _keyTextBox = new TextBox { Name = "LicenseKeyTextBox", Dock = DockStyle.Top };
            _activateButton = new Button { Name = "ActivateButton", Dock = DockStyle.Top, Height = 30 };
            _activateButton.Click += ActivateButton_Click;
            Controls.Add(_activateButton);
            Controls.Add(_keyTextBox);
            Controls.Add(_statusLabel);
            BackColor = Color.White;
            SetCultureTexts();
        }

        /// <summary>
        /// Also called after activation to refresh the status; only LicenseStatus.Signed counts as
        /// activated.
        /// </summary>
        public void SetCultureTexts()
        {
            _activateButton.Text = Strings.ActivateLicense;
            _statusLabel.Text = _frame.LicenseChecker.LicenseStatus == LicenseStatus.Signed
                ? Strings.LicenseIsActivated
                : Strings.YourLicenseDescription;
        }

        private async void ActivateButton_Click(object sender, EventArgs e)
        {
            string key = _keyTextBox.Text.Trim();
            // The key is checked locally first; the online validation runs only for a key that
            // passes Validate.
            if (key.IsNullOrTrimmedEmpty() || !_frame.LicenseChecker.Validate(key))
            {
                MessageBox.Show(this, Strings.InvalidLicenseKey, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                var result = await _frame.ProEdition.ValidateLicenseAsync(ignoreStat: true);
                // Item1 false means the online check rejected the key; its stored information is
                // deleted so it is not kept.
                if (!result.Item1)
                {
                    _frame.LicenseChecker.DeleteInformation();
                    MessageBox.Show(this, Strings.ERROR_LicenseCannotBeActivated, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Order matters: the key is saved before the limit providers are reset, so the new
                // limits apply before the texts refresh and LicenseValid is raised.
                _frame.LicenseChecker.SaveInformation();
                _frame.ResetLimitProviders();
                SetCultureTexts();
                LicenseValid?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // The web validation could not be reached: the key is not kept.
                Trace.WriteLine(null, TraceLevel.Warning, ex);
                _frame.LicenseChecker.DeleteInformation();
                MessageBox.Show(this, Strings.ERROR_LicenseCannotBeActivatedConnectionFailed, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
