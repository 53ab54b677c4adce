namespace Evrefen.RegistryCleanUP.Controls
{
    partial class WizardControl
    {
        private System.ComponentModel.IContainer components;

        private Evrefen.Controls.Caption cptRegistryWizard;
        private System.Windows.Forms.Label lblWizardDescription;
        private Evrefen.Controls.BorderPanel pnlAction;
        private Evrefen.Controls.GlassButton btnStartWizard;
        private Evrefen.Controls.Caption cptAction;
        private System.Windows.Forms.Timer tmrStart;
        private Evrefen.Controls.BorderPanel borderPanel1;
        private Evrefen.Controls.Ribbon.RibbonButton btnRegistryAnalysis;
        private Evrefen.Controls.Ribbon.RibbonButton btnWindowsRestart;
        private Evrefen.Controls.Ribbon.RibbonButton btnDefragmentation;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ProgressBar pgbProgress;
        private System.Windows.Forms.Label lblStatus;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardControl));
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.btnDefragmentation = new Evrefen.Controls.Ribbon.RibbonButton();
            this.lblWizardDescription = new System.Windows.Forms.Label();
            this.btnRegistryAnalysis = new Evrefen.Controls.Ribbon.RibbonButton();
            this.btnWindowsRestart = new Evrefen.Controls.Ribbon.RibbonButton();
            this.pgbProgress = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlAction = new Evrefen.Controls.BorderPanel();
            this.btnStartWizard = new Evrefen.Controls.GlassButton();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cptAction = new Evrefen.Controls.Caption();
            this.cptRegistryWizard = new Evrefen.Controls.Caption();
            this.borderPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // borderPanel1
            // 
            this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.borderPanel1.BottomBorderSize = 1;
            this.borderPanel1.Controls.Add(this.btnDefragmentation);
            this.borderPanel1.Controls.Add(this.lblWizardDescription);
            this.borderPanel1.Controls.Add(this.btnRegistryAnalysis);
            this.borderPanel1.Controls.Add(this.btnWindowsRestart);
            this.borderPanel1.Controls.Add(this.pgbProgress);
            this.borderPanel1.Controls.Add(this.pictureBox1);
            this.borderPanel1.LeftBorderSize = 1;
            this.borderPanel1.Location = new System.Drawing.Point(4, 28);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.RightBorderSize = 1;
            this.borderPanel1.Size = new System.Drawing.Size(708, 288);
            this.borderPanel1.TabIndex = 60;
            this.borderPanel1.TopBorderSize = 1;
            // 
            // btnDefragmentation
            // 
            this.btnDefragmentation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDefragmentation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDefragmentation.ForeColor = System.Drawing.Color.DimGray;
            this.btnDefragmentation.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.Break_32;
            this.btnDefragmentation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDefragmentation.Location = new System.Drawing.Point(10, 129);
            this.btnDefragmentation.Margin = new System.Windows.Forms.Padding(1);
            this.btnDefragmentation.Name = "btnDefragmentation";
            this.btnDefragmentation.Padding = new System.Windows.Forms.Padding(2);
            this.btnDefragmentation.Size = new System.Drawing.Size(371, 57);
            this.btnDefragmentation.TabIndex = 62;
            this.btnDefragmentation.Text = "Registry Defragmentation";
            this.btnDefragmentation.IsPressed = true;
            this.btnDefragmentation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnDefragmentation.ToolTipExtender.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.Break_32;
            this.btnDefragmentation.ToolTipExtender.ToolTipText = "Registry Defragmentation";
            this.btnDefragmentation.ToolTipExtender.ToolTipTitle = "Registry Defragmentation";
            this.btnDefragmentation.Click += new System.EventHandler(this.btnDefragmentation_Click);
            // 
            // lblWizardDescription
            // 
            this.lblWizardDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWizardDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblWizardDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWizardDescription.Location = new System.Drawing.Point(7, 7);
            this.lblWizardDescription.Name = "lblWizardDescription";
            this.lblWizardDescription.Size = new System.Drawing.Size(698, 40);
            this.lblWizardDescription.TabIndex = 9;
            this.lblWizardDescription.Text = resources.GetString("lblWizardDescription.Text");
            // 
            // btnRegistryAnalysis
            // 
            this.btnRegistryAnalysis.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRegistryAnalysis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRegistryAnalysis.ForeColor = System.Drawing.Color.DimGray;
            this.btnRegistryAnalysis.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.Break_32;
            this.btnRegistryAnalysis.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRegistryAnalysis.Location = new System.Drawing.Point(10, 58);
            this.btnRegistryAnalysis.Margin = new System.Windows.Forms.Padding(1);
            this.btnRegistryAnalysis.Name = "btnRegistryAnalysis";
            this.btnRegistryAnalysis.Padding = new System.Windows.Forms.Padding(2);
            this.btnRegistryAnalysis.Size = new System.Drawing.Size(371, 57);
            this.btnRegistryAnalysis.TabIndex = 61;
            this.btnRegistryAnalysis.Text = "Registry Analysis, Cleaning && Reparatur";
            this.btnRegistryAnalysis.IsPressed = true;
            this.btnRegistryAnalysis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnRegistryAnalysis.ToolTipExtender.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.Break_32;
            this.btnRegistryAnalysis.ToolTipExtender.ToolTipText = "Registry Analysis, Cleaning && Reparatur";
            this.btnRegistryAnalysis.ToolTipExtender.ToolTipTitle = "Registry Analysis, Cleaning && Reparatur";
            this.btnRegistryAnalysis.Click += new System.EventHandler(this.btnRegistryAnalysis_Click);
            // 
            // btnWindowsRestart
            // 
            this.btnWindowsRestart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnWindowsRestart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWindowsRestart.ForeColor = System.Drawing.Color.DimGray;
            this.btnWindowsRestart.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.Stop_32;
            this.btnWindowsRestart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWindowsRestart.Location = new System.Drawing.Point(10, 202);
            this.btnWindowsRestart.Margin = new System.Windows.Forms.Padding(1);
            this.btnWindowsRestart.Name = "btnWindowsRestart";
            this.btnWindowsRestart.Padding = new System.Windows.Forms.Padding(2);
            this.btnWindowsRestart.Size = new System.Drawing.Size(371, 57);
            this.btnWindowsRestart.TabIndex = 63;
            this.btnWindowsRestart.Text = "Windows restart after Defragmentation";
            this.btnWindowsRestart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnWindowsRestart.ToolTipExtender.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.Stop_32;
            this.btnWindowsRestart.ToolTipExtender.ToolTipText = "Windows restart after Defragmentation";
            this.btnWindowsRestart.ToolTipExtender.ToolTipTitle = "Windows restart after Defragmentation";
            this.btnWindowsRestart.Click += new System.EventHandler(this.btnWindowsRestart_Click);
            // 
            // pgbProgress
            // 
            this.pgbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgbProgress.Location = new System.Drawing.Point(10, 262);
            this.pgbProgress.Name = "pgbProgress";
            this.pgbProgress.Size = new System.Drawing.Size(685, 23);
            this.pgbProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pgbProgress.TabIndex = 73;
            this.pgbProgress.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.WizardBackground;
            this.pictureBox1.Location = new System.Drawing.Point(422, 45);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(283, 214);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 72;
            this.pictureBox1.TabStop = false;
            // 
            // pnlAction
            // 
            this.pnlAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAction.BottomBorderSize = 1;
            this.pnlAction.Controls.Add(this.btnStartWizard);
            this.pnlAction.Controls.Add(this.lblStatus);
            this.pnlAction.LeftBorderSize = 1;
            this.pnlAction.Location = new System.Drawing.Point(4, 344);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.RightBorderSize = 1;
            this.pnlAction.Size = new System.Drawing.Size(708, 88);
            this.pnlAction.TabIndex = 58;
            this.pnlAction.TopBorderSize = 1;
            // 
            // btnStartWizard
            // 
            this.btnStartWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartWizard.AnimateGlow = true;
            this.btnStartWizard.CornerRadius = 2;
            this.btnStartWizard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStartWizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartWizard.Location = new System.Drawing.Point(11, 21);
            this.btnStartWizard.Name = "btnStartWizard";
            this.btnStartWizard.Size = new System.Drawing.Size(684, 55);
            this.btnStartWizard.TabIndex = 55;
            this.btnStartWizard.Tag = "";
            this.btnStartWizard.Text = "» Start Wizard »";
            this.btnStartWizard.UseCompatibleTextRendering = true;
            this.btnStartWizard.Click += new System.EventHandler(this.btnStartWizard_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.Location = new System.Drawing.Point(8, 3);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(687, 16);
            this.lblStatus.TabIndex = 56;
            this.lblStatus.Text = "Wizard not started!";
            // 
            // cptAction
            // 
            this.cptAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cptAction.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptAction.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Normal;
            this.cptAction.Location = new System.Drawing.Point(4, 321);
            this.cptAction.Name = "cptAction";
            this.cptAction.Size = new System.Drawing.Size(708, 22);
            this.cptAction.TabIndex = 57;
            this.cptAction.Text = "Actions";
            // 
            // cptRegistryWizard
            // 
            this.cptRegistryWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cptRegistryWizard.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptRegistryWizard.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Normal;
            this.cptRegistryWizard.Location = new System.Drawing.Point(4, 5);
            this.cptRegistryWizard.Name = "cptRegistryWizard";
            this.cptRegistryWizard.Size = new System.Drawing.Size(708, 22);
            this.cptRegistryWizard.TabIndex = 6;
            this.cptRegistryWizard.Text = "Cleaning wizard";
            // 
            // WizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.pnlAction);
            this.Controls.Add(this.cptAction);
            this.Controls.Add(this.cptRegistryWizard);
            this.Name = "WizardControl";
            this.Size = new System.Drawing.Size(718, 437);
            this.borderPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlAction.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
