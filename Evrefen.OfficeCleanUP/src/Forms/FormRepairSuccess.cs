/*
 * Shows a success message that slides in through the frame's form slider and reports whether the
 * user still wants to see it. ShowDialog stores the frame, sets the text, subscribes to culture
 * changes and blocks until the form closes. The close button starts the slide-out, and the
 * slider's end event closes the form. The form starts at zero opacity, so it only becomes visible
 * through the slider.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP.Forms
{
    /// <summary>
    /// Success message with an option to stop showing it again.
    /// </summary>
    public class FormRepairSuccess : FormGlass
    {
        private IFrame _frame;
        private System.ComponentModel.IContainer components;

        public FormRepairSuccess()
        {
            InitializeComponent();
            Opacity = 0.0;
            // Sets texts in the constructor so the dialog is usable before the frame is known.
            SetDefaultTexts(null, EventArgs.Empty);
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            ckbDontShowAgain.Text = strings.DontShowRepairSuccessMessage;
            btnClose.Text = strings.OK;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Closing waits for the slide-out animation, so _frame must have been set by
            // ShowDialog first.
            _frame.FormSlider.SliderEnd -= this.FormSlider_SliderEnd;
            // The handler is removed before it is added, so clicking twice before the slide ends
            // still leaves one subscription.
            _frame.FormSlider.SliderEnd += this.FormSlider_SliderEnd;
            _frame.FormSlider.StartFormSlider(this, false);
        }

        private void FormSlider_SliderEnd(object sender, EventArgs e)
        {
            // The handler is detached before closing, so a later slide on the shared slider does
            // not call back into this form.
            _frame.FormSlider.SliderEnd -= this.FormSlider_SliderEnd;
            Close();
        }

        public bool ShowDialog(IWin32Window owner, IFrame frame, String message)
        {
            // Without a frame nothing is shown, and true keeps the message enabled.
            if (frame == null)
            {
                return true;
            }
            _frame = frame;
            lblMessage.Text = message;
            _frame.CultureChanged += this.SetDefaultTexts;
            _frame.FormSlider.StartFormSlider(this, true);
            // This blocks until the form is closed, so the check box is read only after the user
            // has answered.
            ShowDialog(owner);
            // True means show this message next time; false once the user ticks the box.
            return !ckbDontShowAgain.Checked;
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ckbDontShowAgain = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnClose = new Evrefen.Controls.GlassButton();
            this.SuspendLayout();
            // 
            // ckbDontShowAgain
            // 
            this.ckbDontShowAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbDontShowAgain.AutoSize = true;
            this.ckbDontShowAgain.ForeColor = System.Drawing.Color.White;
            this.ckbDontShowAgain.Location = new System.Drawing.Point(12, 84);
            this.ckbDontShowAgain.Name = "ckbDontShowAgain";
            this.ckbDontShowAgain.Size = new System.Drawing.Size(115, 17);
            this.ckbDontShowAgain.TabIndex = 0;
            this.ckbDontShowAgain.Text = "Do not show again";
            this.ckbDontShowAgain.UseVisualStyleBackColor = true;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Location = new System.Drawing.Point(12, 32);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(316, 46);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Message";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AnimateGlow = true;
            this.btnClose.CornerRadius = 2;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(253, 81);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "OK";
            this.btnClose.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // FormRepairSuccess
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(340, 116);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.ckbDontShowAgain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRepairSuccess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox ckbDontShowAgain;
        private System.Windows.Forms.Label lblMessage;
        private GlassButton btnClose;
    }
}
