/*
 * Hosts the one-click wizard: on load it checks the license, localizes the texts and starts a
 * short timer whose first tick fills the task list with the available plugins. Clicking Start runs
 * each selected task in order on the UI thread, optionally after creating a Windows restore point,
 * and advances the pie progress one step per stage. Each task's return value is turned into a
 * result text for its row in the list. StartButton.Tag is shared between the handlers: null means
 * the button starts the run, and 1 means it closes the form.
 */
using Evrefen.OneClick.Resources;
using System;
using System.Timers;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.PluginBase;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls;
using Evrefen.Lima;
using Timer = System.Windows.Forms.Timer;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;
using Evrefen.Registry;
using Evrefen.FileSystem;
using Evrefen.RAMDefrag;
using Evrefen.Registry.Data;

namespace Evrefen.OneClick.Forms
{
    public partial class FormWizard : FormGlass
    {
        private Frame Frame { get; set; }

        public FormWizard()
        {
            InitializeComponent();
            // Frame must exist before the next line, because the color scheme is read from its
            // user settings.
            Frame = new Frame(this);

            ThemeManager.ColorScheme = Frame.UserSettings.ColorScheme;
            // Changing the task selection switches the button between Start and Close.
            TasksListView.ServiceTaskClick += TaskServiceListControl_TaskServiceClick;
        }

        /// <summary>
        /// Replaces the designer placeholder texts with localized strings and applies the theme's
        /// header color; SetStartButton also resets Tag to null, so the button begins in Start
        /// mode.
        /// </summary>
        private void SetCultureTexts()
        {
            Text = Frame.AppSettings.AppDisplayName + "  -  " + Strings.Title;
            AppNameLabel.Text = Strings.Title;
            StatusLabel.Text = Strings.OptimizingNotStarted;
            WindowsRestorePointCheckbox.Text = Strings.WindowsRestorePoint;
            FormToolTip.SetToolTip(WindowsRestorePointCheckbox, Strings.WindowsRestorePointDescription);
            SetStartButton();

            AppNameLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            StatusLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            AppNameLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            WindowsRestorePointCheckbox.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
        }

