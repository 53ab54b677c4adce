using Evrefen.Controls;

namespace Evrefen.IPhoneExplorer.Controls
{
    partial class FunctionSummaryControl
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

        private void InitializeComponent()
        {
            this.StorageButton = new GlassButtonDesc();
            this.MoviesButton = new GlassButtonDesc();
            this.MusicButton = new GlassButtonDesc();
            this.RingtoneMakerButton = new GlassButtonDesc();
            this.EmailButton = new GlassButtonDesc();
            this.ExplorerButton = new GlassButtonDesc();
            this.SMSButton = new GlassButtonDesc();
            this.PhotoButton = new GlassButtonDesc();
            this.DonatePictureBox = new System.Windows.Forms.PictureBox();
            this.DonateLinkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.DonatePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // StorageButton
            // 
            this.StorageButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.StorageButton.CornerRadius = 10;
            this.StorageButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StorageButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.StorageButton.DescriptionText = "Use the device as an external storage. Save any files and transporting them into the office or with friends.";
            this.StorageButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.StorageButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.StorageButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.StorageButton.Image = Properties.Resources.externalDrive_40;
            this.StorageButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StorageButton.InnerBorderColor = System.Drawing.Color.White;
            this.StorageButton.Location = new System.Drawing.Point(405, 212);
            this.StorageButton.Name = "StorageButton";
            this.StorageButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.StorageButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.StorageButton.Size = new System.Drawing.Size(365, 80);
            this.StorageButton.TabIndex = 5;
            this.StorageButton.Text = "Use the device as storage";
            this.StorageButton.TextTopDistance = 8F;
            this.StorageButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // MoviesButton
            // 
            this.MoviesButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.MoviesButton.CornerRadius = 10;
            this.MoviesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MoviesButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.MoviesButton.DescriptionText = "Search, check and download videos from the iPod library on device or play it.";
            this.MoviesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.MoviesButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.MoviesButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.MoviesButton.Image = Properties.Resources.video3d_40;
            this.MoviesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MoviesButton.InnerBorderColor = System.Drawing.Color.White;
            this.MoviesButton.Location = new System.Drawing.Point(20, 212);
            this.MoviesButton.Name = "MoviesButton";
            this.MoviesButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.MoviesButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.MoviesButton.Size = new System.Drawing.Size(365, 80);
            this.MoviesButton.TabIndex = 4;
            this.MoviesButton.Text = "Search and download videos";
            this.MoviesButton.TextTopDistance = 8F;
            this.MoviesButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // MusicButton
            // 
            this.MusicButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.MusicButton.CornerRadius = 10;
            this.MusicButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MusicButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.MusicButton.DescriptionText = "Search, check and download audio titles from the iPod library on device or play songs right now.";
            this.MusicButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.MusicButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.MusicButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.MusicButton.Image = Properties.Resources.speaker3d_40;
            this.MusicButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MusicButton.InnerBorderColor = System.Drawing.Color.White;
            this.MusicButton.Location = new System.Drawing.Point(405, 113);
            this.MusicButton.Name = "MusicButton";
            this.MusicButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.MusicButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.MusicButton.Size = new System.Drawing.Size(365, 80);
            this.MusicButton.TabIndex = 7;
            this.MusicButton.Text = "Search and download music";
            this.MusicButton.TextTopDistance = 8F;
            this.MusicButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // RingtoneMakerButton
            // 
            this.RingtoneMakerButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.RingtoneMakerButton.CornerRadius = 10;
            this.RingtoneMakerButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RingtoneMakerButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.RingtoneMakerButton.DescriptionText = "Create custom ringtones from your favorite music artists or titles. Use a title from device or a MP3 from PC.";
            this.RingtoneMakerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.RingtoneMakerButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.RingtoneMakerButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.RingtoneMakerButton.Image = Properties.Resources.RingtoneEditor_40;
            this.RingtoneMakerButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.RingtoneMakerButton.InnerBorderColor = System.Drawing.Color.White;
            this.RingtoneMakerButton.Location = new System.Drawing.Point(20, 113);
            this.RingtoneMakerButton.Name = "RingtoneMakerButton";
            this.RingtoneMakerButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.RingtoneMakerButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.RingtoneMakerButton.Size = new System.Drawing.Size(365, 80);
            this.RingtoneMakerButton.TabIndex = 6;
            this.RingtoneMakerButton.Text = "Create custom ringtones";
            this.RingtoneMakerButton.TextTopDistance = 8F;
            this.RingtoneMakerButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // EmailButton
            // 
            this.EmailButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.EmailButton.CornerRadius = 10;
            this.EmailButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.EmailButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.EmailButton.DescriptionText = "Click here for display your received and sent emails. You can save these on your PC or a network drive or in Microsoft Outlook.";
            this.EmailButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.EmailButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.EmailButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.EmailButton.Image = Properties.Resources.mail_40x40;
            this.EmailButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.EmailButton.InnerBorderColor = System.Drawing.Color.White;
            this.EmailButton.Location = new System.Drawing.Point(405, 16);
            this.EmailButton.Name = "EmailButton";
            this.EmailButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.EmailButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.EmailButton.Size = new System.Drawing.Size(365, 80);
            this.EmailButton.TabIndex = 5;
            this.EmailButton.Text = "Read and save emails";
            this.EmailButton.TextTopDistance = 8F;
            this.EmailButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // ExplorerButton
            // 
            this.ExplorerButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.ExplorerButton.CornerRadius = 10;
            this.ExplorerButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ExplorerButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.ExplorerButton.DescriptionText = "Explore the file system and look in the architecture of the device.";
            this.ExplorerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.ExplorerButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.ExplorerButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.ExplorerButton.Image = Properties.Resources.folder_find_40;
            this.ExplorerButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ExplorerButton.InnerBorderColor = System.Drawing.Color.White;
            this.ExplorerButton.Location = new System.Drawing.Point(405, 310);
            this.ExplorerButton.Name = "ExplorerButton";
            this.ExplorerButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.ExplorerButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.ExplorerButton.Size = new System.Drawing.Size(365, 80);
            this.ExplorerButton.TabIndex = 3;
            this.ExplorerButton.Text = "Explore the files system";
            this.ExplorerButton.TextTopDistance = 8F;
            this.ExplorerButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // SMSButton
            // 
            this.SMSButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.SMSButton.CornerRadius = 10;
            this.SMSButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SMSButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.SMSButton.DescriptionText = "Click here for display your received and sent SMS. You can save these on your PC or a network drive.";
            this.SMSButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.SMSButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.SMSButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.SMSButton.Image = Properties.Resources.SMS_40x40;
            this.SMSButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SMSButton.InnerBorderColor = System.Drawing.Color.White;
            this.SMSButton.Location = new System.Drawing.Point(20, 16);
            this.SMSButton.Name = "SMSButton";
            this.SMSButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.SMSButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.SMSButton.Size = new System.Drawing.Size(365, 80);
            this.SMSButton.TabIndex = 4;
            this.SMSButton.Text = "Read and save SMS";
            this.SMSButton.TextTopDistance = 8F;
            this.SMSButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // PhotoButton
            // 
            this.PhotoButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.PhotoButton.CornerRadius = 10;
            this.PhotoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PhotoButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.PhotoButton.DescriptionText = "Show or save the pictures in the photo archive on your PC or a network drive.";
            this.PhotoButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.PhotoButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.PhotoButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.PhotoButton.Image = Properties.Resources.camera2_40;
            this.PhotoButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PhotoButton.InnerBorderColor = System.Drawing.Color.White;
            this.PhotoButton.Location = new System.Drawing.Point(20, 310);
            this.PhotoButton.Name = "PhotoButton";
            this.PhotoButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.PhotoButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.PhotoButton.Size = new System.Drawing.Size(365, 80);
            this.PhotoButton.TabIndex = 2;
            this.PhotoButton.Text = "Show the photos";
            this.PhotoButton.TextTopDistance = 8F;
            this.PhotoButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // DonatePictureBox
            // 
            this.DonatePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DonatePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DonatePictureBox.Image = Properties.Resources.paypal_donate_en;
            this.DonatePictureBox.Location = new System.Drawing.Point(695, 409);
            this.DonatePictureBox.Name = "DonatePictureBox";
            this.DonatePictureBox.Size = new System.Drawing.Size(75, 46);
            this.DonatePictureBox.TabIndex = 8;
            this.DonatePictureBox.TabStop = false;
            this.DonatePictureBox.Click += new System.EventHandler(this.Donate_Click);
            // 
            // DonateLinkLabel
            // 
            this.DonateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DonateLinkLabel.AutoEllipsis = true;
            this.DonateLinkLabel.LinkColor = System.Drawing.Color.White;
            this.DonateLinkLabel.Location = new System.Drawing.Point(20, 409);
            this.DonateLinkLabel.Name = "DonateLinkLabel";
            this.DonateLinkLabel.Size = new System.Drawing.Size(669, 46);
            this.DonateLinkLabel.TabIndex = 9;
            this.DonateLinkLabel.TabStop = true;
            this.DonateLinkLabel.Text = ".Support us with a little donate";
            this.DonateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DonateLinkLabel_LinkClicked);
            // 
            // FunctionSummaryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DonateLinkLabel);
            this.Controls.Add(this.DonatePictureBox);
            this.Controls.Add(this.StorageButton);
            this.Controls.Add(this.MoviesButton);
            this.Controls.Add(this.MusicButton);
            this.Controls.Add(this.RingtoneMakerButton);
            this.Controls.Add(this.EmailButton);
            this.Controls.Add(this.ExplorerButton);
            this.Controls.Add(this.SMSButton);
            this.Controls.Add(this.PhotoButton);
            this.Name = "FunctionSummaryControl";
            this.Size = new System.Drawing.Size(791, 469);
            ((System.ComponentModel.ISupportInitialize)(this.DonatePictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        private GlassButtonDesc PhotoButton;
        private GlassButtonDesc ExplorerButton;
        private GlassButtonDesc EmailButton;
        private GlassButtonDesc SMSButton;
        private GlassButtonDesc MusicButton;
        private GlassButtonDesc RingtoneMakerButton;
        private GlassButtonDesc StorageButton;
        private GlassButtonDesc MoviesButton;
        private System.Windows.Forms.PictureBox DonatePictureBox;
        private System.Windows.Forms.LinkLabel DonateLinkLabel;
    }
}
