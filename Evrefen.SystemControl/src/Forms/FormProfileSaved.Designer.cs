namespace Evrefen.SystemControl.Forms
{
    partial class FormProfileSaved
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
            this.MessageLabel = new System.Windows.Forms.Label();
            this.EditProfile = new Evrefen.Controls.GlassButton();
            this.CloseButton = new Evrefen.Controls.GlassButton();
            this.StartBackupButton = new Evrefen.Controls.GlassButton();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageLabel.ForeColor = System.Drawing.Color.White;
            this.MessageLabel.Location = new System.Drawing.Point(18, 42);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(308, 48);
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.Text = "The profile was successfully saved.";
            // 
            // EditProfile
            // 
            this.EditProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EditProfile.AnimateGlow = true;
            this.EditProfile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.EditProfile.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.EditProfile.Image = global::Evrefen.SystemControl.Properties.Resources.drive_scan_file_24;
            this.EditProfile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.EditProfile.Location = new System.Drawing.Point(21, 134);
            this.EditProfile.Name = "EditProfile";
            this.EditProfile.Size = new System.Drawing.Size(199, 35);
            this.EditProfile.TabIndex = 2;
            this.EditProfile.Text = "Edit next profile";
            this.EditProfile.Click += new System.EventHandler(this.EditProfile_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.AnimateGlow = true;
            this.CloseButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CloseButton.Location = new System.Drawing.Point(226, 134);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(100, 35);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // StartBackupButton
            // 
            this.StartBackupButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.StartBackupButton.AnimateGlow = true;
            this.StartBackupButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StartBackupButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartBackupButton.Image = global::Evrefen.SystemControl.Properties.Resources.drive_cd_24;
            this.StartBackupButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StartBackupButton.Location = new System.Drawing.Point(21, 93);
            this.StartBackupButton.Name = "StartBackupButton";
            this.StartBackupButton.Size = new System.Drawing.Size(305, 35);
            this.StartBackupButton.TabIndex = 1;
            this.StartBackupButton.Text = "Start backup";
            this.StartBackupButton.Click += new System.EventHandler(this.StartBackupButton_Click);
            // 
            // FormProfileSaved
            // 
            this.AcceptButton = this.StartBackupButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.EditProfile;
            this.ClientSize = new System.Drawing.Size(346, 182);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.EditProfile);
            this.Controls.Add(this.StartBackupButton);
            this.Controls.Add(this.MessageLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProfileSaved";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormProfileSaved";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label MessageLabel;
        private Evrefen.Controls.GlassButton StartBackupButton;
        private Evrefen.Controls.GlassButton EditProfile;
        private Evrefen.Controls.GlassButton CloseButton;
    }
}
