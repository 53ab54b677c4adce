using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.IDeviceManager.Properties;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
    public class FunctionSummaryControl : UserControl
    {

        #region Declarations

        private readonly Frame _frame;
        private IContainer components = null;
        private GlassButtonDesc PhotoButton;
        private GlassButtonDesc ExplorerButton;
        private GlassButtonDesc EmailButton;
        private GlassButtonDesc SMSButton;
        private GlassButtonDesc MusicButton;
        private GlassButtonDesc RingtoneMakerButton;
        private GlassButtonDesc StorageButton;
        private GlassButtonDesc MoviesButton;
        private GlassButtonDesc ContactsButton;
        private GlassButtonDesc RingtoneAssignmentButton;
        private GlassButtonDesc BackupButton;
        private GlassButtonDesc WhatsAppButton;
        private TableLayoutPanel TopTableLayoutPanel;
        private GlassButtonDesc IManagerAppButton;
        private GlassButtonDesc HeifConvertersButton;

        public event EventHandler<EventArgs<ContentType>> DisplayArea;

        #endregion

        #region Events

        protected virtual void OnDisplayArea(EventArgs<ContentType> e)
        {
            DisplayArea?.Invoke(this, e);
        }

        #endregion

        #region Constructors

        public FunctionSummaryControl(Frame frame)
        {
            _frame = frame;
            _frame.CultureChanged += Frame_CultureChanged;
            InitializeComponent();

            SMSButton.Tag = ContentType.SMS;
            EmailButton.Tag = ContentType.Email;
            RingtoneMakerButton.Tag = ContentType.RingtoneMaker;
            MusicButton.Tag = ContentType.Music;
            MoviesButton.Tag = ContentType.Video;
            StorageButton.Tag = ContentType.Storage;
            PhotoButton.Tag = ContentType.Picture;
            ExplorerButton.Tag = ContentType.Explorer;
            RingtoneAssignmentButton.Tag = ContentType.RingtoneAssignment;
            ContactsButton.Tag = ContentType.Contacts;
            BackupButton.Tag = ContentType.Backup;
            WhatsAppButton.Tag = ContentType.WhatsApp;
            IManagerAppButton.Tag = ContentType.iManager;
            HeifConvertersButton.Tag = ContentType.HeiConverter;
            Frame_CultureChanged(null, null);
        }

        #endregion

        #region Methods

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            SMSButton.Text = Strings.ReadAndSaveSMS;
            EmailButton.Text = Strings.ReadAndSaveEmails;
            RingtoneMakerButton.Text = Strings.CreateCustomRingtones;
            MusicButton.Text = Strings.SearchAndDownloadMusic;
            MoviesButton.Text = Strings.SearchAndDownloadVideos;
            StorageButton.Text = Strings.UseTheDeviceAsStorage;
            PhotoButton.Text = Strings.ShowThePhotos;
            ExplorerButton.Text = Strings.ExploreTheFilesSystem;
            RingtoneAssignmentButton.Text = Strings.AssignRingtonesToContacts;
            ContactsButton.Text = Strings.ReadAndExportContacts;
            BackupButton.Text = Strings.CreateOrFindBackup;
            WhatsAppButton.Text = Strings.ReadAndSaveWhatsApp;
            IManagerAppButton.Text = Strings.IManagerButtonText;
            HeifConvertersButton.Text = Strings.HeifConverterText;

            if (string.Equals(_frame.CurrentUICultureInfo.TwoLetterISOLanguageName, "DE", StringComparison.InvariantCultureIgnoreCase) ||
                string.Equals(_frame.CurrentUICultureInfo.TwoLetterISOLanguageName, "EN", StringComparison.InvariantCultureIgnoreCase))
            {
                EmailButton.DescriptionText = Strings.ReadAndSaveEmailsDesc;
                RingtoneMakerButton.DescriptionText = Strings.CreateCustomRingtonesDesc;
                MusicButton.DescriptionText = Strings.SearchAndDownloadMusicDesc;
                MoviesButton.DescriptionText = Strings.SearchAndDownloadVideosDesc;
                StorageButton.DescriptionText = Strings.UseTheDeviceAsStorageDesc;
                PhotoButton.DescriptionText = Strings.ShowThePhotosDesc;
                ExplorerButton.DescriptionText = Strings.ExploreTheFilesSystemDesc;
                SMSButton.DescriptionText = Strings.ReadAndSaveSMSDesc;
                RingtoneAssignmentButton.DescriptionText = Strings.AssignRingtonesToContactsDesc;
                ContactsButton.DescriptionText = Strings.ReadAndExportContactsDesc;
                BackupButton.DescriptionText = Strings.CreateOrFindBackupDesc;
                WhatsAppButton.DescriptionText = Strings.ReadAndSaveWhatsAppDesc;
                IManagerAppButton.DescriptionText = Strings.IManagerButtonDescription;
                HeifConvertersButton.DescriptionText = Strings.HeifConverterDescription;
            }
            else
            {
                SMSButton.DescriptionText = Strings.SMSDescription;
                EmailButton.DescriptionText = Strings.MailDescription;
                RingtoneMakerButton.DescriptionText = Strings.RingtoneEditorToolTip;
                MusicButton.DescriptionText = Strings.MusicDescription;
                MoviesButton.DescriptionText = Strings.VideoDescription;
                StorageButton.DescriptionText = Strings.StorageToolTip;
                PhotoButton.DescriptionText = Strings.PictureDescription;
                ExplorerButton.DescriptionText = Strings.FileExplorerDescription;
                RingtoneAssignmentButton.DescriptionText = Strings.ToneAssignmentDescription;
                ContactsButton.DescriptionText = Strings.ContactsDescription;
                BackupButton.DescriptionText = Strings.BackupDesc;
                WhatsAppButton.DescriptionText = Strings.WhatsAppDescription;
                IManagerAppButton.DescriptionText = Strings.IManagerButtonDescription;
                HeifConvertersButton.DescriptionText = Strings.HeifConverterDescription;
            }
        }

        private void ShowArea_Click(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (!(control?.Tag is ContentType))
            {
                return;
            }
            OnDisplayArea(new EventArgs<ContentType>((ContentType)control.Tag));
        }

        #endregion
        
        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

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
            this.ContactsButton = new GlassButtonDesc();
            this.RingtoneAssignmentButton = new GlassButtonDesc();
            this.BackupButton = new GlassButtonDesc();
            this.WhatsAppButton = new GlassButtonDesc();
            this.TopTableLayoutPanel = new TableLayoutPanel();
            this.HeifConvertersButton = new GlassButtonDesc();
            this.IManagerAppButton = new GlassButtonDesc();
            this.TopTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // StorageButton
            // 
            this.StorageButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.StorageButton.CornerRadius = 10;
            this.StorageButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StorageButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.StorageButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.StorageButton.DescriptionText = "Use the device as an external storage. Save any files and transporting them into the office or with friends.";
            this.StorageButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StorageButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.StorageButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.StorageButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.StorageButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.externalDrive_40;
            this.StorageButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StorageButton.InnerBorderColor = System.Drawing.Color.White;
            this.StorageButton.Location = new System.Drawing.Point(455, 185);
            this.StorageButton.Name = "StorageButton";
            this.StorageButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.StorageButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.StorageButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.StorageButton.Size = new System.Drawing.Size(447, 85);
            this.StorageButton.TabIndex = 5;
            this.StorageButton.Text = "Use the device as storage";
            this.StorageButton.TextLeftDistance = 30F;
            this.StorageButton.TextTopDistance = 20F;
            this.StorageButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // MoviesButton
            // 
            this.MoviesButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.MoviesButton.CornerRadius = 10;
            this.MoviesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MoviesButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.MoviesButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.MoviesButton.DescriptionText = "Search, check and download videos from the iPod library on device or play it.";
            this.MoviesButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MoviesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.MoviesButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.MoviesButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.MoviesButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.video3d_40;
            this.MoviesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MoviesButton.InnerBorderColor = System.Drawing.Color.White;
            this.MoviesButton.Location = new System.Drawing.Point(3, 185);
            this.MoviesButton.Name = "MoviesButton";
            this.MoviesButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.MoviesButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.MoviesButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.MoviesButton.Size = new System.Drawing.Size(446, 85);
            this.MoviesButton.TabIndex = 4;
            this.MoviesButton.Text = "Search and download videos";
            this.MoviesButton.TextLeftDistance = 30F;
            this.MoviesButton.TextTopDistance = 20F;
            this.MoviesButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // MusicButton
            // 
            this.MusicButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.MusicButton.CornerRadius = 10;
            this.MusicButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MusicButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.MusicButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.MusicButton.DescriptionText = "Search, check and download audio titles from the iPod library on device or play s" +
    "ongs right now.";
            this.MusicButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MusicButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.MusicButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.MusicButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.MusicButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.speaker3d_40;
            this.MusicButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MusicButton.InnerBorderColor = System.Drawing.Color.White;
            this.MusicButton.Location = new System.Drawing.Point(455, 94);
            this.MusicButton.Name = "MusicButton";
            this.MusicButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.MusicButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.MusicButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.MusicButton.Size = new System.Drawing.Size(447, 85);
            this.MusicButton.TabIndex = 7;
            this.MusicButton.Text = "Search and download music";
            this.MusicButton.TextLeftDistance = 30F;
            this.MusicButton.TextTopDistance = 20F;
            this.MusicButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // RingtoneMakerButton
            // 
            this.RingtoneMakerButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.RingtoneMakerButton.CornerRadius = 10;
            this.RingtoneMakerButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RingtoneMakerButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.RingtoneMakerButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.RingtoneMakerButton.DescriptionText = "Create custom ringtones from your favorite music artists or titles. Use a title fro" +
    "m device or a MP3 from PC.";
            this.RingtoneMakerButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RingtoneMakerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.RingtoneMakerButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.RingtoneMakerButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.RingtoneMakerButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.RingtoneEditor_40;
            this.RingtoneMakerButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.RingtoneMakerButton.InnerBorderColor = System.Drawing.Color.White;
            this.RingtoneMakerButton.Location = new System.Drawing.Point(3, 94);
            this.RingtoneMakerButton.Name = "RingtoneMakerButton";
            this.RingtoneMakerButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.RingtoneMakerButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.RingtoneMakerButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.RingtoneMakerButton.Size = new System.Drawing.Size(446, 85);
            this.RingtoneMakerButton.TabIndex = 6;
            this.RingtoneMakerButton.Text = "Create custom ringtones";
            this.RingtoneMakerButton.TextLeftDistance = 30F;
            this.RingtoneMakerButton.TextTopDistance = 20F;
            this.RingtoneMakerButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // EmailButton
            // 
            this.EmailButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.EmailButton.CornerRadius = 10;
            this.EmailButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.EmailButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.EmailButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.EmailButton.DescriptionText = "Click here for display your received and sent emails. You can save these on your" +
    " PC or a network drive or in Microsoft Outlook.";
            this.EmailButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.EmailButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.EmailButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.EmailButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.mail_40x40;
            this.EmailButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.EmailButton.InnerBorderColor = System.Drawing.Color.White;
            this.EmailButton.Location = new System.Drawing.Point(405, 599);
            this.EmailButton.Name = "EmailButton";
            this.EmailButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.EmailButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.EmailButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.EmailButton.Size = new System.Drawing.Size(365, 80);
            this.EmailButton.TabIndex = 5;
            this.EmailButton.Text = "Read and save emails";
            this.EmailButton.TextLeftDistance = 30F;
            this.EmailButton.TextTopDistance = 8F;
            this.EmailButton.Visible = false;
            this.EmailButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // ExplorerButton
            // 
            this.ExplorerButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.ExplorerButton.CornerRadius = 10;
            this.ExplorerButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ExplorerButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ExplorerButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.ExplorerButton.DescriptionText = "Explore the file system and look in the architecture of the device.";
            this.ExplorerButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExplorerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.ExplorerButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.ExplorerButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.ExplorerButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.folder_find_40;
            this.ExplorerButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ExplorerButton.InnerBorderColor = System.Drawing.Color.White;
            this.ExplorerButton.Location = new System.Drawing.Point(455, 276);
            this.ExplorerButton.Name = "ExplorerButton";
            this.ExplorerButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.ExplorerButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.ExplorerButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.ExplorerButton.Size = new System.Drawing.Size(447, 85);
            this.ExplorerButton.TabIndex = 3;
            this.ExplorerButton.Text = "Explore the files system";
            this.ExplorerButton.TextLeftDistance = 30F;
            this.ExplorerButton.TextTopDistance = 20F;
            this.ExplorerButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // SMSButton
            // 
            this.SMSButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.SMSButton.CornerRadius = 10;
            this.SMSButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SMSButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.SMSButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.SMSButton.DescriptionText = "Click here for display your received and sent SMS. You can save these on your PC" +
    " or a network drive.";
            this.SMSButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SMSButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.SMSButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.SMSButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.SMSButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.SMS_40x40;
            this.SMSButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SMSButton.InnerBorderColor = System.Drawing.Color.White;
            this.SMSButton.Location = new System.Drawing.Point(3, 3);
            this.SMSButton.Name = "SMSButton";
            this.SMSButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.SMSButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.SMSButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.SMSButton.Size = new System.Drawing.Size(446, 85);
            this.SMSButton.TabIndex = 4;
            this.SMSButton.Text = "Read and save SMS";
            this.SMSButton.TextLeftDistance = 30F;
            this.SMSButton.TextTopDistance = 20F;
            this.SMSButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // PhotoButton
            // 
            this.PhotoButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.PhotoButton.CornerRadius = 10;
            this.PhotoButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PhotoButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.PhotoButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.PhotoButton.DescriptionText = "Show or save the pictures in the photo archive on your PC or a network drive.";
            this.PhotoButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PhotoButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.PhotoButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.PhotoButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.PhotoButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.camera2_40;
            this.PhotoButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PhotoButton.InnerBorderColor = System.Drawing.Color.White;
            this.PhotoButton.Location = new System.Drawing.Point(3, 276);
            this.PhotoButton.Name = "PhotoButton";
            this.PhotoButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.PhotoButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.PhotoButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.PhotoButton.Size = new System.Drawing.Size(446, 85);
            this.PhotoButton.TabIndex = 2;
            this.PhotoButton.Text = "Show the photos";
            this.PhotoButton.TextLeftDistance = 30F;
            this.PhotoButton.TextTopDistance = 20F;
            this.PhotoButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // ContactsButton
            // 
            this.ContactsButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.ContactsButton.CornerRadius = 10;
            this.ContactsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ContactsButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ContactsButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.ContactsButton.DescriptionText = "Click here to read and export the contacts from your device.";
            this.ContactsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContactsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.ContactsButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.ContactsButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.ContactsButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.psd_addressbook_40;
            this.ContactsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ContactsButton.InnerBorderColor = System.Drawing.Color.White;
            this.ContactsButton.Location = new System.Drawing.Point(455, 367);
            this.ContactsButton.Name = "ContactsButton";
            this.ContactsButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.ContactsButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.ContactsButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.ContactsButton.Size = new System.Drawing.Size(447, 85);
            this.ContactsButton.TabIndex = 5;
            this.ContactsButton.Text = "Read and export contacts";
            this.ContactsButton.TextLeftDistance = 30F;
            this.ContactsButton.TextTopDistance = 20F;
            this.ContactsButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // RingtoneAssignmentButton
            // 
            this.RingtoneAssignmentButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.RingtoneAssignmentButton.CornerRadius = 10;
            this.RingtoneAssignmentButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RingtoneAssignmentButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.RingtoneAssignmentButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.RingtoneAssignmentButton.DescriptionText = "Assign to each contact a specific Ringtone and SMS tone.";
            this.RingtoneAssignmentButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.RingtoneAssignmentButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.RingtoneAssignmentButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.RingtoneAssignmentButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.RingtoneAssignment2_40;
            this.RingtoneAssignmentButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.RingtoneAssignmentButton.InnerBorderColor = System.Drawing.Color.White;
            this.RingtoneAssignmentButton.Location = new System.Drawing.Point(20, 599);
            this.RingtoneAssignmentButton.Name = "RingtoneAssignmentButton";
            this.RingtoneAssignmentButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.RingtoneAssignmentButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.RingtoneAssignmentButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.RingtoneAssignmentButton.Size = new System.Drawing.Size(365, 80);
            this.RingtoneAssignmentButton.TabIndex = 4;
            this.RingtoneAssignmentButton.Text = "Assign ringtones to contacts";
            this.RingtoneAssignmentButton.TextLeftDistance = 30F;
            this.RingtoneAssignmentButton.TextTopDistance = 8F;
            this.RingtoneAssignmentButton.Visible = false;
            this.RingtoneAssignmentButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // BackupButton
            // 
            this.BackupButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.BackupButton.CornerRadius = 10;
            this.BackupButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BackupButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BackupButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.BackupButton.DescriptionText = "Create a backup of your device or extract files from there.";
            this.BackupButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackupButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.BackupButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.BackupButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.BackupButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.backup_restore_40;
            this.BackupButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BackupButton.InnerBorderColor = System.Drawing.Color.White;
            this.BackupButton.Location = new System.Drawing.Point(3, 367);
            this.BackupButton.Name = "BackupButton";
            this.BackupButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.BackupButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.BackupButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.BackupButton.Size = new System.Drawing.Size(446, 85);
            this.BackupButton.TabIndex = 10;
            this.BackupButton.Text = "Create or find a device backup";
            this.BackupButton.TextLeftDistance = 30F;
            this.BackupButton.TextTopDistance = 20F;
            this.BackupButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // WhatsAppButton
            // 
            this.WhatsAppButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.WhatsAppButton.CornerRadius = 10;
            this.WhatsAppButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.WhatsAppButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.WhatsAppButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.WhatsAppButton.DescriptionText = "Click here for display your received and sent WhatsApp messages. You can save the" +
    "se on your PC or a network drive.";
            this.WhatsAppButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WhatsAppButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.WhatsAppButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.WhatsAppButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.WhatsAppButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.whatsapp_48x48;
            this.WhatsAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.WhatsAppButton.InnerBorderColor = System.Drawing.Color.White;
            this.WhatsAppButton.Location = new System.Drawing.Point(455, 3);
            this.WhatsAppButton.Name = "WhatsAppButton";
            this.WhatsAppButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.WhatsAppButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.WhatsAppButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.WhatsAppButton.Size = new System.Drawing.Size(447, 85);
            this.WhatsAppButton.TabIndex = 11;
            this.WhatsAppButton.Text = "Read and save WhatsApp messages";
            this.WhatsAppButton.TextLeftDistance = 30F;
            this.WhatsAppButton.TextTopDistance = 20F;
            this.WhatsAppButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // TopTableLayoutPanel
            // 
            this.TopTableLayoutPanel.ColumnCount = 2;
            this.TopTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TopTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TopTableLayoutPanel.Controls.Add(this.HeifConvertersButton, 1, 5);
            this.TopTableLayoutPanel.Controls.Add(this.IManagerAppButton, 0, 5);
            this.TopTableLayoutPanel.Controls.Add(this.SMSButton, 0, 0);
            this.TopTableLayoutPanel.Controls.Add(this.WhatsAppButton, 1, 0);
            this.TopTableLayoutPanel.Controls.Add(this.BackupButton, 0, 4);
            this.TopTableLayoutPanel.Controls.Add(this.ContactsButton, 1, 4);
            this.TopTableLayoutPanel.Controls.Add(this.RingtoneMakerButton, 0, 1);
            this.TopTableLayoutPanel.Controls.Add(this.MusicButton, 1, 1);
            this.TopTableLayoutPanel.Controls.Add(this.MoviesButton, 0, 2);
            this.TopTableLayoutPanel.Controls.Add(this.StorageButton, 1, 2);
            this.TopTableLayoutPanel.Controls.Add(this.ExplorerButton, 1, 3);
            this.TopTableLayoutPanel.Controls.Add(this.PhotoButton, 0, 3);
            this.TopTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopTableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.TopTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TopTableLayoutPanel.MaximumSize = new System.Drawing.Size(0, 750);
            this.TopTableLayoutPanel.MinimumSize = new System.Drawing.Size(750, 450);
            this.TopTableLayoutPanel.Name = "TopTableLayoutPanel";
            this.TopTableLayoutPanel.RowCount = 6;
            this.TopTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.TopTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.TopTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.TopTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.TopTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667f));
            this.TopTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667f));
            this.TopTableLayoutPanel.Size = new System.Drawing.Size(905, 551);
            this.TopTableLayoutPanel.TabIndex = 13;
            // 
            // HeifConvertersButton
            // 
            this.HeifConvertersButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.HeifConvertersButton.CornerRadius = 10;
            this.HeifConvertersButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HeifConvertersButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.HeifConvertersButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.HeifConvertersButton.DescriptionText = "Transfer photos, videos and contacts from Windows Computer to your iPhone or iPad";
            this.HeifConvertersButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeifConvertersButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.HeifConvertersButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.HeifConvertersButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.HeifConvertersButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.HDCamera42;
            this.HeifConvertersButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.HeifConvertersButton.InnerBorderColor = System.Drawing.Color.White;
            this.HeifConvertersButton.Location = new System.Drawing.Point(455, 458);
            this.HeifConvertersButton.Name = "HeifConvertersButton";
            this.HeifConvertersButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.HeifConvertersButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.HeifConvertersButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.HeifConvertersButton.Size = new System.Drawing.Size(447, 90);
            this.HeifConvertersButton.TabIndex = 23;
            this.HeifConvertersButton.Text = "HEIF to JPG Converter";
            this.HeifConvertersButton.TextLeftDistance = 30F;
            this.HeifConvertersButton.TextRightDistance = 0F;
            this.HeifConvertersButton.TextTopDistance = 20F;
            this.HeifConvertersButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // IManagerAppButton
            // 
            this.IManagerAppButton.BackColor = System.Drawing.Color.FromArgb(201, 218, 238);
            this.IManagerAppButton.CornerRadius = 10;
            this.IManagerAppButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IManagerAppButton.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.IManagerAppButton.DescriptionForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.IManagerAppButton.DescriptionText = "Transfer photos, videos and contacts from Windows Computer to your iPhone or iPad";
            this.IManagerAppButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IManagerAppButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.IManagerAppButton.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.IManagerAppButton.GlowColor = System.Drawing.Color.FromArgb(255, 205, 6);
            this.IManagerAppButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.iManager_40x40;
            this.IManagerAppButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.IManagerAppButton.InnerBorderColor = System.Drawing.Color.White;
            this.IManagerAppButton.Location = new System.Drawing.Point(3, 458);
            this.IManagerAppButton.Name = "IManagerAppButton";
            this.IManagerAppButton.OuterBorderColor = System.Drawing.Color.DimGray;
            this.IManagerAppButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.IManagerAppButton.ShineColor = System.Drawing.Color.FromArgb(229, 240, 254);
            this.IManagerAppButton.Size = new System.Drawing.Size(446, 90);
            this.IManagerAppButton.TabIndex = 22;
            this.IManagerAppButton.Text = "Datatransfer with iManager App";
            this.IManagerAppButton.TextLeftDistance = 30F;
            this.IManagerAppButton.TextRightDistance = 0F;
            this.IManagerAppButton.TextTopDistance = 20F;
            this.IManagerAppButton.Click += new System.EventHandler(this.ShowArea_Click);
            // 
            // FunctionSummaryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TopTableLayoutPanel);
            this.Controls.Add(this.EmailButton);
            this.Controls.Add(this.RingtoneAssignmentButton);
            this.Name = "FunctionSummaryControl";
            this.Size = new System.Drawing.Size(905, 691);
            this.TopTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
