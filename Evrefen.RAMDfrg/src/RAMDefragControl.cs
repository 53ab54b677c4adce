/*
 * Shows live memory usage in a pie chart and two bar gauges, and runs memory optimization either
 * on demand or automatically. tmrMemoryReader polls memory data by WMI to refresh the charts and
 * raise UsedMemoryInPercent. A second timer, AutoDefragTimer, polls on its own and, depending on
 * which radio button is checked, decides whether to call OptimizeMemory. The automatic settings
 * sit in one AutoRAMDefrag object: it is read into the controls on Load and written back and
 * serialized when the owner form closes. Whether a run is in progress is shown by
 * MemoryOptimize.IsCanceled being false, and CancelOptimizing sets it back to true.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.RAMDefrag;
using Evrefen.Common;
using Evrefen.Controls.ChartControls.Bar;
using Evrefen.Controls.ChartControls.Pie;
using Evrefen.RAMDfrg.Resources;
using Evrefen.Controls;

namespace Evrefen.RAMDfrg
{
    public partial class RAMDefragControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Polling interval in milliseconds for AutoDefragTimer in every mode except by-timer. It
        /// is also the width of the window in which an at-time start is matched.
        /// </summary>
        private const int DEFAULT_TIMER_INTERVAL = 5000;
        /// <summary>
        /// Backing fields for the lazily created properties below; each is built on first read and
        /// then reused.
        /// </summary>
        private PieChartItem _availPhysicalMem;
        private PieChartItem _usedPhysicalMem;
        private AutoRAMDefrag _autoRAMDefrag;
        private Optimize _memoryOptimize;
        private Timer _autoDefragTimer;
        private FormRAMDefragSuccess _successForm;

        #endregion Fields

        #region Events

        /// <summary>
        /// Raised on every tick of tmrMemoryReader with the used-memory percentage from WMI.
        /// </summary>
        public event EventHandler<EventArgs<uint>> UsedMemoryInPercent;

        #endregion Events

        #region Properties

        /// <summary>
        /// A single instance is kept because the constructor adds it to the pie once, and each
        /// reader tick only changes its Weight and Text.
        /// </summary>
        private PieChartItem AvailPhysicalMem
        {
            get
            {
                if (_availPhysicalMem == null)
                {
                    _availPhysicalMem = new PieChartItem(0, Color.LimeGreen);
                }

                return _availPhysicalMem;
            }
        }

        private PieChartItem UsedPhysicalMem
        {
            get
            {
                if (_usedPhysicalMem == null)
                {
                    _usedPhysicalMem = new PieChartItem(0, Color.DarkOrange);
                }

                return _usedPhysicalMem;
            }
        }

        /// <summary>
        /// Loaded by deserialization on first read, so the saved settings load only when a handler
        /// or GetAutoRAMDefragSettings first touches them.
        /// </summary>
        private AutoRAMDefrag AutoRAMDefrag
        {
            get
            {
                if (_autoRAMDefrag == null)
                {
                    _autoRAMDefrag = AutoRAMDefrag.Deserialize();
                }

                return _autoRAMDefrag;
            }
        }

        private Optimize MemoryOptimize
        {
            get
            {
                if (_memoryOptimize == null)
                {
                    _memoryOptimize = new Optimize();
                }

                return _memoryOptimize;
            }
        }

        /// <summary>
        /// Created with the 5000 ms default and its Tick handler wired, but not started;
        /// ckbAutomaticMemoryDefrag_CheckedChanged starts and stops it.
        /// </summary>
        private Timer AutoDefragTimer
        {
            get
            {
                if (_autoDefragTimer == null)
                {
                    _autoDefragTimer = new Timer();
                    _autoDefragTimer.Interval = DEFAULT_TIMER_INTERVAL;
                    _autoDefragTimer.Tick += AutoDefragTimer_Tick;
                }

                return _autoDefragTimer;
            }
        }

        private FormRAMDefragSuccess SuccessForm
        {
            get
            {
                if (_successForm == null)
                {
                    _successForm = new FormRAMDefragSuccess();
                }

                return _successForm;
            }
            // Assigning null disposes the current dialog, so the next read of the getter builds a
            // new FormRAMDefragSuccess.
            set
            {
                if (_successForm != null
                    && value == null)
                {
                    _successForm.Dispose();
                }
                _successForm = value;
            }
        }

        #endregion Properties

        /// <summary>
        /// Raises UsedMemoryInPercent only when a handler is attached.
        /// </summary>
        protected void OnUsedMemoryInPercent(EventArgs<uint> e)
        {
            if (UsedMemoryInPercent != null)
            {
                UsedMemoryInPercent(this, e);
            }
        }

        /// <summary>
        /// Private so callers must pass the owner form; it only builds the designer controls.
        /// </summary>
        private RAMDefragControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The form must be non-null, because its FormClosing event is the only place the settings
        /// are saved.
        /// </summary>
        public RAMDefragControl(Form form) : this()
        {
            form.FormClosing += Form_FormClosing;

            this.piePhysicalMem.ItemStyle.EdgeBrightnessFactor = 0.6f;
            this.piePhysicalMem.ItemStyle.SurfaceAlphaTransparency = (float)0.93;

            // Used memory is added first, then available memory; the reader tick later updates
            // these same two items.
            this.piePhysicalMem.Items.Add(this.UsedPhysicalMem);
            this.piePhysicalMem.Items.Add(this.AvailPhysicalMem);

            this.pgbUsedVirtualMem.Item.LineColor.Color = Color.Brown;
            this.pgbUsedVirtualMem.Item.RightColor.Color = Color.DarkOrange;
            this.pgbUsedVirtualMem.Item.LeftColor.Color = Color.Orange;

            this.pgbUsedPageFile.Item.LineColor.Color = Color.Brown;
            this.pgbUsedPageFile.Item.RightColor.Color = Color.DarkOrange;
            this.pgbUsedPageFile.Item.LeftColor.Color = Color.Orange;
        }

        /// <summary>
        /// Fills the captions from the strings resources and binds the interval list. The
        /// event-handler signature is not used, because Load calls it with nulls.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptMemoryDefrag.Text = strings.cptMemoryDefrag;
            cptManuelDefrag.Text = strings.cptManuelDefrag;

            ckbAutomaticMemoryDefrag.Text = strings.ckbAutomaticMemoryDefrag;
            rdoAtTime.Text = strings.rdoAtTime;
            rdoByMinMemory.Text = strings.rdoByMinMemory;
            rdoByTimer.Text = strings.rdoByTimer;
            // With a DataSource and no ValueMember, SelectedValue is the MemoryDefragInterval item
            // itself, which is what the casts elsewhere depend on.
            cboInterval.DataSource = MemoryDefragInterval.MemoryDefragIntervalList;
            cboInterval.DisplayMember = "Name";

            btnStartMemoryDefrag.Text = strings.btnStartMemoryDefrag;
            rlblMemoryStatus.Text = strings.rlblMemoryStatus;

            lblPageMemorySize.Text = strings.UsedPageFileSize;
            lblPhysicalMemorySize.Text = strings.UsedPhysicalMemSize;
            lblVirtualMemorySize.Text = strings.UsedVirtualMemSize;

            // rlblMemoryStatus was set above as well; this later MemoryStatus string is the one
            // shown.
            this.rlblMemoryStatus.Text = strings.MemoryStatus;
            this.lblOptimizeProgress.Text = strings.lblOptimizeProgress;
        }

        /// <summary>
        /// Copies the controls into AutoRAMDefrag, saves it, then stops the reader.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            SetAutoRAMDefragSettings();
            try
            {
                // An IOException while saving is swallowed, so this session's settings are lost
                // instead of the exception leaving the closing handler.
                this.AutoRAMDefrag.Serialize();
            }
            catch (IOException)
            { }

            this.tmrMemoryReader.Stop();
            this.tmrMemoryReader.Enabled = false;
        }

        /// <summary>
        /// The texts and DataSource come first so cboInterval has items before
        /// GetAutoRAMDefragSettings sets SelectedIndex. The reader starts only after that.
        /// </summary>
        private void RAMDefragControl_Load(object sender, EventArgs e)
        {
            SetDefaultTexts(null, null);

            GetAutoRAMDefragSettings();

            this.tmrMemoryReader.Start(); ;
        }

        /// <summary>
        /// Turns automatic mode on or off, keeps IsActive in step with the check box, and starts or
        /// stops AutoDefragTimer.
        /// </summary>
        private void ckbAutomaticMemoryDefrag_CheckedChanged(object sender, EventArgs e)
        {
            rdoAtTime.Enabled = ckbAutomaticMemoryDefrag.Checked;
            rdoByMinMemory.Enabled = ckbAutomaticMemoryDefrag.Checked;
            rdoByTimer.Enabled = ckbAutomaticMemoryDefrag.Checked;

            AutoRAMDefrag.IsActive = ckbAutomaticMemoryDefrag.Checked;

            if (!ckbAutomaticMemoryDefrag.Checked)
            {
                cboInterval.Enabled = ckbAutomaticMemoryDefrag.Checked;
                dtpAtTime.Enabled = ckbAutomaticMemoryDefrag.Checked;

                trbByMinMemory.Enabled = ckbAutomaticMemoryDefrag.Checked;
                lbl0Percent.Enabled = ckbAutomaticMemoryDefrag.Checked;
                lbl50Percent.Enabled = ckbAutomaticMemoryDefrag.Checked;
                this.txtMinimumMemorySize.Enabled = ckbAutomaticMemoryDefrag.Checked;

                AutoDefragTimer.Stop();
            }
            else
            {
                // The radio handlers returned early while the box was unchecked, so the handler of
                // the checked mode is called directly to enable its inputs.
                if (rdoByTimer.Checked)
                {
                    rdoByTimer_CheckedChanged(sender, e);
                }
                else if (rdoByMinMemory.Checked)
                {
                    rdoByMinMemory_CheckedChanged(sender, e);
                }
                else if (rdoAtTime.Checked)
                {
                    rdoAtTime_CheckedChanged(sender, e);
                }
                AutoDefragTimer.Start();
            }
        }

        private void tmrMemoryReader_Tick(object sender, EventArgs e)
        {
            // Runs every 500 ms. The casts to int assume the WMI figures fit in an int.
            var memoryData = MemoryData.GetMemoryStatusByWMI(true);

            AvailPhysicalMem.Weight = (int)memoryData.AvailPhysicalMem;
            // "#,###" groups digits: 1234567 gives "1,234,567", while a value of 0 gives an empty
            // number part.
            AvailPhysicalMem.Text =
                string.Format("{0} {1} {2}",
                              memoryData.AvailPhysicalMem.ToString("#,###"),
                              strings.Megabyte,
                              strings.RAMfree);
            this.AvailPhysicalMem.ToolTipText = this.AvailPhysicalMem.Text;

            this.UsedPhysicalMem.Weight = (int)memoryData.UsedPhysicalMem;
            this.UsedPhysicalMem.Text =
                string.Format("{0} {1} {2}",
                              memoryData.UsedPhysicalMem.ToString("#,###"),
                              strings.Megabyte,
                              strings.RAMused);
            this.UsedPhysicalMem.ToolTipText = this.UsedPhysicalMem.Text;

            this.pgbUsedPageFile.Maximum = (int)memoryData.TotalPageFile;
            this.pgbUsedPageFile.Value = (int)memoryData.UsedPageFile;
            this.pgbUsedPageFile.ProgressPostText = string.Format(" {0} {1}", strings.Megabyte, strings.RAMused);
            this.toolTip1.SetToolTip(this.pgbUsedPageFile,
                                     string.Format("{0} {1} {2}",
                                                   memoryData.UsedPageFile.ToString("#,###"),
                                                   strings.Megabyte,
                                                   strings.RAMused));

            this.pgbUsedVirtualMem.Maximum = (int)memoryData.TotalVirtualMem;
            this.pgbUsedVirtualMem.Value = (int)memoryData.UsedVirualMem;
            this.pgbUsedVirtualMem.ProgressPostText = string.Format(" {0} {1}", strings.Megabyte, strings.RAMused);
            this.toolTip1.SetToolTip(this.pgbUsedVirtualMem,
                                     string.Format("{0} {1} {2}",
                                                   memoryData.UsedVirualMem.ToString("#,###"),
                                                   strings.Megabyte,
                                                   strings.RAMused));

            // Raised last, after every chart has been updated for this tick.
            OnUsedMemoryInPercent(new EventArgs<uint>(memoryData.UsedMemoryPercent));
        }
        /// <summary>
        /// Enables the interval combo and disables the inputs of the other modes. It does not read
        /// rdoByTimer.Checked, so it runs the same way on check and on uncheck.
        /// </summary>
        private void rdoByTimer_CheckedChanged(object sender, EventArgs e)
        {
            // While automatic mode is off, every mode input stays disabled; the check-box handler
            // applies this later.
            if (!ckbAutomaticMemoryDefrag.Checked)
            {
                return;
            }

            cboInterval.Enabled = true;
            dtpAtTime.Enabled = false;

            trbByMinMemory.Enabled = false;
            lbl0Percent.Enabled = false;
            lbl50Percent.Enabled = false;
            this.txtMinimumMemorySize.Enabled = false;

            SetStandardTimerInterval();
        }

        private void rdoAtTime_CheckedChanged(object sender, EventArgs e)
        {
            if (!ckbAutomaticMemoryDefrag.Checked)
            {
                return;
            }

            dtpAtTime.Enabled = true;
            cboInterval.Enabled = false;

            trbByMinMemory.Enabled = false;
            lbl0Percent.Enabled = false;
            lbl50Percent.Enabled = false;
            this.txtMinimumMemorySize.Enabled = false;

            SetStandardTimerInterval();
        }

        private void rdoByMinMemory_CheckedChanged(object sender, EventArgs e)
        {
            if (!ckbAutomaticMemoryDefrag.Checked)
            {
                return;
            }

            trbByMinMemory.Enabled = true;
            lbl0Percent.Enabled = true;
            lbl50Percent.Enabled = true;
            this.txtMinimumMemorySize.Enabled = true;

            dtpAtTime.Enabled = false;
            cboInterval.Enabled = false;
        }

        /// <summary>
        /// Also wired to ValueChanged, so programmatic changes update the text too: a value of 20
        /// gives "20%".
        /// </summary>
        private void trbByMinMemory_Scroll(object sender, EventArgs e)
        {
            txtMinimumMemorySize.Text = string.Format("{0}%", trbByMinMemory.Value);
        }

        /// <summary>
        /// IsCanceled being true means no run is active, so the click starts one. Otherwise the
        /// click resets the flag through CancelOptimizing.
        /// </summary>
        private void btnStartMemoryDefrag_Click(object sender, EventArgs e)
        {
            if (MemoryOptimize.IsCanceled)
            {
                OptimizeMemory();
            }
            else
            {
                CancelOptimizing();
            }
        }

        /// <summary>
        /// Stores the full DateTime, but the tick check ignores whole days.
        /// </summary>
        private void dtpAtTime_ValueChanged(object sender, EventArgs e)
        {
            AutoRAMDefrag.StartTime = dtpAtTime.Value;
        }

        /// <summary>
        /// The trackbar range is 0 to 50, so MinimumMemory stays within that range.
        /// </summary>
        private void trbByMinMemory_ValueChanged(object sender, EventArgs e)
        {
            AutoRAMDefrag.MinimumMemory = (uint)trbByMinMemory.Value;
        }

        /// <summary>
        /// Polls the selected automatic mode and calls OptimizeMemory when its condition holds.
        /// </summary>
        private void AutoDefragTimer_Tick(object sender, EventArgs e)
        {
            // Skips the tick while a run is in progress, so runs never overlap.
            if (!MemoryOptimize.IsCanceled)
            {
                return;
            }
            // Resets the interval to 5000 ms unless by-timer is checked, so the at-time window
            // below matches the actual polling interval.
            SetStandardTimerInterval();

            if (rdoAtTime.Checked)
            {
                // This matches only when the start time passed within the last poll interval, so
                // one tick runs it. Days is not checked, so a whole-day offset still
                // matches; only the time of day counts.
                var time = AutoRAMDefrag.StartTime.Subtract(DateTime.Now);
                // Example: StartTime 14:30:00 and now 14:30:03.2 give -3 s and -200 ms, so -3200;
                // that is between -5000 and 0, so the run starts.
                if (time.Hours == 0 && time.Minutes == 0
                    && time.Seconds * 1000 + time.Milliseconds <= 0
                    && time.Seconds * 1000 + time.Milliseconds > -DEFAULT_TIMER_INTERVAL)
                {
                    OptimizeMemory();
                }
            }
            else if (rdoByMinMemory.Checked)
            {
                var memoryData = MemoryData.GetMemoryStatusByWMI(true);

                // Example: MinimumMemory 20 triggers at 80% used or more. The check repeats every
                // tick while the condition holds.
                if (memoryData.UsedMemoryPercent >= (100 - AutoRAMDefrag.MinimumMemory))
                {
                    OptimizeMemory();
                }
            }
            else if (rdoByTimer.Checked)
            {
                // The first tick after starting comes at 5000 ms; later ticks use the configured
                // TimerInterval.
                AutoDefragTimer.Interval = AutoRAMDefrag.TimerInterval;
                OptimizeMemory();
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on a user choice, so the SelectedIndex assignment in
        /// GetAutoRAMDefragSettings does not write back through here.
        /// </summary>
        private void cboInterval_SelectionChangeCommitted(object sender, EventArgs e)
        {
            AutoRAMDefrag.TimerInterval = ((MemoryDefragInterval)cboInterval.SelectedValue).Seconds;
        }

        /// <summary>
        /// Copies the controls into AutoRAMDefrag. If no radio button is checked, Model keeps its
        /// old value.
        /// </summary>
        private void SetAutoRAMDefragSettings()
        {
            if (rdoAtTime.Checked)
            {
                AutoRAMDefrag.Model = AutoRAMDefragModel.AtTime;
            }
            else if (rdoByMinMemory.Checked)
            {
                AutoRAMDefrag.Model = AutoRAMDefragModel.ByMinimumMemory;
            }
            else if (rdoByTimer.Checked)
            {
                AutoRAMDefrag.Model = AutoRAMDefragModel.ByTimer;
            }

            AutoRAMDefrag.MinimumMemory = (uint)trbByMinMemory.Value;
            AutoRAMDefrag.StartTime = dtpAtTime.Value;
            // Needs a selected item; SelectedValue is cast straight to MemoryDefragInterval.
            AutoRAMDefrag.TimerInterval = ((MemoryDefragInterval)cboInterval.SelectedValue).Seconds;
        }

        /// <summary>
        /// Loads the saved settings into the controls. The radio buttons are set while the check
        /// box may still be unchecked, so their handlers return early.
        /// </summary>
        private void GetAutoRAMDefragSettings()
        {
            switch (AutoRAMDefrag.Model)
            {
                case AutoRAMDefragModel.AtTime:
                    rdoAtTime.Checked = true;
                    break;
                case AutoRAMDefragModel.ByMinimumMemory:
                    rdoByMinMemory.Checked = true;
                    break;
                case AutoRAMDefragModel.ByTimer:
                default:
                    rdoByTimer.Checked = true;
                    break;
            }

            // TrackBar.Value throws ArgumentOutOfRangeException for a saved value outside 0 to 50.
            trbByMinMemory.Value = (int)AutoRAMDefrag.MinimumMemory;
            // Setting Value to its current value raises no ValueChanged, so the handler is called
            // directly.
            trbByMinMemory_ValueChanged(null, EventArgs.Empty);
            dtpAtTime.Value = AutoRAMDefrag.StartTime;

            // FindIndex returns -1 when no list entry has the saved TimerInterval, which leaves
            // the combo with no selection.
            cboInterval.SelectedIndex =
                MemoryDefragInterval.MemoryDefragIntervalList.FindIndex(memory => memory.Seconds == AutoRAMDefrag.TimerInterval);
            // Set last, so its handler sees the restored mode and starts AutoDefragTimer when the
            // setting is active.
            ckbAutomaticMemoryDefrag.Checked = AutoRAMDefrag.IsActive;
        }

        /// <summary>
        /// Writes the interval only when it differs from 5000 ms and by-timer is not the checked
        /// mode.
        /// </summary>
        private void SetStandardTimerInterval()
        {
            if (!this.rdoByTimer.Checked
                && AutoDefragTimer.Interval != DEFAULT_TIMER_INTERVAL)
            {
                AutoDefragTimer.Interval = DEFAULT_TIMER_INTERVAL;
            }
        }

        /// <summary>
        /// Runs synchronously. If IsCanceled is false on entry the try body does nothing, yet
        /// finally still calls CancelOptimizing, so the flag always ends up true.
        /// </summary>
        public void OptimizeMemory()
        {
            try
            {
                if (MemoryOptimize.IsCanceled)
                {
                    this.btnStartMemoryDefrag.Text = strings.btnCancelMemoryDefrag;
                    this.tmrMemoryReader.Stop();
                    // The reader is stopped first, so this snapshot and the charts are not
                    // refreshed during the fill.
                    var memoryBefore = MemoryData.GetMemoryStatusByWMI(true);

                    bool isCanceled =
                        MemoryOptimize.FillMemory(memoryBefore.AvailPhysicalMem, false);
                    WindowsAPI.ReduceAppMemory();

                    if (!isCanceled)
                    {
                        return;
                    }

                    var memoryAfter = MemoryData.GetMemoryStatusByWMI(true);

                    // The dialog is shown only when FillMemory returned true. Setting null
                    // afterwards disposes it, so each success is shown in a new dialog.
                    SuccessForm.ShowDialog(this, memoryBefore, memoryAfter);
                    SuccessForm = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, then finally restores the idle state.
                Common.Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                CancelOptimizing();
            }
        }

        /// <summary>
        /// Puts the control back in the idle state: the flag is true, the progress bar is at zero,
        /// the button shows the start text and the reader runs again.
        /// </summary>
        public void CancelOptimizing()
        {
            MemoryOptimize.IsCanceled = true;
            this.prsOptimizeProgress.Value = 0;
            this.btnStartMemoryDefrag.Text = strings.btnStartMemoryDefrag;
            this.tmrMemoryReader.Start();
        }
    }
}
