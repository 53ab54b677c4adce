namespace Evrefen.SystemControl.Controls
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    using Evrefen.Common;
    using Evrefen.Common.RegistryLib;
    using Evrefen.Registry;
    using Evrefen.Registry.Data;
    using Evrefen.SystemControl.Resources;

    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// Registry analysis (start view of the program): scans the chosen categories with RegScan, shows the
    /// error count per category and hands the found entries to the error list; cleaning writes a rescue file
    /// first and then deletes the entries.
    /// </summary>
    public class AnalyseControl : BaseControl
    {
        private RegScan _regScan;
        private RegKeyExList _regKeyExList;

        private Label lblHeader;
        private Label lblStatus;
        private AnalyseCategoriesControl analyseCategoriesControl;
        private Button btnStartAnalysis;
        private Button btnShowResult;
        private Button btnEditScanExceptions;

        public event EventHandler AnalysisStarted;
        public event EventHandler AnalysisFinish;
        public event EventHandler EditScanExceptions;
        public event EventHandler<RegKeyExListEventArgs> ShowAnalysisResult;

        public AnalyseControl(IFrame frame)
            : base(frame)
        {
            InitializeComponent();
            // The category list is initialised before SetDefaultTexts, which refreshes the texts
            // of these categories.
            analyseCategoriesControl.Initialize(Category.GetCategories());
            Frame.CultureChanged += SetDefaultTexts;
            // Texts are set once here because CultureChanged only fires on later culture changes.
            SetDefaultTexts(null, EventArgs.Empty);
            CheckForQuickAnalysis();
        }

        /// <summary>Entries found by the last analysis (null before the first one).</summary>
        public RegKeyExList RegKeyExList
        {
            get { return _regKeyExList; }
        }

        /// <summary>
        /// The scanner is created on first use, and its handlers are attached only then. Later
        /// scans reuse the same instance and subscriptions.
        /// </summary>
        private RegScan RegScan
        {
            get
            {
                if (_regScan == null)
                {
                    _regScan = new RegScan();
                    _regScan.ThrowCurrentScanedKeyEvent = false;
                    _regScan.FoundCategoryErrors += RegScan_FoundCategoryErrors;
                    _regScan.ScanIsDone += RegScan_ScanIsDone;
                    _regScan.RegistryAnalyseException += RegScan_RegistryAnalyseException;
                }
                return _regScan;
            }
        }

        public bool IsRunning
        {
            // Reads the field rather than the RegScan property, so asking whether a scan runs
            // never creates a scanner.
            get { return _regScan != null && _regScan.IsRunning; }
        }

        /// <summary>
        /// With ShowAnalysisDetails off the category list is hidden and the result opens as soon as the scan is done.
        /// </summary>
        public void CheckForQuickAnalysis()
        {
            analyseCategoriesControl.Visible = Frame.UserSettings.ShowAnalysisDetails;
        }

        public void StartAnalysis()
        {
            // The start button doubles as cancel: while a scan runs, a click stops it and leaves
            // the state of the current run untouched.
            if (IsRunning)
            {
                RegScan.Stop();
                return;
            }
            analyseCategoriesControl.Reset();
            // The previous result is dropped, and the result button stays disabled until
            // ScanIsDone delivers a new one.
            _regKeyExList = null;
            btnShowResult.Enabled = false;
            btnStartAnalysis.Text = strings.Cancel;
            lblStatus.Text = strings.WizardAnalysis;
            OnAnalysisStarted(EventArgs.Empty);
            var categories = analyseCategoriesControl.SelectedCategories;
            // A null or empty selection scans every category.
            if (categories == null || categories.Count == 0)
            {
                categories = Category.GetCategories();
            }
            RegScan.Start(categories, Frame.UserSettings.CultureInfo, Frame.ScanExceptionList);
        }

        /// <summary>
        /// Saves the entries to a rescue file in BackupPath, then deletes them. Entries that could not be
        /// deleted stay in RegKeyExList.
        /// </summary>
        public RegistryClearStatus ClearRegistryErrors(RegKeyExList regKeyExList)
        {
            // With nothing to clean, no backup is written and nothing is deleted.
            if (regKeyExList == null || regKeyExList.Count == 0)
            {
                return RegistryClearStatus.NoKeyRemoved;
            }
            try
            {
                Cursor = Cursors.WaitCursor;
                // Deleting happens only after the rescue file was written. If the backup fails, no
                // entry is removed.
                if (!RegScan.BackupErrors(regKeyExList, Frame.CreateRegistryBackupFile(BackupTypes.XmlFormat), BackupTypes.XmlFormat))
                {
                    return RegistryClearStatus.NoKeyRemoved;
                }
                int deleted = RegScan.DeleteErrors(regKeyExList);
                if (_regKeyExList != null)
                {
                    // Only entries that were passed in and whose value is gone from the registry
                    // leave the held result. Entries not passed in, and those still present, stay.
                    _regKeyExList.RemoveAll(regKeyEx => regKeyExList.Contains(regKeyEx) && !StillExists(regKeyEx));
                }
                if (deleted == 0)
                {
                    return RegistryClearStatus.NoKeyRemoved;
                }
                // Example: the held result has 10 entries, 7 are deleted and 3 remain, giving
                // PartitionRemoved. With 0 remaining it is CompleteRemoved.
                return (_regKeyExList == null || _regKeyExList.Count == 0) ? RegistryClearStatus.CompleteRemoved : RegistryClearStatus.PartitionRemoved;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
                return RegistryClearStatus.NoKeyRemoved;
            }
            finally
            {
                // Runs on every path, including the early return after a failed backup and the
                // catch.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Counts as existing only if the subkey opens and the named value is still in it. A
        /// missing key, missing subkey or null KeyName counts as gone.
        /// </summary>
        private static bool StillExists(RegKeyEx regKeyEx)
        {
            if (regKeyEx.MainKey == null || string.IsNullOrEmpty(regKeyEx.SubKey))
            {
                return false;
            }
            using (var key = regKeyEx.MainKey.OpenSubKey(regKeyEx.SubKey))
            {
                if (key == null)
                {
                    return false;
                }
                return regKeyEx.KeyName != null && Array.IndexOf(key.GetValueNames(), regKeyEx.KeyName) >= 0;
            }
        }

        public void RegistryErrorsCleared()
        {
            _regKeyExList = null;
            analyseCategoriesControl.Reset();
            btnShowResult.Enabled = false;
            lblStatus.Text = strings.RegistryCleaned;
        }

        public void DiscardRegistryErrors()
        {
            _regKeyExList = null;
            analyseCategoriesControl.Reset();
            btnShowResult.Enabled = false;
            lblStatus.Text = string.Empty;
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

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            lblHeader.Text = strings.Analysis;
            // A culture change during a scan keeps the button in its Cancel role.
            btnStartAnalysis.Text = IsRunning ? strings.Cancel : strings.WizardRegistryAnalysis;
            btnShowResult.Text = strings.ErrorList;
            btnEditScanExceptions.Text = strings.EditScanExceptions;
            analyseCategoriesControl.RefreshListText(Category.GetCategories());
        }

        private void RegScan_FoundCategoryErrors(object sender, CategoryErrorEventArgs e)
        {
            // When raised off the UI thread, the handler re-posts itself with BeginInvoke so the
            // control is only touched on the UI thread. BeginInvoke does not wait, so the raising
            // thread is not held up.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CategoryErrorEventArgs>(RegScan_FoundCategoryErrors), sender, e);
                return;
            }
            analyseCategoriesControl.AddErrorCount(e);
        }

        private void RegScan_ScanIsDone(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(RegScan_ScanIsDone), sender, e);
                return;
            }
            // A null scanner result becomes an empty list, so RegKeyExList is never null after a
            // finished scan.
            _regKeyExList = RegScan.RegKeyExList ?? new RegKeyExList();
            btnStartAnalysis.Text = strings.WizardRegistryAnalysis;
            btnShowResult.Enabled = _regKeyExList.Count > 0;
            lblStatus.Text = string.Format(strings.AnalysisErrorsFound, _regKeyExList.Count);
            OnAnalysisFinish(EventArgs.Empty);
            // In quick mode (ShowAnalysisDetails off) the result opens by itself, but only when
            // something was found.
            if (_regKeyExList.Count > 0 && !Frame.UserSettings.ShowAnalysisDetails)
            {
                OnShowAnalysisResult(new RegKeyExListEventArgs(_regKeyExList));
            }
        }

        private void RegScan_RegistryAnalyseException(object sender, RegistryExceptionEventArgs e)
        {
            Trace.WriteLine(null, TraceLevel.Info, "Registry analysis");
        }

        private void btnStartAnalysis_Click(object sender, EventArgs e)
        {
            StartAnalysis();
        }

        private void btnShowResult_Click(object sender, EventArgs e)
        {
            if (_regKeyExList != null)
            {
                OnShowAnalysisResult(new RegKeyExListEventArgs(_regKeyExList));
            }
        }

        private void btnEditScanExceptions_Click(object sender, EventArgs e)
        {
            if (EditScanExceptions != null)
            {
                EditScanExceptions(this, e);
            }
        }

        private void InitializeComponent()
        {
            lblHeader = new Label { Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold) };
            analyseCategoriesControl = new AnalyseCategoriesControl { Dock = DockStyle.Fill };
            var pnlAction = new Panel { Dock = DockStyle.Bottom, Height = 64 };
            lblStatus = new Label { Dock = DockStyle.Bottom, Height = 24 };
            btnStartAnalysis = new Button { Name = "btnStartAnalysis", Location = new System.Drawing.Point(10, 12), Size = new System.Drawing.Size(260, 40) };
            btnShowResult = new Button { Name = "btnShowResult", Location = new System.Drawing.Point(280, 12), Size = new System.Drawing.Size(200, 40), Enabled = false };
            btnEditScanExceptions = new Button { Name = "btnEditScanExceptions", Location = new System.Drawing.Point(490, 12), Size = new System.Drawing.Size(200, 40) };
            btnStartAnalysis.Click += btnStartAnalysis_Click;
            btnShowResult.Click += btnShowResult_Click;
            btnEditScanExceptions.Click += btnEditScanExceptions_Click;
            pnlAction.Controls.AddRange(new Control[] { btnStartAnalysis, btnShowResult, btnEditScanExceptions });
            Controls.Add(analyseCategoriesControl);
            Controls.Add(lblStatus);
            Controls.Add(pnlAction);
            Controls.Add(lblHeader);
            Name = "AnalyseControl";
        }
    }
}
