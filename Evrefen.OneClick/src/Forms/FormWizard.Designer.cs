namespace Evrefen.OneClick.Forms
{
    partial class FormWizard
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWizard));
            this.TasksLoginTimer = new System.Windows.Forms.Timer(this.components);
            this.WindowsRestorePointCheckbox = new System.Windows.Forms.CheckBox();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.divider1 = new Evrefen.Controls.Divider();
            this.AppNameLabel = new System.Windows.Forms.Label();
            this.CompleteProgress = new Evrefen.Controls.ChartControls.Pie.PieProgress();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.StartButton = new Evrefen.Controls.GlassButton();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.divider2 = new Evrefen.Controls.Divider();
            this.TasksListView = new Evrefen.OneClick.Controls.TaskServiceListControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // TasksLoginTimer
            // 
            this.TasksLoginTimer.Interval = 50;
            this.TasksLoginTimer.Tick += new System.EventHandler(this.PluginLoginTimer_Tick);
            // 
            // WindowsRestorePointCheckbox
            // 
            this.WindowsRestorePointCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WindowsRestorePointCheckbox.AutoSize = true;
            this.WindowsRestorePointCheckbox.Checked = true;
            this.WindowsRestorePointCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.WindowsRestorePointCheckbox.ForeColor = System.Drawing.Color.White;
            this.WindowsRestorePointCheckbox.Location = new System.Drawing.Point(132, 467);
            this.WindowsRestorePointCheckbox.Name = "WindowsRestorePointCheckbox";
            this.WindowsRestorePointCheckbox.Size = new System.Drawing.Size(179, 17);
            this.WindowsRestorePointCheckbox.TabIndex = 5;
            this.WindowsRestorePointCheckbox.Text = "WindowsRestorePointCheckbox";
            this.WindowsRestorePointCheckbox.UseVisualStyleBackColor = true;
            // 
            // divider1
            // 
            this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.divider1.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider1.Location = new System.Drawing.Point(15, 83);
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new System.Drawing.Size(3, 3);
            this.divider1.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider1.Size = new System.Drawing.Size(451, 10);
            this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider1.TabIndex = 8;
            // 
            // AppNameLabel
            // 
            this.AppNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AppNameLabel.AutoEllipsis = true;
            this.AppNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.AppNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AppNameLabel.ForeColor = System.Drawing.Color.White;
            this.AppNameLabel.Location = new System.Drawing.Point(73, 32);
            this.AppNameLabel.Name = "AppNameLabel";
            this.AppNameLabel.Size = new System.Drawing.Size(393, 28);
            this.AppNameLabel.TabIndex = 9;
            this.AppNameLabel.Text = "1-Click Optimizer";
            this.AppNameLabel.UseCompatibleTextRendering = true;
            // 
            // CompleteProgress
            // 
            this.CompleteProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CompleteProgress.AutoSizePie = true;
            this.CompleteProgress.FocusedItemStyle.EdgeBrightnessFactor = -0.3F;
            this.CompleteProgress.FocusedItemStyle.SurfaceAlphaTransparency = 1F;
            this.CompleteProgress.FocusedItemStyle.SurfaceBrightnessFactor = 0F;
            this.CompleteProgress.ItemStyle.EdgeBrightnessFactor = 0.6F;
            this.CompleteProgress.ItemStyle.SurfaceAlphaTransparency = 0.93F;
            this.CompleteProgress.ItemStyle.SurfaceBrightnessFactor = 0F;
            this.CompleteProgress.Location = new System.Drawing.Point(15, 467);
            this.CompleteProgress.Name = "CompleteProgress";
            this.CompleteProgress.ProgressPostText = "";
            this.CompleteProgress.ProgressPreText = null;
            this.CompleteProgress.Radius = 51.67949F;
            this.CompleteProgress.Rotation = 1.57F;
            this.CompleteProgress.ShowEdges = false;
            this.CompleteProgress.ShowText = false;
            this.CompleteProgress.ShowToolTips = false;
            this.CompleteProgress.Size = new System.Drawing.Size(111, 69);
            this.CompleteProgress.Style.AutoSizePie = true;
            this.CompleteProgress.Style.Inclination = 0.5235988F;
            this.CompleteProgress.Style.Radius = 51.67949F;
            this.CompleteProgress.Style.Rotation = 1.57F;
            this.CompleteProgress.Style.ShowEdges = false;
            this.CompleteProgress.Style.ShowToolTips = false;
            this.CompleteProgress.Style.TextDisplayMode = Evrefen.Controls.ChartControls.Pie.PieChart.TextDisplayTypes.FitOnly;
            this.CompleteProgress.Style.Thickness = 20F;
            this.CompleteProgress.TabIndex = 14;
            this.CompleteProgress.Thickness = 20F;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Evrefen.OneClick.Properties.Resources.wizard_48;
            this.pictureBox1.Location = new System.Drawing.Point(15, 32);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(52, 50);
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            // 
            // StartButton
            // 
            this.StartButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StartButton.AutoEllipsis = true;
            this.StartButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StartButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StartButton.Location = new System.Drawing.Point(132, 488);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(334, 48);
            this.StartButton.TabIndex = 4;
            this.StartButton.Text = "» Start »";
            this.StartButton.ToolTipText = "Starts the 1-Click optimizing";
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // StatusLabel
            // 
            this.StatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusLabel.ForeColor = System.Drawing.Color.White;
            this.StatusLabel.Location = new System.Drawing.Point(77, 63);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(389, 19);
            this.StatusLabel.TabIndex = 17;
            this.StatusLabel.Text = "The optimizing was not startet.";
            // 
            // divider2
            // 
            this.divider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.divider2.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider2.Location = new System.Drawing.Point(15, 451);
            this.divider2.Name = "divider2";
            this.divider2.PointColor = System.Drawing.Color.DarkGray;
            this.divider2.PointSize = new System.Drawing.Size(3, 3);
            this.divider2.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
            this.divider2.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider2.Size = new System.Drawing.Size(451, 10);
            this.divider2.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider2.TabIndex = 18;
            // 
            // TasksListView
            // 
            this.TasksListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TasksListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TasksListView.Location = new System.Drawing.Point(15, 99);
            this.TasksListView.Name = "TasksListView";
            this.TasksListView.Size = new System.Drawing.Size(451, 346);
            this.TasksListView.TabIndex = 6;
            // 
            // FormWizard
            // 
            this.AcceptButton = this.StartButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 550);
            this.ColorScheme = Evrefen.Controls.Forms.Themes.ColorScheme.Black;
            this.Controls.Add(this.divider2);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.CompleteProgress);
            this.Controls.Add(this.AppNameLabel);
            this.Controls.Add(this.divider1);
            this.Controls.Add(this.TasksListView);
            this.Controls.Add(this.WindowsRestorePointCheckbox);
            this.Controls.Add(this.StartButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWizard";
            this.ShowIconOnlyInTray = true;
            this.Text = "1-Click Optimizer";
            this.UseOpacityEffectAtMoving = false;
            this.Load += new System.EventHandler(this.FormWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Evrefen.Controls.GlassButton StartButton;
        private System.Windows.Forms.Timer TasksLoginTimer;
        private System.Windows.Forms.CheckBox WindowsRestorePointCheckbox;
        private System.Windows.Forms.ToolTip FormToolTip;
        private Evrefen.OneClick.Controls.TaskServiceListControl TasksListView;
        private Evrefen.Controls.Divider divider1;
        private System.Windows.Forms.Label AppNameLabel;
        private Evrefen.Controls.ChartControls.Pie.PieProgress CompleteProgress;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label StatusLabel;
        private Evrefen.Controls.Divider divider2;
    }
}
