#pragma warning disable 1591

namespace Evrefen.IDeviceManager.Forms
{
    public partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MainRibbonControl = new Evrefen.Controls.Ribbon.RibbonControl();
            this.EmptyRibbonTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.HomeButtonMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SummaryButton = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitButton = new System.Windows.Forms.ToolStripMenuItem();
            this.ServiceRibbonTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.LicenseRibbonGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.ConnectionRibbonGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.VersionUpgradeRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.ServiceRibbonGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.FacebookRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.AppleButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.ServiceButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.InternetButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.MediaRibbonTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.PersonalRibbonGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.NotesRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.CalendarRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.ContactRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.RingtoneAssignmentButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.FunctionsRibbonGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.ToolsRibbonGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.MusicButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.HeifConverterButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.RingtoneEditorButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.RingtoneButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.PictureButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.IManagerButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.VideoButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.ConnectButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.MessagesRibbonTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.MessagesRibbonGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.WhatsAppRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.IMessageRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.RecordingsRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.SMSRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.MailRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.DeviceStorageRibbonTab = new Evrefen.Controls.Ribbon.RibbonTab();
            this.ViewGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.FavoritesButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.ViewDescLabel = new System.Windows.Forms.Label();
            this.ViewComboBox = new System.Windows.Forms.ComboBox();
            this.StorageRibbonGroup = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.BackupRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.FileExplorerButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.StorageRibbonButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.ActionStatusStrip = new System.Windows.Forms.StatusStrip();
            this.ConnectionStatusToolStrip = new System.Windows.Forms.ToolStripStatusLabel();
            this.JailbreakToolStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.DeviceInfoToolStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ITunesMobileLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.LoadProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.ControlContainerPanel = new System.Windows.Forms.Panel();
            this.UploadDownloadControl = new Evrefen.IDeviceManager.Controls.UploadDownloadControl();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeutschToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EnglishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionsLabel = new System.Windows.Forms.Label();
            this.OptionsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.LanguagesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeutschMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EnglishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PortugueseBrazilMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PortugueseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FrenchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CzechMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RomaniaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ItalyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SpainMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MexicanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TurkeyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ArabicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SimplifiedChineseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TraditionalChineseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RussianMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SerbianMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BulgarianMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PolishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckForUpdatesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AutoUpdateCheckMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RunAppLauncherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VersionHistoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VersionComparisonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EnterLicenseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionMenuSplitter = new System.Windows.Forms.ToolStripSeparator();
            this.iTunesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ITunesRepairInstallationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ITunesUninstallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MobileDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MobileDeviceRepairInstallationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MobileDeviceUninstallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iTunesMediaPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.iTunesInstallCheck = new System.Windows.Forms.Timer(this.components);
            this.FacefookRibbonItem = new Evrefen.Controls.Ribbon.RibbonItem();
            this.rbiAbout = new Evrefen.Controls.Ribbon.RibbonItem();
            this.HelpRibbonItem = new Evrefen.Controls.Ribbon.RibbonItem();
            this.MainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.InfoStripPanel = new System.Windows.Forms.Panel();
            this.WarningSlidePictureBox = new System.Windows.Forms.PictureBox();
            this.InfoStripDescriptionLabel = new System.Windows.Forms.Label();
            this.WarningPictureBox = new System.Windows.Forms.PictureBox();
            this.DeviceInfoControl = new Evrefen.IDeviceManager.Controls.DeviceInfoControl();
            this.ConstraintCheckingTimer = new System.Windows.Forms.Timer(this.components);
            this.MainRibbonControl.SuspendLayout();
            this.HomeButtonMenu.SuspendLayout();
            this.ServiceRibbonTab.SuspendLayout();
            this.LicenseRibbonGroup.SuspendLayout();
            this.ServiceRibbonGroup.SuspendLayout();
            this.ConnectionRibbonGroup.SuspendLayout();
            this.MediaRibbonTab.SuspendLayout();
            this.PersonalRibbonGroup.SuspendLayout();
            this.FunctionsRibbonGroup.SuspendLayout();
            this.ToolsRibbonGroup.SuspendLayout();
            this.MessagesRibbonTab.SuspendLayout();
            this.MessagesRibbonGroup.SuspendLayout();
            this.DeviceStorageRibbonTab.SuspendLayout();
            this.ViewGroup.SuspendLayout();
            this.StorageRibbonGroup.SuspendLayout();
            this.ActionStatusStrip.SuspendLayout();
            this.ControlContainerPanel.SuspendLayout();
            this.OptionsContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.FacefookRibbonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.rbiAbout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.HelpRibbonItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.MainSplitContainer)).BeginInit();
            this.MainSplitContainer.Panel1.SuspendLayout();
            this.MainSplitContainer.Panel2.SuspendLayout();
            this.MainSplitContainer.SuspendLayout();
            this.InfoStripPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.WarningSlidePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.WarningPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MainRibbonControl
            // 
            this.MainRibbonControl.Controls.Add(this.EmptyRibbonTab);
            this.MainRibbonControl.Controls.Add(this.EmptyRibbonTab);
            this.MainRibbonControl.Controls.Add(this.MediaRibbonTab);
            this.MainRibbonControl.Controls.Add(this.MessagesRibbonTab);
            this.MainRibbonControl.Controls.Add(this.DeviceStorageRibbonTab);
            this.MainRibbonControl.Controls.Add(this.ServiceRibbonTab);
            this.MainRibbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.MainRibbonControl.EnableHomeButton = true;
            this.MainRibbonControl.FirstTabInvisible = true;
            this.MainRibbonControl.HomeButton.ContextMenu = this.HomeButtonMenu;
            this.MainRibbonControl.HomeButton.Enabled = true;
            this.MainRibbonControl.HomeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.MainRibbonControl.HomeButton.ForeColor = System.Drawing.Color.White;
            this.MainRibbonControl.HomeButton.ImageIndex = -1;
            this.MainRibbonControl.HomeButton.Text = "Home";
            this.MainRibbonControl.Location = new System.Drawing.Point(4, 32);
            this.MainRibbonControl.Name = "MainRibbonControl";
            this.MainRibbonControl.SelectedIndex = 1;
            this.MainRibbonControl.Size = new System.Drawing.Size(1015, 111);
            this.MainRibbonControl.TabIndex = 1;
            this.MainRibbonControl.Selected += this.MainRibbonControl_Selected;
            // 
            // EmptyRibbonTab
            // 
            this.EmptyRibbonTab.ContextMenuStrip = this.HomeButtonMenu;
            this.EmptyRibbonTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.EmptyRibbonTab.ForeColor = System.Drawing.Color.White;
            this.EmptyRibbonTab.Location = new System.Drawing.Point(4, 25);
            this.EmptyRibbonTab.Name = "EmptyRibbonTab";
            this.EmptyRibbonTab.Size = new System.Drawing.Size(783, 82);
            this.EmptyRibbonTab.TabIndex = 0;
            this.EmptyRibbonTab.Text = "Home";
            this.EmptyRibbonTab.UseVisualStyleBackColor = true;
            // 
            // HomeButtonMenu
            // 
            this.HomeButtonMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SummaryButton,
            this.ExitButton});
            this.HomeButtonMenu.Name = "HomeButtonMenu";
            this.HomeButtonMenu.Size = new System.Drawing.Size(126, 48);
            // 
            // SummaryButton
            // 
            this.SummaryButton.Name = "SummaryButton";
            this.SummaryButton.Size = new System.Drawing.Size(125, 22);
            this.SummaryButton.Text = "Summary";
            this.SummaryButton.Click += this.SummaryButton_Click;
            // 
            // ExitButton
            // 
            this.ExitButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.Exit_16;
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(125, 22);
            this.ExitButton.Text = "Exit";
            this.ExitButton.Click += this.ExitButton_Click;
            // 
            // ServiceRibbonTab
            // 
            this.ServiceRibbonTab.Controls.Add(this.LicenseRibbonGroup);
            this.ServiceRibbonTab.Controls.Add(this.ServiceRibbonGroup);
            this.ServiceRibbonTab.Location = new System.Drawing.Point(4, 25);
            this.ServiceRibbonTab.Name = "ServiceRibbonTab";
            this.ServiceRibbonTab.Size = new System.Drawing.Size(1007, 82);
            this.ServiceRibbonTab.TabIndex = 1;
            this.ServiceRibbonTab.Text = "Service";
            this.ServiceRibbonTab.UseVisualStyleBackColor = true;
            // 
            // LicenseRibbonGroup
            // 
            this.LicenseRibbonGroup.Controls.Add(this.VersionUpgradeRibbonButton);
            this.LicenseRibbonGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.LicenseRibbonGroup.Location = new System.Drawing.Point(329, 0);
            this.LicenseRibbonGroup.Margin = new System.Windows.Forms.Padding(1);
            this.LicenseRibbonGroup.Name = "LicenseRibbonGroup";
            this.LicenseRibbonGroup.Size = new System.Drawing.Size(122, 82);
            this.LicenseRibbonGroup.TabIndex = 0;
            this.LicenseRibbonGroup.TabStop = false;
            this.LicenseRibbonGroup.Text = "Pro-Edition";
            // 
            // ConnectionRibbonGroup
            // 
            this.ConnectionRibbonGroup.Controls.Add(this.IManagerButton);
            this.ConnectionRibbonGroup.Controls.Add(this.ConnectButton);
            this.ConnectionRibbonGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.ConnectionRibbonGroup.Location = new System.Drawing.Point(329, 0);
            this.ConnectionRibbonGroup.Margin = new System.Windows.Forms.Padding(1);
            this.ConnectionRibbonGroup.Name = "ConnectionRibbonGroup";
            this.ConnectionRibbonGroup.Size = new System.Drawing.Size(164, 82);
            this.ConnectionRibbonGroup.TabIndex = 0;
            this.ConnectionRibbonGroup.TabStop = false;
            this.ConnectionRibbonGroup.Text = "Connection";
            // 
            // VersionUpgradeRibbonButton
            // 
            this.VersionUpgradeRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.barcode_icon_48_top;
            this.VersionUpgradeRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.VersionUpgradeRibbonButton.Location = new System.Drawing.Point(0, 1);
            this.VersionUpgradeRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.VersionUpgradeRibbonButton.Name = "VersionUpgradeRibbonButton";
            this.VersionUpgradeRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.VersionUpgradeRibbonButton.Size = new System.Drawing.Size(120, 63);
            this.VersionUpgradeRibbonButton.TabIndex = 9;
            this.VersionUpgradeRibbonButton.Text = "License";
            this.VersionUpgradeRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.VersionUpgradeRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.barcode_icon_48_top;
            this.VersionUpgradeRibbonButton.ToolTipExtender.ShowAlways = false;
            this.VersionUpgradeRibbonButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.VersionUpgradeRibbonButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.VersionUpgradeRibbonButton.ToolTipExtender.Visible = true;
            this.VersionUpgradeRibbonButton.Click += this.VersionUpgradeRibbonButton_Click;
            // 
            // ServiceRibbonGroup
            // 
            this.ServiceRibbonGroup.Controls.Add(this.FacebookRibbonButton);
            this.ServiceRibbonGroup.Controls.Add(this.AppleButton);
            this.ServiceRibbonGroup.Controls.Add(this.ServiceButton);
            this.ServiceRibbonGroup.Controls.Add(this.InternetButton);
            this.ServiceRibbonGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.ServiceRibbonGroup.Location = new System.Drawing.Point(0, 0);
            this.ServiceRibbonGroup.Margin = new System.Windows.Forms.Padding(1);
            this.ServiceRibbonGroup.Name = "ServiceRibbonGroup";
            this.ServiceRibbonGroup.Size = new System.Drawing.Size(329, 82);
            this.ServiceRibbonGroup.TabIndex = 0;
            this.ServiceRibbonGroup.TabStop = false;
            this.ServiceRibbonGroup.Text = "Service";
            // 
            // FacebookRibbonButton
            // 
            this.FacebookRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.I_like_hand;
            this.FacebookRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.FacebookRibbonButton.Location = new System.Drawing.Point(247, 1);
            this.FacebookRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.FacebookRibbonButton.Name = "FacebookRibbonButton";
            this.FacebookRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.FacebookRibbonButton.Size = new System.Drawing.Size(80, 63);
            this.FacebookRibbonButton.TabIndex = 9;
            this.FacebookRibbonButton.Text = "Facebook";
            this.FacebookRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.FacebookRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.I_like_hand;
            this.FacebookRibbonButton.ToolTipExtender.ShowAlways = false;
            this.FacebookRibbonButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.FacebookRibbonButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.FacebookRibbonButton.ToolTipExtender.Visible = true;
            this.FacebookRibbonButton.Click += this.FacebookRibbonButton_Click;
            // 
            // AppleButton
            // 
            this.AppleButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.Apple_40;
            this.AppleButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AppleButton.Location = new System.Drawing.Point(159, 1);
            this.AppleButton.Margin = new System.Windows.Forms.Padding(1);
            this.AppleButton.Name = "AppleButton";
            this.AppleButton.Padding = new System.Windows.Forms.Padding(2);
            this.AppleButton.Size = new System.Drawing.Size(89, 63);
            this.AppleButton.TabIndex = 8;
            this.AppleButton.Text = "Apple";
            this.AppleButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.AppleButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.Apple_40;
            this.AppleButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.AppleButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.AppleButton.ToolTipExtender.Visible = true;
            this.AppleButton.Click += this.AppleButton_Click;
            // 
            // ServiceButton
            // 
            this.ServiceButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.chat_48;
            this.ServiceButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ServiceButton.Location = new System.Drawing.Point(80, 1);
            this.ServiceButton.Margin = new System.Windows.Forms.Padding(1);
            this.ServiceButton.Name = "ServiceButton";
            this.ServiceButton.Padding = new System.Windows.Forms.Padding(2);
            this.ServiceButton.Size = new System.Drawing.Size(80, 63);
            this.ServiceButton.TabIndex = 7;
            this.ServiceButton.Text = "Service";
            this.ServiceButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ServiceButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.chat_48;
            this.ServiceButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.ServiceButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.ServiceButton.ToolTipExtender.Visible = true;
            this.ServiceButton.Click += this.ServiceButton_Click;
            // 
            // InternetButton
            // 
            this.InternetButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.earth_40;
            this.InternetButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.InternetButton.Location = new System.Drawing.Point(1, 1);
            this.InternetButton.Margin = new System.Windows.Forms.Padding(1);
            this.InternetButton.Name = "InternetButton";
            this.InternetButton.Padding = new System.Windows.Forms.Padding(2);
            this.InternetButton.Size = new System.Drawing.Size(80, 63);
            this.InternetButton.TabIndex = 6;
            this.InternetButton.Text = "Internet";
            this.InternetButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.InternetButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.earth_40;
            this.InternetButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.InternetButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.InternetButton.ToolTipExtender.Visible = true;
            this.InternetButton.Click += this.InternetButton_Click;
            // 
            // MediaRibbonTab
            // 
            this.MediaRibbonTab.Controls.Add(this.ToolsRibbonGroup);
            this.MediaRibbonTab.Controls.Add(this.PersonalRibbonGroup);
            this.MediaRibbonTab.Controls.Add(this.FunctionsRibbonGroup);
            this.MediaRibbonTab.Controls.Add(this.ConnectionRibbonGroup);
            this.MediaRibbonTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.MediaRibbonTab.Location = new System.Drawing.Point(4, 25);
            this.MediaRibbonTab.Name = "MediaRibbonTab";
            this.MediaRibbonTab.Size = new System.Drawing.Size(867, 82);
            this.MediaRibbonTab.TabIndex = 0;
            this.MediaRibbonTab.Text = "Home";
            this.MediaRibbonTab.UseVisualStyleBackColor = true;
            // 
            // PersonalRibbonGroup
            // 
            this.PersonalRibbonGroup.Controls.Add(this.NotesRibbonButton);
            this.PersonalRibbonGroup.Controls.Add(this.CalendarRibbonButton);
            this.PersonalRibbonGroup.Controls.Add(this.ContactRibbonButton);
            this.PersonalRibbonGroup.Controls.Add(this.RingtoneAssignmentButton);
            this.PersonalRibbonGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.PersonalRibbonGroup.Location = new System.Drawing.Point(502, 0);
            this.PersonalRibbonGroup.Margin = new System.Windows.Forms.Padding(1);
            this.PersonalRibbonGroup.Name = "PersonalRibbonGroup";
            this.PersonalRibbonGroup.Size = new System.Drawing.Size(242, 82);
            this.PersonalRibbonGroup.TabIndex = 8;
            this.PersonalRibbonGroup.TabStop = false;
            this.PersonalRibbonGroup.Text = "Personal";
            // 
            // NotesRibbonButton
            // 
            this.NotesRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.note_40x40;
            this.NotesRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.NotesRibbonButton.Location = new System.Drawing.Point(161, 1);
            this.NotesRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.NotesRibbonButton.Name = "NotesRibbonButton";
            this.NotesRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.NotesRibbonButton.Size = new System.Drawing.Size(80, 63);
            this.NotesRibbonButton.TabIndex = 10;
            this.NotesRibbonButton.Text = "Notes";
            this.NotesRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.NotesRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.note_40x40;
            this.NotesRibbonButton.ToolTipExtender.ShowAlways = false;
            this.NotesRibbonButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.NotesRibbonButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.NotesRibbonButton.ToolTipExtender.Visible = true;
            this.NotesRibbonButton.Click += this.NotesRibbonButton_Click;
            // 
            // CalendarRibbonButton
            // 
            this.CalendarRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.calendar_40;
            this.CalendarRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.CalendarRibbonButton.Location = new System.Drawing.Point(81, 1);
            this.CalendarRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.CalendarRibbonButton.Name = "CalendarRibbonButton";
            this.CalendarRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.CalendarRibbonButton.Size = new System.Drawing.Size(80, 63);
            this.CalendarRibbonButton.TabIndex = 10;
            this.CalendarRibbonButton.Text = "Calendar";
            this.CalendarRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.CalendarRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.calendar_40;
            this.CalendarRibbonButton.ToolTipExtender.ShowAlways = false;
            this.CalendarRibbonButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.CalendarRibbonButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.CalendarRibbonButton.ToolTipExtender.Visible = true;
            this.CalendarRibbonButton.Click += this.CalendarRibbonButton_Click;
            // 
            // ContactRibbonButton
            // 
            this.ContactRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.psd_addressbook_40;
            this.ContactRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ContactRibbonButton.Location = new System.Drawing.Point(1, 1);
            this.ContactRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.ContactRibbonButton.Name = "ContactRibbonButton";
            this.ContactRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.ContactRibbonButton.Size = new System.Drawing.Size(80, 63);
            this.ContactRibbonButton.TabIndex = 10;
            this.ContactRibbonButton.Text = "Contacts";
            this.ContactRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ContactRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.psd_addressbook_40;
            this.ContactRibbonButton.ToolTipExtender.ShowAlways = false;
            this.ContactRibbonButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.ContactRibbonButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.ContactRibbonButton.ToolTipExtender.Visible = true;
            this.ContactRibbonButton.Click += this.ContactRibbonButton_Click;
            // 
            // RingtoneAssignmentButton
            // 
            this.RingtoneAssignmentButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.RingtoneAssignment2_40;
            this.RingtoneAssignmentButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.RingtoneAssignmentButton.Location = new System.Drawing.Point(321, 1);
            this.RingtoneAssignmentButton.Margin = new System.Windows.Forms.Padding(1);
            this.RingtoneAssignmentButton.Name = "RingtoneAssignmentButton";
            this.RingtoneAssignmentButton.Padding = new System.Windows.Forms.Padding(2);
            this.RingtoneAssignmentButton.Size = new System.Drawing.Size(80, 63);
            this.RingtoneAssignmentButton.TabIndex = 6;
            this.RingtoneAssignmentButton.Text = "SMS-Tone";
            this.RingtoneAssignmentButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.RingtoneAssignmentButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.RingtoneAssignment2_40;
            this.RingtoneAssignmentButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.RingtoneAssignmentButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.RingtoneAssignmentButton.ToolTipExtender.Visible = true;
            this.RingtoneAssignmentButton.Click += this.RingtoneAssignmentButton_Click;
            // 
            // FunctionsRibbonGroup
            // 
            this.FunctionsRibbonGroup.Controls.Add(this.MusicButton);
            this.FunctionsRibbonGroup.Controls.Add(this.RingtoneEditorButton);
            this.FunctionsRibbonGroup.Controls.Add(this.RingtoneButton);
            this.FunctionsRibbonGroup.Controls.Add(this.PictureButton);
            this.FunctionsRibbonGroup.Controls.Add(this.VideoButton);
            this.FunctionsRibbonGroup.Controls.Add(this.RecordingsRibbonButton);
            this.FunctionsRibbonGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.FunctionsRibbonGroup.Location = new System.Drawing.Point(0, 0);
            this.FunctionsRibbonGroup.Margin = new System.Windows.Forms.Padding(1);
            this.FunctionsRibbonGroup.Name = "FunctionsRibbonGroup";
            this.FunctionsRibbonGroup.Size = new System.Drawing.Size(500, 82);
            this.FunctionsRibbonGroup.TabIndex = 7;
            this.FunctionsRibbonGroup.TabStop = false;
            this.FunctionsRibbonGroup.Text = "Functions";
            // 
            // ToolsRibbonGroup
            // 
            this.ToolsRibbonGroup.Controls.Add(this.HeifConverterButton);
            this.ToolsRibbonGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.ToolsRibbonGroup.Location = new System.Drawing.Point(586, 0);
            this.ToolsRibbonGroup.Margin = new System.Windows.Forms.Padding(1);
            this.ToolsRibbonGroup.Name = "ToolsRibbonGroup";
            this.ToolsRibbonGroup.Size = new System.Drawing.Size(82, 82);
            this.ToolsRibbonGroup.TabIndex = 60;
            this.ToolsRibbonGroup.TabStop = false;
            this.ToolsRibbonGroup.Text = "Tools";
            // 
            // MusicButton
            // 
            this.MusicButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.speaker3d_40;
            this.MusicButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.MusicButton.Location = new System.Drawing.Point(1, 1);
            this.MusicButton.Margin = new System.Windows.Forms.Padding(1);
            this.MusicButton.Name = "MusicButton";
            this.MusicButton.Padding = new System.Windows.Forms.Padding(2);
            this.MusicButton.Size = new System.Drawing.Size(80, 63);
            this.MusicButton.TabIndex = 2;
            this.MusicButton.Text = "Music";
            this.MusicButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.MusicButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.speaker3d_40;
            this.MusicButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.MusicButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.MusicButton.ToolTipExtender.Visible = true;
            this.MusicButton.Click += new System.EventHandler(this.MusicButton_Click);
            // 
            // RingtoneEditorButton
            // 
            this.RingtoneEditorButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.RingtoneEditor_40;
            this.RingtoneEditorButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.RingtoneEditorButton.Location = new System.Drawing.Point(321, 1);
            this.RingtoneEditorButton.Margin = new System.Windows.Forms.Padding(1);
            this.RingtoneEditorButton.Name = "RingtoneEditorButton";
            this.RingtoneEditorButton.Padding = new System.Windows.Forms.Padding(2);
            this.RingtoneEditorButton.Size = new System.Drawing.Size(100, 63);
            this.RingtoneEditorButton.TabIndex = 7;
            this.RingtoneEditorButton.Text = "Ringtone Editor";
            this.RingtoneEditorButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.RingtoneEditorButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.RingtoneEditor_40;
            this.RingtoneEditorButton.ToolTipExtender.ToolTipText = "Ringtone Editor";
            this.RingtoneEditorButton.ToolTipExtender.ToolTipTitle = "Ringtone Editor";
            this.RingtoneEditorButton.ToolTipExtender.Visible = true;
            this.RingtoneEditorButton.Click += this.RingtoneEditorButton_Click;
            // 
            // RingtoneButton
            // 
            this.RingtoneButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.Ringtone_40;
            this.RingtoneButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.RingtoneButton.Location = new System.Drawing.Point(241, 1);
            this.RingtoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.RingtoneButton.Name = "RingtoneButton";
            this.RingtoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.RingtoneButton.Size = new System.Drawing.Size(80, 63);
            this.RingtoneButton.TabIndex = 6;
            this.RingtoneButton.Text = "Ringtone";
            this.RingtoneButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.RingtoneButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.Ringtone_40;
            this.RingtoneButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.RingtoneButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.RingtoneButton.ToolTipExtender.Visible = true;
            this.RingtoneButton.Click += this.RingtoneButton_Click;
            // 
            // PictureButton
            // 
            this.PictureButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.camera2_40;
            this.PictureButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PictureButton.Location = new System.Drawing.Point(161, 1);
            this.PictureButton.Margin = new System.Windows.Forms.Padding(1);
            this.PictureButton.Name = "PictureButton";
            this.PictureButton.Padding = new System.Windows.Forms.Padding(2);
            this.PictureButton.Size = new System.Drawing.Size(80, 63);
            this.PictureButton.TabIndex = 5;
            this.PictureButton.Text = "Picture";
            this.PictureButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PictureButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.camera2_40;
            this.PictureButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.PictureButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.PictureButton.ToolTipExtender.Visible = true;
            this.PictureButton.Click += this.PictureButton_Click;
            // 
            // IManagerButton
            // 
            this.IManagerButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.iManager_40x40;
            this.IManagerButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.IManagerButton.Location = new System.Drawing.Point(81, 1);
            this.IManagerButton.Margin = new System.Windows.Forms.Padding(1);
            this.IManagerButton.Name = "IManagerButton";
            this.IManagerButton.Padding = new System.Windows.Forms.Padding(2);
            this.IManagerButton.Size = new System.Drawing.Size(80, 63);
            this.IManagerButton.TabIndex = 1;
            this.IManagerButton.Text = "iManager";
            this.IManagerButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.IManagerButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.iManager_40x40;
            this.IManagerButton.ToolTipExtender.ToolTipText = "iManager Description";
            this.IManagerButton.ToolTipExtender.ToolTipTitle = "iManager";
            this.IManagerButton.ToolTipExtender.Visible = true;
            this.IManagerButton.Click += this.IManagerButton_Click;
            // 
            // VideoButton
            // 
            this.VideoButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.video3d_40;
            this.VideoButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.VideoButton.Location = new System.Drawing.Point(81, 1);
            this.VideoButton.Margin = new System.Windows.Forms.Padding(1);
            this.VideoButton.Name = "VideoButton";
            this.VideoButton.Padding = new System.Windows.Forms.Padding(2);
            this.VideoButton.Size = new System.Drawing.Size(80, 63);
            this.VideoButton.TabIndex = 3;
            this.VideoButton.Text = "Video";
            this.VideoButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.VideoButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.video3d_40;
            this.VideoButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.VideoButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.VideoButton.ToolTipExtender.Visible = true;
            this.VideoButton.Click += this.VideoButton_Click;
            // 
            // ConnectButton
            // 
            this.ConnectButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.iPhone_connect_40;
            this.ConnectButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ConnectButton.Location = new System.Drawing.Point(1, 1);
            this.ConnectButton.Margin = new System.Windows.Forms.Padding(1);
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Padding = new System.Windows.Forms.Padding(2);
            this.ConnectButton.Size = new System.Drawing.Size(80, 63);
            this.ConnectButton.TabIndex = 0;
            this.ConnectButton.Text = "Connect";
            this.ConnectButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ConnectButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.iPhone_connect_40;
            this.ConnectButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.ConnectButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.ConnectButton.ToolTipExtender.Visible = true;
            this.ConnectButton.Click += this.ConnectButton_Click;
            // 
            // RecordingsRibbonButton
            // 
            this.RecordingsRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.recording_blue_44;
            this.RecordingsRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.RecordingsRibbonButton.Location = new System.Drawing.Point(421, 1);
            this.RecordingsRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.RecordingsRibbonButton.Name = "RecordingsRibbonButton";
            this.RecordingsRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.RecordingsRibbonButton.Size = new System.Drawing.Size(80, 63);
            this.RecordingsRibbonButton.TabIndex = 10;
            this.RecordingsRibbonButton.Text = "Recordings";
            this.RecordingsRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.RecordingsRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.recording_blue_44;
            this.RecordingsRibbonButton.ToolTipExtender.ShowAlways = false;
            this.RecordingsRibbonButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.RecordingsRibbonButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.RecordingsRibbonButton.ToolTipExtender.Visible = true;
            this.RecordingsRibbonButton.Click += this.RecordingsRibbonButton_Click;
            // 
            // HeifConverterButton
            // 
            this.HeifConverterButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.HDCamera42;
            this.HeifConverterButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.HeifConverterButton.Location = new System.Drawing.Point(1, 1);
            this.HeifConverterButton.Margin = new System.Windows.Forms.Padding(1);
            this.HeifConverterButton.Name = "HeifConverterButton";
            this.HeifConverterButton.Padding = new System.Windows.Forms.Padding(2);
            this.HeifConverterButton.Size = new System.Drawing.Size(80, 63);
            this.HeifConverterButton.TabIndex = 3;
            this.HeifConverterButton.Text = "HEIF » JPG";
            this.HeifConverterButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.HeifConverterButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.HDCamera42;
            this.HeifConverterButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.HeifConverterButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.HeifConverterButton.ToolTipExtender.Visible = true;
            this.HeifConverterButton.Click += new System.EventHandler(this.HeifConverterButton_Click);
            // 
            // MessagesRibbonTab
            // 
            this.MessagesRibbonTab.Controls.Add(this.MessagesRibbonGroup);
            this.MessagesRibbonTab.Location = new System.Drawing.Point(4, 25);
            this.MessagesRibbonTab.Name = "MessagesRibbonTab";
            this.MessagesRibbonTab.Size = new System.Drawing.Size(783, 82);
            this.MessagesRibbonTab.TabIndex = 2;
            this.MessagesRibbonTab.Text = "Home";
            this.MessagesRibbonTab.UseVisualStyleBackColor = true;
            // 
            // MessagesRibbonGroup
            // 
            this.MessagesRibbonGroup.Controls.Add(this.WhatsAppRibbonButton);
            this.MessagesRibbonGroup.Controls.Add(this.IMessageRibbonButton);
            this.MessagesRibbonGroup.Controls.Add(this.SMSRibbonButton);
            this.MessagesRibbonGroup.Controls.Add(this.MailRibbonButton);
            this.MessagesRibbonGroup.Location = new System.Drawing.Point(0, 0);
            this.MessagesRibbonGroup.Margin = new System.Windows.Forms.Padding(1);
            this.MessagesRibbonGroup.Name = "MessagesRibbonGroup";
            this.MessagesRibbonGroup.Size = new System.Drawing.Size(324, 82);
            this.MessagesRibbonGroup.TabIndex = 0;
            this.MessagesRibbonGroup.TabStop = false;
            this.MessagesRibbonGroup.Text = "Messages";
            // 
            // WhatsAppRibbonButton
            // 
            this.WhatsAppRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.whatsapp_48x48;
            this.WhatsAppRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.WhatsAppRibbonButton.Location = new System.Drawing.Point(161, 2);
            this.WhatsAppRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.WhatsAppRibbonButton.Name = "WhatsAppRibbonButton";
            this.WhatsAppRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.WhatsAppRibbonButton.Size = new System.Drawing.Size(80, 62);
            this.WhatsAppRibbonButton.TabIndex = 7;
            this.WhatsAppRibbonButton.Text = "WhatsApp";
            this.WhatsAppRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.WhatsAppRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.whatsapp_48x48;
            this.WhatsAppRibbonButton.ToolTipExtender.ToolTipText = "WhatsApp";
            this.WhatsAppRibbonButton.ToolTipExtender.ToolTipTitle = "WhatsApp";
            this.WhatsAppRibbonButton.ToolTipExtender.Visible = true;
            this.WhatsAppRibbonButton.Click += this.WhatsAppRibbonButton_Click;
            // 
            // IMessageRibbonButton
            // 
            this.IMessageRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.iMessage_40x40;
            this.IMessageRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.IMessageRibbonButton.Location = new System.Drawing.Point(81, 2);
            this.IMessageRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.IMessageRibbonButton.Name = "IMessageRibbonButton";
            this.IMessageRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.IMessageRibbonButton.Size = new System.Drawing.Size(80, 62);
            this.IMessageRibbonButton.TabIndex = 7;
            this.IMessageRibbonButton.Text = "iMessage";
            this.IMessageRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.IMessageRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.iMessage_40x40;
            this.IMessageRibbonButton.ToolTipExtender.ToolTipText = "iMessage";
            this.IMessageRibbonButton.ToolTipExtender.ToolTipTitle = "iMessage";
            this.IMessageRibbonButton.ToolTipExtender.Visible = true;
            this.IMessageRibbonButton.Click += this.IMessageRibbonButton_Click;
            // 
            // SMSRibbonButton
            // 
            this.SMSRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.SMS_40x40;
            this.SMSRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.SMSRibbonButton.Location = new System.Drawing.Point(1, 2);
            this.SMSRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.SMSRibbonButton.Name = "SMSRibbonButton";
            this.SMSRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.SMSRibbonButton.Size = new System.Drawing.Size(80, 62);
            this.SMSRibbonButton.TabIndex = 6;
            this.SMSRibbonButton.Text = "SMS";
            this.SMSRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.SMSRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.SMS_40x40;
            this.SMSRibbonButton.ToolTipExtender.ToolTipText = "SMS";
            this.SMSRibbonButton.ToolTipExtender.ToolTipTitle = "SMS";
            this.SMSRibbonButton.ToolTipExtender.Visible = true;
            this.SMSRibbonButton.Click += this.SMSRibbonButton_Click;
            // 
            // MailRibbonButton
            // 
            this.MailRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.mail_40x40;
            this.MailRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.MailRibbonButton.Location = new System.Drawing.Point(241, 2);
            this.MailRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.MailRibbonButton.Name = "MailRibbonButton";
            this.MailRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.MailRibbonButton.Size = new System.Drawing.Size(80, 62);
            this.MailRibbonButton.TabIndex = 5;
            this.MailRibbonButton.Text = "Connect";
            this.MailRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.MailRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.mail_40x40;
            this.MailRibbonButton.ToolTipExtender.ToolTipText = "Email";
            this.MailRibbonButton.ToolTipExtender.ToolTipTitle = "Email";
            this.MailRibbonButton.ToolTipExtender.Visible = true;
            this.MailRibbonButton.Click += this.MailRibbonButton_Click;
            // 
            // DeviceStorageRibbonTab
            // 
            this.DeviceStorageRibbonTab.Controls.Add(this.ViewGroup);
            this.DeviceStorageRibbonTab.Controls.Add(this.StorageRibbonGroup);
            this.DeviceStorageRibbonTab.Location = new System.Drawing.Point(4, 25);
            this.DeviceStorageRibbonTab.Name = "DeviceStorageRibbonTab";
            this.DeviceStorageRibbonTab.Size = new System.Drawing.Size(783, 82);
            this.DeviceStorageRibbonTab.TabIndex = 3;
            this.DeviceStorageRibbonTab.Text = "Storage";
            this.DeviceStorageRibbonTab.UseVisualStyleBackColor = true;
            // 
            // ViewGroup
            // 
            this.ViewGroup.Controls.Add(this.FavoritesButton);
            this.ViewGroup.Controls.Add(this.ViewDescLabel);
            this.ViewGroup.Controls.Add(this.ViewComboBox);
            this.ViewGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.ViewGroup.Location = new System.Drawing.Point(263, 0);
            this.ViewGroup.Margin = new System.Windows.Forms.Padding(1);
            this.ViewGroup.Name = "ViewGroup";
            this.ViewGroup.Size = new System.Drawing.Size(120, 82);
            this.ViewGroup.TabIndex = 2;
            this.ViewGroup.TabStop = false;
            this.ViewGroup.Text = "Design";
            // 
            // FavoritesButton
            // 
            this.FavoritesButton.Enabled = false;
            this.FavoritesButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.Favorite_16;
            this.FavoritesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.FavoritesButton.Location = new System.Drawing.Point(6, 42);
            this.FavoritesButton.Margin = new System.Windows.Forms.Padding(1);
            this.FavoritesButton.Name = "FavoritesButton";
            this.FavoritesButton.Padding = new System.Windows.Forms.Padding(2);
            this.FavoritesButton.Size = new System.Drawing.Size(108, 20);
            this.FavoritesButton.TabIndex = 2;
            this.FavoritesButton.Text = "Favorites";
            this.FavoritesButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.FavoritesButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.Favorite_16;
            this.FavoritesButton.ToolTipExtender.ToolTipText = "Favorites";
            this.FavoritesButton.ToolTipExtender.ToolTipTitle = "Favorites";
            this.FavoritesButton.Click += this.FavoritesButton_Click;
            // 
            // ViewDescLabel
            // 
            this.ViewDescLabel.AutoSize = true;
            this.ViewDescLabel.Location = new System.Drawing.Point(6, 5);
            this.ViewDescLabel.Name = "ViewDescLabel";
            this.ViewDescLabel.Size = new System.Drawing.Size(47, 13);
            this.ViewDescLabel.TabIndex = 1;
            this.ViewDescLabel.Text = "Symbole";
            // 
            // ViewComboBox
            // 
            this.ViewComboBox.FormattingEnabled = true;
            this.ViewComboBox.Location = new System.Drawing.Point(6, 19);
            this.ViewComboBox.Name = "ViewComboBox";
            this.ViewComboBox.Size = new System.Drawing.Size(108, 21);
            this.ViewComboBox.TabIndex = 0;
            this.ViewComboBox.SelectedIndexChanged += this.ViewComboBox_SelectedIndexChanged;
            // 
            // StorageRibbonGroup
            // 
            this.StorageRibbonGroup.Controls.Add(this.BackupRibbonButton);
            this.StorageRibbonGroup.Controls.Add(this.FileExplorerButton);
            this.StorageRibbonGroup.Controls.Add(this.StorageRibbonButton);
            this.StorageRibbonGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.StorageRibbonGroup.Location = new System.Drawing.Point(0, 0);
            this.StorageRibbonGroup.Margin = new System.Windows.Forms.Padding(1);
            this.StorageRibbonGroup.Name = "StorageRibbonGroup";
            this.StorageRibbonGroup.Size = new System.Drawing.Size(263, 82);
            this.StorageRibbonGroup.TabIndex = 0;
            this.StorageRibbonGroup.TabStop = false;
            this.StorageRibbonGroup.Text = "Device Storage";
            // 
            // BackupRibbonButton
            // 
            this.BackupRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.backup_restore_40;
            this.BackupRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BackupRibbonButton.Location = new System.Drawing.Point(161, 1);
            this.BackupRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.BackupRibbonButton.Name = "BackupRibbonButton";
            this.BackupRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.BackupRibbonButton.Size = new System.Drawing.Size(100, 63);
            this.BackupRibbonButton.TabIndex = 1;
            this.BackupRibbonButton.Text = "Backup";
            this.BackupRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BackupRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.backup_restore_40;
            this.BackupRibbonButton.ToolTipExtender.ToolTipText = "BackupRibbonButton";
            this.BackupRibbonButton.ToolTipExtender.ToolTipTitle = "BackupRibbonButton";
            this.BackupRibbonButton.ToolTipExtender.Visible = true;
            this.BackupRibbonButton.Click += this.BackupRibbonButton_Click;
            // 
            // FileExplorerButton
            // 
            this.FileExplorerButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.folder_find_40;
            this.FileExplorerButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.FileExplorerButton.Location = new System.Drawing.Point(81, 1);
            this.FileExplorerButton.Margin = new System.Windows.Forms.Padding(1);
            this.FileExplorerButton.Name = "FileExplorerButton";
            this.FileExplorerButton.Padding = new System.Windows.Forms.Padding(2);
            this.FileExplorerButton.Size = new System.Drawing.Size(80, 63);
            this.FileExplorerButton.TabIndex = 1;
            this.FileExplorerButton.Text = "File Explorer";
            this.FileExplorerButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.FileExplorerButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.folder_find_40;
            this.FileExplorerButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.FileExplorerButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.FileExplorerButton.ToolTipExtender.Visible = true;
            this.FileExplorerButton.Click += this.FileExplorerButton_Click;
            // 
            // StorageRibbonButton
            // 
            this.StorageRibbonButton.Image = global::Evrefen.IDeviceManager.Properties.Resources.externalDrive_48;
            this.StorageRibbonButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.StorageRibbonButton.Location = new System.Drawing.Point(1, 1);
            this.StorageRibbonButton.Margin = new System.Windows.Forms.Padding(1);
            this.StorageRibbonButton.Name = "StorageRibbonButton";
            this.StorageRibbonButton.Padding = new System.Windows.Forms.Padding(2);
            this.StorageRibbonButton.Size = new System.Drawing.Size(80, 63);
            this.StorageRibbonButton.TabIndex = 8;
            this.StorageRibbonButton.Text = "Storage";
            this.StorageRibbonButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.StorageRibbonButton.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.externalDrive_48;
            this.StorageRibbonButton.ToolTipExtender.ToolTipText = "USB-Stick";
            this.StorageRibbonButton.ToolTipExtender.ToolTipTitle = "USB-Stick";
            this.StorageRibbonButton.ToolTipExtender.Visible = true;
            this.StorageRibbonButton.Click += this.StorageRibbonButton_Click;
            // 
            // ActionStatusStrip
            // 
            this.ActionStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectionStatusToolStrip,
            this.JailbreakToolStripLabel,
            this.DeviceInfoToolStripLabel,
            this.ITunesMobileLabel,
            this.LoadProgress});
            this.ActionStatusStrip.Location = new System.Drawing.Point(4, 739);
            this.ActionStatusStrip.Name = "ActionStatusStrip";
            this.ActionStatusStrip.ShowItemToolTips = true;
            this.ActionStatusStrip.Size = new System.Drawing.Size(1015, 25);
            this.ActionStatusStrip.TabIndex = 5;
            this.ActionStatusStrip.Text = "statusStrip1";
            // 
            // ConnectionStatusToolStrip
            // 
            this.ConnectionStatusToolStrip.AutoToolTip = true;
            this.ConnectionStatusToolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.ConnectionStatusToolStrip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ConnectionStatusToolStrip.Name = "ConnectionStatusToolStrip";
            this.ConnectionStatusToolStrip.Size = new System.Drawing.Size(847, 20);
            this.ConnectionStatusToolStrip.Spring = true;
            this.ConnectionStatusToolStrip.Text = "iPhone disconnected";
            this.ConnectionStatusToolStrip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ConnectionStatusToolStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            // 
            // JailbreakToolStripLabel
            // 
            this.JailbreakToolStripLabel.AutoSize = false;
            this.JailbreakToolStripLabel.AutoToolTip = true;
            this.JailbreakToolStripLabel.BackColor = System.Drawing.SystemColors.Control;
            this.JailbreakToolStripLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides) ((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.JailbreakToolStripLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.JailbreakToolStripLabel.Image = global::Evrefen.IDeviceManager.Properties.Resources.Lock_16;
            this.JailbreakToolStripLabel.Name = "JailbreakToolStripLabel";
            this.JailbreakToolStripLabel.Size = new System.Drawing.Size(26, 20);
            this.JailbreakToolStripLabel.Text = "Jailbreaked";
            this.JailbreakToolStripLabel.ToolTipText = "iPhone is not jailbreaked";
            // 
            // DeviceInfoToolStripLabel
            // 
            this.DeviceInfoToolStripLabel.BackColor = System.Drawing.SystemColors.Control;
            this.DeviceInfoToolStripLabel.Name = "DeviceInfoToolStripLabel";
            this.DeviceInfoToolStripLabel.Size = new System.Drawing.Size(0, 20);
            // 
            // ITunesMobileLabel
            // 
            this.ITunesMobileLabel.BackColor = System.Drawing.SystemColors.Control;
            this.ITunesMobileLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides) ((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left)));
            this.ITunesMobileLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ITunesMobileLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ITunesMobileLabel.Name = "ITunesMobileLabel";
            this.ITunesMobileLabel.Size = new System.Drawing.Size(127, 20);
            this.ITunesMobileLabel.Text = "iTunes mobile version";
            this.ITunesMobileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LoadProgress
            // 
            this.LoadProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.LoadProgress.Name = "LoadProgress";
            this.LoadProgress.Size = new System.Drawing.Size(100, 19);
            this.LoadProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.LoadProgress.Visible = false;
            // 
            // ControlContainerPanel
            // 
            this.ControlContainerPanel.Controls.Add(this.UploadDownloadControl);
            this.ControlContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ControlContainerPanel.Location = new System.Drawing.Point(0, 0);
            this.ControlContainerPanel.Name = "ControlContainerPanel";
            this.ControlContainerPanel.Size = new System.Drawing.Size(784, 596);
            this.ControlContainerPanel.TabIndex = 6;
            // 
            // UploadDownloadControl
            // 
            this.UploadDownloadControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.UploadDownloadControl.Location = new System.Drawing.Point(0, 543);
            this.UploadDownloadControl.Name = "UploadDownloadControl";
            this.UploadDownloadControl.Size = new System.Drawing.Size(784, 53);
            this.UploadDownloadControl.TabIndex = 0;
            this.UploadDownloadControl.Visible = false;
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // LanguagesToolStripMenuItem
            // 
            this.LanguagesToolStripMenuItem.Name = "LanguagesToolStripMenuItem";
            this.LanguagesToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // DeutschToolStripMenuItem
            // 
            this.DeutschToolStripMenuItem.Name = "DeutschToolStripMenuItem";
            this.DeutschToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // EnglishToolStripMenuItem
            // 
            this.EnglishToolStripMenuItem.Name = "EnglishToolStripMenuItem";
            this.EnglishToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // OptionsLabel
            // 
            this.OptionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OptionsLabel.ForeColor = System.Drawing.Color.White;
            this.OptionsLabel.Location = new System.Drawing.Point(840, 38);
            this.OptionsLabel.Name = "OptionsLabel";
            this.OptionsLabel.Size = new System.Drawing.Size(100, 19);
            this.OptionsLabel.TabIndex = 9;
            this.OptionsLabel.Text = "Options";
            this.OptionsLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.OptionsLabel.Click += this.OptionsLabel_Click;
            // 
            // OptionsContextMenuStrip
            // 
            this.OptionsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LanguagesMenuItem,
            this.CheckForUpdatesMenuItem,
            this.AutoUpdateCheckMenuItem,
            this.RunAppLauncherToolStripMenuItem,
            this.VersionHistoryMenuItem,
            this.VersionComparisonMenuItem,
            this.EnterLicenseMenuItem,
            this.OptionMenuSplitter,
            this.iTunesToolStripMenuItem,
            this.MobileDeviceToolStripMenuItem,
            this.iTunesMediaPathToolStripMenuItem,
            this.openLogFileToolStripMenuItem});
            this.OptionsContextMenuStrip.Name = "contextMenuStrip1";
            this.OptionsContextMenuStrip.Size = new System.Drawing.Size(207, 230);
            // 
            // LanguagesMenuItem
            // 
            this.LanguagesMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeutschMenuItem,
            this.EnglishMenuItem,
            this.PortugueseBrazilMenuItem,
            this.PortugueseMenuItem,
            this.FrenchMenuItem,
            this.CzechMenuItem,
            this.RomaniaMenuItem,
            this.ItalyMenuItem,
            this.SpainMenuItem,
            this.MexicanMenuItem,
            this.TurkeyMenuItem,
            this.ArabicMenuItem,
            this.SimplifiedChineseMenuItem,
            this.TraditionalChineseMenuItem,
            this.RussianMenuItem,
            this.SerbianMenuItem,
            this.BulgarianMenuItem,
            this.PolishMenuItem});
            this.LanguagesMenuItem.Name = "LanguagesMenuItem";
            this.LanguagesMenuItem.Size = new System.Drawing.Size(206, 22);
            this.LanguagesMenuItem.Text = "Languages";
            // 
            // DeutschMenuItem
            // 
            this.DeutschMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_de;
            this.DeutschMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DeutschMenuItem.Name = "DeutschMenuItem";
            this.DeutschMenuItem.Size = new System.Drawing.Size(176, 22);
            this.DeutschMenuItem.Tag = "de";
            this.DeutschMenuItem.Text = "Deutsch";
            this.DeutschMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // EnglishMenuItem
            // 
            this.EnglishMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_en;
            this.EnglishMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.EnglishMenuItem.Name = "EnglishMenuItem";
            this.EnglishMenuItem.Size = new System.Drawing.Size(176, 22);
            this.EnglishMenuItem.Tag = "en";
            this.EnglishMenuItem.Text = "English";
            this.EnglishMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // PortugueseBrazilMenuItem
            // 
            this.PortugueseBrazilMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_pt_br;
            this.PortugueseBrazilMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PortugueseBrazilMenuItem.Name = "PortugueseBrazilMenuItem";
            this.PortugueseBrazilMenuItem.Size = new System.Drawing.Size(176, 22);
            this.PortugueseBrazilMenuItem.Tag = "pt-BR";
            this.PortugueseBrazilMenuItem.Text = "Português do Brasil";
            this.PortugueseBrazilMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // PortugueseMenuItem
            // 
            this.PortugueseMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_pt;
            this.PortugueseMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PortugueseMenuItem.Name = "PortugueseMenuItem";
            this.PortugueseMenuItem.Size = new System.Drawing.Size(176, 22);
            this.PortugueseMenuItem.Tag = "pt";
            this.PortugueseMenuItem.Text = "Português";
            this.PortugueseMenuItem.Visible = false;
            this.PortugueseMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // FrenchMenuItem
            // 
            this.FrenchMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_fr;
            this.FrenchMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.FrenchMenuItem.Name = "FrenchMenuItem";
            this.FrenchMenuItem.Size = new System.Drawing.Size(176, 22);
            this.FrenchMenuItem.Tag = "fr";
            this.FrenchMenuItem.Text = "Français";
            this.FrenchMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // CzechMenuItem
            // 
            this.CzechMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_cz;
            this.CzechMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.CzechMenuItem.Name = "CzechMenuItem";
            this.CzechMenuItem.Size = new System.Drawing.Size(176, 22);
            this.CzechMenuItem.Tag = "cz";
            this.CzechMenuItem.Text = "Čeština";
            this.CzechMenuItem.Visible = false;
            this.CzechMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // RomaniaMenuItem
            // 
            this.RomaniaMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_ro;
            this.RomaniaMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.RomaniaMenuItem.Name = "RomaniaMenuItem";
            this.RomaniaMenuItem.Size = new System.Drawing.Size(176, 22);
            this.RomaniaMenuItem.Tag = "ro";
            this.RomaniaMenuItem.Text = "Română";
            this.RomaniaMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // ItalyMenuItem
            // 
            this.ItalyMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_it;
            this.ItalyMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ItalyMenuItem.Name = "ItalyMenuItem";
            this.ItalyMenuItem.Size = new System.Drawing.Size(176, 22);
            this.ItalyMenuItem.Tag = "it";
            this.ItalyMenuItem.Text = "Italiano";
            this.ItalyMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // SpainMenuItem
            // 
            this.SpainMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_es;
            this.SpainMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SpainMenuItem.Name = "SpainMenuItem";
            this.SpainMenuItem.Size = new System.Drawing.Size(176, 22);
            this.SpainMenuItem.Tag = "es";
            this.SpainMenuItem.Text = "Español";
            this.SpainMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // MexicanMenuItem
            // 
            this.MexicanMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_esmx;
            this.MexicanMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MexicanMenuItem.Name = "MexicanMenuItem";
            this.MexicanMenuItem.Size = new System.Drawing.Size(176, 22);
            this.MexicanMenuItem.Tag = "es-mx";
            this.MexicanMenuItem.Text = "Mexicano";
            this.MexicanMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // TurkeyMenuItem
            // 
            this.TurkeyMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_tr;
            this.TurkeyMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TurkeyMenuItem.Name = "TurkeyMenuItem";
            this.TurkeyMenuItem.Size = new System.Drawing.Size(176, 22);
            this.TurkeyMenuItem.Tag = "tr";
            this.TurkeyMenuItem.Text = "Türkçe";
            this.TurkeyMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // ArabicMenuItem
            // 
            this.ArabicMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_ar;
            this.ArabicMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ArabicMenuItem.Name = "ArabicMenuItem";
            this.ArabicMenuItem.Size = new System.Drawing.Size(176, 22);
            this.ArabicMenuItem.Tag = "ar-ae";
            this.ArabicMenuItem.Text = "العربية";
            this.ArabicMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // SimplifiedChineseMenuItem
            // 
            this.SimplifiedChineseMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_zh;
            this.SimplifiedChineseMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SimplifiedChineseMenuItem.Name = "SimplifiedChineseMenuItem";
            this.SimplifiedChineseMenuItem.Size = new System.Drawing.Size(176, 22);
            this.SimplifiedChineseMenuItem.Tag = "zh-cn";
            this.SimplifiedChineseMenuItem.Text = "中文简体";
            this.SimplifiedChineseMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // TraditionalChineseMenuItem
            // 
            this.TraditionalChineseMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_zh;
            this.TraditionalChineseMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.TraditionalChineseMenuItem.Name = "TraditionalChineseMenuItem";
            this.TraditionalChineseMenuItem.Size = new System.Drawing.Size(176, 22);
            this.TraditionalChineseMenuItem.Tag = "zh-tw";
            this.TraditionalChineseMenuItem.Text = "中國傳統";
            this.TraditionalChineseMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // RussianMenuItem
            // 
            this.RussianMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_ru;
            this.RussianMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.RussianMenuItem.Name = "RussianMenuItem";
            this.RussianMenuItem.Size = new System.Drawing.Size(176, 22);
            this.RussianMenuItem.Tag = "ru";
            this.RussianMenuItem.Text = "Pусский";
            this.RussianMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // SerbianMenuItem
            // 
            this.SerbianMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_sr;
            this.SerbianMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SerbianMenuItem.Name = "SerbianMenuItem";
            this.SerbianMenuItem.Size = new System.Drawing.Size(176, 22);
            this.SerbianMenuItem.Tag = "sr";
            this.SerbianMenuItem.Text = "Srpski";
            this.SerbianMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // BulgarianMenuItem
            // 
            this.BulgarianMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_bg;
            this.BulgarianMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BulgarianMenuItem.Name = "BulgarianMenuItem";
            this.BulgarianMenuItem.Size = new System.Drawing.Size(176, 22);
            this.BulgarianMenuItem.Tag = "bg";
            this.BulgarianMenuItem.Text = "български";
            this.BulgarianMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // PolishMenuItem
            // 
            this.PolishMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.flag_pl;
            this.PolishMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PolishMenuItem.Name = "PolishMenuItem";
            this.PolishMenuItem.Size = new System.Drawing.Size(176, 22);
            this.PolishMenuItem.Tag = "pl";
            this.PolishMenuItem.Text = "Polski";
            this.PolishMenuItem.Click += this.LanguagesMenuItem_Click;
            // 
            // CheckForUpdatesMenuItem
            // 
            this.CheckForUpdatesMenuItem.Name = "CheckForUpdatesMenuItem";
            this.CheckForUpdatesMenuItem.Size = new System.Drawing.Size(206, 22);
            this.CheckForUpdatesMenuItem.Text = "Look for updates";
            this.CheckForUpdatesMenuItem.Click += this.CheckForUpdatesMenuItem_Click;
            // 
            // AutoUpdateCheckMenuItem
            // 
            this.AutoUpdateCheckMenuItem.Name = "AutoUpdateCheckMenuItem";
            this.AutoUpdateCheckMenuItem.Size = new System.Drawing.Size(206, 22);
            this.AutoUpdateCheckMenuItem.Text = "Automatic update check";
            this.AutoUpdateCheckMenuItem.Click += this.AutoUpdateCheckMenuItem_Click;
            // 
            // RunAppLauncherToolStripMenuItem
            // 
            this.RunAppLauncherToolStripMenuItem.Name = "RunAppLauncherToolStripMenuItem";
            this.RunAppLauncherToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.RunAppLauncherToolStripMenuItem.Text = "Run App Launcher";
            this.RunAppLauncherToolStripMenuItem.Click += this.RunAppLauncherToolStripMenuItem_Click;
            // 
            // VersionHistoryMenuItem
            // 
            this.VersionHistoryMenuItem.Name = "VersionHistoryMenuItem";
            this.VersionHistoryMenuItem.Size = new System.Drawing.Size(206, 22);
            this.VersionHistoryMenuItem.Text = "Version history";
            this.VersionHistoryMenuItem.Click += this.VersionHistoryMenuItem_Click;
            // 
            // VersionComparisonMenuItem
            // 
            this.VersionComparisonMenuItem.Name = "VersionComparisonMenuItem";
            this.VersionComparisonMenuItem.Size = new System.Drawing.Size(206, 22);
            this.VersionComparisonMenuItem.Text = "Version comparison";
            this.VersionComparisonMenuItem.Click += this.VersionComparisonMenuItem_Click;
            // 
            // EnterLicenseMenuItem
            // 
            this.EnterLicenseMenuItem.Name = "EnterLicenseMenuItem";
            this.EnterLicenseMenuItem.Size = new System.Drawing.Size(206, 22);
            this.EnterLicenseMenuItem.Text = "Enter Pro-Edition license";
            this.EnterLicenseMenuItem.Click += this.VersionUpgradeRibbonButton_Click;
            // 
            // OptionMenuSplitter
            // 
            this.OptionMenuSplitter.Name = "OptionMenuSplitter";
            this.OptionMenuSplitter.Size = new System.Drawing.Size(203, 6);
            // 
            // iTunesToolStripMenuItem
            // 
            this.iTunesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ITunesRepairInstallationToolStripMenuItem,
            this.ITunesUninstallToolStripMenuItem});
            this.iTunesToolStripMenuItem.Name = "iTunesToolStripMenuItem";
            this.iTunesToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.iTunesToolStripMenuItem.Text = "iTunes";
            // 
            // ITunesRepairInstallationToolStripMenuItem
            // 
            this.ITunesRepairInstallationToolStripMenuItem.Name = "ITunesRepairInstallationToolStripMenuItem";
            this.ITunesRepairInstallationToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.ITunesRepairInstallationToolStripMenuItem.Text = "Repair installation";
            this.ITunesRepairInstallationToolStripMenuItem.Click += this.ITunesRepairInstallationToolStripMenuItem_Click;
            // 
            // ITunesUninstallToolStripMenuItem
            // 
            this.ITunesUninstallToolStripMenuItem.Name = "ITunesUninstallToolStripMenuItem";
            this.ITunesUninstallToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.ITunesUninstallToolStripMenuItem.Text = "Uninstall";
            this.ITunesUninstallToolStripMenuItem.Click += this.ITunesUninstallToolStripMenuItem_Click;
            // 
            // MobileDeviceToolStripMenuItem
            // 
            this.MobileDeviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MobileDeviceRepairInstallationToolStripMenuItem,
            this.MobileDeviceUninstallToolStripMenuItem});
            this.MobileDeviceToolStripMenuItem.Name = "MobileDeviceToolStripMenuItem";
            this.MobileDeviceToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.MobileDeviceToolStripMenuItem.Text = "Apple Mobile Device";
            // 
            // MobileDeviceRepairInstallationToolStripMenuItem
            // 
            this.MobileDeviceRepairInstallationToolStripMenuItem.Name = "MobileDeviceRepairInstallationToolStripMenuItem";
            this.MobileDeviceRepairInstallationToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.MobileDeviceRepairInstallationToolStripMenuItem.Text = "Repair installation";
            this.MobileDeviceRepairInstallationToolStripMenuItem.Click += this.MobileDeviceRepairInstallationToolStripMenuItem_Click;
            // 
            // MobileDeviceUninstallToolStripMenuItem
            // 
            this.MobileDeviceUninstallToolStripMenuItem.Name = "MobileDeviceUninstallToolStripMenuItem";
            this.MobileDeviceUninstallToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.MobileDeviceUninstallToolStripMenuItem.Text = "Uninstall";
            this.MobileDeviceUninstallToolStripMenuItem.Click += this.MobileDeviceUninstallToolStripMenuItem_Click;
            // 
            // iTunesMediaPathToolStripMenuItem
            // 
            this.iTunesMediaPathToolStripMenuItem.Name = "iTunesMediaPathToolStripMenuItem";
            this.iTunesMediaPathToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.iTunesMediaPathToolStripMenuItem.Text = "Select iTunes Media Path";
            this.iTunesMediaPathToolStripMenuItem.Click += this.iTunesMediaPathToolStripMenuItem_Click;
            // 
            // openLogFileToolStripMenuItem
            // 
            this.openLogFileToolStripMenuItem.Name = "openLogFileToolStripMenuItem";
            this.openLogFileToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.openLogFileToolStripMenuItem.Text = "Open log file";
            this.openLogFileToolStripMenuItem.Click += this.openLogFileToolStripMenuItem_Click;
            // 
            // UpdateTimer
            // 
            this.UpdateTimer.Interval = 1000;
            this.UpdateTimer.Tick += this.UpdateTimer_Tick;
            // 
            // iTunesInstallCheck
            // 
            this.iTunesInstallCheck.Tick += this.iTunesInstallCheck_Tick;
            // 
            // FacefookRibbonItem
            // 
            this.FacefookRibbonItem.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FacefookRibbonItem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FacefookRibbonItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.face2_20;
            this.FacefookRibbonItem.Location = new System.Drawing.Point(942, 33);
            this.FacefookRibbonItem.Margin = new System.Windows.Forms.Padding(0);
            this.FacefookRibbonItem.Name = "FacefookRibbonItem";
            this.FacefookRibbonItem.Size = new System.Drawing.Size(24, 24);
            this.FacefookRibbonItem.TabIndex = 10;
            this.FacefookRibbonItem.TabStop = false;
            this.FacefookRibbonItem.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.face2_20;
            this.FacefookRibbonItem.ToolTipExtender.ToolTipText = null;
            this.FacefookRibbonItem.ToolTipExtender.ToolTipTitle = null;
            this.FacefookRibbonItem.Click += this.FacefookRibbonItem_Click;
            // 
            // rbiAbout
            // 
            this.rbiAbout.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbiAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbiAbout.Image = global::Evrefen.IDeviceManager.Properties.Resources.Info_16;
            this.rbiAbout.Location = new System.Drawing.Point(990, 33);
            this.rbiAbout.Margin = new System.Windows.Forms.Padding(0);
            this.rbiAbout.Name = "rbiAbout";
            this.rbiAbout.Size = new System.Drawing.Size(24, 24);
            this.rbiAbout.TabIndex = 8;
            this.rbiAbout.TabStop = false;
            this.rbiAbout.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.Info_16;
            this.rbiAbout.ToolTipExtender.ToolTipText = null;
            this.rbiAbout.ToolTipExtender.ToolTipTitle = null;
            this.rbiAbout.Click += this.rbiAbout_Click;
            // 
            // HelpRibbonItem
            // 
            this.HelpRibbonItem.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.HelpRibbonItem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HelpRibbonItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.Helpicon;
            this.HelpRibbonItem.Location = new System.Drawing.Point(966, 33);
            this.HelpRibbonItem.Margin = new System.Windows.Forms.Padding(0);
            this.HelpRibbonItem.Name = "HelpRibbonItem";
            this.HelpRibbonItem.Size = new System.Drawing.Size(24, 24);
            this.HelpRibbonItem.TabIndex = 5;
            this.HelpRibbonItem.TabStop = false;
            this.HelpRibbonItem.ToolTipExtender.Image = global::Evrefen.IDeviceManager.Properties.Resources.Helpicon;
            this.HelpRibbonItem.ToolTipExtender.ToolTipText = null;
            this.HelpRibbonItem.ToolTipExtender.ToolTipTitle = null;
            this.HelpRibbonItem.Click += this.HelpRibbonItem_Click;
            // 
            // MainSplitContainer
            // 
            this.MainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainSplitContainer.IsSplitterFixed = true;
            this.MainSplitContainer.Location = new System.Drawing.Point(4, 143);
            this.MainSplitContainer.Name = "MainSplitContainer";
            this.MainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // MainSplitContainer.Panel1
            // 
            this.MainSplitContainer.Panel1.Controls.Add(this.InfoStripPanel);
            this.MainSplitContainer.Panel1Collapsed = true;
            this.MainSplitContainer.Panel1MinSize = 68;
            // 
            // MainSplitContainer.Panel2
            // 
            this.MainSplitContainer.Panel2.Controls.Add(this.ControlContainerPanel);
            this.MainSplitContainer.Panel2.Controls.Add(this.DeviceInfoControl);
            this.MainSplitContainer.Size = new System.Drawing.Size(1015, 596);
            this.MainSplitContainer.SplitterDistance = 68;
            this.MainSplitContainer.TabIndex = 1;
            // 
            // InfoStripPanel
            // 
            this.InfoStripPanel.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoStripPanel.AutoSize = true;
            this.InfoStripPanel.BackColor = System.Drawing.Color.LightYellow;
            this.InfoStripPanel.Controls.Add(this.WarningSlidePictureBox);
            this.InfoStripPanel.Controls.Add(this.InfoStripDescriptionLabel);
            this.InfoStripPanel.Controls.Add(this.WarningPictureBox);
            this.InfoStripPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.InfoStripPanel.Location = new System.Drawing.Point(4, 0);
            this.InfoStripPanel.Name = "InfoStripPanel";
            this.InfoStripPanel.Size = new System.Drawing.Size(700, 68);
            this.InfoStripPanel.TabIndex = 10;
            // 
            // WarningSlidePictureBox
            // 
            this.WarningSlidePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.WarningSlidePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.WarningSlidePictureBox.Image = global::Evrefen.IDeviceManager.Properties.Resources.delete16;
            this.WarningSlidePictureBox.Location = new System.Drawing.Point(765, 3);
            this.WarningSlidePictureBox.Name = "WarningSlidePictureBox";
            this.WarningSlidePictureBox.Size = new System.Drawing.Size(16, 16);
            this.WarningSlidePictureBox.TabIndex = 2;
            this.WarningSlidePictureBox.TabStop = false;
            this.WarningSlidePictureBox.Click += this.WarningSlidePictureBox_Click;
            // 
            // InfoStripDescriptionLabel
            // 
            this.InfoStripDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoStripDescriptionLabel.AutoEllipsis = true;
            this.InfoStripDescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.InfoStripDescriptionLabel.Location = new System.Drawing.Point(43, 2);
            this.InfoStripDescriptionLabel.Name = "InfoStripDescriptionLabel";
            this.InfoStripDescriptionLabel.Size = new System.Drawing.Size(550, 66);
            this.InfoStripDescriptionLabel.TabIndex = 1;
            this.InfoStripDescriptionLabel.Text = "Warning";
            // 
            // WarningPictureBox
            // 
            this.WarningPictureBox.Image = global::Evrefen.IDeviceManager.Properties.Resources.Warning_32;
            this.WarningPictureBox.Location = new System.Drawing.Point(6, 8);
            this.WarningPictureBox.Name = "WarningPictureBox";
            this.WarningPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.WarningPictureBox.TabIndex = 0;
            this.WarningPictureBox.TabStop = false;
            // 
            // DeviceInfoControl
            // 
            this.DeviceInfoControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.DeviceInfoControl.Location = new System.Drawing.Point(784, 0);
            this.DeviceInfoControl.Name = "DeviceInfoControl";
            this.DeviceInfoControl.Size = new System.Drawing.Size(231, 596);
            this.DeviceInfoControl.TabIndex = 7;
            // 
            // ConstraintCheckingTimer
            // 
            this.ConstraintCheckingTimer.Interval = 30000;
            this.ConstraintCheckingTimer.Tick += this.ConstraintCheckingTimer_Tick;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.MainSplitContainer);
            this.Controls.Add(this.FacefookRibbonItem);
            this.Controls.Add(this.OptionsLabel);
            this.Controls.Add(this.rbiAbout);
            this.Controls.Add(this.HelpRibbonItem);
            this.Controls.Add(this.ActionStatusStrip);
            this.Controls.Add(this.MainRibbonControl);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1024, 760);
            this.Name = "MainForm";
            this.ShowIconOnlyInTray = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iDevice Manager";
            this.Load += this.MainForm_Load;
            this.KeyUp += this.MainForm_KeyUp;
            this.MainRibbonControl.ResumeLayout(false);
            this.HomeButtonMenu.ResumeLayout(false);
            this.ServiceRibbonTab.ResumeLayout(false);
            this.LicenseRibbonGroup.ResumeLayout(false);
            this.ConnectionRibbonGroup.ResumeLayout(false);
            this.ServiceRibbonGroup.ResumeLayout(false);
            this.MediaRibbonTab.ResumeLayout(false);
            this.PersonalRibbonGroup.ResumeLayout(false);
            this.FunctionsRibbonGroup.ResumeLayout(false);
            this.ToolsRibbonGroup.ResumeLayout(false);
            this.MessagesRibbonTab.ResumeLayout(false);
            this.MessagesRibbonGroup.ResumeLayout(false);
            this.DeviceStorageRibbonTab.ResumeLayout(false);
            this.ViewGroup.ResumeLayout(false);
            this.ViewGroup.PerformLayout();
            this.StorageRibbonGroup.ResumeLayout(false);
            this.ActionStatusStrip.ResumeLayout(false);
            this.ActionStatusStrip.PerformLayout();
            this.ControlContainerPanel.ResumeLayout(false);
            this.OptionsContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.FacefookRibbonItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.rbiAbout)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.HelpRibbonItem)).EndInit();
            this.MainSplitContainer.Panel1.ResumeLayout(false);
            this.MainSplitContainer.Panel1.PerformLayout();
            this.MainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.MainSplitContainer)).EndInit();
            this.MainSplitContainer.ResumeLayout(false);
            this.InfoStripPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.WarningSlidePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.WarningPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

#pragma warning restore 1591
