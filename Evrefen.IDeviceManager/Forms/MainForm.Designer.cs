using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Properties;
using Evrefen.Controls.Ribbon;
using Evrefen.IDeviceManager.Controls;
using Evrefen.Controls;

namespace Evrefen.IDeviceManager.Forms {
    [Limitation.Limitation]
    [Guid("C056A336-DA06-4705-B325-6EB35E94E78D")]
    public partial class MainForm : FormGlass {
        #region Variables private non designer

        private IRibbonBase _selectedRibbonButton;
        private FunctionSummaryControl _functionSummaryControl;
        private BrowserControl _browser;
        private ContactControl _contactControl;
        private RingtoneMakerAssignmentControl _ringtoneMakerAssignmentControl;
        private ToneAssignmentControl _toneAssignmentControl;
        private ConnectionMissingControl _connectionMissing;
        private BackupControl _backupControl;
        private WhatsAppControl _whatsAppControl;

        #endregion

        private IContainer components = null;

        private RibbonTab EmptyRibbonTab;
        
        private RibbonControl MainRibbonControl;
            
        private RibbonTab MediaRibbonTab;

        private RibbonTab ServiceRibbonTab;

        private RibbonGroup FunctionsRibbonGroup;

        private RibbonGroup ToolsRibbonGroup;
        
        private RibbonGroup StorageRibbonGroup;

        private Label OptionsLabel;

        private StatusStrip ActionStatusStrip;
        
        private ToolStripStatusLabel ConnectionStatusToolStrip;

        private RibbonButton ConnectButton;

        private RibbonButton FileExplorerButton;

        private Panel ControlContainerPanel;

        private RibbonButton IManagerButton;

        private RibbonButton PictureButton;

        private RibbonButton VideoButton;

        private RibbonButton MusicButton;

        private RibbonButton HeifConverterButton;

        private RibbonButton RingtoneButton;

        private RibbonButton RingtoneAssignmentButton;

        private RibbonGroup ViewGroup;

        private RibbonGroup PersonalRibbonGroup;

        private ComboBox ViewComboBox;

        private Label ViewDescLabel;

        private ToolStripProgressBar LoadProgress;

        private ToolStripStatusLabel ITunesMobileLabel;

        private RibbonGroup ServiceRibbonGroup;

        private RibbonGroup LicenseRibbonGroup;

        private RibbonGroup ConnectionRibbonGroup;

        private RibbonButton AppleButton;

        private RibbonButton ServiceButton;

        private RibbonButton InternetButton;

        private RibbonButton RingtoneEditorButton;

        private RibbonButton FavoritesButton;

        private RibbonItem HelpRibbonItem;
        
        private RibbonItem rbiAbout;

        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem LanguagesToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem DeutschToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem EnglishToolStripMenuItem;

        private ContextMenuStrip OptionsContextMenuStrip;

        private ToolStripMenuItem LanguagesMenuItem;

        private ToolStripMenuItem DeutschMenuItem;

        private ToolStripMenuItem EnglishMenuItem;

        private ToolStripMenuItem CheckForUpdatesMenuItem;
        private System.Windows.Forms.Timer UpdateTimer;
        private ToolStripMenuItem AutoUpdateCheckMenuItem;

        private RibbonTab MessagesRibbonTab;

        private RibbonGroup MessagesRibbonGroup;

        private RibbonButton SMSRibbonButton;

        private RibbonButton MailRibbonButton;

        private RibbonButton BackupRibbonButton;

        private ToolStripStatusLabel JailbreakToolStripLabel;
        private ToolStripSeparator OptionMenuSplitter;

        private ToolStripMenuItem iTunesToolStripMenuItem;

        private ToolStripMenuItem ITunesRepairInstallationToolStripMenuItem;

        private ToolStripMenuItem ITunesUninstallToolStripMenuItem;

        private ToolStripMenuItem MobileDeviceToolStripMenuItem;

        private ToolStripMenuItem MobileDeviceRepairInstallationToolStripMenuItem;

        private ToolStripMenuItem MobileDeviceUninstallToolStripMenuItem;

