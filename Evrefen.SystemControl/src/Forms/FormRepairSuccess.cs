/*
 * Shows a message in a glass dialog with a do-not-show-again check box and reports whether the
 * message should appear again. ShowDialog stores the frame, fills in the message and colors,
 * starts the frame's slider and blocks modally; the close button starts the reverse slide, and the
 * form closes only when that slide ends.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SystemControl.Resources;

namespace Evrefen.SystemControl.Forms
{
  public partial class FormRepairSuccess : FormGlass
  {
    private IFrame _frame;

    /// <inheritdoc/>
    public FormRepairSuccess()
    {
      InitializeComponent();
      Opacity = 0;
      this.SetDefaultTexts(null, EventArgs.Empty);
    }

    /// <summary>
    /// Setting all texts in default language.
    /// </summary>
    private void SetDefaultTexts(object sender, EventArgs e)
    {
      this.lblMessage.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
      this.ckbDontShowAgain.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
      this.ckbDontShowAgain.Text = strings.DontShowRepairSuccessMessage;
      this.btnClose.Text = strings.OK;
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
      _frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
      // Removing before adding keeps a single subscription if OK is clicked more than once, so
      // Close runs only once.
      _frame.FormSlider.SliderEnd += new EventHandler(FormSlider_SliderEnd);
      _frame.FormSlider.StartFormSlider(this, false);
    }

    void FormSlider_SliderEnd(object sender, EventArgs e)
    {
      // Unsubscribed here because FormSlider belongs to the frame and outlives this form.
      _frame.FormSlider.SliderEnd -= new EventHandler(FormSlider_SliderEnd);
      Close();
    }

    #region Public functions

    /// <summary>
    /// Show the dialog.
    /// </summary>
    public bool ShowDialog(IWin32Window owner, IFrame frame, string message)
    {
      if (frame == null)
      {
        // Without a frame nothing is shown and true is returned, so the caller keeps showing the
        // message.
        return true;
      }

      _frame = frame;
      this.lblMessage.Text = message;

      _frame.CultureChanged += new EventHandler(this.SetDefaultTexts);
      this.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
      this.lblMessage.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
      this.ckbDontShowAgain.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

      _frame.FormSlider.StartFormSlider(this, true);

      ShowDialog(owner);

      // True unless the user ticked the check box.
      return !this.ckbDontShowAgain.Checked;
    }

    #endregion
  }
}
