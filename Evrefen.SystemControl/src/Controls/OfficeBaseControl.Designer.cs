namespace Evrefen.SystemControl.Controls
{
    partial class OfficeBaseControl
    {
        private System.ComponentModel.IContainer components;
        private Evrefen.Controls.Caption cptApplication;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cptApplication = new Evrefen.Controls.Caption();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // cptApplication
            // 
            this.cptApplication.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cptApplication.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptApplication.HeaderStyle = default(Evrefen.Controls.CaptionHeaderStyle);
            this.cptApplication.Location = new System.Drawing.Point(4, 5);
            this.cptApplication.Name = "cptApplication";
            this.cptApplication.Size = new System.Drawing.Size(710, 22);
            this.cptApplication.TabIndex = 7;
            this.cptApplication.Text = "Microsoft Office Applikation";
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolTip1.IsBalloon = true;
            // 
            // OfficeBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cptApplication);
            this.Name = "OfficeBaseControl";
            this.Size = new System.Drawing.Size(718, 437);
            this.ResumeLayout(false);
        }
    }
}