        private System.Windows.Forms.Timer iTunesInstallCheck;

        private RibbonButton StorageRibbonButton;

        private ToolStripMenuItem iTunesMediaPathToolStripMenuItem;

        private ToolStripMenuItem RunAppLauncherToolStripMenuItem;

        private ToolStripMenuItem openLogFileToolStripMenuItem;

        private ToolStripStatusLabel DeviceInfoToolStripLabel;

        private UploadDownloadControl UploadDownloadControl;
        private ToolStripMenuItem PortugueseMenuItem;
        private ToolStripMenuItem FrenchMenuItem;
        private ToolStripMenuItem CzechMenuItem;
        private ToolStripMenuItem PortugueseBrazilMenuItem;
        private ToolStripMenuItem VersionHistoryMenuItem;
        private ToolStripMenuItem RomaniaMenuItem;
        private ToolStripMenuItem ItalyMenuItem;
        private ToolStripMenuItem SpainMenuItem;
        private ToolStripMenuItem TurkeyMenuItem;
        private ToolStripMenuItem ArabicMenuItem;
        private ToolStripMenuItem SimplifiedChineseMenuItem;
        private ToolStripMenuItem TraditionalChineseMenuItem;
        private ToolStripMenuItem RussianMenuItem;
        private ToolStripMenuItem SerbianMenuItem;
        private ToolStripMenuItem MexicanMenuItem;
        private RibbonButton IMessageRibbonButton;
        private RibbonButton WhatsAppRibbonButton;
        private RibbonButton FacebookRibbonButton;
        private RibbonButton VersionUpgradeRibbonButton;
        private RibbonItem FacefookRibbonItem;
        private ToolStripMenuItem BulgarianMenuItem;
        private ToolStripMenuItem PolishMenuItem;

        private ExplorerControl _explorer;
        private Controls.RingtoneControl _ringtoneControl;
        private RingtoneMakerControl _ringtoneMaker;
        private Music2Control _musicControl;
        private Video2Control _videoControl;
        private PictureControl _pictureControl;
        private FormAboutBox _aboutForm;
        private bool _optionsVisible;
        private EmailControl _emailControl;
        private ShortMessageControl _shortMessageSMSControl;
        private ShortMessageControl _shortMessageiMessageControl;
        private StorageControl _storageControl;
        private System.Windows.Forms.Timer _downloadUploadControlTimer;
        private VersionsHistory _versionHistory;
        private ContextMenuStrip HomeButtonMenu;

        private readonly Frame _frame;
        private ToolStripMenuItem SummaryButton;
        private ToolStripMenuItem ExitButton;
        private RibbonButton ContactRibbonButton;
        private RibbonTab DeviceStorageRibbonTab;
        private SplitContainer MainSplitContainer;
        private Panel InfoStripPanel;
        private PictureBox WarningSlidePictureBox;
        private Label InfoStripDescriptionLabel;
        private PictureBox WarningPictureBox;
        private DeviceInfoControl DeviceInfoControl;
        private ToolStripMenuItem VersionComparisonMenuItem;
        private ToolStripMenuItem EnterLicenseMenuItem;
        private System.Windows.Forms.Timer ConstraintCheckingTimer;
        private RibbonButton CalendarRibbonButton;
        private RibbonButton NotesRibbonButton;
        private RibbonButton RecordingsRibbonButton;
        
        private readonly IDictionary<int, Tuple<Control, IRibbonBase>> _lastSelectedTabControls;

        #region Private helper methods 

        private CalendarControl _calendarControl;
        private NotesControl _notesControl;
        private RecordingControl _recordingControl;
        private LicenseControl _licenseControl;
        private DevicePasswordProtectedControl _passwordProtectedControl;
        private FileUploadControl _fileUploadControl;
        private HeifConverterControl _heifConverterControl;

