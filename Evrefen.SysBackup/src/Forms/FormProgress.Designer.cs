using Evrefen.Common;
using Evrefen.SysBackup.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls;

namespace Evrefen.SysBackup.Forms
{
    partial class FormProgress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GlassButton CancelProgressButton;
        private Label InfoTextLabel;
        private ProgressBar WaitProgressBar;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CancelProgressButton = new Evrefen.Controls.GlassButton();
            this.InfoTextLabel = new System.Windows.Forms.Label();
            this.WaitProgressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // CancelProgressButton
            // 
            this.CancelProgressButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelProgressButton.Location = new System.Drawing.Point(253, 81);
            this.CancelProgressButton.Name = "CancelButton";
            this.CancelProgressButton.Size = new System.Drawing.Size(75, 23);
            this.CancelProgressButton.TabIndex = 0;
            this.CancelProgressButton.Text = "Cancel";
            this.CancelProgressButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // InfoTextLabel
            // 
            this.InfoTextLabel.AutoSize = true;
            this.InfoTextLabel.ForeColor = System.Drawing.Color.White;
            this.InfoTextLabel.Location = new System.Drawing.Point(16, 32);
            this.InfoTextLabel.Name = "InfoTextLabel";
            this.InfoTextLabel.Size = new System.Drawing.Size(216, 13);
            this.InfoTextLabel.TabIndex = 1;
            this.InfoTextLabel.Text = "Please wait until the file analysing is finished.";
            // 
            // WaitProgressBar
            // 
            this.WaitProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WaitProgressBar.Location = new System.Drawing.Point(19, 55);
            this.WaitProgressBar.MarqueeAnimationSpeed = 20;
            this.WaitProgressBar.Name = "WaitProgressBar";
            this.WaitProgressBar.Size = new System.Drawing.Size(309, 16);
            this.WaitProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.WaitProgressBar.TabIndex = 2;
            // 
            // FormProgress
            // 
            this.TopMost = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 116);
            this.ColorScheme = Evrefen.Controls.Forms.Themes.ColorScheme.Gray;
            this.Controls.Add(this.WaitProgressBar);
            this.Controls.Add(this.InfoTextLabel);
            this.Controls.Add(this.CancelProgressButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Progress";
            this.Load += new System.EventHandler(this.FormProgress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
