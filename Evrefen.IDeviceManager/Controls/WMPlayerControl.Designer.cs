namespace Evrefen.IDeviceManager.Controls
{
   partial class WMPlayerControl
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WMPlayerControl));
         this.AXWindowsMediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
         this.OnlyMaxCheckBox = new System.Windows.Forms.CheckBox();
         this.CutToTextBox = new System.Windows.Forms.MaskedTextBox();
         this.CutFromTextBox = new System.Windows.Forms.MaskedTextBox();
         this.CuttingRangeBar = new Evrefen.Controls.RangeBar();
         this.CuttingLabel = new System.Windows.Forms.Label();
         this.AddMilliSecLabelLeft = new System.Windows.Forms.Label();
         this.AddMilliSecLabelRight = new System.Windows.Forms.Label();
         this.AddToEnd = new System.Windows.Forms.PictureBox();
         this.SubtractFromEnd = new System.Windows.Forms.PictureBox();
         this.SubtractFromStart = new System.Windows.Forms.PictureBox();
         this.AddToStart = new System.Windows.Forms.PictureBox();
         ((System.ComponentModel.ISupportInitialize)(this.AXWindowsMediaPlayer)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.AddToEnd)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.SubtractFromEnd)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.SubtractFromStart)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.AddToStart)).BeginInit();
         this.SuspendLayout();
         // 
         // AXWindowsMediaPlayer
         // 
         this.AXWindowsMediaPlayer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.AXWindowsMediaPlayer.Enabled = true;
         this.AXWindowsMediaPlayer.Location = new System.Drawing.Point(0, 0);
         this.AXWindowsMediaPlayer.Name = "AXWindowsMediaPlayer";
         this.AXWindowsMediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("AXWindowsMediaPlayer.OcxState")));
         this.AXWindowsMediaPlayer.Size = new System.Drawing.Size(459, 110);
         this.AXWindowsMediaPlayer.TabIndex = 44;
         this.AXWindowsMediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.AXWindowsMediaPlayer_PlayStateChange);
         // 
         // OnlyMaxCheckBox
         // 
         this.OnlyMaxCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.OnlyMaxCheckBox.AutoSize = true;
         this.OnlyMaxCheckBox.Enabled = false;
         this.OnlyMaxCheckBox.Location = new System.Drawing.Point(14, 118);
         this.OnlyMaxCheckBox.Name = "OnlyMaxCheckBox";
         this.OnlyMaxCheckBox.Size = new System.Drawing.Size(90, 17);
         this.OnlyMaxCheckBox.TabIndex = 48;
         this.OnlyMaxCheckBox.Text = "Only max size";
         this.OnlyMaxCheckBox.UseVisualStyleBackColor = true;
         this.OnlyMaxCheckBox.CheckedChanged += new System.EventHandler(this.OnlyMaxCheckBox_CheckedChanged);
         // 
         // CutToTextBox
         // 
         this.CutToTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.CutToTextBox.Culture = new System.Globalization.CultureInfo("en-US");
         this.CutToTextBox.Enabled = false;
         this.CutToTextBox.Location = new System.Drawing.Point(376, 195);
         this.CutToTextBox.Mask = "90:00.000";
         this.CutToTextBox.Name = "CutToTextBox";
         this.CutToTextBox.Size = new System.Drawing.Size(54, 20);
         this.CutToTextBox.TabIndex = 47;
         this.CutToTextBox.ValidatingType = typeof(System.DateTime);
         this.CutToTextBox.TextChanged += new System.EventHandler(this.CutToTextBox_TextChanged);
         // 
         // CutFromTextBox
         // 
         this.CutFromTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.CutFromTextBox.Culture = new System.Globalization.CultureInfo("en-US");
         this.CutFromTextBox.Enabled = false;
         this.CutFromTextBox.Location = new System.Drawing.Point(27, 193);
         this.CutFromTextBox.Mask = "90:00.000";
         this.CutFromTextBox.Name = "CutFromTextBox";
         this.CutFromTextBox.Size = new System.Drawing.Size(54, 20);
         this.CutFromTextBox.TabIndex = 46;
         this.CutFromTextBox.ValidatingType = typeof(System.DateTime);
         this.CutFromTextBox.TextChanged += new System.EventHandler(this.CutFromTextBox_TextChanged);
         // 
         // CuttingRangeBar
         // 
         this.CuttingRangeBar.AdditionalMovingText = "sec.";
         this.CuttingRangeBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.CuttingRangeBar.Enabled = false;
         this.CuttingRangeBar.HeightOfTick = 4;
         this.CuttingRangeBar.InnerColor = System.Drawing.Color.LimeGreen;
         this.CuttingRangeBar.Location = new System.Drawing.Point(14, 142);
         this.CuttingRangeBar.Maximum = 1000D;
         this.CuttingRangeBar.Name = "CuttingRangeBar";
         this.CuttingRangeBar.RangeMaximum = 10D;
         this.CuttingRangeBar.RangeMinimum = 1D;
         this.CuttingRangeBar.ScaleOrientation = Evrefen.Controls.RangeBar.TopBottomOrientation.Both;
         this.CuttingRangeBar.Size = new System.Drawing.Size(429, 46);
         this.CuttingRangeBar.TabIndex = 45;
         this.CuttingRangeBar.TickDistance = ((uint)(2u));
         this.CuttingRangeBar.TrackerColor = System.Drawing.Color.DimGray;
         this.CuttingRangeBar.TrackerSecondColor = System.Drawing.Color.WhiteSmoke;
         this.CuttingRangeBar.RangeChanging += new System.EventHandler(this.CuttingRangeBar_RangeChanging);
         // 
         // CuttingLabel
         // 
         this.CuttingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.CuttingLabel.AutoSize = true;
         this.CuttingLabel.ForeColor = System.Drawing.Color.White;
         this.CuttingLabel.Location = new System.Drawing.Point(18, 137);
         this.CuttingLabel.Name = "CuttingLabel";
         this.CuttingLabel.Size = new System.Drawing.Size(40, 13);
         this.CuttingLabel.TabIndex = 49;
         this.CuttingLabel.Text = "Cutting";
         // 
         // AddMilliSecLabelLeft
         // 
         this.AddMilliSecLabelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.AddMilliSecLabelLeft.AutoSize = true;
         this.AddMilliSecLabelLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.AddMilliSecLabelLeft.Location = new System.Drawing.Point(99, 196);
         this.AddMilliSecLabelLeft.Name = "AddMilliSecLabelLeft";
         this.AddMilliSecLabelLeft.Size = new System.Drawing.Size(44, 12);
         this.AddMilliSecLabelLeft.TabIndex = 53;
         this.AddMilliSecLabelLeft.Text = "1/10 Sec.";
         // 
         // AddMilliSecLabelRight
         // 
         this.AddMilliSecLabelRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.AddMilliSecLabelRight.AutoSize = true;
         this.AddMilliSecLabelRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.AddMilliSecLabelRight.Location = new System.Drawing.Point(318, 198);
         this.AddMilliSecLabelRight.Name = "AddMilliSecLabelRight";
         this.AddMilliSecLabelRight.Size = new System.Drawing.Size(44, 12);
         this.AddMilliSecLabelRight.TabIndex = 56;
         this.AddMilliSecLabelRight.Text = "1/10 Sec.";
         // 
         // AddToEnd
         // 
         this.AddToEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.AddToEnd.Cursor = System.Windows.Forms.Cursors.Hand;
         this.AddToEnd.Enabled = false;
         this.AddToEnd.Image = global::Evrefen.IDeviceManager.Properties.Resources.Plus__orange_10;
         this.AddToEnd.Location = new System.Drawing.Point(433, 200);
         this.AddToEnd.Name = "AddToEnd";
         this.AddToEnd.Size = new System.Drawing.Size(10, 10);
         this.AddToEnd.TabIndex = 55;
         this.AddToEnd.TabStop = false;
         this.AddToEnd.Click += new System.EventHandler(this.AddToEndAction);
         this.AddToEnd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AddOrSubtractPicture_MouseDown);
         this.AddToEnd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AddOrSubtractPicture_MouseUp);
         // 
         // SubtractFromEnd
         // 
         this.SubtractFromEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.SubtractFromEnd.Cursor = System.Windows.Forms.Cursors.Hand;
         this.SubtractFromEnd.Enabled = false;
         this.SubtractFromEnd.Image = global::Evrefen.IDeviceManager.Properties.Resources.Minus__orange_10;
         this.SubtractFromEnd.Location = new System.Drawing.Point(364, 200);
         this.SubtractFromEnd.Name = "SubtractFromEnd";
         this.SubtractFromEnd.Size = new System.Drawing.Size(10, 10);
         this.SubtractFromEnd.TabIndex = 54;
         this.SubtractFromEnd.TabStop = false;
         this.SubtractFromEnd.Click += new System.EventHandler(this.SubtractFromEndAction);
         this.SubtractFromEnd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AddOrSubtractPicture_MouseDown);
         this.SubtractFromEnd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AddOrSubtractPicture_MouseUp);
         // 
         // SubtractFromStart
         // 
         this.SubtractFromStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.SubtractFromStart.Cursor = System.Windows.Forms.Cursors.Hand;
         this.SubtractFromStart.Enabled = false;
         this.SubtractFromStart.Image = global::Evrefen.IDeviceManager.Properties.Resources.Minus__orange_10;
         this.SubtractFromStart.Location = new System.Drawing.Point(15, 198);
         this.SubtractFromStart.Name = "SubtractFromStart";
         this.SubtractFromStart.Size = new System.Drawing.Size(10, 10);
         this.SubtractFromStart.TabIndex = 52;
         this.SubtractFromStart.TabStop = false;
         this.SubtractFromStart.Click += new System.EventHandler(this.SubtractFromStartAction);
         this.SubtractFromStart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AddOrSubtractPicture_MouseDown);
         this.SubtractFromStart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AddOrSubtractPicture_MouseUp);
         // 
         // AddToStart
         // 
         this.AddToStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.AddToStart.Cursor = System.Windows.Forms.Cursors.Hand;
         this.AddToStart.Enabled = false;
         this.AddToStart.Image = global::Evrefen.IDeviceManager.Properties.Resources.Plus__orange_10;
         this.AddToStart.Location = new System.Drawing.Point(83, 198);
         this.AddToStart.Name = "AddToStart";
         this.AddToStart.Size = new System.Drawing.Size(10, 10);
         this.AddToStart.TabIndex = 51;
         this.AddToStart.TabStop = false;
         this.AddToStart.Click += new System.EventHandler(this.AddToStartAction);
         this.AddToStart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AddOrSubtractPicture_MouseDown);
         this.AddToStart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AddOrSubtractPicture_MouseUp);
         // 
         // WMPlayerControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.AddMilliSecLabelRight);
         this.Controls.Add(this.AddToEnd);
         this.Controls.Add(this.SubtractFromEnd);
         this.Controls.Add(this.AddMilliSecLabelLeft);
         this.Controls.Add(this.SubtractFromStart);
         this.Controls.Add(this.AddToStart);
         this.Controls.Add(this.CuttingLabel);
         this.Controls.Add(this.AXWindowsMediaPlayer);
         this.Controls.Add(this.OnlyMaxCheckBox);
         this.Controls.Add(this.CutToTextBox);
         this.Controls.Add(this.CutFromTextBox);
         this.Controls.Add(this.CuttingRangeBar);
         this.Name = "WMPlayerControl";
         this.Size = new System.Drawing.Size(459, 216);
         ((System.ComponentModel.ISupportInitialize)(this.AXWindowsMediaPlayer)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.AddToEnd)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.SubtractFromEnd)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.SubtractFromStart)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.AddToStart)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private AxWMPLib.AxWindowsMediaPlayer AXWindowsMediaPlayer;
      private System.Windows.Forms.CheckBox OnlyMaxCheckBox;
      private System.Windows.Forms.MaskedTextBox CutToTextBox;
      private System.Windows.Forms.MaskedTextBox CutFromTextBox;
      private Evrefen.Controls.RangeBar CuttingRangeBar;
      private System.Windows.Forms.Label CuttingLabel;
      private System.Windows.Forms.PictureBox AddToStart;
      private System.Windows.Forms.PictureBox SubtractFromStart;
      private System.Windows.Forms.Label AddMilliSecLabelLeft;
      private System.Windows.Forms.PictureBox SubtractFromEnd;
      private System.Windows.Forms.PictureBox AddToEnd;
      private System.Windows.Forms.Label AddMilliSecLabelRight;
   }
}