        private Frame Frame {
            get {
                return _frame;
            }
        }
        private ExplorerControl Explorer {
            get {
                if (_explorer == null) {
                    _explorer = new ExplorerControl(Frame) { Dock = DockStyle.Fill };
                    _explorer.Loading += BaseUserControl_Loading;
                    _explorer.Loaded += BaseUserControl_Loaded;

                    _explorer.Uploading += File_Uploading;
                    _explorer.Uploaded += File_Uploaded;
                    _explorer.Downloading += File_Uploading;
                    _explorer.Downloaded += File_Uploaded;
                    _explorer.DownloadFromIPhone += BaseUserControl_Loading; ;
                    _explorer.UploadDownloadProgress += File_UploadDownloadProgress;
                    _explorer.ShowNonJailbreakWarning += ShowInfoStrip;
                    _explorer.HideNonJailbreakWarning += HideInfoStrip;
                    _explorer.LimitReached += LimitIsReached;
                }
                return _explorer;
            }
        }

        private Controls.RingtoneControl RingtoneControl {
            get {
                if (_ringtoneControl == null) {
                    _ringtoneControl = new Controls.RingtoneControl(Frame) { Dock = DockStyle.Fill };
                    _ringtoneControl.Loaded += BaseUserControl_Loaded;
                    _ringtoneControl.Loading += BaseUserControl_Loading;

                    _ringtoneControl.Uploading += File_Uploading;
                    _ringtoneControl.Uploaded += File_Uploaded;
                    _ringtoneControl.Downloading += File_Uploading;
                    _ringtoneControl.Downloaded += File_Uploaded;
                    _ringtoneControl.DownloadFromIPhone += BaseUserControl_Loading; ;
                    _ringtoneControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _ringtoneControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _ringtoneControl.HideNonJailbreakWarning += HideInfoStrip;
                    _ringtoneControl.LimitReached += LimitIsReached;
                }

                return _ringtoneControl;
            }
        }

        private ToneAssignmentControl ToneAssignmentControl {
            get {
                if (_toneAssignmentControl == null) {
                    _toneAssignmentControl = new ToneAssignmentControl(Frame) { Dock = DockStyle.Fill };
                    _toneAssignmentControl.Loaded += BaseUserControl_Loaded;
                    _toneAssignmentControl.Loading += BaseUserControl_Loading;

                    _toneAssignmentControl.Uploading += File_Uploading;
                    _toneAssignmentControl.Uploaded += File_Uploaded;
                    _toneAssignmentControl.Downloading += File_Uploading;
                    _toneAssignmentControl.Downloaded += File_Uploaded;
                    _toneAssignmentControl.DownloadFromIPhone += BaseUserControl_Loading; ;
                    _toneAssignmentControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _toneAssignmentControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _toneAssignmentControl.HideNonJailbreakWarning += HideInfoStrip;
                    _toneAssignmentControl.LimitReached += LimitIsReached;
                }

                return _toneAssignmentControl;
            }
        }

        private RingtoneMakerControl RingtoneMaker {
            get {
                if (_ringtoneMaker == null) {
                    _ringtoneMaker = new RingtoneMakerControl(Frame) { Dock = DockStyle.Fill };
                    _ringtoneMaker.LoadFromIPhoneLibrary += RingtoneMaker_LoadFromIPhoneLibrary;
                    _ringtoneMaker.Loaded += BaseUserControl_Loaded;
                    _ringtoneMaker.Loading += BaseUserControl_Loading;

                    _ringtoneMaker.Uploading += File_Uploading;
                    _ringtoneMaker.Uploaded += File_Uploaded;
                    _ringtoneMaker.Downloading += File_Uploading;
                    _ringtoneMaker.Downloaded += File_Uploaded;
                    _ringtoneMaker.UploadDownloadProgress += File_UploadDownloadProgress;
                    _ringtoneMaker.NewRingtoneCreated += RingtoneMakerOnNewRingtoneCreated;
                    _ringtoneMaker.ShowNonJailbreakWarning += ShowInfoStrip;
                    _ringtoneMaker.HideNonJailbreakWarning += HideInfoStrip;
                    _ringtoneMaker.LimitReached += LimitIsReached;
                }

                return _ringtoneMaker;
            }
        }

