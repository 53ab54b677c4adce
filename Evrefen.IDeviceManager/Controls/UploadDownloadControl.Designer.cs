using System.ComponentModel;
using System.Drawing;

namespace Evrefen.IDeviceManager.Controls
{
   partial class UploadDownloadControl
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private IContainer components = null;

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if(disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.StatusProgressBar = new System.Windows.Forms.ProgressBar();
         this.FileNameLabel = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // StatusProgressBar
         // 
         this.StatusProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.StatusProgressBar.Location = new System.Drawing.Point(10, 13);
         this.StatusProgressBar.Name = "StatusProgressBar";
         this.StatusProgressBar.Size = new System.Drawing.Size(714, 23);
         this.StatusProgressBar.TabIndex = 5;
         // 
         // FileNameLabel
         // 
         this.FileNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.FileNameLabel.AutoEllipsis = true;
         this.FileNameLabel.ForeColor = System.Drawing.Color.White;
         this.FileNameLabel.Location = new System.Drawing.Point(10, -1);
         this.FileNameLabel.Name = "FileNameLabel";
         this.FileNameLabel.Size = new System.Drawing.Size(714, 13);
         this.FileNameLabel.TabIndex = 4;
         this.FileNameLabel.Text = "File name";
         // 
         // UploadDownloadControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.StatusProgressBar);
         this.Controls.Add(this.FileNameLabel);
         this.DoubleBuffered = true;
         this.Name = "UploadDownloadControl";
         this.Size = new System.Drawing.Size(730, 40);
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.ProgressBar StatusProgressBar;
      private System.Windows.Forms.Label FileNameLabel;

   }
}
