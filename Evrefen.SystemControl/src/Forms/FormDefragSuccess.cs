/*
 * Shows a success message after defragmentation, slides the form in and out through the frame's
 * form slider, and can turn the message off in the frame's user settings. The three-argument
 * ShowDialog must be the entry point, because it stores the frame that the close button, slider
 * handler and checkbox logic all use.
 */
using System;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.SystemControl.Forms
{
    internal partial class FormDefragSuccess : FormGlass
    {
        private IFrame _frame;

        public FormDefragSuccess()
        {
            InitializeComponent();
            Opacity = 0;
            SetDefaultTexts(null, EventArgs.Empty);
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            ckbDontShowAgain.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            ckbDontShowAgain.Text = SystemControl.Resources.strings.DontShowDefragSuccessMessage;
            lblMessage.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            lblPCRestart.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            lblPCRestart.Text = Evrefen.SystemControl.Resources.strings.DefragPCRestartInfo;
            btnClose.Text = Evrefen.SystemControl.Resources.strings.OK;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            CheckCheckboxSetting();
            // Removing the handler before adding it keeps at most one subscription, even if OK is
            // clicked again during the slide-out.
            _frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
            _frame.FormSlider.SliderEnd += new EventHandler(FormSlider_SliderEnd);
            _frame.FormSlider.StartFormSlider(this, false);
        }

        private void FormSlider_SliderEnd(object sender, EventArgs e)
        {
            _frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
            Close();
        }


        public void ShowDialog(IWin32Window owner, IFrame frame, double totalReduction)
        {
            // Without a frame the dialog is not shown at all.
            if (frame == null)
                return;
            _frame = frame;
            // N2 uses two decimals and the current culture's separators; for example, 1234.5
            // becomes 1,234.50 under en-US.
            this.lblMessage.Text = String.Format(SystemControl.Resources.strings.DefragSuccessMessage, totalReduction.ToString("N2"));
            _frame.CultureChanged += new EventHandler(SetDefaultTexts);
            _frame.FormSlider.StartFormSlider(this, true);
            ShowDialog(owner);
        }

        private void FormDefragSuccess_FormClosing(object sender, FormClosingEventArgs e)
        {
            CheckCheckboxSetting();
        }

        private void CheckCheckboxSetting()
        {
            // Writes only when the box is checked, and always writes false. It runs from both the
            // OK click and FormClosing, which repeats the same write.
            if (ckbDontShowAgain.Checked && _frame != null)
                _frame.UserSettings.ShowDefragSuccess = !ckbDontShowAgain.Checked;
        }
    }
}