        private RingtoneMakerAssignmentControl RingtoneMakerAssignment {
            get {
                if (_ringtoneMakerAssignmentControl == null) {
                    _ringtoneMakerAssignmentControl = new RingtoneMakerAssignmentControl(Frame) { Dock = DockStyle.Fill };
                    _ringtoneMakerAssignmentControl.AssignmentCancelled += RingtoneMakerAssignmentControlOnAssignmentCancelled;
                    _ringtoneMakerAssignmentControl.AssignmentFinished += RingtoneMakerAssignmentControlOnAssignmentFinished;
                    _ringtoneMakerAssignmentControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _ringtoneMakerAssignmentControl.HideNonJailbreakWarning += HideInfoStrip;
                    _ringtoneMakerAssignmentControl.LimitReached += LimitIsReached;
                }

                return _ringtoneMakerAssignmentControl;
            }
        }

        private Music2Control MusicControl {
            get {
                if (_musicControl == null) {
                    _musicControl = new Music2Control(Frame) { Dock = DockStyle.Fill };
                    _musicControl.Loaded += BaseUserControl_Loaded;
                    _musicControl.Loading += BaseUserControl_Loading;
                    _musicControl.DownloadFromIPhone += BaseUserControl_Loading;
                    _musicControl.ConvertToRingtone += MusicControl_ConvertToRingtone;

                    _musicControl.Uploading += File_Uploading;
                    _musicControl.Uploaded += File_Uploaded;
                    _musicControl.Downloading += File_Uploading;
                    _musicControl.Downloaded += File_Uploaded;
                    _musicControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _musicControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _musicControl.HideNonJailbreakWarning += HideInfoStrip;
                    _musicControl.DataReloaded += (sender, args) => { if (_videoControl != null) _videoControl.ClearList(); };
                    _musicControl.LimitReached += LimitIsReached;
                }

                return _musicControl;
            }
        }

        private Video2Control VideoControl {
            get {
                if (_videoControl == null) {
                    _videoControl = new Video2Control(Frame) { Dock = DockStyle.Fill };
                    _videoControl.Loaded += BaseUserControl_Loaded;
                    _videoControl.Loading += BaseUserControl_Loading;
                    _videoControl.DownloadFromIPhone += BaseUserControl_Loading;

                    _videoControl.Uploading += File_Uploading;
                    _videoControl.Uploaded += File_Uploaded;
                    _videoControl.Downloading += File_Uploading;
                    _videoControl.Downloaded += File_Uploaded;
                    _videoControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _videoControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _videoControl.HideNonJailbreakWarning += HideInfoStrip;
                    _videoControl.DataReloaded += (sender, args) => { if (_musicControl != null) _musicControl.ClearList(); };
                    _videoControl.LimitReached += LimitIsReached;
                }

                return _videoControl;
            }
        }

        private PictureControl PictureControl {
            get {
                if (_pictureControl == null) {
                    _pictureControl = new PictureControl(Frame) { Dock = DockStyle.Fill };
                    _pictureControl.Loaded += BaseUserControl_Loaded;
                    _pictureControl.Loading += BaseUserControl_Loading;
                    _pictureControl.DownloadFromIPhone += BaseUserControl_Loading; ;

                    _pictureControl.Uploading += File_Uploading;
                    _pictureControl.Uploaded += File_Uploaded;
                    _pictureControl.Downloading += File_Uploading;
                    _pictureControl.Downloaded += File_Uploaded;
                    _pictureControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _pictureControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _pictureControl.HideNonJailbreakWarning += HideInfoStrip;
                    _pictureControl.LimitReached += LimitIsReached;
                }

                return _pictureControl;
            }
        }

        private FormAboutBox AboutForm {
            get {
                if (_aboutForm == null) {
                    _aboutForm = new FormAboutBox();
                    _aboutForm.Location = rbiAbout.PointToScreen(new Point(_aboutForm.Width - (_aboutForm.Width - 15) * 2, 0));
                    _aboutForm.FormClosed += rbiAbout_Click;
                }

                return _aboutForm;
            }
        }
        
