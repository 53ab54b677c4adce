namespace Evrefen.OfficeCleanUP.Forms
{
    partial class FormStartMenu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && _frame != null)
                _frame.CultureChanged -= Frame_CultureChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ribbonGroup1 = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.rbbOpenOutlookImport = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOpenOutlookExport = new Evrefen.Controls.Ribbon.RibbonButton();
            this.rbbOpenRepairAssistant = new Evrefen.Controls.Ribbon.RibbonButton();
            this.btnClose = new Evrefen.Controls.Ribbon.RibbonButton();
            this.ribbonGroup1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonGroup1
            // 
            this.ribbonGroup1.Controls.Add(this.rbbOpenOutlookImport);
            this.ribbonGroup1.Controls.Add(this.rbbOpenOutlookExport);
            this.ribbonGroup1.Controls.Add(this.rbbOpenRepairAssistant);
            this.ribbonGroup1.Controls.Add(this.btnClose);
            this.ribbonGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonGroup1.Location = new System.Drawing.Point(0, 0);
            this.ribbonGroup1.Margin = new System.Windows.Forms.Padding(1);
            this.ribbonGroup1.Name = "ribbonGroup1";
            this.ribbonGroup1.Size = new System.Drawing.Size(181, 167);
            this.ribbonGroup1.TabIndex = 1;
            this.ribbonGroup1.TabStop = false;
            // 
            // rbbOpenOutlookImport
            // 
            this.rbbOpenOutlookImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbbOpenOutlookImport.Location = new System.Drawing.Point(2, 76);
            this.rbbOpenOutlookImport.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOpenOutlookImport.Name = "rbbOpenOutlookImport";
            this.rbbOpenOutlookImport.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOpenOutlookImport.Size = new System.Drawing.Size(177, 36);
            this.rbbOpenOutlookImport.TabIndex = 6;
            this.rbbOpenOutlookImport.Text = "Open Outlook Account import";
            this.rbbOpenOutlookImport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOpenOutlookImport.ToolTipExtender.ToolTipText = "Exit";
            this.rbbOpenOutlookImport.ToolTipExtender.ToolTipTitle = "Exit";
            this.rbbOpenOutlookImport.Click += new System.EventHandler(this.rbbOutlookImport_Click);
            // 
            // rbbOpenOutlookExport
            // 
            this.rbbOpenOutlookExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbbOpenOutlookExport.Location = new System.Drawing.Point(2, 39);
            this.rbbOpenOutlookExport.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOpenOutlookExport.Name = "rbbOpenOutlookExport";
            this.rbbOpenOutlookExport.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOpenOutlookExport.Size = new System.Drawing.Size(177, 36);
            this.rbbOpenOutlookExport.TabIndex = 5;
            this.rbbOpenOutlookExport.Text = "Open Outlook Account export";
            this.rbbOpenOutlookExport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOpenOutlookExport.ToolTipExtender.ToolTipText = "Exit";
            this.rbbOpenOutlookExport.ToolTipExtender.ToolTipTitle = "Exit";
            this.rbbOpenOutlookExport.Click += new System.EventHandler(this.rbbOpenOutlookExport_Click);
            // 
            // rbbOpenRepairAssistant
            // 
            this.rbbOpenRepairAssistant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbbOpenRepairAssistant.Location = new System.Drawing.Point(2, 2);
            this.rbbOpenRepairAssistant.Margin = new System.Windows.Forms.Padding(1);
            this.rbbOpenRepairAssistant.Name = "rbbOpenRepairAssistant";
            this.rbbOpenRepairAssistant.Padding = new System.Windows.Forms.Padding(2);
            this.rbbOpenRepairAssistant.Size = new System.Drawing.Size(177, 36);
            this.rbbOpenRepairAssistant.TabIndex = 4;
            this.rbbOpenRepairAssistant.Text = "Open Repair Wizard";
            this.rbbOpenRepairAssistant.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbbOpenRepairAssistant.ToolTipExtender.ToolTipText = "Open Repair Wizard";
            this.rbbOpenRepairAssistant.ToolTipExtender.ToolTipTitle = "Open Repair Wizard";
            this.rbbOpenRepairAssistant.Click += new System.EventHandler(this.rbbOpenRepairAssistant_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(2, 113);
            this.btnClose.Margin = new System.Windows.Forms.Padding(1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Padding = new System.Windows.Forms.Padding(2);
            this.btnClose.Size = new System.Drawing.Size(177, 36);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Exit";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClose.ToolTipExtender.ToolTipText = "Exit";
            this.btnClose.ToolTipExtender.ToolTipTitle = "Exit";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormStartMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(181, 167);
            this.Controls.Add(this.ribbonGroup1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStartMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "StartMenuForm";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormStartMenu_MouseMove);
            this.ribbonGroup1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Evrefen.Controls.Ribbon.RibbonGroup ribbonGroup1;
        private Evrefen.Controls.Ribbon.RibbonButton btnClose;
        private Evrefen.Controls.Ribbon.RibbonButton rbbOpenOutlookExport;
        private Evrefen.Controls.Ribbon.RibbonButton rbbOpenRepairAssistant;
        private Evrefen.Controls.Ribbon.RibbonButton rbbOpenOutlookImport;
    }
}
