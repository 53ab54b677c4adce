using Evrefen.Controls;
namespace Evrefen.IPhoneExplorer.Controls
{
    partial class AudioPlayerControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BassLabel = new System.Windows.Forms.Label();
            this.TrebleLabel = new System.Windows.Forms.Label();
            this.VolumeLabel = new System.Windows.Forms.Label();
            this.TrebleTrackBar = new System.Windows.Forms.TrackBar();
            this.BassTrackBar = new System.Windows.Forms.TrackBar();
            this.VolumeTrackBar = new System.Windows.Forms.TrackBar();
            this.StopButton = new Evrefen.Controls.GlassButton();
            this.PauseButton = new Evrefen.Controls.GlassButton();
            this.PlayButton = new Evrefen.Controls.GlassButton();
            this.MuteAllCheckbox = new System.Windows.Forms.CheckBox();
            this.NotSupportedFileFormatPanel = new System.Windows.Forms.Panel();
            this.NotSupportedFileFormatLabel = new System.Windows.Forms.Label();
            this.CuttingRangeBar = new Evrefen.Controls.RangeBar();
            this.CuttingLabel = new System.Windows.Forms.Label();
            this.CutFromTextBox = new System.Windows.Forms.MaskedTextBox();
            this.CutToTextBox = new System.Windows.Forms.MaskedTextBox();
            this.OnlyMaxCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.TrebleTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BassTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeTrackBar)).BeginInit();
            this.NotSupportedFileFormatPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BassLabel
            // 
            this.BassLabel.AutoSize = true;
            this.BassLabel.ForeColor = System.Drawing.Color.White;
            this.BassLabel.Location = new System.Drawing.Point(6, 177);
            this.BassLabel.Name = "BassLabel";
            this.BassLabel.Size = new System.Drawing.Size(30, 13);
            this.BassLabel.TabIndex = 33;
            this.BassLabel.Text = "Bass";
            this.BassLabel.Visible = false;
            // 
            // TrebleLabel
            // 
            this.TrebleLabel.AutoSize = true;
            this.TrebleLabel.ForeColor = System.Drawing.Color.White;
            this.TrebleLabel.Location = new System.Drawing.Point(6, 130);
            this.TrebleLabel.Name = "TrebleLabel";
            this.TrebleLabel.Size = new System.Drawing.Size(37, 13);
            this.TrebleLabel.TabIndex = 32;
            this.TrebleLabel.Text = "Treble";
            this.TrebleLabel.Visible = false;
            // 
            // VolumeLabel
            // 
            this.VolumeLabel.AutoSize = true;
            this.VolumeLabel.ForeColor = System.Drawing.Color.White;
            this.VolumeLabel.Location = new System.Drawing.Point(6, 50);
            this.VolumeLabel.Name = "VolumeLabel";
            this.VolumeLabel.Size = new System.Drawing.Size(42, 13);
            this.VolumeLabel.TabIndex = 26;
            this.VolumeLabel.Text = "Volume";
            // 
            // TrebleTrackBar
            // 
            this.TrebleTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TrebleTrackBar.AutoSize = false;
            this.TrebleTrackBar.Enabled = false;
            this.TrebleTrackBar.LargeChange = 100;
            this.TrebleTrackBar.Location = new System.Drawing.Point(9, 188);
            this.TrebleTrackBar.Maximum = 1000;
            this.TrebleTrackBar.Name = "TrebleTrackBar";
            this.TrebleTrackBar.Size = new System.Drawing.Size(197, 40);
            this.TrebleTrackBar.SmallChange = 10;
            this.TrebleTrackBar.TabIndex = 31;
            this.TrebleTrackBar.TickFrequency = 100;
            this.TrebleTrackBar.Visible = false;
            this.TrebleTrackBar.Scroll += new System.EventHandler(this.BassTrackBar_Scroll);
            // 
            // BassTrackBar
            // 
            this.BassTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BassTrackBar.AutoSize = false;
            this.BassTrackBar.Enabled = false;
            this.BassTrackBar.LargeChange = 100;
            this.BassTrackBar.Location = new System.Drawing.Point(9, 142);
            this.BassTrackBar.Maximum = 1000;
            this.BassTrackBar.Name = "BassTrackBar";
            this.BassTrackBar.Size = new System.Drawing.Size(197, 35);
            this.BassTrackBar.SmallChange = 10;
            this.BassTrackBar.TabIndex = 30;
            this.BassTrackBar.TickFrequency = 100;
            this.BassTrackBar.Visible = false;
            this.BassTrackBar.Scroll += new System.EventHandler(this.TrebleTrackBar_Scroll);
            // 
            // VolumeTrackBar
            // 
            this.VolumeTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VolumeTrackBar.AutoSize = false;
            this.VolumeTrackBar.Enabled = false;
            this.VolumeTrackBar.LargeChange = 100;
            this.VolumeTrackBar.Location = new System.Drawing.Point(0, 62);
            this.VolumeTrackBar.Maximum = 1000;
            this.VolumeTrackBar.Name = "VolumeTrackBar";
            this.VolumeTrackBar.Size = new System.Drawing.Size(209, 36);
            this.VolumeTrackBar.SmallChange = 10;
            this.VolumeTrackBar.TabIndex = 25;
            this.VolumeTrackBar.TickFrequency = 100;
            this.VolumeTrackBar.Scroll += new System.EventHandler(this.VolumeTrackBar_Scroll);
            // 
            // StopButton
            // 
            this.StopButton.CornerRadius = 4;
            this.StopButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StopButton.Enabled = false;
            this.StopButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StopButton.Location = new System.Drawing.Point(8, 5);
            this.StopButton.Name = "StopButton";
            this.StopButton.ShowFocusBorder = true;
            this.StopButton.ShowSpecialSymbol = true;
            this.StopButton.Size = new System.Drawing.Size(39, 39);
            this.StopButton.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.MediaStop;
            this.StopButton.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.StopButton.TabIndex = 28;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // PauseButton
            // 
            this.PauseButton.CornerRadius = 4;
            this.PauseButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PauseButton.Enabled = false;
            this.PauseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PauseButton.Location = new System.Drawing.Point(100, 5);
            this.PauseButton.Name = "PauseButton";
            this.PauseButton.ShowFocusBorder = true;
            this.PauseButton.ShowSpecialSymbol = true;
            this.PauseButton.Size = new System.Drawing.Size(39, 39);
            this.PauseButton.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.MediaPause;
            this.PauseButton.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.PauseButton.TabIndex = 29;
            this.PauseButton.Click += new System.EventHandler(this.PauseButton_Click);
            // 
            // PlayButton
            // 
            this.PlayButton.CornerRadius = 4;
            this.PlayButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PlayButton.Enabled = false;
            this.PlayButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PlayButton.Location = new System.Drawing.Point(54, 5);
            this.PlayButton.Name = "PlayButton";
            this.PlayButton.ShowFocusBorder = true;
            this.PlayButton.ShowSpecialSymbol = true;
            this.PlayButton.Size = new System.Drawing.Size(39, 39);
            this.PlayButton.SpecialSymbolColor = System.Drawing.Color.WhiteSmoke;
            this.PlayButton.TabIndex = 27;
            this.PlayButton.Click += new System.EventHandler(this.PlayButton_Click);
            // 
            // MuteAllCheckbox
            // 
            this.MuteAllCheckbox.AutoSize = true;
            this.MuteAllCheckbox.ForeColor = System.Drawing.Color.White;
            this.MuteAllCheckbox.Location = new System.Drawing.Point(152, 18);
            this.MuteAllCheckbox.Name = "MuteAllCheckbox";
            this.MuteAllCheckbox.Size = new System.Drawing.Size(50, 17);
            this.MuteAllCheckbox.TabIndex = 36;
            this.MuteAllCheckbox.Text = "Mute";
            this.MuteAllCheckbox.UseVisualStyleBackColor = true;
            this.MuteAllCheckbox.CheckedChanged += new System.EventHandler(this.MuteAllCheckbox_CheckedChanged);
            // 
            // NotSupportedFileFormatPanel
            // 
            this.NotSupportedFileFormatPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NotSupportedFileFormatPanel.BackColor = System.Drawing.Color.Tomato;
            this.NotSupportedFileFormatPanel.Controls.Add(this.NotSupportedFileFormatLabel);
            this.NotSupportedFileFormatPanel.Location = new System.Drawing.Point(7, 2);
            this.NotSupportedFileFormatPanel.Name = "NotSupportedFileFormatPanel";
            this.NotSupportedFileFormatPanel.Size = new System.Drawing.Size(197, 44);
            this.NotSupportedFileFormatPanel.TabIndex = 37;
            this.NotSupportedFileFormatPanel.Visible = false;
            // 
            // NotSupportedFileFormatLabel
            // 
            this.NotSupportedFileFormatLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NotSupportedFileFormatLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NotSupportedFileFormatLabel.Location = new System.Drawing.Point(1, 0);
            this.NotSupportedFileFormatLabel.Name = "NotSupportedFileFormatLabel";
            this.NotSupportedFileFormatLabel.Size = new System.Drawing.Size(194, 44);
            this.NotSupportedFileFormatLabel.TabIndex = 0;
            this.NotSupportedFileFormatLabel.Text = "Can not play audio format";
            this.NotSupportedFileFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ListViewItemToolTip.SetToolTip(this.NotSupportedFileFormatLabel, "Suppoert formats are MP3 and WAV.");
            // 
            // CuttingRangeBar
            // 
            this.CuttingRangeBar.AdditionalMovingText = "sec.";
            this.CuttingRangeBar.Enabled = false;
            this.CuttingRangeBar.HeightOfTick = 4;
            this.CuttingRangeBar.InnerColor = System.Drawing.Color.LimeGreen;
            this.CuttingRangeBar.Location = new System.Drawing.Point(3, 102);
            this.CuttingRangeBar.Name = "CuttingRangeBar";
            this.CuttingRangeBar.RangeMaximum = 10D;
            this.CuttingRangeBar.RangeMinimum = 1D;
            this.CuttingRangeBar.ScaleOrientation = Evrefen.Controls.RangeBar.TopBottomOrientation.Top;
            this.CuttingRangeBar.Size = new System.Drawing.Size(199, 60);
            this.CuttingRangeBar.TabIndex = 38;
            this.CuttingRangeBar.TickDistance = ((uint)(8u));
            this.CuttingRangeBar.Maximum = 1000D;
            this.CuttingRangeBar.TrackerColor = System.Drawing.Color.DimGray;
            this.CuttingRangeBar.TrackerSecondColor = System.Drawing.Color.WhiteSmoke;
            this.CuttingRangeBar.RangeChanging += new System.EventHandler(this.CuttingRangeBar_RangeChanging);
            // 
            // CuttingLabel
            // 
            this.CuttingLabel.AutoSize = true;
            this.CuttingLabel.ForeColor = System.Drawing.Color.White;
            this.CuttingLabel.Location = new System.Drawing.Point(6, 97);
            this.CuttingLabel.Name = "CuttingLabel";
            this.CuttingLabel.Size = new System.Drawing.Size(40, 13);
            this.CuttingLabel.TabIndex = 39;
            this.CuttingLabel.Text = "Cutting";
            // 
            // CutFromTextBox
            // 
            this.CutFromTextBox.Enabled = false;
            this.CutFromTextBox.Location = new System.Drawing.Point(5, 162);
            this.CutFromTextBox.Mask = "90:00";
            this.CutFromTextBox.Name = "CutFromTextBox";
            this.CutFromTextBox.Size = new System.Drawing.Size(34, 20);
            this.CutFromTextBox.TabIndex = 40;
            this.CutFromTextBox.ValidatingType = typeof(System.DateTime);
            this.CutFromTextBox.TextChanged += new System.EventHandler(this.CutFromTextBox_TextChanged);
            // 
            // CutToTextBox
            // 
            this.CutToTextBox.Enabled = false;
            this.CutToTextBox.Location = new System.Drawing.Point(169, 166);
            this.CutToTextBox.Mask = "90:00";
            this.CutToTextBox.Name = "CutToTextBox";
            this.CutToTextBox.Size = new System.Drawing.Size(33, 20);
            this.CutToTextBox.TabIndex = 41;
            this.CutToTextBox.ValidatingType = typeof(System.DateTime);
            this.CutToTextBox.TextChanged += new System.EventHandler(this.CutToTextBox_TextChanged);
            // 
            // OnlyMaxCheckBox
            // 
            this.OnlyMaxCheckBox.AutoSize = true;
            this.OnlyMaxCheckBox.Checked = true;
            this.OnlyMaxCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OnlyMaxCheckBox.Location = new System.Drawing.Point(54, 164);
            this.OnlyMaxCheckBox.Name = "OnlyMaxCheckBox";
            this.OnlyMaxCheckBox.Size = new System.Drawing.Size(90, 17);
            this.OnlyMaxCheckBox.TabIndex = 42;
            this.OnlyMaxCheckBox.Text = "Only max size";
            this.OnlyMaxCheckBox.UseVisualStyleBackColor = true;
            // 
            // AudioPlayerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.OnlyMaxCheckBox);
            this.Controls.Add(this.CutToTextBox);
            this.Controls.Add(this.CutFromTextBox);
            this.Controls.Add(this.CuttingLabel);
            this.Controls.Add(this.CuttingRangeBar);
            this.Controls.Add(this.NotSupportedFileFormatPanel);
            this.Controls.Add(this.MuteAllCheckbox);
            this.Controls.Add(this.BassLabel);
            this.Controls.Add(this.TrebleLabel);
            this.Controls.Add(this.VolumeLabel);
            this.Controls.Add(this.TrebleTrackBar);
            this.Controls.Add(this.BassTrackBar);
            this.Controls.Add(this.VolumeTrackBar);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.PauseButton);
            this.Controls.Add(this.PlayButton);
            this.Name = "AudioPlayerControl";
            this.Size = new System.Drawing.Size(209, 233);
            ((System.ComponentModel.ISupportInitialize)(this.TrebleTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BassTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeTrackBar)).EndInit();
            this.NotSupportedFileFormatPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

		private GlassButton PlayButton;
		private GlassButton PauseButton;
		private GlassButton StopButton;
		private System.Windows.Forms.Label BassLabel;
		private System.Windows.Forms.Label TrebleLabel;
		private System.Windows.Forms.Label VolumeLabel;
		private System.Windows.Forms.TrackBar TrebleTrackBar;
		private System.Windows.Forms.TrackBar BassTrackBar;
		private System.Windows.Forms.TrackBar VolumeTrackBar;
		private System.Windows.Forms.CheckBox MuteAllCheckbox;
		private System.Windows.Forms.Panel NotSupportedFileFormatPanel;
		private System.Windows.Forms.Label NotSupportedFileFormatLabel;
		private RangeBar CuttingRangeBar;
		private System.Windows.Forms.Label CuttingLabel;
		private System.Windows.Forms.MaskedTextBox CutFromTextBox;
		private System.Windows.Forms.MaskedTextBox CutToTextBox;
        private System.Windows.Forms.CheckBox OnlyMaxCheckBox;


	}
}
