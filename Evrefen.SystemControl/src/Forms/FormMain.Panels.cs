/*
 * Builds the main window's panels, dialogs and shared Frame lazily and caches each one in a
 * backing field. On the first read, each control property constructs its object with the single
 * Frame instance, docks it to fill its host and connects its events to handlers in other parts of
 * FormMain; later reads return the cached object. A few properties have setters where assigning
 * null closes or disposes the current object, so the next read builds a fresh one. The two Outlook
 * wizards clear their own fields when closed. The constructor reads Frame first, so every later
 * control gets the already created instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Evrefen.Common;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.Ribbon;
using Evrefen.FileSystem;
using Evrefen.Office;
using Evrefen.RAMDefrag;
using Evrefen.Registry;
using Evrefen.SysBackup;
using Evrefen.SystemControl.Controls;
using Evrefen.SystemControl.Webservice;
using Evrefen.Tweak;
using Timer = System.Windows.Forms.Timer;

namespace Evrefen.SystemControl.Forms
{
  public partial class FormMain : FormGlass
  {
    #region Frame

    /// <summary>
    /// Frame is created on the first read with this form passed in, and all panel getters below
    /// pass this same instance on. Reading any of them therefore creates Frame first if needed.
    /// </summary>
    public Frame Frame
    {
      get
      {
        // The event subscriptions happen only inside this branch, so each handler is attached once
        // no matter how often Frame is read.
        if (_frame == null)
        {
          _frame = new Frame(this);
          // SetDefaultTexts is attached to CultureChanged, so the form's texts are refreshed
          // whenever the culture changes.
          _frame.CultureChanged += SetDefaultTexts;
          _frame.UpdateAvailable += Frame_UpdateAvailable;
        }
        return _frame;
      }
    }
    #endregion

    #region StartButtonForm

    /// <summary>
    /// The menu is placed 38 pixels below the top-left corner of btnStart, in screen coordinates.
    /// That position is worked out only when the form is built, so the cached menu keeps its first
    /// location until the property is set to null and read again.
    /// </summary>
    private FormStartMenu StartButtonForm
    {
      get
      {
        if (_startButtonForm == null)
        {
          _startButtonForm = new FormStartMenu();
          _startButtonForm.Location = btnStart.PointToScreen(new Point(0, 38));
          _startButtonForm.Exit += Exit;
          _startButtonForm.OpenOneClickOptimizer += StartButtonForm_OpenOneClickOptimizer;
          _startButtonForm.OpenObserver += StartButtonForm_OpenObserver;
          _startButtonForm.OpenOfficeRepairWizard += StartButtonForm_OpenOfficeRepairWizard;
          _startButtonForm.OpenOutlookExport += StartButtonForm_OpenOutlookExport;
          _startButtonForm.OpenOutlookImport += StartButtonForm_OpenOutlookImport;
          // The menu's FormClosing runs the same handler as clicking the start button.
          _startButtonForm.FormClosing += btnStart_Click;
          _startButtonForm.HideMenu += StartButtonForm_HideMenu;
        }
        return _startButtonForm;
      }
      // Assigning null closes the live menu and drops the reference, so the next read rebuilds it
      // with a new position and new subscriptions. Assigning a non-null value replaces the field
      // without closing the previous form.
      set
      {
        if (value == null && _startButtonForm != null)
        {
          _startButtonForm.Close();
        }
        _startButtonForm = value;
      }
    }
    #endregion
    #region RescueForm

    /// <summary>
    /// The rescue form follows the same create-on-read and close-on-null pattern as the start menu.
    /// Its Open, Restore and FormClosing events go to the rescue handlers.
    /// </summary>
    private FormRescue RescueForm
    {
      get
      {
        if (_rescueForm == null)
        {
          _rescueForm = new FormRescue();
          _rescueForm.Open += RescueForm_Open;

          _rescueForm.Restore += RescueForm_Restore;

          _rescueForm.FormClosing += RescueForm_Closing;
        }
        return _rescueForm;
      }
      // Setting null closes the current rescue form first, so a later read yields a new, freshly
      // wired instance.
      set
      {
        if (value == null && _rescueForm != null)
        {
          _rescueForm.Close();
        }
        _rescueForm = value;
      }
    }
    #endregion
    #region AboutForm

    /// <summary>
    /// The getter has no setter and nothing here clears the field, so the same about box is
    /// returned on every read after the first.
    /// </summary>
    private FormAboutBox AboutForm
    {
      get
      {
        if (_aboutForm == null)
        {
          _aboutForm = new FormAboutBox();
          // The X offset works out to 30 minus the form's width. For example, a form 400 pixels
          // wide starts 370 pixels left of rbiAbout, so its right edge lands 30 pixels right of
          // the item's left edge.
          _aboutForm.Location = rbiAbout.PointToScreen(new Point(_aboutForm.Width - 2 * (_aboutForm.Width - 15), 0));
          // Closing the about box runs the same handler as clicking rbiAbout.
          _aboutForm.FormClosed += rbiAbout_Click;
        }
        return _aboutForm;
      }
    }
    #endregion

    #region UpdateControl

    /// <summary>
    /// Like most panels below, this is built on demand with the shared Frame and filled into its
    /// host. No events are wired.
    /// </summary>
    private UpdateControl UpdateControl
    {
      get
      {
        if (_updateControl == null)
        {
          _updateControl = new UpdateControl(Frame);
          _updateControl.Dock = DockStyle.Fill;
        }
        return _updateControl;
      }
    }
    #endregion
    #region DefragControl

    /// <summary>
    /// The defrag start and finish events reuse the analysis handlers, so both operations trigger
    /// the same reaction in the main form.
    /// </summary>
    private DefragControl DefragControl
    {
      get
      {
        if (_defragControl == null)
        {
          _defragControl = new DefragControl(Frame);
          _defragControl.Dock = DockStyle.Fill;
          _defragControl.DefragStarted += AnalyseControl_AnalysisStarted;
          _defragControl.DefragFinish += AnalyseControl_AnalysisFinish;
        }
        return _defragControl;
      }
    }
    #endregion
    #region AnalyseControl

    /// <summary>
    /// The analysis panel connects four events. Two of them, edit scan exceptions and show result,
    /// lead to other panels, and two report the start and end of the analysis.
    /// </summary>
    private AnalyseControl AnalyseControl
    {
      get
      {
        if (_analyseControl == null)
        {
          _analyseControl = new AnalyseControl(Frame);
          _analyseControl.Dock = DockStyle.Fill;
          _analyseControl.EditScanExceptions += AnalyseControl_EditScanExceptions;
          _analyseControl.ShowAnalysisResult += AnalyseControl_ShowAnalysisResult;
          _analyseControl.AnalysisStarted += AnalyseControl_AnalysisStarted;
          _analyseControl.AnalysisFinish += AnalyseControl_AnalysisFinish;
        }
        return _analyseControl;
      }
    }
    #endregion
    #region ScanExceptionControl

    /// <summary>
    /// Back and SaveChanges are the exits from the scan-exception panel, handled by the main form.
    /// </summary>
    private ScanExceptionControl ScanExceptionControl
    {
      get
      {
        if (_scanExceptionControl == null)
        {
          _scanExceptionControl = new ScanExceptionControl(Frame);
          _scanExceptionControl.Dock = DockStyle.Fill;
          _scanExceptionControl.Back += ScanExceptionControl_Back;
          _scanExceptionControl.SaveChanges += ScanExceptionControl_SaveChanges;
        }
        return _scanExceptionControl;
      }
    }
    #endregion
    #region RescueControl

    /// <summary>
    /// The rescue error list reports Back, Cleaning and DiscardErrors to the main form.
    /// </summary>
    private RescueErrorListControl RescueControl
    {
      get
      {
        if (_rescueControl == null)
        {
          _rescueControl = new RescueErrorListControl(Frame);
          _rescueControl.Dock = DockStyle.Fill;
          _rescueControl.Back += RescueControl_Back;
          _rescueControl.Cleaning += RescueControl_Cleaning;
          _rescueControl.DiscardErrors += RescueControl_DiscardErrors;
        }
        return _rescueControl;
      }
    }
    #endregion

    private OfficeWizardControl OfficeWizardControl
    {
      get
      {
        if (_officeWizardControl == null)
        {
          _officeWizardControl = new OfficeWizardControl(Frame);
          _officeWizardControl.Dock = DockStyle.Fill;
        }
        return _officeWizardControl;
      }
    }

    #region AutostartControl

    private AutostartControl AutostartControl
    {
      get
      {
        if (_autostartControl == null)
        {
          _autostartControl = new AutostartControl(Frame);
          _autostartControl.Dock = DockStyle.Fill;
        }
        return _autostartControl;
      }
    }
    #endregion
    #region EditControl

    private RegistryEditControl EditControl
    {
      get
      {
        if (_editControl == null)
        {
          _editControl = new RegistryEditControl(Frame);
          _editControl.Dock = DockStyle.Fill;
        }
        return _editControl;
      }
    }
    #endregion
    #region LicControl

    /// <summary>
    /// Licensed fires from the license panel and is handled by LicControl_Licensed.
    /// </summary>
    private LicenseControl LicControl
    {
      get
      {
        if (_licControl == null)
        {
          _licControl = new LicenseControl(Frame);
          _licControl.Dock = DockStyle.Fill;
          _licControl.Licensed += LicControl_Licensed;
        }
        return _licControl;
      }
      // Because this is a control and not a top-level form, clearing it disposes the control
      // instead of closing it. The next read creates a new one and subscribes to Licensed again.
      set
      {
        if (value == null && _licControl != null)
        {
          _licControl.Dispose();
        }
        _licControl = value;
      }
    }
    #endregion
    #region SchedulerControl

    /// <summary>
    /// The scheduler has the same dispose-on-null setter as the license panel. A non-null
    /// assignment replaces the field without disposing the old control.
    /// </summary>
    private SchedulerControl SchedulerControl
    {
      get
      {
        if (_schedulerControl == null)
        {
          _schedulerControl = new SchedulerControl(Frame);
          _schedulerControl.Dock = DockStyle.Fill;
        }
        return _schedulerControl;
      }
      set
      {
        // The order of the checks differs from the license setter, but the effect is the same:
        // dispose only when clearing an existing control.
        if (_schedulerControl != null && value == null)
        {
          _schedulerControl.Dispose();
        }
        _schedulerControl = value;
      }
    }
    #endregion

    /// <summary>
    /// The Office application panels from here onward are plain lazy controls with no wired events,
    /// except Outlook.
    /// </summary>
    private OfficeControl OfficeControl
    {
      get
      {
        if (_officeControl == null)
        {
          _officeControl = new OfficeControl(Frame);
          _officeControl.Dock = DockStyle.Fill;
        }
        return _officeControl;
      }
    }

    private AccessControl AccessControl
    {
      get
      {
        if (_accessControl == null)
        {
          _accessControl = new AccessControl(Frame);
          _accessControl.Dock = DockStyle.Fill;
        }
        return _accessControl;
      }
    }

    private ExcelControl ExcelControl
    {
      get
      {
        if (_excelControl == null)
        {
          _excelControl = new ExcelControl(Frame);
          _excelControl.Dock = DockStyle.Fill;
        }
        return _excelControl;
      }
    }
    private PowerpointControl PowerpointControl
    {
      get
      {
        if (_powerpointControl == null)
        {
          _powerpointControl = new PowerpointControl(Frame);
          _powerpointControl.Dock = DockStyle.Fill;
        }
        return _powerpointControl;
      }
    }
    private WordControl WordControl
    {
      get
      {
        if (_wordControl == null)
        {
          _wordControl = new WordControl(Frame);
          _wordControl.Dock = DockStyle.Fill;
        }
        return _wordControl;
      }
    }
    #region OutlookControl

    /// <summary>
    /// Outlook is the only Office panel with events. EnabledMenus goes to a handler named for
    /// OfficeControl, and the two settings-change events each have their own handler.
    /// </summary>
    private OutlookControl OutlookControl
    {
      get
      {
        if (_outlookControl == null)
        {
          _outlookControl = new OutlookControl(Frame);
          _outlookControl.Dock = DockStyle.Fill;
          _outlookControl.EnabledMenus += OfficeControl_EnabledMenus;
          _outlookControl.MinToTray_Changed += OutlookControl_MinToTray_Changed;
          _outlookControl.DisableSearchDownloadPrompt_Changed += OutlookControl_DisableSearchDownloadPrompt_Changed;
        }
        return _outlookControl;
      }
    }
    #endregion
    private ProjectControl ProjectControl
    {
      get
      {
        if (_projectControl == null)
        {
          _projectControl = new ProjectControl(Frame);
          _projectControl.Dock = DockStyle.Fill;
        }
        return _projectControl;
      }
    }
    private OneNoteControl OneNoteControl
    {
      get
      {
        if (_oneNoteControl == null)
        {
          _oneNoteControl = new OneNoteControl(Frame);
          _oneNoteControl.Dock = DockStyle.Fill;
        }
        return _oneNoteControl;
      }
    }
    private InfopathControl InfopathControl
    {
      get
      {
        if (_infopathControl == null)
        {
          _infopathControl = new InfopathControl(Frame);
          _infopathControl.Dock = DockStyle.Fill;
        }
        return _infopathControl;
      }
    }
    private PublisherControl PublisherControl
    {
      get
      {
        if (_publisherControl == null)
        {
          _publisherControl = new PublisherControl(Frame);
          _publisherControl.Dock = DockStyle.Fill;
        }
        return _publisherControl;
      }
    }

    private FrontpageControl FrontpageControl
    {
      get
      {
        if (_frontpageControl == null)
        {
          _frontpageControl = new FrontpageControl(Frame);
          _frontpageControl.Dock = DockStyle.Fill;
        }
        return _frontpageControl;
      }
    }
    private VisioControl VisioControl
    {
      get
      {
        if (_visioControl == null)
        {
          _visioControl = new VisioControl(Frame);
          _visioControl.Dock = DockStyle.Fill;
        }
        return _visioControl;
      }
    }

    #region MemoryDefragControl

    private RAMDefragControl MemoryDefragControl
    {
      get
      {
        if (_memoryDefragControl == null)
        {
          _memoryDefragControl = new RAMDefragControl(Frame);
          _memoryDefragControl.Dock = DockStyle.Fill;
        }
        return _memoryDefragControl;
      }
    }
    #endregion
    #region OutlookBackupWizard

    /// <summary>
    /// A closed backup wizard is never returned again, because FormClosed clears the field. Each
    /// later read builds a new wizard.
    /// </summary>
    private FormOutlookBackupWizard OutlookBackupWizard
    {
      get
      {
        if (_outlookBackupWizard == null)
        {
          _outlookBackupWizard = new FormOutlookBackupWizard();
          _outlookBackupWizard.FormClosed += OutlookBackupWizard_FormClosed;
        }
        return _outlookBackupWizard;
      }
    }

    /// <summary>
    /// Clearing the field here is what lets the getter create a new wizard next time.
    /// </summary>
    private void OutlookBackupWizard_FormClosed(object sender, FormClosedEventArgs e)
    {
      _outlookBackupWizard = null;
    }
    #endregion
    #region OutlookRestoreWizard

    /// <summary>
    /// This follows the same pattern as the backup wizard. Its FormClosed handler, further down,
    /// resets the field.
    /// </summary>
    private FormOutlookRestoreWizard OutlookRestoreWizard
    {
      get
      {
        if (_outlookRestoreWizard == null)
        {
          _outlookRestoreWizard = new FormOutlookRestoreWizard();
          _outlookRestoreWizard.FormClosed += OutlookRestoreWizard_FormClosed;
        }
        return _outlookRestoreWizard;
      }
    }
    #endregion

    #region WindowsToolsControl

    private WindowsToolsControl WindowsToolsControl
    {
      get
      {
        if (_windowsToolsControl == null)
        {
          _windowsToolsControl = new WindowsToolsControl(Frame);
          _windowsToolsControl.Dock = DockStyle.Fill;
        }
        return _windowsToolsControl;
      }
    }
    /// <summary>
    /// This resets the restore wizard field, so the next read of OutlookRestoreWizard builds a new
    /// form.
    /// </summary>
    private void OutlookRestoreWizard_FormClosed(object sender, FormClosedEventArgs e)
    {
      _outlookRestoreWizard = null;
    }
    #endregion

    #region HDDAnalysisControl

    private HDDAnalysisControl HDDAnalysisControl
    {
      get
      {
        if (_hddAnalysisControl == null)
        {
          _hddAnalysisControl = new HDDAnalysisControl(Frame);
          _hddAnalysisControl.Dock = DockStyle.Fill;
        }
        return _hddAnalysisControl;
      }
    }
    #endregion

    #region HDDAutoClearingControl

    private HDDAutoClearingControl HDDAutoClearingControl
    {
      get
      {
        if (_hddAutoClearingControl == null)
        {
          _hddAutoClearingControl = new HDDAutoClearingControl(Frame);
          _hddAutoClearingControl.Dock = DockStyle.Fill;
        }
        return _hddAutoClearingControl;
      }
    }
    #endregion

    #region ControlPanelControl

    private ControlPanelControl ControlPanelControl
    {
      get
      {
        if (_controlPanelControl == null)
        {
          _controlPanelControl = new ControlPanelControl(Frame);
          _controlPanelControl.Dock = DockStyle.Fill;
        }
        return _controlPanelControl;
      }
    }
    #endregion
    #region IExplorerControl

    private IExplorerControl IExplorerControl
    {
      get
      {
        if (_iExplorerControl == null)
        {
          _iExplorerControl = new IExplorerControl(Frame);
          _iExplorerControl.Dock = DockStyle.Fill;
        }
        return _iExplorerControl;
      }
    }
    #endregion
    #region FirefoxControl

    private FirefoxControl FirefoxControl
    {
      get
      {
        if (_firefoxControl == null)
        {
          _firefoxControl = new FirefoxControl(Frame);
          _firefoxControl.Dock = DockStyle.Fill;
        }
        return _firefoxControl;
      }
    }
    #endregion

    private BackupMainControl BackupMainControl
    {
      get
      {
        if (_backupMainControl == null)
        {
          _backupMainControl = new BackupMainControl(Frame);
          _backupMainControl.Dock = DockStyle.Fill;
        }
        return _backupMainControl;
      }
    }
    #region DefragWMIControl

    /// <summary>
    /// Unlike most panel properties here, this one is public. It is still created lazily and shares
    /// Frame.
    /// </summary>
    public DefragWMIControl DefragWMIControl
    {
      get
      {
        if (_defragWMIControl == null)
        {
          _defragWMIControl = new DefragWMIControl(Frame);
          _defragWMIControl.Dock = DockStyle.Fill;
        }
        return _defragWMIControl;
      }
    }
    #endregion
    /// <summary>
    /// Setup runs in a fixed order: splash, designer components, menu tags, theme, then texts.
    /// </summary>
    public FormMain()
    {
      try
      {
        // Reading Frame here creates it before InitializeComponent, and the splash is started
        // before the designer setup runs.
        FormSplash.StartSplash(Frame, Color.Transparent);
        InitializeComponent();

        // The color scheme values and the language codes are stored in the menu items' Tag
        // properties, so the choice behind each item can be read back from the item itself.
        mnuColorSchemeBlack.Tag = ColorScheme.Black;
        mnuColorSchemeBlue.Tag = ColorScheme.Blue;
        mnuColorSchemeOrange.Tag = ColorScheme.Orange;
        mnuLanguagesEnglish.Tag = "en";
        mnuLanguagesGerman.Tag = "de";

        // The user's stored scheme is applied before HeaderTextColor is read. The label therefore
        // takes its color from the chosen scheme.
        ThemeManager.ColorScheme = Frame.UserSettings.ColorScheme;
        lblOptions.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

        // The window starts fully transparent.
        Opacity = 0;

        // This is the same method that is attached to CultureChanged. It is called directly with
        // null sender and arguments to fill in the initial texts.
        SetDefaultTexts(null, null);
      }
      catch (Exception e)
      {
        // Any exception during construction is logged at error level and not rethrown. The form
        // object still exists but may be only partly set up.
        Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, e);
      }
    }
  }
}
