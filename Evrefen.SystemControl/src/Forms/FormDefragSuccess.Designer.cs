namespace Evrefen.SystemControl.Forms
{
    partial class FormDefragSuccess
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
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
            this.lblMessage.Size = new System.Drawing.Size(316, 23);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "Message";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(340, 116);
            this.Controls.Add(this.lblPCRestart);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.ckbDontShowAgain);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(340, 116);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(340, 116);
            this.Name = "FormDefragSuccess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDefragSuccess_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox ckbDontShowAgain;
        private System.Windows.Forms.Label lblMessage;
        private Evrefen.Controls.GlassButton btnClose;
        private System.Windows.Forms.Label lblPCRestart;
    }
}
