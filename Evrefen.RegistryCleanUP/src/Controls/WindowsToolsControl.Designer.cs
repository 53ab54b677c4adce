namespace Evrefen.RegistryCleanUP.Controls
{
    partial class WindowsToolsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Evrefen.Controls.Caption cptWindowsTools;
        private System.Windows.Forms.Timer tmrStart;
        private Evrefen.Controls.BorderPanel borderPanel1;
        private System.Windows.Forms.ComboBox cboAvailableDrives;
        private System.Windows.Forms.CheckBox ckbStartOnNewBoot;
        private System.Windows.Forms.CheckBox ckbIntensivDiskPartitionCheck;
        private Evrefen.Controls.Divider divider1;
        private Evrefen.Controls.Divider divider4;
        private Evrefen.Controls.Divider divider3;
        private Evrefen.Controls.GlassButtonDesc btnDiskPartitionAnalysis;
        private Evrefen.Controls.GlassButtonDesc btnDiskDefrag;
        private Evrefen.Controls.GlassButtonDesc btnWindowsRestoreTool;
        private Evrefen.Controls.GlassButtonDesc btnWindowsCleanTool;
        private System.Windows.Forms.Label lblWindowsRestoreAppNotAvail;
        private System.Windows.Forms.Label lblDiskPartitionCheckNotAvail;
        private System.Windows.Forms.ProgressBar PartitionAnalysisProgress;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer(this.components);
            this.borderPanel1 = new Evrefen.Controls.BorderPanel();
            this.PartitionAnalysisProgress = new System.Windows.Forms.ProgressBar();
            this.lblDiskPartitionCheckNotAvail = new System.Windows.Forms.Label();
            this.btnWindowsRestoreTool = new Evrefen.Controls.GlassButtonDesc();
            this.btnWindowsCleanTool = new Evrefen.Controls.GlassButtonDesc();
            this.btnDiskDefrag = new Evrefen.Controls.GlassButtonDesc();
            this.lblWindowsRestoreAppNotAvail = new System.Windows.Forms.Label();
            this.btnDiskPartitionAnalysis = new Evrefen.Controls.GlassButtonDesc();
            this.divider4 = new Evrefen.Controls.Divider();
            this.divider3 = new Evrefen.Controls.Divider();
            this.cboAvailableDrives = new System.Windows.Forms.ComboBox();
            this.ckbStartOnNewBoot = new System.Windows.Forms.CheckBox();
            this.ckbIntensivDiskPartitionCheck = new System.Windows.Forms.CheckBox();
            this.divider1 = new Evrefen.Controls.Divider();
            this.cptWindowsTools = new Evrefen.Controls.Caption();
            this.borderPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // borderPanel1
            // 
            this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.borderPanel1.BottomBorderSize = 1;
            this.borderPanel1.Controls.Add(this.PartitionAnalysisProgress);
            this.borderPanel1.Controls.Add(this.lblDiskPartitionCheckNotAvail);
            this.borderPanel1.Controls.Add(this.btnWindowsRestoreTool);
            this.borderPanel1.Controls.Add(this.btnWindowsCleanTool);
            this.borderPanel1.Controls.Add(this.btnDiskDefrag);
            this.borderPanel1.Controls.Add(this.lblWindowsRestoreAppNotAvail);
            this.borderPanel1.Controls.Add(this.btnDiskPartitionAnalysis);
            this.borderPanel1.Controls.Add(this.divider4);
            this.borderPanel1.Controls.Add(this.divider3);
            this.borderPanel1.Controls.Add(this.cboAvailableDrives);
            this.borderPanel1.Controls.Add(this.ckbStartOnNewBoot);
            this.borderPanel1.Controls.Add(this.ckbIntensivDiskPartitionCheck);
            this.borderPanel1.Controls.Add(this.divider1);
            this.borderPanel1.LeftBorderSize = 1;
            this.borderPanel1.Location = new System.Drawing.Point(4, 28);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.RightBorderSize = 1;
            this.borderPanel1.Size = new System.Drawing.Size(708, 422);
            this.borderPanel1.TabIndex = 60;
            this.borderPanel1.TopBorderSize = 1;
            // 
            // PartitionAnalysisProgress
            // 
            this.PartitionAnalysisProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PartitionAnalysisProgress.Location = new System.Drawing.Point(245, 85);
            this.PartitionAnalysisProgress.MarqueeAnimationSpeed = 20;
            this.PartitionAnalysisProgress.Name = "PartitionAnalysisProgress";
            this.PartitionAnalysisProgress.Size = new System.Drawing.Size(450, 10);
            this.PartitionAnalysisProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.PartitionAnalysisProgress.TabIndex = 85;
            this.PartitionAnalysisProgress.Visible = false;
            // 
            // lblDiskPartitionCheckNotAvail
            // 
            this.lblDiskPartitionCheckNotAvail.ForeColor = System.Drawing.Color.Red;
            this.lblDiskPartitionCheckNotAvail.Location = new System.Drawing.Point(242, 5);
            this.lblDiskPartitionCheckNotAvail.Name = "lblDiskPartitionCheckNotAvail";
            this.lblDiskPartitionCheckNotAvail.Size = new System.Drawing.Size(366, 16);
            this.lblDiskPartitionCheckNotAvail.TabIndex = 84;
            this.lblDiskPartitionCheckNotAvail.Text = "The partition analysis is available only on Windows XP or later!";
            // 
            // btnWindowsRestoreTool
            // 
            this.btnWindowsRestoreTool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWindowsRestoreTool.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnWindowsRestoreTool.DescriptionForeColor = System.Drawing.Color.White;
            this.btnWindowsRestoreTool.DescriptionText = "This function starts the Windows Restore Application";
            this.btnWindowsRestoreTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWindowsRestoreTool.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.windows_restore_48;
            this.btnWindowsRestoreTool.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWindowsRestoreTool.Location = new System.Drawing.Point(10, 321);
            this.btnWindowsRestoreTool.Name = "btnWindowsRestoreTool";
            this.btnWindowsRestoreTool.Size = new System.Drawing.Size(685, 60);
            this.btnWindowsRestoreTool.TabIndex = 80;
            this.btnWindowsRestoreTool.Text = "Windows Restore Application";
            this.btnWindowsRestoreTool.TextTopDistance = 4F;
            this.btnWindowsRestoreTool.Click += new System.EventHandler(this.WindowsRestoreTool_Click);
            // 
            // btnWindowsCleanTool
            // 
            this.btnWindowsCleanTool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWindowsCleanTool.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnWindowsCleanTool.DescriptionForeColor = System.Drawing.Color.White;
            this.btnWindowsCleanTool.DescriptionText = "This function starts the Windows Disk Cleanup Tool";
            this.btnWindowsCleanTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWindowsCleanTool.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.drive_clean_48;
            this.btnWindowsCleanTool.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWindowsCleanTool.Location = new System.Drawing.Point(10, 221);
            this.btnWindowsCleanTool.Name = "btnWindowsCleanTool";
            this.btnWindowsCleanTool.Size = new System.Drawing.Size(685, 60);
            this.btnWindowsCleanTool.TabIndex = 81;
            this.btnWindowsCleanTool.Text = "Windows Disk Cleanup Tool";
            this.btnWindowsCleanTool.TextTopDistance = 4F;
            this.btnWindowsCleanTool.Click += new System.EventHandler(this.WindowsCleanTool_Click);
            // 
            // btnDiskDefrag
            // 
            this.btnDiskDefrag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiskDefrag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDiskDefrag.DescriptionForeColor = System.Drawing.Color.White;
            this.btnDiskDefrag.DescriptionText = "This function starts the standard Disk defragmentation";
            this.btnDiskDefrag.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDiskDefrag.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.drive_defrag_48;
            this.btnDiskDefrag.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDiskDefrag.Location = new System.Drawing.Point(10, 121);
            this.btnDiskDefrag.Name = "btnDiskDefrag";
            this.btnDiskDefrag.Size = new System.Drawing.Size(685, 60);
            this.btnDiskDefrag.TabIndex = 79;
            this.btnDiskDefrag.Text = "Disk defragmentation";
            this.btnDiskDefrag.TextTopDistance = 4F;
            this.btnDiskDefrag.Click += new System.EventHandler(this.DiskDefrag_Click);
            // 
            // lblWindowsRestoreAppNotAvail
            // 
            this.lblWindowsRestoreAppNotAvail.AutoSize = true;
            this.lblWindowsRestoreAppNotAvail.ForeColor = System.Drawing.Color.Red;
            this.lblWindowsRestoreAppNotAvail.Location = new System.Drawing.Point(7, 386);
            this.lblWindowsRestoreAppNotAvail.Name = "lblWindowsRestoreAppNotAvail";
            this.lblWindowsRestoreAppNotAvail.Size = new System.Drawing.Size(362, 13);
            this.lblWindowsRestoreAppNotAvail.TabIndex = 82;
            this.lblWindowsRestoreAppNotAvail.Text = "The Windows Restore Application is available only on Windows XP or later!";
            // 
            // btnDiskPartitionAnalysis
            // 
            this.btnDiskPartitionAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiskPartitionAnalysis.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDiskPartitionAnalysis.DescriptionForeColor = System.Drawing.Color.White;
            this.btnDiskPartitionAnalysis.DescriptionText = "This function starts the drive partition error analysis";
            this.btnDiskPartitionAnalysis.Enabled = false;
            this.btnDiskPartitionAnalysis.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDiskPartitionAnalysis.Image = global::Evrefen.RegistryCleanUP.Properties.Resources.drive_analyze_48;
            this.btnDiskPartitionAnalysis.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDiskPartitionAnalysis.Location = new System.Drawing.Point(245, 23);
            this.btnDiskPartitionAnalysis.Name = "btnDiskPartitionAnalysis";
            this.btnDiskPartitionAnalysis.Size = new System.Drawing.Size(450, 60);
            this.btnDiskPartitionAnalysis.TabIndex = 77;
            this.btnDiskPartitionAnalysis.Text = "Disk partition analysis";
            this.btnDiskPartitionAnalysis.TextTopDistance = 4F;
            this.btnDiskPartitionAnalysis.Click += new System.EventHandler(this.btnDiskPartitionAnalysis_Click);
            // 
            // divider4
            // 
            this.divider4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.divider4.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider4.Location = new System.Drawing.Point(7, 297);
            this.divider4.Name = "divider4";
            this.divider4.PointColor = System.Drawing.Color.DarkGray;
            this.divider4.PointSize = new System.Drawing.Size(3, 3);
            this.divider4.ShadowColor = System.Drawing.Color.WhiteSmoke;
            this.divider4.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider4.Size = new System.Drawing.Size(694, 10);
            this.divider4.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider4.TabIndex = 74;
            // 
            // divider3
            // 
            this.divider3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.divider3.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider3.Location = new System.Drawing.Point(7, 195);
            this.divider3.Name = "divider3";
            this.divider3.PointColor = System.Drawing.Color.DarkGray;
            this.divider3.PointSize = new System.Drawing.Size(3, 3);
            this.divider3.ShadowColor = System.Drawing.Color.WhiteSmoke;
            this.divider3.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider3.Size = new System.Drawing.Size(694, 10);
            this.divider3.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider3.TabIndex = 73;
            // 
            // cboAvailableDrives
            // 
            this.cboAvailableDrives.FormattingEnabled = true;
            this.cboAvailableDrives.Location = new System.Drawing.Point(10, 62);
            this.cboAvailableDrives.Name = "cboAvailableDrives";
            this.cboAvailableDrives.Size = new System.Drawing.Size(220, 21);
            this.cboAvailableDrives.TabIndex = 67;
            this.cboAvailableDrives.SelectedIndexChanged += new System.EventHandler(this.cboAvailableDrives_SelectedIndexChanged);
            // 
            // ckbStartOnNewBoot
            // 
            this.ckbStartOnNewBoot.AutoSize = true;
            this.ckbStartOnNewBoot.Location = new System.Drawing.Point(10, 33);
            this.ckbStartOnNewBoot.Name = "ckbStartOnNewBoot";
            this.ckbStartOnNewBoot.Size = new System.Drawing.Size(124, 17);
            this.ckbStartOnNewBoot.TabIndex = 66;
            this.ckbStartOnNewBoot.Text = "Start on next start-up";
            this.ckbStartOnNewBoot.UseVisualStyleBackColor = true;
            // 
            // ckbIntensivDiskPartitionCheck
            // 
            this.ckbIntensivDiskPartitionCheck.AutoSize = true;
            this.ckbIntensivDiskPartitionCheck.Location = new System.Drawing.Point(10, 7);
            this.ckbIntensivDiskPartitionCheck.Name = "ckbIntensivDiskPartitionCheck";
            this.ckbIntensivDiskPartitionCheck.Size = new System.Drawing.Size(186, 17);
            this.ckbIntensivDiskPartitionCheck.TabIndex = 65;
            this.ckbIntensivDiskPartitionCheck.Text = "Intensiv check (runtime > 2 hours)";
            this.ckbIntensivDiskPartitionCheck.UseVisualStyleBackColor = true;
            // 
            // divider1
            // 
            this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.divider1.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider1.Location = new System.Drawing.Point(5, 97);
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new System.Drawing.Size(3, 3);
            this.divider1.ShadowColor = System.Drawing.Color.WhiteSmoke;
            this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider1.Size = new System.Drawing.Size(694, 10);
            this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider1.TabIndex = 70;
            // 
            // cptWindowsTools
            // 
            this.cptWindowsTools.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cptWindowsTools.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptWindowsTools.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Standard;
            this.cptWindowsTools.Location = new System.Drawing.Point(4, 5);
            this.cptWindowsTools.Name = "cptWindowsTools";
            this.cptWindowsTools.Size = new System.Drawing.Size(708, 22);
            this.cptWindowsTools.TabIndex = 6;
            this.cptWindowsTools.Text = "Windows Tools";
            // 
            // WindowsToolsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.cptWindowsTools);
            this.Name = "WindowsToolsControl";
            this.Size = new System.Drawing.Size(718, 455);
            this.Load += new System.EventHandler(this.WindowsToolsControl_Load);
            this.borderPanel1.ResumeLayout(false);
            this.borderPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