        private void FormWizard_Load(object sender, EventArgs e)
        {
            // When unlocensed, the form shows the expiry message, opens the shop URL and closes;
            // the early return keeps the texts from being set and the timer from starting.
            if (!Frame.IsLicensend)
            {
                MessageBox.Show(string.Format(Strings.LicenseExpired, Frame.LicenseChecker.MaxExpirePeriod, Frame.AppSettings.CompanyShopUrl), Strings.LicenseExpiredTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Processing.LoadURLinBrowser(Frame.AppSettings.CompanyShopUrl);
                Close();
                return;
            }

            if (Frame.Windows.WindowsVersionShort.Major < 6)
            {
                // Grow the window if not Vista or newer version
                Height += 24;
            }

            SetCultureTexts();
            // Starting the timer here means plugins load on a later Tick, after the Load handler
            // has returned.
            TasksLoginTimer.Start();
        }

        private void PluginLoginTimer_Tick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Stopping first makes the tick run only once; plugin discovery blocks the UI thread,
            // so the wait cursor shows meanwhile.
            TasksLoginTimer.Stop();
            var availablePlugins = Frame.GetAvailablePlugins();
            TasksListView.AddTasks(availablePlugins);
            
            Cursor = Cursors.Default;
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            // Tag 1 is set by SetCloseButton after a run or when nothing is selected, so the same
            // button then closes the form.
            if (StartButton.Tag != null && (int) StartButton.Tag == 1)
            {
                Close();
                return;
            }

            StartButton.Enabled = false;
            WindowsRestorePointCheckbox.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                var selectedTasks = TasksListView.SelectedTasks;

                CompleteProgress.Minimum = 0;
                CompleteProgress.Value = CompleteProgress.Minimum;
                // One step per task plus one final step, plus one more for the restore point; for
                // example, 3 tasks with the box checked give a Maximum of 5.
                CompleteProgress.Maximum = WindowsRestorePointCheckbox.Checked ? (selectedTasks.Count + 2) : selectedTasks.Count + 1;

                // Create restore point
                if (WindowsRestorePointCheckbox.Checked)
                {
                    CompleteProgress.Value += 1;
                    // The work runs on the UI thread, so DoEvents lets the progress and labels
                    // repaint between steps.
                    Application.DoEvents();

                    StatusLabel.Text = Strings.CreatingRestorePoint;
                    const RestorePointType type = RestorePointType.MODIFY_SETTINGS;
                    RestorePoint.Create(string.Format("{0} {1}", Strings.RestorePointByApp, Frame.AppSettings.AppDisplayName), type);
                }

                // Optimize entries
                StatusLabel.Text = Strings.OptimizingStarted;

                foreach (var pair in selectedTasks)
                {
                    CompleteProgress.Value += 1;
                    this.Cursor = Cursors.WaitCursor;

                    // Pairs with a null key or value are skipped, but they still advance the
                    // progress.
                    if (pair.Key != null && pair.Value != null)
                    {
                        TasksListView.CurrentRunningTask(pair.Key);
                        Application.DoEvents();

                        try
                        {
                            // A new XML registry backup file is requested for each task, and its
                            // return value is passed in the task's argument array.
                            object result = pair.Value.StartCleaning(this, Frame.DataPath, new object[] { Frame.CreateRegistryBackupFile(BackupTypes.XmlFormat) });

                            // The order of the checks matters: null and a boxed zero are handled
                            // before any type-specific case, so a RegScan that returns 0 shows the
                            // no-errors text.
                            if (result == null)
                            {
                                TasksListView.SetCurrentTaskResult(Strings.ErrorsCleaned);
                            }
                            else if ((result is int && (int)result == 0)
                                || (result is long && (long)result == 0))
                            {
                                TasksListView.SetCurrentTaskResult(Strings.NonErrorsFound);
                            }
                            else if (pair.Value is RegScan)
                            {
                                TasksListView.SetCurrentTaskResult(string.Format(Strings.CountErrorsCleaned, result));
                            }
                            else if (pair.Value is RAMDefrag.Optimize)
                            {
                                // A RAM result of 12.345 becomes "12.35 MB" with N2 formatting in
                                // the current culture.
                                var mb = string.Format("{0} MB", Convert.ToDouble(result).ToString("N2"));
                                TasksListView.SetCurrentTaskResult(string.Format(Strings.MemoryWins, mb));
                            }

                            else if (pair.Value is HDDDefragAnalysis)
                            {
                                // The result is unboxed as bool, so an int or long from this task
                                // would throw here and end up in the catch below.
                                TasksListView.SetCurrentTaskResult((bool)result ? Strings.ErrorsFound : Strings.NonErrorsFound);
                            }

                            else if (pair.Value is FileSearch)
                            {
                                var result2 = (int) result;
                                TasksListView.SetCurrentTaskResult(result2 > 0 ? string.Format(Strings.CountErrorsCleaned, result2) : Strings.NonErrorsFound);
                            }

                            else 
                            {
                                TasksListView.SetCurrentTaskResult(string.Format(Strings.MemoryWins, Frame.GetFormatedFileSize((long)result)));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing task is only traced; the loop goes on and the row is still
                            // marked finished.
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                        }

                        TasksListView.CurrentRunningTaskFinished(pair.Key);
                        Application.DoEvents();
                        this.Cursor = Cursors.WaitCursor;
                    }
                }

                // This is the last progress step; the success message is shown even when some
                // tasks threw.
                CompleteProgress.Value += 1;
                MessageBox.Show(this, Strings.OptimzeSuccessText, Strings.OptimizeSuccessCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // This runs even if an exception escapes the loop: progress is filled, the
                // controls are re-enabled and the button switches to Close mode.
                CompleteProgress.Value = CompleteProgress.Maximum;
                this.Cursor = Cursors.Default;
                WindowsRestorePointCheckbox.Enabled = true;
                StartButton.Enabled = true;
                StatusLabel.Text = Strings.OptimzeSuccessText;
                SetCloseButton();
            }
        }

        private void TaskServiceListControl_TaskServiceClick(object sender, EventArgs<ICleaning> e)
        {
            // With no tasks selected there is nothing to run, so the button becomes Close.
            if (TasksListView.SelectedTasks.Count == 0)
            {
                SetCloseButton();
                return;
            }

            SetStartButton();
        }

        private void SetCloseButton()
        {
            StartButton.Text = Strings.Close;
            StartButton.ToolTipText = Strings.CloseToolTip;
            // StartButton_Click reads this value of 1 to close the form instead of starting a run.
            StartButton.Tag = 1;
        }

        private void SetStartButton()
        {
            StartButton.Text = Strings.StartButton;
            StartButton.ToolTipText = Strings.StartButtonToolTip;
            // A null Tag tells StartButton_Click to run the tasks.
            StartButton.Tag = null;
        }

        private void RegScan_FoundCategoryErrors(object sender, CategoryErrorEventArgs e)
        {
            if (e == null)
                return;
            
            // A positive count shows the formatted count; zero falls back to the errors-cleaned
            // text.
            TasksListView.SetCurrentTaskResult(e.ErrorCount > 0 ? string.Format(Strings.CountErrorsCleaned, e.ErrorCount) : Strings.ErrorsCleaned);
        }

        private void RegScan_FoundErrors(object sender, RegKeyExListEventArgs e)
        {
            // A missing argument or a null list is reported the same way as an empty list.
            if ((e == null) || (e.RegKeyExList == null))
            {
                TasksListView.SetCurrentTaskResult(Strings.NonErrorsFound);
                return;
            }

            TasksListView.SetCurrentTaskResult(e.RegKeyExList.Count > 0 ? string.Format(Strings.CountErrorsCleaned, e.RegKeyExList.Count) : Strings.NonErrorsFound);
        }

    }
}
