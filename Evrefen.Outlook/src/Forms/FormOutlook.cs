/*
 * Hosts the Outlook pages of the tool inside one header control: cleaning and security, attachment
 * locking, add-ins, e-mail account backup, journal, signatures and PST files. Each page is built
 * lazily by its property the first time it is read. That property subscribes the page's change
 * events to setters on one shared AppProperties object, and subscribes the page to that object's
 * read events so that data comes back into it. On Load the form reads the installed product
 * through OfficeReader, which fixes the install flag and registry path; only then may a page or
 * AppProperties be created. ShowControl swaps the visible page and toggles the Edit and View items
 * for it. The View-mode and Edit handlers route by the stored page number, and a one-second timer
 * reports whether the mail client process is running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SteepValley.Windows.Forms;
using TD.Eyefinder;
using TD.SandBar;

using Evrefen.OffCommon;
using Evrefen.OffCommon.Data;
using Evrefen.OfficeReader;

using Evrefen.Common;
using Evrefen.Common.Settings;
using Evrefen.Common.Logging;
using Evrefen.Common.IconHelper;
using Evrefen.Outlook.Controls;
using Evrefen.Outlook.Data;

namespace Evrefen.Outlook.Forms
{
	using OfficeReader = Evrefen.OfficeReader.OfficeReader;
	using Application = System.Windows.Forms.Application;
	/// <summary>
	/// Zusammenfassung für FormOutlook.
	/// </summary>
	internal class FormOutlook : System.Windows.Forms.Form
	{
		/// <summary>
		/// Writes the entry and exit trace of ShowControl and CorrectViewMenu, and the errors
		/// caught in load, import, repair and register-new.
		/// </summary>
		private Evrefen.Common.Logging.Log _logger;
		/// <summary>
		/// Each page copies this delegate when it is built, and only if it has subscribers at that
		/// moment. A handler added to this event later never reaches a page that already exists.
		/// </summary>
		internal event StringReturnEventHandler OnSetStatusText;
		/// <summary>
		/// Raised by the View menu and toolbar handlers with a page number. The form does not call
		/// ShowControl from those handlers, so switching pages is left to this event's subscribers.
		/// </summary>
		internal event ShowControlHandler OnChangeMenuItem;
		
		/// <summary>
		/// Page backing fields stay null until their property is first read. IsRuning and the
		/// lock/unlock handlers test these fields, not the properties, to tell whether a page
		/// exists yet.
		/// </summary>
		private Evrefen.Outlook.Controls.Cleaning _cleaning;
		private Evrefen.Outlook.Controls.Attachments _attach;
		private Evrefen.Outlook.Controls.Addins _addins;
		private Evrefen.Outlook.Controls.EMailBackup _mailbackup;
		private Evrefen.Outlook.Controls.Journaling _journals;
		private Evrefen.Outlook.Controls.PSTFileCtl _pstctl;
		private Evrefen.Outlook.Controls.Signatures _signature;
		
		/// <summary>
		/// Holds the product reader that supplies the version, application name, executable path
		/// and process file name used throughout the form.
		/// </summary>
		private Evrefen.OfficeReader.OfficeReader _offreader;
		/// <summary>
		/// Set only when the client is installed. AppProperties receives it once, when it is built,
		/// so its value at that moment is the one that counts.
		/// </summary>
		private string _appregsettingspath;
		/// <summary>
		/// Result of ReadProductData. It is passed into every page constructor and decides whether
		/// security and add-ins are read and whether the run-check timer starts.
		/// </summary>
		private bool _isinstalled;
		/// <summary>
		/// Settings section for the four stored list-view modes, kept under the keys
		/// AddinsListview, EMailListview, JournalListview and PSTListview.
		/// </summary>
		private const string XMLSECTION = "Outlook";

		/// <summary>
		/// The one AppProperties instance shared by all pages. Pages write through its setters and
		/// are filled through its OnRead events.
		/// </summary>
		private AppProperties _appproperties;
		/// <summary>
		/// Given in the constructor. It supplies the backup path to AppProperties and the menu used
		/// for category navigation.
		/// </summary>
		private Plugin _plugin;

		/// <summary>
		/// Holds the Views value of the page on screen and starts at zero until ShowControl first
		/// stores a number. Every handler that acts "on the current list" switches on it.
		/// </summary>
		private byte _currentctlnumber;
		/// <summary>
		/// Set first in Dispose and checked first in each timer tick.
		/// </summary>
		private bool _disposed = false;

		#region application specific controls

		/// <summary>
		/// The designer creates this bar hidden and with merging allowed. Its Edit menu is also
		/// attached to the list views of several pages.
		/// </summary>
		private TD.SandBar.MenuBar menuBar1;
		/// <summary>
		/// Also created hidden with merging allowed. It is internal, unlike the other designer
		/// fields.
		/// </summary>
		internal TD.SandBar.ToolBar toolBar1;

		#endregion application specific controls

		private TD.SandBar.MenuBarItem mnuFile;

		private TD.SandBar.MenuBarItem mnuEdit;
		private TD.SandBar.MenuBarItem mnuView;
		/// <summary>
		/// Toolbar drop-down that holds the four toolbar view-mode buttons. Its own Activate only
		/// opens it.
		/// </summary>
		private TD.SandBar.DropDownMenuItem dropDownMenuItemViews;
		/// <summary>
		/// These four toolbar items call the same handlers as the matching View menu items, so both
		/// sets of check marks are always set together.
		/// </summary>
		private TD.SandBar.MenuButtonItem btnViewLargeIcons;
		private TD.SandBar.MenuButtonItem btnViewSmallIcons;
		private TD.SandBar.MenuButtonItem btnViewList;
		private TD.SandBar.MenuButtonItem btnViewDetails;

		/// <summary>
		/// View-mode menu items. Details starts checked from the designer until CorrectViewMenu or
		/// a mode handler changes the marks.
		/// </summary>
		private TD.SandBar.MenuButtonItem mnuViewLargeIcons;
		private TD.SandBar.MenuButtonItem mnuViewSmallIcons;
		private TD.SandBar.MenuButtonItem mnuViewDetails;
		private TD.SandBar.MenuButtonItem mnuViewList;
		private System.Windows.Forms.ImageList iml32;
		private TD.SandBar.MenuButtonItem mnuViewRepair;
		private TD.SandBar.MenuButtonItem mnuViewRefresh;
		private TD.SandBar.MenuButtonItem mnuEditRepair;
		private TD.SandBar.MenuButtonItem mnuEditRegisterNew;
		private TD.SandBar.MenuButtonItem mnuEditSecureStandard;
		private TD.SandBar.MenuButtonItem mnuEditBlockedElements;
		private TD.SandBar.ButtonItem btnViewRepair;
		private TD.SandBar.ButtonItem btnViewRefresh;
		private System.Windows.Forms.ImageList iml16;
		private TD.SandBar.MenuButtonItem mnuViewAddins;
		private TD.SandBar.ButtonItem btnViewAddins;
		private TD.SandBar.MenuButtonItem mnuEditDelete;
        private TD.SandBar.MenuButtonItem mnuEditSelectAll;
		/// <summary>
		/// Shared by signature export, PST export and the PST import target step. Properties set by
		/// one caller, such as ShowNewFolderButton, stay set for the next.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private TD.SandBar.MenuButtonItem mnuViewAttachment;
		private TD.SandBar.ButtonItem btnViewAttachment;
		private TD.SandBar.MenuButtonItem mnuViewSaveEMailKonto;
		private TD.SandBar.ButtonItem btnViewSaveEMailKonto;
		/// <summary>
		/// Used only by the e-mail export. The designer sets AddExtension to false with a
		/// DefaultExt of reg.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private TD.SandBar.MenuButtonItem mnuEditUnSelect;
		private TD.SandBar.MenuButtonItem mnuEditSaveSelectedEMailKonto;
		private TD.SandBar.ButtonItem btnViewJournal;
		private TD.SandBar.MenuButtonItem mnuViewJournal;
		/// <summary>
		/// Shared by e-mail, signature and PST import. Each caller sets only some properties, so
		/// Multiselect, FilterIndex and CheckFileExists keep whatever an earlier use left.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private TD.SandBar.MenuButtonItem mnuFileComponetStart;
        private ButtonItem btnViewSignatur;
        private MenuButtonItem mnuViewSignatur;
        /// <summary>
        /// This picture and picIsRuning below are shown and hidden together by the timer while the
        /// client process runs.
        /// </summary>
        private System.Windows.Forms.PictureBox picIsRuning2;
        private System.Windows.Forms.PictureBox picIsRuning;
        /// <summary>
        /// Shown only while the timer finds the process running. A click closes the process by the
        /// reader's file name.
        /// </summary>
        private System.Windows.Forms.Button btnCloseProcess;
        private MenuButtonItem mnuViewPSTFiles;
        private ButtonItem btnViewPSTFiles;
        private MenuButtonItem mnuEditSaveSelectedPSTFile;
        /// <summary>
        /// Docked at the bottom of the header control; its text comes from SetCultureInfo.
        /// </summary>
        private System.Windows.Forms.Label lblCopyright;
        private MenuButtonItem mnuViewNavigateDown;
        private MenuButtonItem mnuViewNavigateUp;
        private ButtonItem btnViewNavigateDown;
        private ButtonItem btnViewNavigateUp;
        /// <summary>
        /// Fills the form. Pages are added to its Controls, and its Text is the title line the
        /// timer rewrites.
        /// </summary>
        private HeaderControl headerCtlMain;
        /// <summary>
        /// This menu goes on the Attachments page's LockListView and ctxmnuLockLVW goes on its
        /// UnlockListView, when that page is built.
        /// </summary>
        private ContextMenuBarItem ctxmnuUnlockLVW;
        private ContextMenuBarItem ctxmnuLockLVW;
        private MenuButtonItem ctxmnuEditLockCurrent;
        private MenuButtonItem ctxmnuEditLockAll;
        private MenuButtonItem ctxmnuSelectUnlock;
        private MenuButtonItem ctxmnuSelectLock;
        private MenuButtonItem ctxmnuEditUnlockCurrent;
        private MenuButtonItem ctxmnuEditUnlockAll;
        /// <summary>
        /// These four Edit items fire the same handlers as the context items of the two attachment
        /// lists.
        /// </summary>
        private MenuButtonItem mnuEditUnlockAll;
        private MenuButtonItem mnuEditLockAll;
        private MenuButtonItem mnuEditUnlockCurrent;
        private MenuButtonItem mnuEditLockCurrent;
        /// <summary>
        /// Polls every 1000 ms. It stays disabled until Load enables it for an installed client,
        /// and Dispose stops it.
        /// </summary>
        private Timer tmrCheck4Run;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Get/Set a <see cref="Evrefen.Outlook.Controls.Cleaning"/>
		/// </summary>
		private Evrefen.Outlook.Controls.Cleaning oCleaning
		{
			get
			{
				// The first read builds the page and wires both directions. Its settings events go
				// to AppProperties setters and to this form's Repair and RegisterNew.
				// AppProperties.OnReadSecurity calls back into its SetSettings. Later reads return
				// the same instance.
				if(_cleaning == null)
				{
					_cleaning = new Evrefen.Outlook.Controls.Cleaning(_isinstalled);
					_cleaning.Dock = DockStyle.Fill;
					// this.Text holds the product name only once LoadApplicationSettings has run,
					// which Load does before the first ShowControl.
					_cleaning.AppName = this.Text;
					_cleaning.OnLoadSettings += new EventHandler(ReadSecuritySettings);
					_cleaning.OnChangeDisabledElements +=new DisabledElementsHandler(oAppProperties.SetDisabledElements);
					_cleaning.OnChangeDontTrustInstalledFiles +=new ExtentedSecurityHandler(oAppProperties.SetDontTrustInstalledFiles);
					_cleaning.OnChangeAccessVBOM +=new ExtentedSecurityHandler(oAppProperties.SetAccessVBOM);
					_cleaning.OnChangeSecurity +=new SecurityHandler(oAppProperties.SetSecurity);
					_cleaning.OnSetSecurityStandard +=new StandardSettingsHandler(oAppProperties.SetSecurityStandard);
					// Repair returns false when AppProperties throws, so the page always receives
					// a bool.
					_cleaning.OnRepair +=new RepairHandler(Repair);

					_cleaning.OnRegisterNew +=new RegisterNewHandler(RegisterNew);
					// These two enabled events keep the Edit menu's Blocked and Repair items in
					// step with the page's own buttons after ActivateRepairMenu copied their first
					// state.
					_cleaning.OnEnabledChangedBlockedElementsButton +=new EnabledHandler(_cleaning_OnEnabledChangedBlockedElementsButton);
					_cleaning.OnEnabledChangedRepairButton +=new EnabledHandler(_cleaning_OnEnabledChangedRepairButton);
					if (OnSetStatusText != null) _cleaning.OnSetStatusText +=new StringReturnEventHandler(OnSetStatusText);
					_cleaning.OnMinToTray +=new ExtentedSecurityHandler(oAppProperties.SetMinToTray);
					// This subscription goes onto the shared AppProperties instance. Creating it
					// runs the oAppProperties getter, which needs _appregsettingspath to be set
					// already.
					oAppProperties.OnReadSecurity += new OLKSecurityDataHandler(_cleaning.SetSettings);
				}
				return _cleaning;
			}
			set
			{
				// Assigning null disposes the current page. A non-null value only replaces the
				// field and does not dispose the previous instance. The same rule holds for every
				// setter of this kind below.
				if(value == null && _cleaning != null)
				{
					_cleaning.Dispose();
				}
				_cleaning = value;
			}
		}

		/// <summary>
		/// Get/Set a <see cref="Evrefen.Outlook.Controls.Attachments"/>
		/// </summary>
		private Evrefen.Outlook.Controls.Attachments oAttach
		{
			get
			{
				if(_attach == null)
				{
                    // Versionshort "8.0" and "9.0" create the view as not installed. Versionshort
                    // is checked for null first, so a missing version falls through to
                    // _isinstalled.
                    if (oOffReader != null && oOffReader.Versionshort != null && (oOffReader.Versionshort.Equals("8.0") || oOffReader.Versionshort.Equals("9.0")))
                    {
                        _attach = new Attachments(false);
                    }
                    else
                    {
                        _attach = new Attachments(_isinstalled);
                    }
					
                    // These calls attach the lock and unlock context menus to the two list views
                    // of this control.
                    menuBar1.SetSandBarMenu(_attach.LockListView, ctxmnuUnlockLVW);
                    menuBar1.SetSandBarMenu(_attach.UnlockListView, ctxmnuLockLVW);
					// Load of the page calls ReadAttachments. That fetches the attachment lists
					// through OnReadAttach and then sets ExchangeSecurity directly.
					_attach.Dock = DockStyle.Fill;
					if (OnSetStatusText != null) _attach.OnSetStatusText +=new StringReturnEventHandler(OnSetStatusText);
					_attach.Load +=new EventHandler(ReadAttachments);
					// User edits go straight into AppProperties. The page is filled back by the
					// OnReadAttach subscription below.
					_attach.OnChangeAttach +=new AttachmentHandler(oAppProperties.SetAttachments);
					_attach.OnSetExchangeSecurity +=new ExtentedSecurityHandler(oAppProperties.SetExchangeSecurity);
					oAppProperties.OnReadAttach +=new AttachmentHandler (_attach.ReadAttachments);
				}
				return _attach;
			}
			set
			{
				if(value == null && _attach != null)
				{
					_attach.Dispose();
				}
				_attach = value;
			}
		}

		private Evrefen.Outlook.Controls.Addins oAddins
		{
			get
			{
				// Built with _isinstalled and docked. Its list view gets the Edit menu and the
				// view mode last stored under AddinsListview.
				if(_addins == null)
				{
					_addins = new Evrefen.Outlook.Controls.Addins(_isinstalled);
					_addins.Dock = DockStyle.Fill;
					menuBar1.SetSandBarMenu(_addins.XPListView, mnuEdit);

                    // The stored view mode falls back to 1 when no value is saved, and it is cast
                    // directly to ExtendedView.
                    _addins.XPListView.View = (ExtendedView) Settings.GetValue(
                        FormOutlook.XMLSECTION,
                        "AddinsListview",
                        1);

					// Both Load and the page's own refresh run ReadAddins, which does nothing when
					// the client is not installed.
					_addins.Load +=new EventHandler(ReadAddins);
					_addins.OnRefresh +=new System.EventHandler(this.ReadAddins);
					// Changed add-ins pass through SetAddin, but deletions go to
					// AppProperties.DeleteAddin directly.
					_addins.OnChangeAddin +=new AddinHandler(SetAddin);
					if (OnSetStatusText != null) _addins.OnSetStatusText +=new StringReturnEventHandler(OnSetStatusText);
					_addins.OnDelete +=new AddinHandler(oAppProperties.DeleteAddin);
					// AppProperties.GetAddins raises this event, and the page fills its list from
					// it.
					oAppProperties.OnReadAddins +=new AddinsHandler (_addins.SetAddins);
				}
				return _addins;
			}
			set
			{
				if(value == null && _addins != null)
				{
					_addins.Dispose();
				}
				_addins = value;
			}
		}

		private Evrefen.Outlook.Controls.EMailBackup oMailBackup
		{
			get
			{
				if(_mailbackup == null)
				{
					// Version "8.0" creates the backup view as not installed, whatever
					// _isinstalled is.
					if (oOffReader != null && oOffReader.Versionshort != null && oOffReader.Versionshort.Equals("8.0"))
					{
						// The backup page also receives the reader, beside the install flag.
						_mailbackup = new EMailBackup(false, oOffReader);
					}
					else
					{
						_mailbackup = new EMailBackup(_isinstalled, oOffReader);
					}
					_mailbackup.Dock = DockStyle.Fill;
					menuBar1.SetSandBarMenu(_mailbackup.XPListView, mnuEdit);

					_mailbackup.XPListView.View = (ExtendedView) Settings.GetValue(
						FormOutlook.XMLSECTION,
						"EMailListview",
						1);

					// The read chain runs Load to ReadEMailKonten, then GetEMailKonten, then
					// OnReadEMailProfiles, which reaches GetProfiles on this page.
					_mailbackup.Load +=new EventHandler(ReadEMailKonten);
					if (OnSetStatusText != null) _mailbackup.OnSetStatusText +=new StringReturnEventHandler(OnSetStatusText);
					// Export goes to the one-argument EMailExport, so single is always false on
					// this path.
					_mailbackup.OnExport+=new EMailProfileHandler(this.EMailExport);
					_mailbackup.OnImport+=new EventHandler(this.EMailImport);
					// Standard profile and load-only-default choices are written to AppProperties
					// at once.
					_mailbackup.OnSetStandardProfile +=new StringReturnEventHandler(oAppProperties.SetStandardProfile);
					_mailbackup.OnSetLoadOnlyDefaultProfile +=new EnabledHandler(oAppProperties.SetLoadOnlyDefaultProfile);
					oAppProperties.OnReadEMailProfiles +=new EMailProfileHandler (_mailbackup.GetProfiles);
				}
				return _mailbackup;
			}
			set
			{
				if(value == null && _mailbackup != null)
				{
					_mailbackup.Dispose();
				}
				_mailbackup = value;
			}
		}

		private Evrefen.Outlook.Controls.Journaling oJournal
		{
			get
			{
				// Built with _isinstalled alone. Unlike the other list pages there is no version
				// check before it.
				if(_journals == null)
				{
					_journals = new Evrefen.Outlook.Controls.Journaling(_isinstalled);
					_journals.Dock = DockStyle.Fill;
					menuBar1.SetSandBarMenu(_journals.XPListView, mnuEdit);

					_journals.XPListView.View = (ExtendedView)Settings.GetValue(
						FormOutlook.XMLSECTION,
						"JournalListview",
						1);

					// ReadJournals calls GetJournal, whose OnReadJournals event fills SetJournals.
					// No install check is made on this path.
					_journals.Load +=new EventHandler(ReadJournals);
					if (OnSetStatusText != null) _journals.OnSetStatusText +=new StringReturnEventHandler(OnSetStatusText);
					// A changed journal entry is handed to AppProperties.SetJournal.
					_journals.OnChangeJournal +=new JournalHandler(oAppProperties.SetJournal);
					oAppProperties.OnReadJournals +=new JournalHandler (_journals.SetJournals);
				}
				return _journals;
			}
			set
			{
				if(value == null && _journals != null)
				{
					_journals.Dispose();
				}
				_journals = value;
			}
		}
		
		private Evrefen.Outlook.Controls.Signatures oSignature
		{
			get 
			{
				if(_signature == null)
				{
					// Version "8.0" builds the page as not installed. The form's title text is
					// passed in either way.
					if (oOffReader != null && oOffReader.Versionshort != null && oOffReader.Versionshort.Equals("8.0"))
					{
						_signature = new Signatures(false, this.Text);
					}
					else
					{
						_signature = new Signatures(_isinstalled, this.Text);
					}
					_signature.Dock = DockStyle.Fill;
					// Load calls AppProperties.GetSignatures directly, and the result returns
					// through OnReadSignatures.
					_signature.Load +=new EventHandler(oAppProperties.GetSignatures);
					if (OnSetStatusText != null) _signature.OnSetStatusText +=new StringReturnEventHandler(OnSetStatusText);
					_signature.OnExport += new SignatureHandler(SignatureExport);
					// Import opens a multi-select file dialog. Export asks for a target folder.
					_signature.OnImport +=new EventHandler(SignatureImport);
					// Deletion goes straight to AppProperties.
					_signature.OnDeleteSign +=new SignatureHandler(oAppProperties.DeleteSignature);
					oAppProperties.OnReadSignatures +=new SignatureHandler(_signature.GetSignatures);
				}
				return _signature;
			}
			set
			{
				if(value == null && _signature != null)
				{
					_signature.Dispose();
				}
				_signature = value;
			}
		}

        private Evrefen.Outlook.Controls.PSTFileCtl oPSTFileCtl
        {
            get
            {
                if (_pstctl == null)
                {
                    // Version "8.0" builds the PST page as not installed. The page also receives
                    // the reader.
                    if (oOffReader != null && oOffReader.Versionshort != null && oOffReader.Versionshort.Equals("8.0"))
                    {
                        _pstctl = new PSTFileCtl(false, oOffReader);
                    }
                    else
                    {
                        _pstctl = new PSTFileCtl(_isinstalled, oOffReader);
                    }
                    _pstctl.Dock = DockStyle.Fill;
                    menuBar1.SetSandBarMenu(_pstctl.XPListView, mnuEdit);

                    _pstctl.XPListView.View = (ExtendedView)Settings.GetValue(
						FormOutlook.XMLSECTION,
						"PSTListview",
						1);

                    // GetPSTFiles raises OnReadPSTFile, which the subscription below routes into
                    // this page's GetProfiles.
                    _pstctl.Load += new EventHandler(oAppProperties.GetPSTFiles);
                    if (OnSetStatusText != null) _pstctl.OnSetStatusText += new StringReturnEventHandler(OnSetStatusText);
                    // Both PST export and import run through form methods so that they can show
                    // dialogs and pass the window handle.
                    _pstctl.OnExport += new PSTFileHandler(this.PSTFileExport);
                    _pstctl.OnImport += new PSTFileHandler(this.PSTFileImport);
                    // The repair-tool request goes straight to AppProperties.
                    _pstctl.OnStartPSTRepairTool += new EventHandler(oAppProperties.StartPSTRepairTool);
                    oAppProperties.OnReadPSTFile += new PSTFileHandler(_pstctl.GetProfiles);
                }
                return _pstctl;
            }
            set
            {
                if (value == null && _pstctl != null)
                {
                    _pstctl.Dispose();
                }
                _pstctl = value;
            }
        }

		private Evrefen.OfficeReader.OfficeReader oOffReader
		{
			get
			{
				// The first read creates a reader with no arguments. ReadProductData in
				// LoadApplicationSettings is what fills in the product data.
				if (_offreader == null)
				{
					_offreader = new OfficeReader();
				}
				return _offreader;
			}
			set
			{
				// Dispose assigns null here. A later read would build a fresh, unread reader.
				if(value == null && _offreader != null)
				{
					_offreader.Dispose();
				}
				_offreader = value;
			}

		}

		private AppProperties oAppProperties
		{
			get
			{
				if (_appproperties == null)
				{
					// AppProperties is created once, using the registry path and the plugin's
					// backup path. Any access made before LoadApplicationSettings would use a null
					// path.
					_appproperties = new AppProperties(_appregsettingspath, oPlugin.BackupPath, _plugin, oOffReader);
				}
				return _appproperties;
			}
			set
			{
				// Assigning null disposes the shared object. The pages' subscriptions to its
				// events are not removed here.
				if(value == null && _appproperties != null)
				{
					_appproperties.Dispose();
				}
				_appproperties = value;
			}

		}

		/// <summary>
		/// Read-only view of the plugin passed to the constructor. AppProperties reads its
		/// BackupPath.
		/// </summary>
		private Plugin oPlugin
		{
			get{return _plugin;}
		}
		/// <summary>
		/// Indicate that outlook runs.
		/// </summary>
		internal bool IsRuning
		{
			// Each backing field is checked before its property is read. Reading the property
			// directly would create and wire up a view the user has never opened.
			set
			{
				if(_cleaning != null)
				{
					// Only these four pages receive the state. Attachments, Addins and Journal are
					// not told whether the client runs.
					oCleaning.IsRuning = value;
				}
				if(_mailbackup != null)
				{
					oMailBackup.IsRunning = value;
				}
				if(_signature != null)
				{
					oSignature.IsRunning = value;
				}
				if(_pstctl != null)
				{
					oPSTFileCtl.IsRunning = value;
				}
			}
		}

		/// <summary>
		/// The plugin is stored before InitializeComponent, because AppProperties and navigation
		/// read it later.
		/// </summary>
		internal FormOutlook(Plugin oPlugin)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			_logger = LogManager.GetLogger(typeof(FormOutlook));
			_plugin = oPlugin;
			InitializeComponent();
			// The thread culture is set after the designer code and before MyInitializeComponent
			// fills in the localized texts.
			System.Threading.Thread.CurrentThread.CurrentCulture = ApplicationCulture.GetAppCulture;

			MyInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The timer is stopped and _disposed is set before anything is released, so a late
			// tick cannot use the reader or the properties object after they are gone.
			try
			{
				tmrCheck4Run.Enabled = false;
				tmrCheck4Run.Stop();
				_disposed = true;
				if(disposing)
				{
					// Each property setter disposes its current instance when given null, so these
					// assignments free the controls and the reader.
					oCleaning = null;
					// Only Cleaning, Attachments, the reader and AppProperties are released
					// through their setters here. The other pages are not set to null, though
					// pages added to headerCtlMain sit in the form's control tree.
					oAttach = null;
					oOffReader = null;
					oAppProperties = null;

					if(components != null)
						components.Dispose();
				}
				// base.Dispose runs for both values of disposing. An exception at any step is
				// swallowed by the empty catch, and the remaining steps are then skipped.
				base.Dispose(disposing);
				GC.SuppressFinalize(this);
				GC.Collect();
			}
			catch (Exception)
			{
			}
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Evrefen.Outlook.Forms.FormOutlook));
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.mnuFile = new TD.SandBar.MenuBarItem();
            this.mnuFileComponetStart = new TD.SandBar.MenuButtonItem();
            this.mnuEdit = new TD.SandBar.MenuBarItem();
            this.mnuEditRepair = new TD.SandBar.MenuButtonItem();
            this.mnuEditRegisterNew = new TD.SandBar.MenuButtonItem();
            this.mnuEditSecureStandard = new TD.SandBar.MenuButtonItem();
            this.mnuEditBlockedElements = new TD.SandBar.MenuButtonItem();
            this.mnuEditDelete = new TD.SandBar.MenuButtonItem();
            this.mnuEditSaveSelectedEMailKonto = new TD.SandBar.MenuButtonItem();
            this.mnuEditSaveSelectedPSTFile = new TD.SandBar.MenuButtonItem();
            this.mnuEditSelectAll = new TD.SandBar.MenuButtonItem();
            this.mnuEditUnSelect = new TD.SandBar.MenuButtonItem();
            this.mnuView = new TD.SandBar.MenuBarItem();
            this.mnuViewNavigateUp = new TD.SandBar.MenuButtonItem();
            this.mnuViewNavigateDown = new TD.SandBar.MenuButtonItem();
            this.mnuViewRepair = new TD.SandBar.MenuButtonItem();
            this.mnuViewAttachment = new TD.SandBar.MenuButtonItem();
            this.mnuViewAddins = new TD.SandBar.MenuButtonItem();
            this.mnuViewSaveEMailKonto = new TD.SandBar.MenuButtonItem();
            this.mnuViewJournal = new TD.SandBar.MenuButtonItem();
            this.mnuViewSignatur = new TD.SandBar.MenuButtonItem();
            this.mnuViewPSTFiles = new TD.SandBar.MenuButtonItem();
            this.mnuViewLargeIcons = new TD.SandBar.MenuButtonItem();
            this.mnuViewSmallIcons = new TD.SandBar.MenuButtonItem();
            this.mnuViewDetails = new TD.SandBar.MenuButtonItem();
            this.mnuViewList = new TD.SandBar.MenuButtonItem();
            this.mnuViewRefresh = new TD.SandBar.MenuButtonItem();
            this.ctxmnuUnlockLVW = new TD.SandBar.ContextMenuBarItem();
            this.ctxmnuEditUnlockCurrent = new TD.SandBar.MenuButtonItem();
            this.ctxmnuEditUnlockAll = new TD.SandBar.MenuButtonItem();
            this.ctxmnuSelectUnlock = new TD.SandBar.MenuButtonItem();
            this.ctxmnuLockLVW = new TD.SandBar.ContextMenuBarItem();
            this.ctxmnuEditLockCurrent = new TD.SandBar.MenuButtonItem();
            this.ctxmnuEditLockAll = new TD.SandBar.MenuButtonItem();
            this.ctxmnuSelectLock = new TD.SandBar.MenuButtonItem();
            this.toolBar1 = new TD.SandBar.ToolBar();
            this.btnViewNavigateDown = new TD.SandBar.ButtonItem();
            this.btnViewNavigateUp = new TD.SandBar.ButtonItem();
            this.btnViewRepair = new TD.SandBar.ButtonItem();
            this.btnViewAttachment = new TD.SandBar.ButtonItem();
            this.btnViewAddins = new TD.SandBar.ButtonItem();
            this.btnViewSaveEMailKonto = new TD.SandBar.ButtonItem();
            this.btnViewJournal = new TD.SandBar.ButtonItem();
            this.btnViewSignatur = new TD.SandBar.ButtonItem();
            this.btnViewPSTFiles = new TD.SandBar.ButtonItem();
            this.btnViewRefresh = new TD.SandBar.ButtonItem();
            this.dropDownMenuItemViews = new TD.SandBar.DropDownMenuItem();
            this.btnViewLargeIcons = new TD.SandBar.MenuButtonItem();
            this.btnViewSmallIcons = new TD.SandBar.MenuButtonItem();
            this.btnViewDetails = new TD.SandBar.MenuButtonItem();
            this.btnViewList = new TD.SandBar.MenuButtonItem();
            this.picIsRuning2 = new System.Windows.Forms.PictureBox();
            this.picIsRuning = new System.Windows.Forms.PictureBox();
            this.btnCloseProcess = new System.Windows.Forms.Button();
            this.iml32 = new System.Windows.Forms.ImageList(this.components);
            this.iml16 = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.headerCtlMain = new TD.Eyefinder.HeaderControl();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.mnuEditUnlockAll = new TD.SandBar.MenuButtonItem();
            this.mnuEditLockAll = new TD.SandBar.MenuButtonItem();
            this.mnuEditUnlockCurrent = new TD.SandBar.MenuButtonItem();
            this.mnuEditLockCurrent = new TD.SandBar.MenuButtonItem();
            this.tmrCheck4Run = new System.Windows.Forms.Timer();
            this.headerCtlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuBar1
            // 
            this.menuBar1.AllowMerge = true;
            this.menuBar1.Guid = new System.Guid("8156f3f4-154b-4955-964b-b7fd5b006126");
            this.menuBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuView,
            this.ctxmnuUnlockLVW,
            this.ctxmnuLockLVW});
            this.menuBar1.Location = new System.Drawing.Point(0, 0);
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.OwnerForm = this;
            this.menuBar1.Size = new System.Drawing.Size(680, 21);
            this.menuBar1.TabIndex = 0;
            this.menuBar1.Text = "menuBar1";
            this.menuBar1.Visible = false;
            // 
            // mnuFile
            // 
            this.mnuFile.MergeIndex = 0;
            this.mnuFile.Text = "&Datei";
            this.mnuFile.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.mnuFileComponetStart});
            // 
            // mnuFileComponetStart
            // 
            this.mnuFileComponetStart.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.mnuFileComponetStart.MergeIndex = 0;
            this.mnuFileComponetStart.Text = "start";
            this.mnuFileComponetStart.Activate += new System.EventHandler(this.mnuFileComponetStart_Activate);
            // 
            // mnuEdit
            // 
            this.mnuEdit.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.mnuEdit.MergeIndex = 1;
            this.mnuEdit.Text = "&Bearbeiten";
            this.mnuEdit.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.mnuEditRepair,
            this.mnuEditRegisterNew,
            this.mnuEditSecureStandard,
            this.mnuEditBlockedElements,
            this.mnuEditDelete,
            this.mnuEditSaveSelectedEMailKonto,
            this.mnuEditSaveSelectedPSTFile,
            this.mnuEditUnlockAll,
            this.mnuEditUnlockCurrent,
            this.mnuEditLockCurrent,
            this.mnuEditLockAll,
            this.mnuEditSelectAll,
            this.mnuEditUnSelect});
            // 
            // mnuEditRepair
            // 
            this.mnuEditRepair.Text = "Repair";
            this.mnuEditRepair.Activate += new System.EventHandler(this.mnuEditRepair_Activate);
            // 
            // mnuEditRegisterNew
            // 
            this.mnuEditRegisterNew.Text = "RegisterNew";
            this.mnuEditRegisterNew.Activate += new System.EventHandler(this.mnuEditRegisterNew_Activate);
            // 
            // mnuEditSecureStandard
            // 
            this.mnuEditSecureStandard.Text = "Standard";
            this.mnuEditSecureStandard.Activate += new System.EventHandler(this.mnuEditSecureStandard_Activate);
            // 
            // mnuEditBlockedElements
            // 
            this.mnuEditBlockedElements.Text = "Blocked";
            this.mnuEditBlockedElements.Activate += new System.EventHandler(this.mnuEditBlockedElements_Activate);
            // 
            // mnuEditDelete
            // 
            this.mnuEditDelete.BeginGroup = true;
            this.mnuEditDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditDelete.Icon")));
            this.mnuEditDelete.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
            this.mnuEditDelete.Text = "Delete";
            this.mnuEditDelete.Activate += new System.EventHandler(this.mnuEditDelete_Activate);
            // 
            // mnuEditSaveSelectedEMailKonto
            // 
            this.mnuEditSaveSelectedEMailKonto.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditSaveSelectedEMailKonto.Icon")));
            this.mnuEditSaveSelectedEMailKonto.Text = "markierten speichern";
            this.mnuEditSaveSelectedEMailKonto.Activate += new System.EventHandler(this.mnuEditSaveSelectedEMailKonto_Activate);
            // 
            // mnuEditSaveSelectedPSTFile
            // 
            this.mnuEditSaveSelectedPSTFile.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuEditSaveSelectedPSTFile.Icon")));
            this.mnuEditSaveSelectedPSTFile.Text = "PST speichern";
            this.mnuEditSaveSelectedPSTFile.Activate += new System.EventHandler(this.mnuEditSaveSelectedPSTFile_Activate);
            // 
            // mnuEditSelectAll
            // 
            this.mnuEditSelectAll.BeginGroup = true;
            this.mnuEditSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.mnuEditSelectAll.Text = "&Alle markieren";
            this.mnuEditSelectAll.Activate += new System.EventHandler(this.mnuEditSelectAll_Activate);
            // 
            // mnuEditUnSelect
            // 
            this.mnuEditUnSelect.Text = "Unselect";
            this.mnuEditUnSelect.Activate += new System.EventHandler(this.mnuEditUnSelect_Activate);
            // 
            // mnuView
            // 
            this.mnuView.MergeAction = TD.SandBar.ItemMergeAction.Merge;
            this.mnuView.MergeIndex = 1;
            this.mnuView.Text = "&Ansicht";
            this.mnuView.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.mnuViewNavigateUp,
            this.mnuViewNavigateDown,
            this.mnuViewRepair,
            this.mnuViewAttachment,
            this.mnuViewAddins,
            this.mnuViewSaveEMailKonto,
            this.mnuViewJournal,
            this.mnuViewSignatur,
            this.mnuViewPSTFiles,
            this.mnuViewLargeIcons,
            this.mnuViewSmallIcons,
            this.mnuViewDetails,
            this.mnuViewList,
            this.mnuViewRefresh});
            // 
            // mnuViewNavigateUp
            // 
            this.mnuViewNavigateUp.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewNavigateUp.Icon")));
            this.mnuViewNavigateUp.Tag = "";
            this.mnuViewNavigateUp.Text = "Kategorie aufwärts";
            this.mnuViewNavigateUp.Activate += new System.EventHandler(this.mnuViewNavigateUp_Activate);
            // 
            // mnuViewNavigateDown
            // 
            this.mnuViewNavigateDown.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewNavigateDown.Icon")));
            this.mnuViewNavigateDown.Tag = "";
            this.mnuViewNavigateDown.Text = "Kategorie abwärts";
            this.mnuViewNavigateDown.Activate += new System.EventHandler(this.mnuViewNavigateDown_Activate);
            // 
            // mnuViewRepair
            // 
            this.mnuViewRepair.BeginGroup = true;
            this.mnuViewRepair.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewRepair.Icon")));
            this.mnuViewRepair.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.mnuViewRepair.Text = "Repair";
            this.mnuViewRepair.Activate += new System.EventHandler(this.mnuViewRepair_Activate);
            // 
            // mnuViewAttachment
            // 
            this.mnuViewAttachment.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewAttachment.Icon")));
            this.mnuViewAttachment.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.mnuViewAttachment.Text = "Attachment";
            this.mnuViewAttachment.Activate += new System.EventHandler(this.mnuViewAttachment_Activate);
            // 
            // mnuViewAddins
            // 
            this.mnuViewAddins.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewAddins.Icon")));
            this.mnuViewAddins.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.mnuViewAddins.Text = "Addins";
            this.mnuViewAddins.Activate += new System.EventHandler(this.mnuViewAddins_Activate);
            // 
            // mnuViewSaveEMailKonto
            // 
            this.mnuViewSaveEMailKonto.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewSaveEMailKonto.Icon")));
            this.mnuViewSaveEMailKonto.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            this.mnuViewSaveEMailKonto.Text = "mail backup";
            this.mnuViewSaveEMailKonto.Activate += new System.EventHandler(this.mnuViewSaveEMailKonto_Activate);
            // 
            // mnuViewJournal
            // 
            this.mnuViewJournal.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewJournal.Icon")));
            this.mnuViewJournal.Shortcut = System.Windows.Forms.Shortcut.CtrlJ;
            this.mnuViewJournal.Text = "Journal";
            this.mnuViewJournal.Activate += new System.EventHandler(this.mnuViewJournal_Activate);
            // 
            // mnuViewSignatur
            // 
            this.mnuViewSignatur.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewSignatur.Icon")));
            this.mnuViewSignatur.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.mnuViewSignatur.Text = "Sign";
            this.mnuViewSignatur.Activate += new System.EventHandler(this.mnuViewSignatur_Activate);
            // 
            // mnuViewPSTFiles
            // 
            this.mnuViewPSTFiles.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewPSTFiles.Icon")));
            this.mnuViewPSTFiles.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.mnuViewPSTFiles.Text = "PSTFiles";
            this.mnuViewPSTFiles.Activate += new System.EventHandler(this.mnuViewPSTFiles_Activate);
            // 
            // mnuViewLargeIcons
            // 
            this.mnuViewLargeIcons.BeginGroup = true;
            this.mnuViewLargeIcons.Tag = "";
            this.mnuViewLargeIcons.Text = "Große Symbole";
            this.mnuViewLargeIcons.Activate += new System.EventHandler(this.mnuViewLargeIcons_Activate);
            // 
            // mnuViewSmallIcons
            // 
            this.mnuViewSmallIcons.Tag = "";
            this.mnuViewSmallIcons.Text = "Kleine Symbole";
            this.mnuViewSmallIcons.Activate += new System.EventHandler(this.mnuViewSmallIcons_Activate);
            // 
            // mnuViewDetails
            // 
            this.mnuViewDetails.Checked = true;
            this.mnuViewDetails.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.mnuViewDetails.MergeIndex = 0;
            this.mnuViewDetails.Tag = "";
            this.mnuViewDetails.Text = "Details";
            this.mnuViewDetails.Activate += new System.EventHandler(this.mnuViewDetails_Activate);
            // 
            // mnuViewList
            // 
            this.mnuViewList.MergeAction = TD.SandBar.ItemMergeAction.Add;
            this.mnuViewList.MergeIndex = 0;
            this.mnuViewList.Tag = "";
            this.mnuViewList.Text = "Liste";
            this.mnuViewList.Activate += new System.EventHandler(this.mnuViewList_Activate);
            // 
            // mnuViewRefresh
            // 
            this.mnuViewRefresh.BeginGroup = true;
            this.mnuViewRefresh.Icon = ((System.Drawing.Icon)(resources.GetObject("mnuViewRefresh.Icon")));
            this.mnuViewRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.mnuViewRefresh.Text = "Refresh";
            this.mnuViewRefresh.Activate += new System.EventHandler(this.mnuViewRefresh_Activate);
            // 
            // ctxmnuUnlockLVW
            // 
            this.ctxmnuUnlockLVW.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.ctxmnuEditUnlockCurrent,
            this.ctxmnuEditUnlockAll,
            this.ctxmnuSelectUnlock});
            // 
            // ctxmnuEditUnlockCurrent
            // 
            this.ctxmnuEditUnlockCurrent.Text = "aktuell frei";
            this.ctxmnuEditUnlockCurrent.Activate += new System.EventHandler(this.mnuEditUnlockCurrent_Activate);
            // 
            // ctxmnuEditUnlockAll
            // 
            this.ctxmnuEditUnlockAll.Text = "Alle frei";
            this.ctxmnuEditUnlockAll.Activate += new System.EventHandler(this.mnuEditUnlockAll_Activate);
            // 
            // ctxmnuSelectUnlock
            // 
            this.ctxmnuSelectUnlock.Text = "menuButtonItem1";
            this.ctxmnuSelectUnlock.Activate += new System.EventHandler(this.ctxmnuSelectUnlock_Activate);
            // 
            // ctxmnuLockLVW
            // 
            this.ctxmnuLockLVW.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.ctxmnuEditLockCurrent,
            this.ctxmnuEditLockAll,
            this.ctxmnuSelectLock});
            // 
            // ctxmnuEditLockCurrent
            // 
            this.ctxmnuEditLockCurrent.Text = "aktuell blockiert";
            this.ctxmnuEditLockCurrent.Activate += new System.EventHandler(this.ctxmnuEditLockCurrent_Activate);
            // 
            // ctxmnuEditLockAll
            // 
            this.ctxmnuEditLockAll.Text = "Alle blockiert";
            this.ctxmnuEditLockAll.Activate += new System.EventHandler(this.ctxmnuEditLockAll_Activate);
            // 
            // ctxmnuSelectLock
            // 
            this.ctxmnuSelectLock.Text = "menuButtonItem2";
            this.ctxmnuSelectLock.Activate += new System.EventHandler(this.ctxmnuSelectLock_Activate);
            // 
            // toolBar1
            // 
            this.toolBar1.AddRemoveButtonsVisible = false;
            this.toolBar1.AllowMerge = true;
            this.toolBar1.DrawActionsButton = false;
            this.toolBar1.Guid = new System.Guid("12be02b3-bdc0-492c-ba19-d09c8b08b58a");
            this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.btnViewNavigateDown,
            this.btnViewNavigateUp,
            this.btnViewRepair,
            this.btnViewAttachment,
            this.btnViewAddins,
            this.btnViewSaveEMailKonto,
            this.btnViewJournal,
            this.btnViewSignatur,
            this.btnViewPSTFiles,
            this.btnViewRefresh,
            this.dropDownMenuItemViews});
            this.toolBar1.Location = new System.Drawing.Point(0, 21);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.Size = new System.Drawing.Size(680, 24);
            this.toolBar1.Stretch = true;
            this.toolBar1.TabIndex = 1;
            this.toolBar1.Text = "toolBar1";
            this.toolBar1.Visible = false;
            // 
            // btnViewNavigateDown
            // 
            this.btnViewNavigateDown.BuddyMenu = this.mnuViewNavigateDown;
            this.btnViewNavigateDown.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewNavigateDown.Icon")));
            this.btnViewNavigateDown.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewNavigateDown.MergeIndex = 0;
            this.btnViewNavigateDown.Tag = "";
            this.btnViewNavigateDown.Text = "Ab";
            this.btnViewNavigateDown.ToolTipText = "nächste Kategorie";
            // 
            // btnViewNavigateUp
            // 
            this.btnViewNavigateUp.BuddyMenu = this.mnuViewNavigateUp;
            this.btnViewNavigateUp.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewNavigateUp.Icon")));
            this.btnViewNavigateUp.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewNavigateUp.MergeIndex = 0;
            this.btnViewNavigateUp.Tag = "";
            this.btnViewNavigateUp.Text = "Auf";
            this.btnViewNavigateUp.ToolTipText = "vorhergehende Kategorie";
            // 
            // btnViewRepair
            // 
            this.btnViewRepair.BeginGroup = true;
            this.btnViewRepair.BuddyMenu = this.mnuViewRepair;
            this.btnViewRepair.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewRepair.Icon")));
            this.btnViewRepair.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewRepair.MergeIndex = 0;
            this.btnViewRepair.Text = "Reparatur";
            this.btnViewRepair.ToolTipText = "Repair";
            // 
            // btnViewAttachment
            // 
            this.btnViewAttachment.BuddyMenu = this.mnuViewAttachment;
            this.btnViewAttachment.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewAttachment.Icon")));
            this.btnViewAttachment.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewAttachment.MergeIndex = 0;
            this.btnViewAttachment.Text = "Attachment";
            this.btnViewAttachment.ToolTipText = "Folders";
            // 
            // btnViewAddins
            // 
            this.btnViewAddins.BuddyMenu = this.mnuViewAddins;
            this.btnViewAddins.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewAddins.Icon")));
            this.btnViewAddins.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewAddins.MergeIndex = 0;
            this.btnViewAddins.Text = "Addins";
            this.btnViewAddins.ToolTipText = "menuButtonItem1";
            // 
            // btnViewSaveEMailKonto
            // 
            this.btnViewSaveEMailKonto.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewSaveEMailKonto.Icon")));
            this.btnViewSaveEMailKonto.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewSaveEMailKonto.MergeIndex = 0;
            this.btnViewSaveEMailKonto.Activate += new System.EventHandler(this.mnuViewSaveEMailKonto_Activate);
            // 
            // btnViewJournal
            // 
            this.btnViewJournal.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewJournal.Icon")));
            this.btnViewJournal.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewJournal.MergeIndex = 0;
            this.btnViewJournal.Activate += new System.EventHandler(this.mnuViewJournal_Activate);
            // 
            // btnViewSignatur
            // 
            this.btnViewSignatur.BuddyMenu = this.mnuViewSignatur;
            this.btnViewSignatur.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewSignatur.Icon")));
            this.btnViewSignatur.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewSignatur.MergeIndex = 0;
            this.btnViewSignatur.ToolTipText = "Sign";
            // 
            // btnViewPSTFiles
            // 
            this.btnViewPSTFiles.BuddyMenu = this.mnuViewPSTFiles;
            this.btnViewPSTFiles.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewPSTFiles.Icon")));
            this.btnViewPSTFiles.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewPSTFiles.MergeIndex = 0;
            this.btnViewPSTFiles.ToolTipText = "PSTFiles";
            // 
            // btnViewRefresh
            // 
            this.btnViewRefresh.BeginGroup = true;
            this.btnViewRefresh.BuddyMenu = this.mnuViewRefresh;
            this.btnViewRefresh.Icon = ((System.Drawing.Icon)(resources.GetObject("btnViewRefresh.Icon")));
            this.btnViewRefresh.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.btnViewRefresh.MergeIndex = 0;
            this.btnViewRefresh.Text = "Refresh";
            this.btnViewRefresh.ToolTipText = "Refresh";
            this.btnViewRefresh.Activate += new System.EventHandler(this.mnuViewRefresh_Activate);
            // 
            // dropDownMenuItemViews
            // 
            this.dropDownMenuItemViews.BeginGroup = true;
            this.dropDownMenuItemViews.Icon = ((System.Drawing.Icon)(resources.GetObject("dropDownMenuItemViews.Icon")));
            this.dropDownMenuItemViews.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.btnViewLargeIcons,
            this.btnViewSmallIcons,
            this.btnViewDetails,
            this.btnViewList});
            this.dropDownMenuItemViews.MergeAction = TD.SandBar.ItemMergeAction.None;
            this.dropDownMenuItemViews.MergeIndex = 0;
            this.dropDownMenuItemViews.ToolTipText = "Ansichten";
            this.dropDownMenuItemViews.Activate += new System.EventHandler(this.dropDownMenuItemViews_Activate);
            // 
            // btnViewLargeIcons
            // 
            this.btnViewLargeIcons.BeginGroup = true;
            this.btnViewLargeIcons.Tag = "";
            this.btnViewLargeIcons.Text = "Große Symbole";
            this.btnViewLargeIcons.Activate += new System.EventHandler(this.mnuViewLargeIcons_Activate);
            // 
            // btnViewSmallIcons
            // 
            this.btnViewSmallIcons.Tag = "";
            this.btnViewSmallIcons.Text = "Kleine Symbole";
            this.btnViewSmallIcons.Activate += new System.EventHandler(this.mnuViewSmallIcons_Activate);
            // 
            // btnViewDetails
            // 
            this.btnViewDetails.Checked = true;
            this.btnViewDetails.Tag = "";
            this.btnViewDetails.Text = "Details";
            this.btnViewDetails.Activate += new System.EventHandler(this.mnuViewDetails_Activate);
            // 
            // btnViewList
            // 
            this.btnViewList.Tag = "";
            this.btnViewList.Text = "Liste";
            this.btnViewList.Activate += new System.EventHandler(this.mnuViewList_Activate);
            // 
            // picIsRuning2
            // 
            this.picIsRuning2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picIsRuning2.BackColor = System.Drawing.Color.Transparent;
            this.picIsRuning2.Image = ((System.Drawing.Image)(resources.GetObject("picIsRuning2.Image")));
            this.picIsRuning2.Location = new System.Drawing.Point(616, 6);
            this.picIsRuning2.Name = "picIsRuning2";
            this.picIsRuning2.Size = new System.Drawing.Size(16, 16);
            this.picIsRuning2.TabIndex = 9;
            this.picIsRuning2.TabStop = false;
            this.picIsRuning2.Visible = false;
            // 
            // picIsRuning
            // 
            this.picIsRuning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picIsRuning.BackColor = System.Drawing.Color.Transparent;
            this.picIsRuning.Image = ((System.Drawing.Image)(resources.GetObject("picIsRuning.Image")));
            this.picIsRuning.Location = new System.Drawing.Point(472, 6);
            this.picIsRuning.Name = "picIsRuning";
            this.picIsRuning.Size = new System.Drawing.Size(16, 16);
            this.picIsRuning.TabIndex = 8;
            this.picIsRuning.TabStop = false;
            this.picIsRuning.Visible = false;
            // 
            // btnCloseProcess
            // 
            this.btnCloseProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloseProcess.BackColor = System.Drawing.SystemColors.Control;
            this.btnCloseProcess.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCloseProcess.Location = new System.Drawing.Point(496, 4);
            this.btnCloseProcess.Name = "btnCloseProcess";
            this.btnCloseProcess.Size = new System.Drawing.Size(112, 18);
            this.btnCloseProcess.TabIndex = 7;
            this.btnCloseProcess.Text = "Process close";
            this.btnCloseProcess.Visible = false;
            this.btnCloseProcess.Click += new System.EventHandler(this.btnCloseProcess_Click);
            // 
            // iml32
            // 
            this.iml32.ImageSize = new System.Drawing.Size(32, 32);
            this.iml32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml32.ImageStream")));
            this.iml32.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // iml16
            // 
            this.iml16.ImageSize = new System.Drawing.Size(16, 16);
            this.iml16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml16.ImageStream")));
            this.iml16.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.AddExtension = false;
            this.saveFileDialog1.DefaultExt = "reg";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "*.reg";
            // 
            // headerCtlMain
            // 
            this.headerCtlMain.Controls.Add(this.lblCopyright);
            this.headerCtlMain.Controls.Add(this.picIsRuning2);
            this.headerCtlMain.Controls.Add(this.picIsRuning);
            this.headerCtlMain.Controls.Add(this.btnCloseProcess);
            this.headerCtlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerCtlMain.HeaderFont = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerCtlMain.Location = new System.Drawing.Point(0, 45);
            this.headerCtlMain.Name = "headerCtlMain";
            this.headerCtlMain.Size = new System.Drawing.Size(680, 401);
            this.headerCtlMain.TabIndex = 3;
            this.headerCtlMain.Text = "headerControl1";
            // 
            // lblCopyright
            // 
            this.lblCopyright.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.Location = new System.Drawing.Point(1, 386);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(678, 14);
            this.lblCopyright.TabIndex = 10;
            this.lblCopyright.Text = "label1";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // mnuEditUnlockAll
            // 
            this.mnuEditUnlockAll.Text = "Alle frei";
            this.mnuEditUnlockAll.Activate += new System.EventHandler(this.mnuEditUnlockAll_Activate);
            // 
            // mnuEditLockAll
            // 
            this.mnuEditLockAll.Text = "Alle blockiert";
            this.mnuEditLockAll.Activate += new System.EventHandler(this.ctxmnuEditLockAll_Activate);
            // 
            // mnuEditUnlockCurrent
            // 
            this.mnuEditUnlockCurrent.Text = "aktuell frei";
            this.mnuEditUnlockCurrent.Activate += new System.EventHandler(this.mnuEditUnlockCurrent_Activate);
            // 
            // mnuEditLockCurrent
            // 
            this.mnuEditLockCurrent.Text = "aktuell blockiert";
            this.mnuEditLockCurrent.Activate += new System.EventHandler(this.ctxmnuEditLockCurrent_Activate);
            // 
            // tmrCheck4Run
            // 
            this.tmrCheck4Run.Enabled = false;
            this.tmrCheck4Run.Interval = 1000;
            this.tmrCheck4Run.Tick += new System.EventHandler(this.tmrCheck4Run_Tick);
            // 
            // FormOutlook
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(680, 446);
            this.Controls.Add(this.headerCtlMain);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.menuBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormOutlook";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormOutlook";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormOutlook_Load);
            this.headerCtlMain.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#region methods spezific to this application
		/// <summary>
		/// Spezifische Eigenschaften und Ereignishandler
		/// </summary>
		private void MyInitializeComponent()
		{
			headerCtlMain.Image = Evrefen.Common.Plugin.GetImage(ImageSize.Small);
			SetCultureInfo();
		}

		/// <summary>
		/// Copies localized strings into the menu items and mirrors most of them onto their toolbar
		/// buttons. Tooltips drop the "&amp;" access-key marker.
		/// </summary>
		private void SetCultureInfo()
		{
			mnuFile.Text = Language.GetString((int)LanguageItem.MNUFile);
			mnuEdit.Text = Language.GetString((int)LanguageItem.MNUEdit);
			mnuView.Text = Language.GetString((int)LanguageItem.MNUView);

			mnuViewRepair.Text = Language.GetString((int)LanguageItem.MNURepair);
			btnViewRepair.Text = mnuViewRepair.Text;
			// For example, a text of "&Repair" gives the tooltip "Repair", while the button text
			// keeps the marker.
			btnViewRepair.ToolTipText = btnViewRepair.Text.Replace("&","");
			mnuViewAttachment.Text = Language.GetString((int)LanguageItem.MNUAttachment);
			btnViewAttachment.Text = mnuViewAttachment.Text;
			btnViewAttachment.ToolTipText = btnViewAttachment.Text.Replace("&","");
			mnuViewRefresh.Text = Language.GetString((int)LanguageItem.MNURefresh);
			btnViewRefresh.Text = mnuViewRefresh.Text;
			btnViewRefresh.ToolTipText = btnViewRefresh.Text.Replace("&","");
			mnuViewLargeIcons.Text = Language.GetString((int)LanguageItem.Large);
			btnViewLargeIcons.Text = mnuViewLargeIcons.Text;
			mnuViewSmallIcons.Text = Language.GetString((int)LanguageItem.Small);
			btnViewSmallIcons.Text = mnuViewSmallIcons.Text;
			mnuViewList.Text = Language.GetString((int)LanguageItem.List);
			btnViewList.Text = mnuViewList.Text;
			mnuViewDetails.Text = Language.GetString((int)LanguageItem.Detail);
			btnViewDetails.Text = mnuViewDetails.Text;

			dropDownMenuItemViews.ToolTipText = Language.GetString((int)LanguageItem.TTIPView);
            mnuViewSaveEMailKonto.Text = Language.GetString((int)LanguageItem.BTNGetEMailProfile);
            // The e-mail and journal buttons get only a tooltip and no text, so they show just
            // their icons.
            btnViewSaveEMailKonto.ToolTipText = mnuViewSaveEMailKonto.Text.Replace("&", "");
			
			mnuEditSaveSelectedEMailKonto.Text = Language.GetString((int)LanguageItem.BTNSaveSelectedEMailProfile);
            mnuEditUnSelect.Text = Language.GetString((int)LanguageItem.BTNUnselect);

            mnuViewJournal.Text = Language.GetString((int)LanguageItem.MNUJournal);
            btnViewJournal.ToolTipText = mnuViewJournal.Text.Replace("&", "");

            mnuViewSignatur.Text = Language.GetString((int)LanguageItem.MNUSignature);
            btnViewSignatur.ToolTipText = mnuViewSignatur.Text.Replace("&", "");

            mnuViewPSTFiles.Text = Language.GetString((int)LanguageItem.MNUPSTFile);
            btnViewPSTFiles.ToolTipText = mnuViewPSTFiles.Text.Replace("&", "");

            mnuViewNavigateUp.Text = Language.GetString((int)LanguageItem.MNUBACK);
            // The navigation buttons use a shorter separate string as their label and take the
            // longer menu text as their tooltip.
            btnViewNavigateUp.Text = Language.GetString((int)LanguageItem.STRBACK);
            btnViewNavigateUp.ToolTipText = mnuViewNavigateUp.Text;

            mnuViewNavigateDown.Text = Language.GetString((int)LanguageItem.MNUNEXT);
            btnViewNavigateDown.Text = Language.GetString((int)LanguageItem.STRNext);
            btnViewNavigateDown.ToolTipText = mnuViewNavigateDown.Text;

            ctxmnuEditUnlockAll.Text = Language.GetString((int)LanguageItem.BTNUnlockAll);
            ctxmnuEditUnlockCurrent.Text = Language.GetString((int)LanguageItem.BTNUnlockCurrent);
            // Both select items read BTNSelectAll. The unlock one is then overwritten with the
            // lock one's text, so the two always match.
            ctxmnuSelectUnlock.Text = Language.GetString((int)LanguageItem.BTNSelectAll);

            ctxmnuEditLockAll.Text = Language.GetString((int)LanguageItem.BTNLockAll);
            ctxmnuEditLockCurrent.Text = Language.GetString((int)LanguageItem.BTNLockCurrent);
            ctxmnuSelectLock.Text = Language.GetString((int)LanguageItem.BTNSelectAll);

            ctxmnuSelectUnlock.Text = ctxmnuSelectLock.Text;

            // The Edit menu's four lock items copy the context-menu texts, so both places show the
            // same words.
            mnuEditLockAll.Text = ctxmnuEditLockAll.Text;
            mnuEditUnlockAll.Text = ctxmnuEditUnlockAll.Text;
            mnuEditLockCurrent.Text = ctxmnuEditLockCurrent.Text;
            mnuEditUnlockCurrent.Text = ctxmnuEditUnlockCurrent.Text;

			// The close-process button label is localized here. The button stays hidden until the
			// timer sees the process.
			btnCloseProcess.Text = Language.GetString((int)LanguageItem.BTNClose);

			mnuViewAddins.Text = Language.GetString((int)LanguageItem.MNUAddin);
			btnViewAddins.Text = mnuViewAddins.Text;
			btnViewAddins.ToolTipText = mnuViewAddins.Text.Replace("&","");

			mnuEditBlockedElements.Text = Language.GetString((int)LanguageItem.BTNServicePack);
			mnuEditRegisterNew.Text = Language.GetString((int)LanguageItem.BTNRegisterNew);
			mnuEditRepair.Text = Language.GetString((int)LanguageItem.BTNRestore);
			mnuEditSecureStandard.Text = Language.GetString((int)LanguageItem.BTNSecurity);
            mnuEditSelectAll.Text = Language.GetString((int)LanguageItem.BTNSelectAll);
            mnuEditDelete.Text = Language.GetString((int)LanguageItem.Delete);
            mnuEditSaveSelectedPSTFile.Text = Language.GetString((int)LanguageItem.BTNSelectedPSTFile);

            lblCopyright.Text = Language.GetString((int)LanguageItem.STRCopyright);
		}

		/// <summary>
		/// Adds the chosen page to headerCtlMain and brings it to the front. Pages shown before
		/// stay in the header control behind it. Called from Load with Cleaning and, being
		/// internal, from outside the form.
		/// </summary>
		internal void ShowControl(byte number)
		{
			_logger.Info("ShowControls ->");
			try
			{
				// Choosing the current view again does nothing, so the menus are not re-toggled
				// and the view is not added twice.
				if (number == _currentctlnumber)
				{
					return;
				}
            
				// The number is stored before the switch. CorrectViewMenu and the view handlers it
				// calls use _currentctlnumber to pick their target.
				_currentctlnumber = number;
				// Logged at debug level, between the entry and exit lines at info level.
				_logger.Debug("Number: " + number);
				// Several Activate* helpers set mnuEditSelectAll.Visible, so within each case the
				// last call decides the final value. Reordering these calls changes which Edit
				// items appear.
				switch (number)
				{
					// Traced for mnuEditSelectAll: ListFunction(false) sets it true, then
					// EMail(false) and PST(false) set it false, and Repair(true) leaves it false.
					// It ends hidden, and UnSelect is hidden too.
					case (byte)Views.Cleaning:
						headerCtlMain.Controls.Add(oCleaning);
						oCleaning.BringToFront();
						ActivateAddinMenu(false);
						ActivateListFunctionMenu(false);
						ActivateEMailMenu(false);
                        ActivatePSTFilesMenu(false);
						ActivateRepairMenu(true);
						ActivateAttachMenu(false);
						break;
					// Traced: the last call to set SelectAll is PST(false), so it ends hidden. The
					// lock/unlock items are the only Edit items this page turns on.
					case (byte)Views.Attachments:
						headerCtlMain.Controls.Add(oAttach);
						oAttach.BringToFront();
						ActivateAddinMenu(false);
						ActivateListFunctionMenu(false);
						ActivateRepairMenu(false);
						ActivateEMailMenu(false);
						ActivateJournal(false);
                        ActivatePSTFilesMenu(false);
						ActivateAttachMenu(true);
						// CorrectViewMenu calls the view handlers with a null sender. This checks
						// the menu item that matches the list view's current mode and writes that
						// mode back to the settings.
						CorrectViewMenu();
						break;

					// Traced: ListFunction(true) runs after Journal(false) and PST(false), so
					// SelectAll ends hidden. Only Delete among the page-specific items is shown.
					case (byte)Views.Addins:
						headerCtlMain.Controls.Add(oAddins);
						oAddins.BringToFront();
						ActivateRepairMenu(false);
						ActivateEMailMenu(false);
						ActivateJournal(false);
                        ActivatePSTFilesMenu(false);
						ActivateListFunctionMenu(true);
						ActivateAddinMenu(true);
						ActivateAttachMenu(false);
						CorrectViewMenu();
						break;
					// Traced: ListFunction(true) hides SelectAll and the later EMail(true) shows
					// it again, together with UnSelect and the save-selected item.
					case (byte)Views.EMails:
						headerCtlMain.Controls.Add(oMailBackup);
						oMailBackup.BringToFront();
						ActivateAddinMenu(false);

						ActivateRepairMenu(false);
						ActivateJournal(false);
                        ActivatePSTFilesMenu(false);
						ActivateListFunctionMenu(true);
						ActivateEMailMenu(true);
						ActivateAttachMenu(false);
						CorrectViewMenu();
						break;
					// Traced: ListFunction(true) hides SelectAll, and the later Journal(true)
					// shows it with UnSelect.
					case (byte)Views.Journal:
						headerCtlMain.Controls.Add(oJournal);
						oJournal.BringToFront();

						ActivateAddinMenu(false);
						ActivateRepairMenu(false);
						ActivateEMailMenu(false);
                        ActivatePSTFilesMenu(false);
						ActivateListFunctionMenu(true);
						ActivateJournal(true);
						ActivateAttachMenu(false);
						CorrectViewMenu();
						break;
                    // Every Activate helper gets false here, so the view-mode items, Refresh and
                    // all page-specific Edit items are hidden. SelectAll ends hidden after
                    // PST(false).
                    case (byte)Views.Signature:
                        headerCtlMain.Controls.Add(oSignature);
                        oSignature.BringToFront();

                        ActivateAddinMenu(false);
                        ActivateListFunctionMenu(false);
                        ActivateRepairMenu(false);
                        ActivateEMailMenu(false);
                        ActivateJournal(false);
                        ActivatePSTFilesMenu(false);
                        ActivateAttachMenu(false);
                        CorrectViewMenu();
                        break;
                    // Traced: PST(true) runs after ListFunction(true), so SelectAll, UnSelect and
                    // save-selected-PST end visible.
                    case (byte)Views.PSTFiles:
                        headerCtlMain.Controls.Add(oPSTFileCtl);
                        oPSTFileCtl.BringToFront();

                        ActivateAddinMenu(false);
                        ActivateRepairMenu(false);
                        ActivateEMailMenu(false);
                        ActivateJournal(false);
                        ActivateListFunctionMenu(true);
                        ActivatePSTFilesMenu(true);
                        ActivateAttachMenu(false);
                        CorrectViewMenu();
                        break;
				}
			}
			catch(Exception exi)
			{
				// The failure is logged at info level and swallowed. Because the number was stored
				// before the switch, calling again with the same number returns at the early
				// check.
				_logger.Info("ShowControls",exi);
			}
			finally
			{
				_logger.Info("ShowControls <-");
			}
		}

		/// <summary>
		/// Reading oCleaning here creates the Cleaning page if it does not exist yet, so menu state
		/// can be taken from it.
		/// </summary>
		private void ActivateRepairMenu(bool Value)
		{
			if(Value)
			{
				mnuEditBlockedElements.Visible = true;
				mnuEditRepair.Visible = true;
				mnuEditRegisterNew.Visible = true;
				mnuEditSecureStandard.Visible = true;

				// Enabled is taken from the Cleaning view's own button state, so the menu mirrors
				// that view. The two OnEnabledChanged handlers keep it in sync afterwards.
				mnuEditBlockedElements.Enabled = oCleaning.BlockedButtonEnabled;
				mnuEditRepair.Enabled = oCleaning.RepairButtonEnabled;
				mnuEditRegisterNew.Enabled = oCleaning.RegisterNewButtonEnabled;
				// This line sets SecureStandard's visibility, not its enabled state, from
				// StandardSecurityButtonEnabled, and it overrides the true set above.
				mnuEditSecureStandard.Visible = oCleaning.StandardSecurityButtonEnabled;
			}
			else
			{
				// Hiding only touches Visible. The Enabled values set on an earlier show are left
				// as they were.
				mnuEditRegisterNew.Visible = Value;
				mnuEditSecureStandard.Visible = Value;
				mnuEditBlockedElements.Visible = Value;
				mnuEditRepair.Visible = Value;
			}
			// For example, true hides SelectAll and false shows it, though a later helper call in
			// ShowControl may change it again.
			mnuEditSelectAll.Visible = !Value;
		}


		/// <summary>
		/// Shows or hides every view-mode item in both the menu and the toolbar, plus Refresh, and
		/// sets SelectAll to the opposite.
		/// </summary>
		private void ActivateListFunctionMenu(bool Value)
		{
			dropDownMenuItemViews.Visible = Value;
			mnuViewDetails.Visible = Value;
			btnViewDetails.Visible = Value;
			mnuViewList.Visible = Value;
			btnViewList.Visible = Value;
			mnuViewLargeIcons.Visible = Value;
			btnViewLargeIcons.Visible = Value;
			mnuViewSmallIcons.Visible = Value;
			btnViewSmallIcons.Visible = Value;
			mnuViewRefresh.Visible = Value;
			btnViewRefresh.Visible = Value;
			mnuEditSelectAll.Visible = !Value;
		}

		/// <summary>
		/// Delete only makes sense for add-ins. Its handler always acts on the Addins page.
		/// </summary>
		private void ActivateAddinMenu(bool Value)
		{
			_logger.Debug("ActivateAddinMenu: "  + Value);
			mnuEditDelete.Visible = Value;
		}

		/// <summary>
		/// EMail, Journal and PST each drive the same SelectAll and UnSelect items, so the last of
		/// these calls wins.
		/// </summary>
		private void ActivateEMailMenu(bool Value)
		{
			_logger.Debug("ActivateEMailMenu: "  + Value);
            mnuEditSelectAll.Visible = Value;
            mnuEditUnSelect.Visible = Value;
			mnuEditSaveSelectedEMailKonto.Visible = Value;
		}

		private void ActivateJournal(bool Value)
		{
			_logger.Debug("ActivateJournal: "  + Value);
			mnuEditSelectAll.Visible = Value;
			mnuEditUnSelect.Visible = Value;
		}
        private void ActivatePSTFilesMenu(bool Value)
        {
            _logger.Debug("ActivatePSTFilesMenu: " + Value);
            mnuEditSelectAll.Visible = Value;
            mnuEditUnSelect.Visible = Value;
			mnuEditSaveSelectedPSTFile.Visible = Value;
        }

		/// <summary>
		/// Covers the Edit copies of the lock commands. The context menus on the two attachment
		/// lists are not touched.
		/// </summary>
		private void ActivateAttachMenu(bool Value)
		{
			_logger.Debug("ActivateAttachMenu: " + Value);
			mnuEditLockAll.Visible = Value;
			mnuEditLockCurrent.Visible = Value;
            mnuEditUnlockAll.Visible = Value;
            mnuEditUnlockCurrent.Visible = Value;
		}

		/// <summary>
		/// Only Addins, EMails, Journal and PSTFiles have branches. For any other page the method
		/// only logs.
		/// </summary>
		private void CorrectViewMenu()
		{
			_logger.Info("CorrectViewMenu ->");
			try
			{
				_logger.Debug("Number: " + _currentctlnumber);
				if (_currentctlnumber == (int)Views.Addins)
				{
					// Each branch reads the page's current mode and replays the matching mode
					// handler with a null sender. The handlers ignore the sender. For example, a
					// Journal list in List mode runs mnuViewList_Activate, which sets List again,
					// stores it under JournalListview and checks the List items.
					if(oAddins.XPListView.View == ExtendedView.LargeIcon)
					{
						mnuViewLargeIcons_Activate(null, EventArgs.Empty);
					}
					else if(oAddins.XPListView.View == ExtendedView.SmallIcon)
					{
						mnuViewSmallIcons_Activate(null, EventArgs.Empty);
					}
					else if(oAddins.XPListView.View == ExtendedView.List)
					{
						mnuViewList_Activate(null, EventArgs.Empty);
					}
					else if(oAddins.XPListView.View == ExtendedView.Details)
					{
						// A stored mode that matches none of the four values runs no handler, and
						// the check marks stay as they were.
						mnuViewDetails_Activate(null, EventArgs.Empty);
					}
				}
				else if (_currentctlnumber == (int)Views.EMails)
				{
					if(oMailBackup.XPListView.View == ExtendedView.LargeIcon)
					{
						mnuViewLargeIcons_Activate(null, EventArgs.Empty);
					}
					else if(oMailBackup.XPListView.View == ExtendedView.SmallIcon)
					{
						mnuViewSmallIcons_Activate(null, EventArgs.Empty);
					}
					else if(oMailBackup.XPListView.View == ExtendedView.List)
					{
						mnuViewList_Activate(null, EventArgs.Empty);
					}
					else if(oMailBackup.XPListView.View == ExtendedView.Details)
					{
						mnuViewDetails_Activate(null, EventArgs.Empty);
					}
				}
				else if (_currentctlnumber == (int)Views.Journal)
				{
					if(oJournal.XPListView.View == ExtendedView.LargeIcon)
					{
						mnuViewLargeIcons_Activate(null, EventArgs.Empty);
					}
					else if(oJournal.XPListView.View == ExtendedView.SmallIcon)
					{
						mnuViewSmallIcons_Activate(null, EventArgs.Empty);
					}
					else if(oJournal.XPListView.View == ExtendedView.List)
					{
						mnuViewList_Activate(null, EventArgs.Empty);
					}
					else if(oJournal.XPListView.View == ExtendedView.Details)
					{
						mnuViewDetails_Activate(null, EventArgs.Empty);
					}
				}
                else if (_currentctlnumber == (int)Views.PSTFiles)
                {
                    if (oPSTFileCtl.XPListView.View == ExtendedView.LargeIcon)
                    {
                        mnuViewLargeIcons_Activate(null, EventArgs.Empty);
                    }
                    else if (oPSTFileCtl.XPListView.View == ExtendedView.SmallIcon)
                    {
                        mnuViewSmallIcons_Activate(null, EventArgs.Empty);
                    }
                    else if (oPSTFileCtl.XPListView.View == ExtendedView.List)
                    {
                        mnuViewList_Activate(null, EventArgs.Empty);
                    }
                    else if (oPSTFileCtl.XPListView.View == ExtendedView.Details)
                    {
                        mnuViewDetails_Activate(null, EventArgs.Empty);
                    }
                }
			}
			catch(Exception exi)
			{
				// Failures here are logged at debug level only.
				_logger.Debug("CorrectViewMenu",exi);
			}
			finally
			{
				_logger.Info("CorrectViewMenu <-");
			}
		}

		/// <summary>
		/// Starts the product from the path the reader found. The cursor is reset only when Start
		/// returns normally.
		/// </summary>
		private void mnuFileComponetStart_Activate(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			OfficeApplication.Start(oOffReader.FullAppPath);
			this.Cursor = Cursors.Default;
		}

		private void mnuViewAttachment_Activate(object sender, EventArgs e)
		{
			if (OnChangeMenuItem != null)
			{
				// Handlers of this event receive a value one lower than the Views member.
				OnChangeMenuItem((byte)(Views.Attachments - 1));
			}
		}

		private void mnuViewRepair_Activate(object sender, EventArgs e)
		{
			if (OnChangeMenuItem != null)
			{
				OnChangeMenuItem((byte)(Views.Cleaning - 1));
			}
		}

		/// <summary>
		/// When no handler is subscribed, these View handlers do nothing.
		/// </summary>
		private void mnuViewAddins_Activate(object sender, EventArgs e)
		{
			if (OnChangeMenuItem != null)
			{
				OnChangeMenuItem((byte)(Views.Addins - 1));
			}
		}

		/// <summary>
		/// Also bound directly to btnViewSaveEMailKonto, which has no BuddyMenu, unlike most other
		/// toolbar buttons.
		/// </summary>
		private void mnuViewSaveEMailKonto_Activate(object sender, EventArgs e)
		{
			if (OnChangeMenuItem != null)
			{
				OnChangeMenuItem((byte)(Views.EMails - 1));
			}
		}
		/// <summary>
		/// Also bound directly to btnViewJournal, in the same way.
		/// </summary>
		private void mnuViewJournal_Activate(object sender, EventArgs e)
		{
			if (OnChangeMenuItem != null)
			{
				OnChangeMenuItem((byte)(Views.Journal - 1));
			}
		}

        private void mnuViewSignatur_Activate(object sender, EventArgs e)
        {
            if (OnChangeMenuItem != null)
            {
                OnChangeMenuItem((byte)(Views.Signature - 1));
            }
        }

        private void mnuViewPSTFiles_Activate(object sender, EventArgs e)
        {
            if (OnChangeMenuItem != null)
            {
                OnChangeMenuItem((byte)(Views.PSTFiles - 1));
            }
        }

		/// <summary>
		/// Closes the running process by the reader's file name, the same name the timer polls.
		/// </summary>
		private void btnCloseProcess_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			OfficeApplication.Close(oOffReader.FileName);
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// These four Edit handlers pass the menu's sender and arguments to the Cleaning page's
		/// button handlers. Reading oCleaning creates that page if needed.
		/// </summary>
		private void mnuEditBlockedElements_Activate(object sender, System.EventArgs e)
		{
			oCleaning.btnBlocked_Click(sender, e);
		}

		private void mnuEditSecureStandard_Activate(object sender, System.EventArgs e)
		{
			oCleaning.btnSecureStandard_Click(sender, e);
		}

		private void mnuEditRegisterNew_Activate(object sender, System.EventArgs e)
		{
			oCleaning.btnRegisterNew_Click(sender, e);
		}

		private void mnuEditRepair_Activate(object sender, System.EventArgs e)
		{
			oCleaning.btnRepair_Click(sender, e);
		}

		/// <summary>
		/// Only the Blocked and Repair items have such sync handlers. RegisterNew and Standard keep
		/// the state copied in ActivateRepairMenu.
		/// </summary>
		private void _cleaning_OnEnabledChangedBlockedElementsButton(bool Value)
		{
			mnuEditBlockedElements.Enabled = Value;
		}

		private void _cleaning_OnEnabledChangedRepairButton(bool Value)
		{
			mnuEditRepair.Enabled = Value;
		}

		/// <summary>
		/// Acts only on the four list pages. On Cleaning, Attachments or Signature it does nothing.
		/// </summary>
		private void mnuEditSelectAll_Activate(object sender, System.EventArgs e)
		{
				if (_currentctlnumber == (int)Views.Addins)
				{
					oAddins.SelectListviewItems(true);
				}
				else if (_currentctlnumber == (int)Views.EMails)
				{
					oMailBackup.SelectListviewItems(true);
				}
				else if (_currentctlnumber == (int)Views.Journal)
				{
					oJournal.SelectListviewItems(true);
				}
                else if (_currentctlnumber == (int)Views.PSTFiles)
                {
                    oPSTFileCtl.SelectListviewItems(true);
                }
		}

		/// <summary>
		/// Always targets the Addins page, creating it if it does not exist yet, whichever page is
		/// current.
		/// </summary>
		private void mnuEditDelete_Activate(object sender, EventArgs e)
		{
			oAddins.Delete();
		}

		/// <summary>
		/// Add-ins, e-mail and journal refresh through the same readers their Load uses. PST calls
		/// AppProperties.GetPSTFiles directly. Other pages do nothing.
		/// </summary>
		private void mnuViewRefresh_Activate(object sender, System.EventArgs e)
		{
			if (_currentctlnumber == (int)Views.Addins)
			{
				ReadAddins(sender, e);
			}
			else if (_currentctlnumber == (int)Views.EMails)
			{
				ReadEMailKonten(sender, e);
			}
			else if (_currentctlnumber == (int)Views.Journal)
			{
				ReadJournals(sender, e);
			}
            else if (_currentctlnumber == (int)Views.PSTFiles)
            {
                oAppProperties.GetPSTFiles(sender, e);
            }
		}

		/// <summary>
		/// Reading oMailBackup builds the backup page first if it is not there yet.
		/// </summary>
		private void mnuEditSaveSelectedEMailKonto_Activate(object sender, System.EventArgs e)
		{
			oMailBackup.BackupSelectedItem(sender, e);
		}

		/// <summary>
		/// Has no Addins branch, so deselecting does nothing on the Addins page.
		/// </summary>
		private void mnuEditUnSelect_Activate(object sender, System.EventArgs e)
		{
				if (_currentctlnumber == (int)Views.EMails)
				{
					oMailBackup.SelectListviewItems(false);
				}
				else if (_currentctlnumber == (int)Views.Journal)
				{
					oJournal.SelectListviewItems(false);
				}
                else if (_currentctlnumber == (int)Views.PSTFiles)
                {
                    oPSTFileCtl.SelectListviewItems(false);
                }
		}

		/// <summary>
		/// Reading oPSTFileCtl builds the PST page first if it is not there yet.
		/// </summary>
		private void mnuEditSaveSelectedPSTFile_Activate(object sender, EventArgs e)
		{
			oPSTFileCtl.BackupSelectedItem(sender, e);
		}

		/// <summary>
		/// NavigateEventArgs(true) reaches NavigateUp in NavigateMenu.
		/// </summary>
		private void mnuViewNavigateUp_Activate(object sender, EventArgs e)
		{
            NavigateMenu(new NavigateEventArgs(true));
		}

		private void mnuViewNavigateDown_Activate(object sender, EventArgs e)
		{
            NavigateMenu(new NavigateEventArgs(false));
		}
        #region NavigateMenu
        private void NavigateMenu(NavigateEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // Forward moves to the previous category through the plugin menu, and backward moves
            // to the next one.
            if (e.Forward)
            {
                _plugin.oMenu.NavigateUp();
            }
            else
            {
                _plugin.oMenu.NavigateDown();
            }

            this.Cursor = Cursors.Default;
        }
		#endregion NavigateMenu
		/// <summary>
		/// Opens the toolbar drop-down so that the four view-mode buttons appear.
		/// </summary>
		private void dropDownMenuItemViews_Activate(object sender, System.EventArgs e)
		{
			this.dropDownMenuItemViews.Show();
		}

		/// <summary>
		/// Sets the mode on the current list page, stores it as its int value and moves both sets
		/// of check marks. On a page without a list view only the check marks change.
		/// </summary>
		private void mnuViewLargeIcons_Activate(object sender, EventArgs e)
		{
			if (_currentctlnumber == (int)Views.Addins)
			{
				oAddins.XPListView.View = ExtendedView.LargeIcon;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"AddinsListview",
					(int)oAddins.XPListView.View);
			}
			else if (_currentctlnumber == (int)Views.EMails)
			{
				oMailBackup.XPListView.View = ExtendedView.LargeIcon;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"EMailListview",
					(int)oMailBackup.XPListView.View);
			}
			else if (_currentctlnumber == (int)Views.Journal)
			{
				oJournal.XPListView.View = ExtendedView.LargeIcon;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"JournalListview",
					(int)oJournal.XPListView.View);
			}
            else if (_currentctlnumber == (int)Views.PSTFiles)
            {
                oPSTFileCtl.XPListView.View = ExtendedView.LargeIcon;
                Settings.SetValue(
                    FormOutlook.XMLSECTION,
                    "PSTListview",
                    (int)oPSTFileCtl.XPListView.View);
            }
			// Menu and toolbar check marks are set together, so exactly one view mode is checked
			// in both places.
			mnuViewLargeIcons.Checked = true;
			mnuViewSmallIcons.Checked = false;
			mnuViewList.Checked = false;
			mnuViewDetails.Checked = false;

			btnViewLargeIcons.Checked = true;
			btnViewSmallIcons.Checked = false;
			btnViewList.Checked = false;
			btnViewDetails.Checked = false;
		}

		/// <summary>
		/// Same routing as large icons, with SmallIcon stored under the current page's key.
		/// </summary>
		private void mnuViewSmallIcons_Activate(object sender, EventArgs e)
		{
			if (_currentctlnumber == (int)Views.Addins)
			{
				oAddins.XPListView.View = ExtendedView.SmallIcon;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"AddinsListview",
					(int)oAddins.XPListView.View);
			}
			else if (_currentctlnumber == (int)Views.EMails)
			{
				oMailBackup.XPListView.View = ExtendedView.SmallIcon;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"EMailListview",
					(int)oMailBackup.XPListView.View);
			}
			else if (_currentctlnumber == (int)Views.Journal)
			{
				oJournal.XPListView.View = ExtendedView.SmallIcon;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"JournalListview",
					(int)oJournal.XPListView.View);
			}
            else if (_currentctlnumber == (int)Views.PSTFiles)
            {
                oPSTFileCtl.XPListView.View = ExtendedView.SmallIcon;
                Settings.SetValue(
                    FormOutlook.XMLSECTION,
                    "PSTListview",
                    (int)oPSTFileCtl.XPListView.View);
            }
			mnuViewLargeIcons.Checked = false;
			mnuViewSmallIcons.Checked = true;
			mnuViewList.Checked = false;
			mnuViewDetails.Checked = false;

			btnViewLargeIcons.Checked = false;
			btnViewSmallIcons.Checked = true;
			btnViewList.Checked = false;
			btnViewDetails.Checked = false;
		}

		/// <summary>
		/// Same routing, with List stored under the current page's key.
		/// </summary>
		private void mnuViewList_Activate(object sender, EventArgs e)
		{
			if (_currentctlnumber == (int)Views.Addins)
			{
				oAddins.XPListView.View = ExtendedView.List;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"AddinsListview",
					(int)oAddins.XPListView.View);
			}
			else if (_currentctlnumber == (int)Views.EMails)
			{
				oMailBackup.XPListView.View = ExtendedView.List;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"EMailListview",
					(int)oMailBackup.XPListView.View);
			}
			else if (_currentctlnumber == (int)Views.Journal)
			{
				oJournal.XPListView.View = ExtendedView.List;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"JournalListview",
					(int)oJournal.XPListView.View);
			}
            else if (_currentctlnumber == (int)Views.PSTFiles)
            {
                oPSTFileCtl.XPListView.View = ExtendedView.List;
                Settings.SetValue(
                    FormOutlook.XMLSECTION,
                    "PSTListview",
                    (int)oPSTFileCtl.XPListView.View);
            }
			mnuViewLargeIcons.Checked = false;
			mnuViewSmallIcons.Checked = false;
			mnuViewList.Checked = true;
			mnuViewDetails.Checked = false;

			btnViewLargeIcons.Checked = false;
			btnViewSmallIcons.Checked = false;
			btnViewList.Checked = true;
			btnViewDetails.Checked = false;
		}

		/// <summary>
		/// Same routing, with Details stored under the current page's key.
		/// </summary>
		private void mnuViewDetails_Activate(object sender, EventArgs e)
		{
			if (_currentctlnumber == (int)Views.Addins)
			{
				oAddins.XPListView.View = ExtendedView.Details;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"AddinsListview",
					(int)oAddins.XPListView.View);
			}
			else if (_currentctlnumber == (int)Views.EMails)
			{
				oMailBackup.XPListView.View = ExtendedView.Details;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"EMailListview",
					(int)oMailBackup.XPListView.View);
			}
			else if (_currentctlnumber == (int)Views.Journal)
			{
				oJournal.XPListView.View = ExtendedView.Details;
				Settings.SetValue(
					FormOutlook.XMLSECTION,
					"JournalListview",
					(int)oJournal.XPListView.View);
			}
            else if (_currentctlnumber == (int)Views.PSTFiles)
            {
                oPSTFileCtl.XPListView.View = ExtendedView.Details;
                Settings.SetValue(
                    FormOutlook.XMLSECTION,
                    "PSTListview",
                    (int)oPSTFileCtl.XPListView.View);
            }
			mnuViewLargeIcons.Checked = false;
			mnuViewSmallIcons.Checked = false;
			mnuViewList.Checked = false;
			mnuViewDetails.Checked = true;

			btnViewLargeIcons.Checked = false;
			btnViewSmallIcons.Checked = false;
			btnViewList.Checked = false;
			btnViewDetails.Checked = true;
		}

        private void ctxmnuSelectLock_Activate(object sender, EventArgs e)
        {
            // These handlers check the field, not the property, so a context or Edit command never
            // creates the Attachments view as a side effect.
            if (_attach != null)
            {
                oAttach.SelectUnlockItems(true);
            }
        }

        /// <summary>
        /// Bound to the item in the unlock-list context menu. Nothing happens until the Attachments
        /// page exists.
        /// </summary>
        private void ctxmnuSelectUnlock_Activate(object sender, EventArgs e)
        {
            if (_attach != null)
            {
                oAttach.SelectLockItems(true);
            }
        }

        private void mnuEditUnlockCurrent_Activate(object sender, System.EventArgs e)
        {
            if (_attach != null)
            {
                oAttach.btnUnlockCurrent_Click(sender, e);
            }
        }

		private void mnuEditUnlockAll_Activate(object sender, System.EventArgs e)
		{
            if (_attach != null)
			{
				oAttach.btnUnlockAll_Click(sender, e);
			}
		}

        private void ctxmnuEditLockCurrent_Activate(object sender, System.EventArgs e)
        {
            if (_attach != null)
            {
                oAttach.btnLockCurrent_Click(sender, e);
            }
        }

		private void ctxmnuEditLockAll_Activate(object sender, System.EventArgs e)
		{
            if (_attach != null)
			{
				oAttach.btnLockAll_Click(sender, e);
			}
		}
		#region LoadApplicationSettings
		/// <summary>
		/// This must run before any view property is first read, because every view constructor
		/// receives _isinstalled and AppProperties receives _appregsettingspath.
		/// </summary>
		private void LoadApplicationSettings()
		{
			// This result alone sets the install flag. The reader's Versionshort, FullAppName and
			// FullAppPath are used right after it.
			_isinstalled = oOffReader.ReadProductData(OfficeReader.OfficeProducts.Outlook);
			if (_isinstalled)
			{
				// For example, a Versionshort of "11.0" gives
				// Software\Microsoft\Office\11.0\Outlook.
				_appregsettingspath = @"Software\Microsoft\Office\" + oOffReader.Versionshort + @"\Outlook";
				this.Text = oOffReader.FullAppName;
				// The "$" placeholder in the localized menu text is replaced with the application
				// name.
				mnuFileComponetStart.Text = Language.GetString((int)LanguageItem.MNUFileComponentStart).Replace("$", this.Text);
				// The menu icon is the small icon read from the product's executable.
				mnuFileComponetStart.Icon = IconReader.GetFileIcon(oOffReader.FullAppPath, IconReader.IconSize.Small, false);
			}
			else
			{
				// When the client is not installed, _appregsettingspath stays null and the start
				// item is hidden.
				this.Text = Language.GetString((int)LanguageItem.STRAppNotInstalled);
				mnuFileComponetStart.Visible = false;
			}
			// The three leading spaces indent the header text. The timer builds the same prefix
			// when it rewrites the header.
			headerCtlMain.Text = "   " + this.Text;
		}
		#endregion LoadApplicationSettings

		#region ReadOutlookSecuritySettings
		/// <summary>
		/// Called from Load and from the Cleaning page's OnLoadSettings. The data arrives through
		/// OnReadSecurity into Cleaning.SetSettings.
		/// </summary>
		private void ReadSecuritySettings(object sender, EventArgs e)
		{
			if (_isinstalled)
			{
				oAppProperties.GetSecurity();
			}
		}
		#endregion ReadOutlookSecuritySettings

		#region ReadAttachments
		private void ReadAttachments(object sender, EventArgs e)
		{
			// The attachment lists arrive through the OnReadAttach event first. The Exchange
			// security value is then assigned directly on the page.
			oAppProperties.GetAttachments();
			oAttach.ExchangeSecurity = oAppProperties.GetExchangeSecurity();
		}
		#endregion ReadAttachments
		#region ReadEMailKonten
		private void ReadEMailKonten(object sender, EventArgs e)
		{
			oAppProperties.GetEMailKonten();
		}
		#endregion ReadEMailKonten
		
		private void ReadJournals(object sender, EventArgs e)
		{
			
			oAppProperties.GetJournal();
		}
		#region ReadAddins
		private void ReadAddins(object sender, EventArgs e)
		{
			if (_isinstalled)
			{
				oAppProperties.GetAddins();
			}
		}
		#endregion ReadAddins

		/// <summary>
		/// A thin pass-through so the page's add-in changes reach AppProperties.SetAddin.
		/// </summary>
		private void SetAddin(Evrefen.OffCommon.Data.Addin addi)
		{
			oAppProperties.SetAddin(addi);
		}

		/// <summary>
		/// The five flags go unchanged to AppProperties.Repair, whose result becomes the page's
		/// return value.
		/// </summary>
		private bool Repair(bool options, bool toolbars, bool savedEMail, bool olkGroin, bool factorySettings)
		{
			bool retVal = false;
			try
			{
				// Any exception is logged and the method returns false.
				retVal = oAppProperties.Repair(options, toolbars, savedEMail, olkGroin, factorySettings);
			}
			catch(Exception exa)
			{
				_logger.Error("RegisterNew", exa);
			}
			return retVal;
		}
		#region RegisterNew
		/// <summary>
		/// The reader's DisplayVersion is passed with the flag. Exceptions are logged and not
		/// rethrown.
		/// </summary>
		private void RegisterNew(bool delUserSettings)
		{
			try
			{
				oAppProperties.RegisterNew(delUserSettings, oOffReader.DisplayVersion);
			}
			catch(Exception exa)
			{
				_logger.Error("RegisterNew", exa);
			}
		}
		#endregion RegisterNew

		private void FormOutlook_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Settings must be loaded before ShowControl, because ShowControl reads oCleaning
				// for the first time and that view is built from _isinstalled.
				LoadApplicationSettings();
                ShowControl((byte)Views.Cleaning);
				if (_isinstalled)
				{
					// The timer is started only for an installed client, so the process check
					// never runs otherwise.
					this.tmrCheck4Run.Enabled = true;
					this.tmrCheck4Run.Start();
				}

				// When the menu bar is disabled, every Edit item is disabled too, so no shortcut
				// key can trigger an action.
				if (!this.menuBar1.Enabled)
				{
					// Disables each Edit item in turn, including those hidden by ShowControl.
					for (int i = 0; i < this.mnuEdit.Items.Count; i++)
					{
						this.mnuEdit.Items[i].Enabled = false;
					}
				}
                // This runs after ShowControl built the Cleaning page, so OnReadSecurity already
                // has SetSettings subscribed when GetSecurity raises it.
                ReadSecuritySettings(sender, e);
			}
			catch(Exception exg)
			{
				_logger.Error("FormOutlook_Load", exg);
			}
		}

		private void tmrCheck4Run_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// The form sets _disposed first thing in Dispose, so a tick that is already queued
				// when the form closes returns here and never touches disposed controls or the
				// reader.
				if(_disposed)
				{
					return;
				}
				// This runs every 1000 ms (the designer interval) once Load has started the timer,
				// which happens only when the client is installed.
				if(OfficeApplication.IsRuning(oOffReader.FileName))
				{
					btnCloseProcess.Visible = true;
					headerCtlMain.SuspendLayout();
					// The header text always carries the three-space prefix, so this comparison is
					// never equal and the text is set again on each running tick.
					if (!this.headerCtlMain.Text.Equals(oOffReader.FullAppName))
					{
						this.headerCtlMain.Text = "   " + oOffReader.FullAppName + Language.GetString((int)LanguageItem.STRIsRuning);
					}
					// Flipping both pictures on each tick makes them blink about once a second for
					// as long as the client runs.
					if (picIsRuning.Visible)
					{
						picIsRuning.Visible = false;
						picIsRuning2.Visible = false;
					}
					else
					{
						picIsRuning.Visible = true;
						picIsRuning2.Visible = true;
					}
					// Only views that have already been created receive the state, because the
					// IsRuning setter checks the backing fields.
					IsRuning = true;
				}
				else
				{
					btnCloseProcess.Visible = false;
					// The not-running branch also rewrites the header on every tick and hides the
					// button and both pictures.
					headerCtlMain.Text = "   " + oOffReader.FullAppName;
					picIsRuning.Visible = false;
					picIsRuning2.Visible = false;
					IsRuning = false;
				}
				headerCtlMain.ResumeLayout(true);
				// DoEvents lets the header repaint now, since the layout was suspended during this
				// tick.
				Application.DoEvents();
			}
			catch
			{
			}
		}

		#region EMails
		/// <summary>
		/// Used as the page's export handler, so its exports always pass single as false.
		/// </summary>
		private void EMailExport(EMailCollection emCol)
		{
			EMailExport(emCol, false);
		}
		/// <summary>
		/// single is passed unchanged to ExportEMailKonten. The one-argument overload passes false.
		/// </summary>
		private void EMailExport(EMailCollection emCol, bool single)
		{
			bool ret = false;
			// An empty selection shows a warning and returns before any dialog opens.
			if (emCol.Count == 0)
			{
				MessageBox.Show(
					Language.GetString((int)LanguageItem.ERREMailKeinEintrag),
					Language.GetString((int)LanguageItem.TTITLEERROR),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			// The dialog starts in the Personal folder with a localized default name, filter and
			// title, set again on each export.
			saveFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			saveFileDialog1.FileName = Language.GetString((int)LanguageItem.STREMailSaveFile);
			saveFileDialog1.Filter = Language.GetString((int)LanguageItem.STREMailSaveFilter);
			saveFileDialog1.Title = Language.GetString((int)LanguageItem.STREMailSaveTitel);
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// The success or error box depends only on the bool from ExportEMailKonten.
				// Cancelling the dialog shows nothing.
				ret = oAppProperties.ExportEMailKonten(emCol, saveFileDialog1.FileName, single);
				if (ret)
				{
					MessageBox.Show(
						Language.GetString((int)LanguageItem.ERRMailExportOk),
						Language.GetString((int)LanguageItem.TTITLEINFO),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(
						Language.GetString((int)LanguageItem.ERRMailImportExportError),
						Language.GetString((int)LanguageItem.TTITLEERROR),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}
		/// <summary>
		/// The dialog starts in the Personal folder with the e-mail filter. Any exception from the
		/// dialog or the import is logged and swallowed.
		/// </summary>
		private void EMailImport(object sender, System.EventArgs e)
		{
			bool ret = false;
			try
			{
				openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				openFileDialog1.Filter = Language.GetString((int)LanguageItem.STREMailSaveFilter);
				openFileDialog1.Title = Language.GetString((int)LanguageItem.STRChangeFilter);
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					ret = oAppProperties.ImportEMailKonten(openFileDialog1.FileName);
					if (ret)
					{
						// The account list is reloaded only after a successful import.
						ReadEMailKonten(sender, e);
					}
				}
			}
			catch(Exception exe)
			{
				_logger.Error("EMailImport", exe);
			}
		}
		#endregion EMails

		/// <summary>
		/// Asks for a target folder and exports only on OK. No message reports the outcome.
		/// </summary>
		private void SignatureExport(SignatureCollection signCol)
		{
			folderBrowserDialog1.Description = Language.GetString((int)LanguageItem.STRSelectFolder);
			folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				oAppProperties.ExportSignatures(signCol, folderBrowserDialog1.SelectedPath);
			}
		}
		private void SignatureImport(object sender, System.EventArgs e)
		{
			openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			openFileDialog1.Title = Language.GetString((int)LanguageItem.STRChangeFilter);
			// Multiselect stays true on the shared dialog after this call.
			openFileDialog1.Multiselect = true;
			openFileDialog1.Filter = Language.GetString((int)LanguageItem.STRFileFilterSignature);
			openFileDialog1.FilterIndex = 1;
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				oAppProperties.ImportSignatures (openFileDialog1.FileNames);
			}
			// Signatures are re-read even when the dialog is cancelled.
			oAppProperties.GetSignatures(sender, e);
		}

        /// <summary>
        /// The wait cursor is set before the folder dialog and reset in finally, even when the
        /// export throws.
        /// </summary>
        private void PSTFileExport(PSTFileCollection pstCol)
        {
            bool ret = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                folderBrowserDialog1.Description = Language.GetString((int)LanguageItem.STRSelectFolder);
                folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    oAppProperties.ExportPSTFiles(pstCol, folderBrowserDialog1.SelectedPath, this.Handle);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Runs as a two-step import. The first ImportPSTFiles overload takes the page's collection
        /// and the chosen files and returns the paths still to be moved. The folder overload then
        /// moves them to the target folder.
        /// </summary>
        private void PSTFileImport(PSTFileCollection pstCol)
        {
            string[] files2Move = null;
            bool ret = false;
            try
            {
                openFileDialog1.Multiselect = true;
                openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                // CheckFileExists is set here and stays on the shared dialog for later uses.
                openFileDialog1.CheckFileExists = true;
                openFileDialog1.Filter = Language.GetString((int)LanguageItem.STRFileFilterPST);
                openFileDialog1.FilterIndex = 1;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    files2Move = oAppProperties.ImportPSTFiles(pstCol, openFileDialog1.FileNames, this.Handle);
                    // If fewer paths come back than files were selected, or null comes back, an
                    // info message is shown. Any returned paths then still go on to the move step.
                    if(files2Move == null || files2Move.Length < openFileDialog1.FileNames.Length)
                    {
                        MessageBox.Show(
                            Language.GetString((int)LanguageItem.ERRPSTFileImport2),
                            Language.GetString((int)LanguageItem.TTITLEINFO),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    if(files2Move != null && files2Move.Length > 0)
                    {
                        // The target folder starts at LocalApplicationData\Microsoft\Outlook.
                        // Cancelling that dialog skips the move and leaves the first import's
                        // result as it is.
                        folderBrowserDialog1.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Microsoft\Outlook";
                        folderBrowserDialog1.Description = Language.GetString((int)LanguageItem.STRSelectTargetFolder);
                        folderBrowserDialog1.ShowNewFolderButton = true;
                        if (DialogResult.Cancel == folderBrowserDialog1.ShowDialog())
                        {
                            return;
                        }
                        // A success message follows a true result. A false result shows nothing.
                        ret = oAppProperties.ImportPSTFiles(folderBrowserDialog1.SelectedPath, files2Move, this.Handle);
                        if (ret)
                        {
                            MessageBox.Show(
                                Language.GetString((int)LanguageItem.ERRPSTFileImport3),
                                Language.GetString((int)LanguageItem.TTITLEINFO),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                        
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
		#endregion
	}
}
