namespace Evrefen.IPhoneExplorer.Controls
{
    partial class AudioPlayerSmallControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.VolumeLabel = new System.Windows.Forms.Label();
            this.VolumeTrackBar = new System.Windows.Forms.TrackBar();
            this.StopButton = new Evrefen.Controls.GlassButton();
            this.PauseButton = new Evrefen.Controls.GlassButton();
            this.PlayButton = new Evrefen.Controls.GlassButton();
            this.MuteAllCheckbox = new System.Windows.Forms.CheckBox();
            this.NotSupportedFileFormatPanel = new System.Windows.Forms.Panel();
            this.NotSupportedFileFormatLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeTrackBar)).BeginInit();
            this.NotSupportedFileFormatPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // VolumeLabel
            // 
            this.VolumeLabel.AutoSize = true;
            this.VolumeLabel.ForeColor = System.Drawing.Color.Black;
            this.VolumeLabel.Location = new System.Drawing.Point(152, 9);
            this.VolumeLabel.Name = "VolumeLabel";
            this.VolumeLabel.Size = new System.Drawing.Size(42, 13);
            this.VolumeLabel.TabIndex = 31;
            this.VolumeLabel.Text = "Volume";
            // 
            // VolumeTrackBar
            // 
            this.VolumeTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VolumeTrackBar.AutoSize = false;
            this.VolumeTrackBar.Enabled = false;
            this.VolumeTrackBar.LargeChange = 100;
            this.VolumeTrackBar.Location = new System.Drawing.Point(211, 3);
            this.VolumeTrackBar.Maximum = 1000;
            this.VolumeTrackBar.Name = "VolumeTrackBar";
            this.VolumeTrackBar.Size = new System.Drawing.Size(170, 26);
            this.VolumeTrackBar.SmallChange = 10;
            this.VolumeTrackBar.TabIndex = 30;
            this.VolumeTrackBar.TickFrequency = 100;
            this.VolumeTrackBar.Scroll += new System.EventHandler(this.VolumeTrackBar_Scroll);
            // 
            // StopButton
            // 
            this.StopButton.CornerRadius = 4;
            this.StopButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StopButton.Enabled = false;
            this.StopButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StopButton.Location = new System.Drawing.Point(7, 8);
            this.StopButton.Name = "StopButton";
            this.StopButton.ShowFocusBorder = true;
            this.StopButton.ShowSpecialSymbol = true;
            this.StopButton.Size = new System.Drawing.Size(39, 39);
            this.StopButton.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.Stop;
            this.StopButton.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.StopButton.TabIndex = 33;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // PauseButton
            // 
            this.PauseButton.CornerRadius = 4;
            this.PauseButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PauseButton.Enabled = false;
            this.PauseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PauseButton.Location = new System.Drawing.Point(99, 8);
            this.PauseButton.Name = "PauseButton";
            this.PauseButton.ShowFocusBorder = true;
            this.PauseButton.ShowSpecialSymbol = true;
            this.PauseButton.Size = new System.Drawing.Size(39, 39);
            this.PauseButton.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.Pause;
            this.PauseButton.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.PauseButton.TabIndex = 34;
            this.PauseButton.Click += new System.EventHandler(this.PauseButton_Click);
            // 
            // PlayButton
            // 
            this.PlayButton.CornerRadius = 4;
            this.PlayButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PlayButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PlayButton.Location = new System.Drawing.Point(53, 8);
            this.PlayButton.Name = "PlayButton";
            this.PlayButton.ShowFocusBorder = true;
            this.PlayButton.ShowSpecialSymbol = true;
            this.PlayButton.Size = new System.Drawing.Size(39, 39);
            this.PlayButton.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.PlayButton.TabIndex = 32;
            this.PlayButton.Click += new System.EventHandler(this.PlayButton_Click);
            // 
            // MuteAllCheckbox
            // 
            this.MuteAllCheckbox.AutoSize = true;
            this.MuteAllCheckbox.Location = new System.Drawing.Point(155, 30);
            this.MuteAllCheckbox.Name = "MuteAllCheckbox";
            this.MuteAllCheckbox.Size = new System.Drawing.Size(50, 17);
            this.MuteAllCheckbox.TabIndex = 35;
            this.MuteAllCheckbox.Text = "Mute";
            this.MuteAllCheckbox.UseVisualStyleBackColor = true;
            this.MuteAllCheckbox.CheckedChanged += new System.EventHandler(this.MuteAllCheckbox_CheckedChanged);
            // 
            // NotSupportedFileFormatPanel
            // 
            this.NotSupportedFileFormatPanel.BackColor = System.Drawing.Color.Tomato;
            this.NotSupportedFileFormatPanel.Controls.Add(this.NotSupportedFileFormatLabel);
            this.NotSupportedFileFormatPanel.Location = new System.Drawing.Point(6, 15);
            this.NotSupportedFileFormatPanel.Name = "NotSupportedFileFormatPanel";
            this.NotSupportedFileFormatPanel.Size = new System.Drawing.Size(243, 27);
            this.NotSupportedFileFormatPanel.TabIndex = 38;
            this.NotSupportedFileFormatPanel.Visible = false;
            // 
            // NotSupportedFileFormatLabel
            // 
            this.NotSupportedFileFormatLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NotSupportedFileFormatLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NotSupportedFileFormatLabel.Location = new System.Drawing.Point(0, 5);
            this.NotSupportedFileFormatLabel.Name = "NotSupportedFileFormatLabel";
            this.NotSupportedFileFormatLabel.Size = new System.Drawing.Size(240, 17);
            this.NotSupportedFileFormatLabel.TabIndex = 0;
            this.NotSupportedFileFormatLabel.Text = "Can not play audio format";
            this.NotSupportedFileFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ListViewItemToolTip.SetToolTip(this.NotSupportedFileFormatLabel, "Supported formats are MP3 and WAV.");
            // 
            // AudioPlayerSmallControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NotSupportedFileFormatPanel);
            this.Controls.Add(this.MuteAllCheckbox);
            this.Controls.Add(this.VolumeLabel);
            this.Controls.Add(this.VolumeTrackBar);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.PauseButton);
            this.Controls.Add(this.PlayButton);
            this.Name = "AudioPlayerSmallControl";
            this.Size = new System.Drawing.Size(384, 56);
            ((System.ComponentModel.ISupportInitialize)(this.VolumeTrackBar)).EndInit();
            this.NotSupportedFileFormatPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label VolumeLabel;
        private System.Windows.Forms.TrackBar VolumeTrackBar;
        private Evrefen.Controls.GlassButton StopButton;
        private Evrefen.Controls.GlassButton PauseButton;
        private Evrefen.Controls.GlassButton PlayButton;
        private System.Windows.Forms.CheckBox MuteAllCheckbox;
        private System.Windows.Forms.Panel NotSupportedFileFormatPanel;
        private System.Windows.Forms.Label NotSupportedFileFormatLabel;
    }
}
