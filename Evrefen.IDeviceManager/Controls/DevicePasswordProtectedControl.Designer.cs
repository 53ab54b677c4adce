using Evrefen.Controls;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
    partial class DevicePasswordProtectedControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.PasswordProtectedPicturebox = new System.Windows.Forms.PictureBox();
            this.borderPanel1 = new BorderPanel();
            this.NextButton = new GlassButton();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordProtectedPicturebox)).BeginInit();
            this.borderPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PasswordProtectedPicturebox
            // 
            this.PasswordProtectedPicturebox.BackColor = System.Drawing.Color.Transparent;
            this.PasswordProtectedPicturebox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PasswordProtectedPicturebox.Image = global::Evrefen.IDeviceManager.Properties.Resources.iphone_white_password_protection_en;
            this.PasswordProtectedPicturebox.Location = new System.Drawing.Point(0, 0);
            this.PasswordProtectedPicturebox.Name = "PasswordProtectedPicturebox";
            this.PasswordProtectedPicturebox.Size = new System.Drawing.Size(479, 458);
            this.PasswordProtectedPicturebox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PasswordProtectedPicturebox.TabIndex = 1;
            this.PasswordProtectedPicturebox.TabStop = false;
            // 
            // borderPanel1
            // 
            this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.borderPanel1.BackColor = System.Drawing.Color.Transparent;
            this.borderPanel1.BottomBorderSize = 1;
            this.borderPanel1.Controls.Add(this.splitContainer1);
            this.borderPanel1.LeftBorderSize = 1;
            this.borderPanel1.Location = new System.Drawing.Point(5, 5);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.RightBorderSize = 1;
            this.borderPanel1.Size = new System.Drawing.Size(729, 460);
            this.borderPanel1.TabIndex = 3;
            this.borderPanel1.TopBorderSize = 1;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.BackColor = System.Drawing.Color.Green;
            this.NextButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.InnerBorderColor = System.Drawing.Color.DimGray;
            this.NextButton.Location = new System.Drawing.Point(16, 403);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(213, 45);
            this.NextButton.TabIndex = 55;
            this.NextButton.Text = "» Done && Next »";
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescriptionLabel.Location = new System.Drawing.Point(1, 8);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(243, 392);
            this.DescriptionLabel.TabIndex = 54;
            this.DescriptionLabel.Text = "Please have a look on the device and unlook it. After them confirm the connection" +
    " request with click on \"Trust\".";
            this.DescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(1, 1);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.PasswordProtectedPicturebox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.NextButton);
            this.splitContainer1.Panel2.Controls.Add(this.DescriptionLabel);
            this.splitContainer1.Size = new System.Drawing.Size(727, 458);
            this.splitContainer1.SplitterDistance = 479;
            this.splitContainer1.TabIndex = 56;
            // 
            // DevicePasswordProtectedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Name = "DevicePasswordProtectedControl";
            this.Size = new System.Drawing.Size(739, 535);
            this.Load += new System.EventHandler(this.DevicePasswordProtectedControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PasswordProtectedPicturebox)).EndInit();
            this.borderPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox PasswordProtectedPicturebox;
        private BorderPanel borderPanel1;
        private System.Windows.Forms.Label DescriptionLabel;
        private GlassButton NextButton;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
