/*
 * Shows a modal dialog that reports a reduction figure after a defrag, plus a restart note and a
 * "don't show again" checkbox. The three-argument ShowDialog stores the frame, writes the
 * reduction with two decimals into the message, hooks the frame's culture change so captions are
 * refreshed, starts a fade-in and then blocks in the modal loop. If frame is null it returns
 * without showing anything. The button fades the form out before closing it. Both the button and
 * FormClosing save the checkbox state, so closing by other means still records it.
 */
using System;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Controls.Forms;
using Evrefen.RegistryCleanUP.Resources;


namespace Evrefen.RegistryCleanUP.Forms
{
    internal class FormDefragSuccess : FormGlass
    {
        /// <summary>
        /// Set only by ShowDialog, so it stays null before that call; CheckCheckboxSetting tests it
        /// for this reason.
        /// </summary>
        private IFrame _frame;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox ckbDontShowAgain;
        private System.Windows.Forms.Label lblMessage;
        private Evrefen.Controls.GlassButton btnClose;
        private System.Windows.Forms.Label lblPCRestart;


        public FormDefragSuccess()
        {
            this.InitializeComponent();

            // The form starts fully transparent so that the frame's fader can bring it in.
            this.Opacity = 0;

            // Sets the localized captions now; the same handler is attached to CultureChanged
            // later to reapply them.
            this.SetDefaultTexts(null, EventArgs.Empty);
        }


        private void SetDefaultTexts(object sender, EventArgs e)
        {
            this.ckbDontShowAgain.Text = strings.DontShowDefragSuccessMessage;
            this.lblPCRestart.Text = strings.DefragPCRestartInfo;
            this.btnClose.Text = strings.OK;
        }


        private void CloseButton_Click(object sender, EventArgs e)
        {
            CheckCheckboxSetting();

            // Closing waits until the fade-out ends, when FormFader_FadingEnd calls Close.
            this._frame.FormFader.FadingEnd += FormFader_FadingEnd;
            this._frame.FormFader.StartFormFading(this, false);
        }


        private void FormFader_FadingEnd(object sender, EventArgs e)
        {
            this.Close();
        }


        public void ShowDialog(IWin32Window owner, IFrame frame, double totalReduction)
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Show success dialog ->");

            if (frame == null)
            {
                return;
            }

            // Set Frame
            this._frame = frame;

            // Write the result
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, $"reduction {totalReduction.ToString("N2")}");
            // "N2" gives two decimals with group separators, e.g. 1234.5 becomes "1,234.50" under
            // an en-US culture.
            this.lblMessage.Text = string.Format(strings.DefragSuccessMessage, totalReduction.ToString("N2"));

            this._frame.CultureChanged += SetDefaultTexts;
            // Show form
            this._frame.FormFader.StartFormFading(this, true);
            // The base ShowDialog blocks until the form closes, so the final trace runs only after
            // the dialog is gone.
            this.ShowDialog(owner);
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Show success dialog -");
        }


        private void FormDefragSuccess_FormClosing(object sender, FormClosingEventArgs e)
        {
            CheckCheckboxSetting();
        }


        private void CheckCheckboxSetting()
        {
            // Writes only when the box is checked, which always stores false; an unchecked box
            // leaves the setting as it was.
            if (this.ckbDontShowAgain.Checked && this._frame != null)
            {
                this._frame.UserSettings.ShowDefragSuccessMessage = !this.ckbDontShowAgain.Checked;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.ckbDontShowAgain = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnClose = new Evrefen.Controls.GlassButton();
            this.lblPCRestart = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ckbDontShowAgain
            // 
            this.ckbDontShowAgain.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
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
            this.lblMessage.Size = new System.Drawing.Size(316, 23);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Message";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.AnimateGlow = true;
            this.btnClose.CornerRadius = 2;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(253, 81);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "OK";
            this.btnClose.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // lblPCRestart
            // 
            this.lblPCRestart.AutoSize = true;
            this.lblPCRestart.ForeColor = System.Drawing.Color.White;
            this.lblPCRestart.Location = new System.Drawing.Point(10, 62);
            this.lblPCRestart.Name = "lblPCRestart";
            this.lblPCRestart.Size = new System.Drawing.Size(35, 13);
            this.lblPCRestart.TabIndex = 3;
            this.lblPCRestart.Text = "label1";
            // 
            // FormDefragSuccess
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(340, 116);
            this.Controls.Add(this.lblPCRestart);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.ckbDontShowAgain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDefragSuccess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "";
            this.FormClosing += new FormClosingEventHandler(this.FormDefragSuccess_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
