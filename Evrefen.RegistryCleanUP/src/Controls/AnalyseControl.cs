using System;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Registry;
using Evrefen.Registry.Data;
using Evrefen.RegistryCleanUP.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.RegistryCleanUP.Controls
{
    /// <summary>
    /// Registry analysis by category: the category list, one start button that runs the scan and
    /// then cleans the errors found (after a backup), and the error list.
    /// </summary>
    public class AnalyseControl : BaseUserControl
    {
        private RegScan _regScan;
        private RegKeyExList _regKeyExList;
        private StartButtonMode _startButtonMode;

        private Caption cptAnalysis;
        private Panel pnlAction;
        private GlassButton btnStart;
        private GlassButton btnScanExceptions;
        private Label lblStatus;
        private ProgressBar pgbProgress;
        private AnalyseCategoriesControl ctlCategories;
        private ErrorListControl ctlErrorList;
        private Splitter splitter;

        public event EventHandler EditScanExceptions;
        public event EventHandler<RegKeyExListEventArgs> ShowAnalysisResult;
        public event EventHandler AnalysisStarted;
        public event EventHandler AnalysisFinish;

        public AnalyseControl()
        {
            InitializeComponent();
            CanConfigureAnalysisExceptions = true;
            CanShowAnalysisResult = true;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            // Applies the current scheme once at creation; the handler ignores its arguments, so
            // nulls are fine here.
            ThemeManager_SchemeChanged(null, null);
        }

        public AnalyseControl(Frame frame)
            : this()
        {
            // With a null frame the lists are not initialized and the start button keeps its
            // designer text.
            if (frame == null)
            {
                Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", GetType().Name);
                return;
            }
            Frame = frame;
            Frame.CultureChanged += SetDefaultTexts;
            ctlErrorList.Initialize(frame);
            ctlCategories.Initialize(Category.GetCategories());
            SetStartButtonMode(StartButtonMode.Analysis);
        }

        #region Properties

        public bool CanConfigureAnalysisExceptions
        {
            get { return btnScanExceptions.Visible; }
            set { btnScanExceptions.Visible = value; }
        }

        public bool CanShowAnalysisResult { get; set; }

        /// <summary>
        /// Errors of the last analysis that are not cleaned yet.
        /// </summary>
        public RegKeyExList RegKeyExList
        {
            get { return _regKeyExList; }
            set { _regKeyExList = value; }
        }

        public StartButtonMode StartButtonMode
        {
            get { return _startButtonMode; }
        }

        /// <summary>
        /// Created on first use; the field is kept until Dispose, so the scan handlers are attached
        /// only once.
        /// </summary>
        private RegScan RegScan
        {
            get
            {
                if (_regScan == null)
                {
                    _regScan = new RegScan();
                    _regScan.CurrentScanCategory += RegScan_CurrentScanCategory;
                    _regScan.FoundCategoryErrors += RegScan_FoundCategoryErrors;
                    _regScan.ScanIsDone += RegScan_ScanIsDone;
                    _regScan.RegistryAnalyseException += RegScan_RegistryAnalyseException;
                }
                return _regScan;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the analysis of the checked categories; the result arrives in AnalysisFinish.
        /// </summary>
        public void StartAnalysis()
        {
            // A second start while a scan runs is ignored.
            if (RegScan.IsRunning)
            {
                return;
            }
            ctlCategories.Reset();
            ctlErrorList.Clear();
            // Drops the previous result so no stale errors are cleaned or counted before
            // ScanIsDone sets the new list.
            _regKeyExList = null;
            SetStartButtonMode(StartButtonMode.AnalysisIsRunning);
            OnAnalysisStarted(EventArgs.Empty);
            // The selected categories are copied into a new list, so later changes to the
            // selection do not reach the running scan.
            RegScan.Start(new System.Collections.Generic.List<Category>(ctlCategories.SelectedCategories), Frame.UserSettings.CultureInfo, Frame.ScanExceptionList);
        }

        public void StopAnalysis()
        {
            if (_regScan != null && _regScan.IsRunning)
            {
                // The mode is set to Cancelled before stopping, so a ScanIsDone that still arrives
                // keeps the cancelled status.
                SetStartButtonMode(StartButtonMode.Cancelled);
                _regScan.Stop();
            }
        }

        /// <summary>
        /// Backs the entries up into a new file of the backup folder, then deletes them.
        /// </summary>
        public RegistryClearStatus ClearRegistryErrors(RegKeyExList regKeyExList)
        {
            // A null or empty list returns before any backup file is created.
            if (regKeyExList == null || regKeyExList.Count == 0)
            {
                return RegistryClearStatus.NoKeyRemoved;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                // Nothing is deleted unless the backup succeeded first.
                if (!RegScan.BackupErrors(regKeyExList, Frame.CreateRegistryBackupFile(BackupTypes.XmlFormat), BackupTypes.XmlFormat))
                {
                    return RegistryClearStatus.NoKeyRemoved;
                }
                int deleted = RegScan.DeleteErrors(regKeyExList);
                if (deleted == 0)
                {
                    return RegistryClearStatus.NoKeyRemoved;
                }
                // Removes the cleaned entries from the kept result, so only uncleaned errors stay
                // listed; the cleaned list may be just the selected part of it.
                if (_regKeyExList != null)
                {
                    foreach (RegKeyEx regKeyEx in regKeyExList)
                    {
                        _regKeyExList.Remove(regKeyEx);
                    }
                }
                // E.g. 10 entries with 10 deleted gives CompleteRemoved, with 7 deleted
                // PartitionRemoved.
                return deleted == regKeyExList.Count ? RegistryClearStatus.CompleteRemoved : RegistryClearStatus.PartitionRemoved;
            }
            finally
            {
                // Restores the cursor on every return path and when an exception passes through.
                Cursor = Cursors.Default;
            }
        }

        public void RegistryErrorsCleared()
        {
            SetStartButtonMode(StartButtonMode.Cleared);
            // Shows what is left of the last result; without one the list is shown empty.
            ctlErrorList.Add(_regKeyExList ?? new RegKeyExList());
        }

        public void DiscardRegistryErrors()
        {
            _regKeyExList = null;
            ctlErrorList.Clear();
            ctlCategories.Reset();
            SetStartButtonMode(StartButtonMode.Analysis);
        }

        protected virtual void OnAnalysisStarted(EventArgs e)
        {
            if (AnalysisStarted != null)
            {
                AnalysisStarted(this, e);
            }
        }

        protected virtual void OnAnalysisFinish(EventArgs e)
        {
            if (AnalysisFinish != null)
            {
                AnalysisFinish(this, e);
            }
        }

        protected virtual void OnShowAnalysisResult(RegKeyExListEventArgs e)
        {
            if (ShowAnalysisResult != null)
            {
                ShowAnalysisResult(this, e);
            }
        }

        protected virtual void OnEditScanExceptions(EventArgs e)
        {
            if (EditScanExceptions != null)
            {
                EditScanExceptions(this, e);
            }
        }

        private void SetStartButtonMode(StartButtonMode mode)
        {
            _startButtonMode = mode;
            // The progress bar shows, and the category list is locked, only while a scan runs.
            pgbProgress.Visible = mode == StartButtonMode.AnalysisIsRunning;
            ctlCategories.Enabled = mode != StartButtonMode.AnalysisIsRunning;
            switch (mode)
            {
                case StartButtonMode.AnalysisIsRunning:
                    btnStart.Text = strings.AnalysisStop;
                    lblStatus.Text = strings.AnalysisIsRunning;
                    break;
                case StartButtonMode.Clear:
                    btnStart.Text = strings.AnalysisClean;
                    lblStatus.Text = string.Format(strings.AnalysisErrorsFound, _regKeyExList == null ? 0 : _regKeyExList.Count);
                    break;
                case StartButtonMode.Cleared:
                    btnStart.Text = strings.AnalysisStart;
                    lblStatus.Text = strings.AnalysisCleared;
                    break;
                case StartButtonMode.Cancelled:
                    btnStart.Text = strings.AnalysisStart;
                    lblStatus.Text = strings.AnalysisCancelled;
                    break;
                default:
                    btnStart.Text = strings.AnalysisStart;
                    lblStatus.Text = string.Empty;
                    break;
            }
        }

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptAnalysis.Text = strings.Analysis;
            btnScanExceptions.Text = strings.RegistryAnalysisExceptions;
            // Reapplying the current mode reloads the button and status texts in the new culture.
            SetStartButtonMode(_startButtonMode);
            ctlCategories.RefreshListText(Category.GetCategories());
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            pnlAction.BackColor = BackColor;
        }

        #endregion

        #region Event handlers

        private void btnStart_Click(object sender, EventArgs e)
        {
            // The one button stops a running scan, cleans in Clear mode, and starts a new analysis
            // in every other mode.
            switch (_startButtonMode)
            {
                case StartButtonMode.AnalysisIsRunning:
                    StopAnalysis();
                    break;
                case StartButtonMode.Clear:
                    // The mode changes only if at least one key was removed; otherwise it stays
                    // Clear so cleaning can be retried.
                    if (ClearRegistryErrors(ctlErrorList.GetSelectedRegKeyExList()) != RegistryClearStatus.NoKeyRemoved)
                    {
                        RegistryErrorsCleared();
                    }
                    break;
                default:
                    StartAnalysis();
                    break;
            }
        }

        private void btnScanExceptions_Click(object sender, EventArgs e)
        {
            OnEditScanExceptions(e);
        }

        private void ctlErrorList_ItemToExcetionList(object sender, EventArgs<RegKeyEx> e)
        {
            if (e == null || e.Value == null)
            {
                return;
            }
            // The exception list is saved at once after each added entry.
            Frame.ScanExceptionList.Add(e.Value);
            Frame.SaveScanExceptionList();
        }

        private void RegScan_CurrentScanCategory(object sender, CategoryEventArgs e)
        {
            // Scan events can be raised off the UI thread; BeginInvoke reposts them to the UI
            // thread without blocking the scan.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CategoryEventArgs>(RegScan_CurrentScanCategory), sender, e);
                return;
            }
            ctlCategories.CurrentScanCategory(e);
        }

        private void RegScan_FoundCategoryErrors(object sender, CategoryErrorEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CategoryErrorEventArgs>(RegScan_FoundCategoryErrors), sender, e);
                return;
            }
            ctlCategories.AddErrorCount(e);
        }

        private void RegScan_ScanIsDone(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(RegScan_ScanIsDone), sender, e);
                return;
            }
            // A missing result becomes an empty list, so the Count checks below need no null test.
            _regKeyExList = RegScan.RegKeyExList ?? new RegKeyExList();
            ctlErrorList.Add(_regKeyExList);
            // After a stop the Cancelled status stays; the partial result is still listed.
            if (_startButtonMode != StartButtonMode.Cancelled)
            {
                SetStartButtonMode(_regKeyExList.Count > 0 ? StartButtonMode.Clear : StartButtonMode.Cleared);
            }
            // AnalysisFinish is always raised before ShowAnalysisResult, which follows only when
            // allowed and at least one error was found.
            OnAnalysisFinish(EventArgs.Empty);
            if (CanShowAnalysisResult && _regKeyExList.Count > 0)
            {
                OnShowAnalysisResult(new RegKeyExListEventArgs(_regKeyExList));
            }
        }

        private void RegScan_RegistryAnalyseException(object sender, RegistryExceptionEventArgs e)
        {
            Trace.WriteLine(null, TraceLevel.Info, e.RegistryException);
        }

        protected override void Dispose(bool disposing)
        {
            // The scan is stopped before it is disposed; on finalizer calls it is left alone.
            if (disposing && _regScan != null)
            {
                _regScan.Stop();
                _regScan.Dispose();
                _regScan = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Docked controls are laid out from the last added to the first, so caption and action
        /// panel take the top, categories the left, and the error list, added first, fills the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            cptAnalysis = new Caption();
            pnlAction = new Panel();
            btnStart = new GlassButton();
            btnScanExceptions = new GlassButton();
            lblStatus = new Label();
            pgbProgress = new ProgressBar();
            ctlCategories = new AnalyseCategoriesControl();
            ctlErrorList = new ErrorListControl();
            splitter = new Splitter();
            SuspendLayout();

            cptAnalysis.Dock = DockStyle.Top;
            cptAnalysis.Height = 24;
            cptAnalysis.Name = "cptAnalysis";
            cptAnalysis.Text = "Registry analysis";

            pnlAction.Dock = DockStyle.Top;
            pnlAction.Height = 40;
            pnlAction.Name = "pnlAction";
            pnlAction.Controls.Add(btnStart);
            pnlAction.Controls.Add(btnScanExceptions);
            pnlAction.Controls.Add(lblStatus);
            pnlAction.Controls.Add(pgbProgress);

            btnStart.Location = new System.Drawing.Point(6, 6);
            btnStart.Size = new System.Drawing.Size(130, 28);
            btnStart.Name = "btnStart";
            btnStart.Text = "Start analysis";
            btnStart.Click += btnStart_Click;

            btnScanExceptions.Location = new System.Drawing.Point(142, 6);
            btnScanExceptions.Size = new System.Drawing.Size(130, 28);
            btnScanExceptions.Name = "btnScanExceptions";
            btnScanExceptions.Text = "Scan exceptions";
            btnScanExceptions.Click += btnScanExceptions_Click;

            lblStatus.Location = new System.Drawing.Point(280, 12);
            lblStatus.AutoSize = true;
            lblStatus.Name = "lblStatus";

            pgbProgress.Location = new System.Drawing.Point(480, 10);
            pgbProgress.Size = new System.Drawing.Size(150, 18);
            pgbProgress.Style = ProgressBarStyle.Marquee;
            pgbProgress.Name = "pgbProgress";
            pgbProgress.Visible = false;

            ctlCategories.Dock = DockStyle.Left;
            ctlCategories.Width = 260;
            ctlCategories.Name = "ctlCategories";

            splitter.Dock = DockStyle.Left;
            splitter.Name = "splitter";

            ctlErrorList.Dock = DockStyle.Fill;
            ctlErrorList.Name = "ctlErrorList";
            ctlErrorList.ItemToExcetionList += ctlErrorList_ItemToExcetionList;

            Controls.Add(ctlErrorList);
            Controls.Add(splitter);
            Controls.Add(ctlCategories);
            Controls.Add(pnlAction);
            Controls.Add(cptAnalysis);
            Name = "AnalyseControl";
            Size = new System.Drawing.Size(791, 564);
            ResumeLayout(false);
        }
    }
}