        private EmailControl EmailControl {
            get {
                if (_emailControl == null) {
                    _emailControl = new EmailControl(Frame) { Dock = DockStyle.Fill };
                    _emailControl.Loaded += BaseUserControl_Loaded;
                    _emailControl.Loading += BaseUserControl_Loading;
                    _emailControl.DownloadFromIPhone += BaseUserControl_Loading;

                    _emailControl.Uploading += File_Uploading;
                    _emailControl.Uploaded += File_Uploaded;
                    _emailControl.Downloading += File_Uploading;
                    _emailControl.Downloaded += File_Uploaded;
                    _emailControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _emailControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _emailControl.HideNonJailbreakWarning += HideInfoStrip;
                    _emailControl.LimitReached += LimitIsReached;
                }

                return _emailControl;
            }
        }

        private ShortMessageControl ShortMessageSmsControl {
            get {
                if (_shortMessageSMSControl == null) {
                    _shortMessageSMSControl = new ShortMessageControl(Frame, ListType.SMS) { Dock = DockStyle.Fill };
                    _shortMessageSMSControl.Loaded += BaseUserControl_Loaded;
                    _shortMessageSMSControl.Loading += BaseUserControl_Loading;
                    _shortMessageSMSControl.DownloadFromIPhone += BaseUserControl_Loading;

                    _shortMessageSMSControl.Uploading += File_Uploading;
                    _shortMessageSMSControl.Uploaded += File_Uploaded;
                    _shortMessageSMSControl.Downloading += File_Uploading;
                    _shortMessageSMSControl.Downloaded += File_Uploaded;
                    _shortMessageSMSControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _shortMessageSMSControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _shortMessageSMSControl.HideNonJailbreakWarning += HideInfoStrip;
                    _shortMessageSMSControl.LimitReached += LimitIsReached;
                }

                return _shortMessageSMSControl;
            }
        }
        
        private ShortMessageControl ShortMessageIMessageControl {
            get {
                if (_shortMessageiMessageControl == null) {
                    _shortMessageiMessageControl = new ShortMessageControl(Frame, ListType.iMessage) { Dock = DockStyle.Fill };
                    _shortMessageiMessageControl.Loaded += BaseUserControl_Loaded;
                    _shortMessageiMessageControl.Loading += BaseUserControl_Loading;
                    _shortMessageiMessageControl.DownloadFromIPhone += BaseUserControl_Loading;

                    _shortMessageiMessageControl.Uploading += File_Uploading;
                    _shortMessageiMessageControl.Uploaded += File_Uploaded;
                    _shortMessageiMessageControl.Downloading += File_Uploading;
                    _shortMessageiMessageControl.Downloaded += File_Uploaded;
                    _shortMessageiMessageControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _shortMessageiMessageControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _shortMessageiMessageControl.HideNonJailbreakWarning += HideInfoStrip;
                    _shortMessageiMessageControl.LimitReached += LimitIsReached;
                }

                return _shortMessageiMessageControl;
            }
        }
        
        private StorageControl StorageControl {
            get {
                if (_storageControl == null) {
                    _storageControl = new StorageControl(Frame) { Dock = DockStyle.Fill };
                    _storageControl.Loaded += BaseUserControl_Loaded;
                    _storageControl.Loading += BaseUserControl_Loading;
                    _storageControl.DownloadFromIPhone += BaseUserControl_Loading;
                    _storageControl.Moving += BaseUserControl_Moving;

                    _storageControl.Uploading += File_Uploading;
                    _storageControl.Uploaded += File_Uploaded;
                    _storageControl.Downloading += File_Uploading;
                    _storageControl.Downloaded += File_Uploaded;
                    _storageControl.UploadDownloadProgress += File_UploadDownloadProgress;
                    _storageControl.ShowNonJailbreakWarning += ShowInfoStrip;
                    _storageControl.HideNonJailbreakWarning += HideInfoStrip;
                    _storageControl.LimitReached += LimitIsReached;
                }

                return _storageControl;
            }
        }
        
        #endregion
    }
}
