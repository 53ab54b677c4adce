using System.ComponentModel;
using System.Windows.Forms;

namespace Evrefen.IDeviceManager.Controls
{
   partial class VersionsHistory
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
         this.WhatsNewTextBox = new RichTextBox();
         this.SuspendLayout();
         // 
         // WhatsNewTextBox
         // 
         this.WhatsNewTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
         this.WhatsNewTextBox.AutoWordSelection = true;
         this.WhatsNewTextBox.Location = new System.Drawing.Point(3, 3);
         this.WhatsNewTextBox.Name = "WhatsNewTextBox";
         this.WhatsNewTextBox.ReadOnly = true;
         this.WhatsNewTextBox.Size = new System.Drawing.Size(538, 442);
         this.WhatsNewTextBox.TabIndex = 2;            
         // 
         // VersionHistory
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.WhatsNewTextBox);
         this.Name = "VersionHistory";
         this.Size = new System.Drawing.Size(544, 448);
         this.Load += new System.EventHandler(this.VersionHistory_Load);
         this.ResumeLayout(false);

      }

      #endregion

      private RichTextBox WhatsNewTextBox;




   }
}
