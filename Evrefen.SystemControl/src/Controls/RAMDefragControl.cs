/*
 * Shows live memory use in a user control and runs memory optimization either on demand or
 * automatically. A 500 ms reader timer polls MemoryData through WMI and feeds the physical-memory
 * pie and the page-file and virtual-memory bars. OptimizeMemory stops that timer while Optimize
 * fills memory, and CancelOptimizing restarts it. A second, lazily created timer polls every 5000
 * ms and starts a run according to the chosen mode: at a time of day, when free memory falls to a
 * threshold, or on a fixed interval. Settings live in an AutoRAMDefrag object, which is read into
 * the controls on Load and copied back and serialized when the main form closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.ChartControls.Bar;
using Evrefen.Controls.ChartControls.Pie;
using Evrefen.Controls.Forms.Themes;
using Evrefen.RAMDefrag;
using Evrefen.SystemControl.Forms;
using res = Evrefen.SystemControl.Resources.strings;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>Control for RAM defrag</summary>
    public partial class RAMDefragControl : UserControl
    {
        /// <summary>
        /// Polling period in milliseconds of the automatic timer. The AtTime check also uses it as
        /// the width of its firing window, so the two must stay equal.
        /// </summary>
        private const Int32 DEFAULT_TIMER_INTERVAL = 5000;

        /// <summary>
        /// Host frame. It supplies the culture and closing events, the user settings and the owner
        /// form for the result dialog.
        /// </summary>
        private readonly IFrame _frame;
        /// <summary>
        /// Pie slices for free and used physical memory. The properties below create them on first
        /// access, and every reader tick reuses them.
        /// </summary>
        private PieChartItem _availPhysicalMem;
        private PieChartItem _usedPhysicalMem;

        /// <summary>
        /// Persisted automatic settings, shared by the mode handlers, the automatic tick and the
        /// save on closing.
        /// </summary>
        private AutoRAMDefrag _autoRAMDefrag;
        /// <summary>
        /// Optimizer whose IsCanceled flag the code treats as the idle marker: true between runs,
        /// and set back to true by CancelOptimizing.
        /// </summary>
        private Optimize _memoryOptimize;
        /// <summary>
        /// Automatic-mode timer, separate from tmrMemoryReader, which only refreshes the display.
        /// </summary>
        private Timer _autoDefragTimer;

        private FormRAMDefragSuccess _successForm;

        #region Private Properties

        #region public items
        /// <summary>
        /// Created once with zero weight. The reader tick then sets the real weight, text and
        /// tooltip.
        /// </summary>
        private PieChartItem AvailPhysicalMem
        {
            get
            {
                if (_availPhysicalMem == null)
                {
                    _availPhysicalMem = new PieChartItem( 0, Color.LimeGreen );
                }
                return _availPhysicalMem;
            }
        }

        /// <summary>
        /// Same lazy pattern as AvailPhysicalMem. The constructor adds this slice to the pie first.
        /// </summary>
        private PieChartItem UsedPhysicalMem
        {
            get
            {
                if (_usedPhysicalMem == null)
                {
                    _usedPhysicalMem = new PieChartItem( 0, Color.DarkOrange );
                }
                return _usedPhysicalMem;
            }
        }

        private AutoRAMDefrag AutoRAMDefrag
        {
            get
            {
                if (_autoRAMDefrag == null)
                {
                    // Loaded from storage on first access. Every later change goes to this same
                    // instance, which Serialize writes back.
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
                    // The progress handler is subscribed only here, when the optimizer is created,
                    // so the bar gets each report without duplicate handlers.
                    _memoryOptimize.OptimizeProgress += MemoryOptimize_OptimizeProgress;

                }

                return _memoryOptimize;
            }
        }

        private Timer AutoDefragTimer
        {
            get
            {
                if (_autoDefragTimer == null)
                {
                    // Created with the 5000 ms default but not started.
                    // ckbAutomaticMemoryDefrag_CheckedChanged enables and disables it.
                    _autoDefragTimer = new Timer
                    {
                        Interval = DEFAULT_TIMER_INTERVAL
                    };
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
            set
            {
                // Assigning null disposes the current form, so the next get builds a new one.
                // Assigning a form stores it without disposing the old one.
                if (_successForm != null && value == null)
                {
                    _successForm.Dispose();
                }
                _successForm = value;
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>Constructor</summary>
        private RAMDefragControl()
        {
            InitializeComponent();
        }

        /// <summary>Constructor</summary>
        /// <param name="frame">UI interface to frame</param>
        public RAMDefragControl(IFrame frame)
            : this()
        {
            if (frame == null)
            {
                Trace.WriteLine( this, TraceLevel.Info, "frame variable is null", GetType().Name );
            }
            _frame = frame;
            // SetDefaultTexts reapplies the resource strings on every culture change of the frame.
            _frame.CultureChanged += SetDefaultTexts;
            _frame.MainFormClosing += Frame_MainFormClosing;
            // Each scheme change recolors the control and both panels.
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;

            piePhysicalMem.ItemStyle.EdgeBrightnessFactor = 0.6f;
            piePhysicalMem.ItemStyle.SurfaceAlphaTransparency = 0.93f;
            // Used is added before Avail, which fixes their order in the pie.
            piePhysicalMem.Items.Add( UsedPhysicalMem );
            piePhysicalMem.Items.Add( AvailPhysicalMem );
            pgbUsedVirtualMem.Item.LineColor.Color = Color.Brown;
            pgbUsedVirtualMem.Item.RightColor.Color = Color.DarkOrange;
            pgbUsedVirtualMem.Item.LeftColor.Color = Color.Orange;
            pgbUsedPageFile.Item.LineColor.Color = Color.Brown;
            pgbUsedPageFile.Item.RightColor.Color = Color.DarkOrange;
            pgbUsedPageFile.Item.LeftColor.Color = Color.Orange;

        }

        #endregion

        #region private Methods
        /// <summary> Set default text to content </summary>
         /// <param name="sender">Sender</param>
         /// <param name="e">Args</param>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // Runs on Load and on each culture change. It also rebinds cboInterval to
            // MemoryDefragIntervalList, showing Name, so the combo has items before
            // GetAutoRAMDefragSettings selects one.
            cptMemoryDefrag.Text = res.cptMemoryDefrag;
            cptManuelDefrag.Text = res.cptManuelDefrag;
            ckbAutomaticMemoryDefrag.Text = res.ckbAutomaticMemoryDefrag;
            rdoAtTime.Text = res.rdoAtTime;
            rdoByMinMemory.Text = res.rdoByMinMemory;
            rdoByTimer.Text = res.rdoByTimer;
            cboInterval.DataSource = MemoryDefragInterval.MemoryDefragIntervalList;
            cboInterval.DisplayMember = "Name";
            btnStartMemoryDefrag.Text = res.btnStartMemoryDefrag;
            rlblMemoryStatus.Text = res.rlblMemoryStatus;
            lblPageMemorySize.Text = res.UsedPageFileSize;
            lblPhysicalMemorySize.Text = res.UsedPhysicalMemSize;
            lblVirtualMemorySize.Text = res.UsedVirtualMemSize;
            rlblMemoryStatus.Text = res.MemoryStatus;
            lblOptimizeProgress.Text = res.lblOptimizeProgress;
        }

        #endregion

        #region Events

        /// <summary>Close form from main </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void Frame_MainFormClosing(object sender, EventArgs e)
        {
           // The reader is stopped and settings, the chosen mode included, are saved before the
           // main form goes away.
           tmrMemoryReader.Stop();
           tmrMemoryReader.Enabled = false;
          // Copies the control values into AutoRAMDefrag first, so Serialize writes the current
          // mode, threshold, start time and interval.
          SetAutoRAMDefragSettings();
          AutoRAMDefrag.Serialize();            
        }

        /// <summary>Checkbox for automatic memory defragment enable/disable</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void ckbAutomaticMemoryDefrag_CheckedChanged( object sender, EventArgs e )
        {           
            // The three mode buttons and AutoRAMDefrag.IsActive follow the box, and
            // AutoDefragTimer.Enabled starts or stops automatic polling.
            rdoAtTime.Enabled = ckbAutomaticMemoryDefrag.Checked;
            rdoByMinMemory.Enabled = ckbAutomaticMemoryDefrag.Checked;
            rdoByTimer.Enabled = ckbAutomaticMemoryDefrag.Checked;
            AutoRAMDefrag.IsActive = ckbAutomaticMemoryDefrag.Checked;
            AutoDefragTimer.Enabled = ckbAutomaticMemoryDefrag.Checked;
            // Unchecking disables every mode input. Checking reruns the handler of the selected
            // mode, because those handlers return early while the box is unchecked and so left
            // their inputs disabled.
            if (!ckbAutomaticMemoryDefrag.Checked)
            {
                cboInterval.Enabled = ckbAutomaticMemoryDefrag.Checked;
                dtpAtTime.Enabled = ckbAutomaticMemoryDefrag.Checked;
                trbByMinMemory.Enabled = ckbAutomaticMemoryDefrag.Checked;
                lbl0Percent.Enabled = ckbAutomaticMemoryDefrag.Checked;
                lbl50Percent.Enabled = ckbAutomaticMemoryDefrag.Checked;
                txtMinimumMemorySize.Enabled = ckbAutomaticMemoryDefrag.Checked; 
            }
            else
            {
                if (rdoByTimer.Checked)
                {
                    rdoByTimer_CheckedChanged( sender, e );
                }
                else if (rdoByMinMemory.Checked)
                {
                    rdoByMinMemory_CheckedChanged( sender, e );
                }
                else if (rdoAtTime.Checked)
                {
                    rdoAtTime_CheckedChanged( sender, e );
                }

            }
            // Each toggle is persisted at once, not only on closing.
            AutoRAMDefrag.Serialize();
        }

        /// <summary>Data refresh timer tick event </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void tmrMemoryReader_Tick( object sender, EventArgs e )
        {
            // Each 500 ms tick reads fresh figures. The Int32 casts feed the pie weights and the
            // bar ranges and values.
            MemoryData curMemory = MemoryData.GetMemoryStatusByWMI( true );
            AvailPhysicalMem.Weight = ( Int32 )curMemory.AvailPhysicalMem;
            // Format "#,###" groups digits with the culture's separator, so 1234567 shows as
            // 1,234,567, while a value of 0 renders as an empty string.
            AvailPhysicalMem.Text = string.Format( "{0} {1} {2}",
                                                  curMemory.AvailPhysicalMem.ToString( "#,###" ),
                                                  res.Megabyte,
                                                  res.RAMfree );
            AvailPhysicalMem.ToolTipText = AvailPhysicalMem.Text;

            UsedPhysicalMem.Weight = ( Int32 )curMemory.UsedPhysicalMem;
            UsedPhysicalMem.Text = string.Format( "{0} {1} {2}",
                                                  curMemory.UsedPhysicalMem.ToString( "#,###" ),
                                                  res.Megabyte,
                                                  res.RAMused );
            UsedPhysicalMem.ToolTipText = UsedPhysicalMem.Text;

            // The bar shows only the unit text after its value, and the full used figure goes to
            // the tooltip. The virtual-memory bar below follows the same steps.
            pgbUsedPageFile.Maximum = ( Int32 )curMemory.TotalPageFile;
            pgbUsedPageFile.Value = ( Int32 )curMemory.UsedPageFile;
            pgbUsedPageFile.ProgressPostText = String.Format( " {0} {1}",
                                                              res.Megabyte,
                                                              res.RAMused );
            toolTip1.SetToolTip( pgbUsedPageFile,
                                 String.Format( "{0} {1} {2}",
                                                curMemory.UsedPageFile.ToString( "#,###" ),
                                                res.Megabyte,
                                                res.RAMused ) );


            pgbUsedVirtualMem.Maximum = ( Int32 )curMemory.TotalVirtualMem;
            pgbUsedVirtualMem.Value = ( Int32 )curMemory.UsedVirualMem;
            pgbUsedVirtualMem.ProgressPostText = String.Format( " {0} {1}",
                                                                res.Megabyte,
                                                                res.RAMused );
            toolTip1.SetToolTip( pgbUsedVirtualMem,
                                 String.Format( "{0} {1} {2}",
                                                curMemory.UsedVirualMem.ToString( "#,###" ),
                                                res.Megabyte,
                                                res.RAMused ) );
        }

        /// <summary> Radiobutton by timer checke event </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void rdoByTimer_CheckedChanged( object sender, EventArgs e )
        {
            // Returns early while automatic mode is off, so radio changes then leave the inputs
            // alone. Otherwise only the interval combo is enabled.
            if (!ckbAutomaticMemoryDefrag.Checked) return;
            cboInterval.Enabled = true;
            dtpAtTime.Enabled = false;
            trbByMinMemory.Enabled = false;
            lbl0Percent.Enabled = false;
            lbl50Percent.Enabled = false;
            txtMinimumMemorySize.Enabled = false;
        }

        /// <summary>Radiobutton at time checked event</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void rdoAtTime_CheckedChanged( object sender, EventArgs e )
        {
            // Same guard. Only the time picker is enabled.
            if (!ckbAutomaticMemoryDefrag.Checked) return;
            dtpAtTime.Enabled = true;
            cboInterval.Enabled = false;
            trbByMinMemory.Enabled = false;
            lbl0Percent.Enabled = false;
            lbl50Percent.Enabled = false;
            txtMinimumMemorySize.Enabled = false;
        }

        /// <summary>Radiobutton by min memory checked event </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void rdoByMinMemory_CheckedChanged( object sender, EventArgs e )
        {
            // Same guard. The track bar, its 0% and 50% labels and the text box are enabled
            // together.
            if (!ckbAutomaticMemoryDefrag.Checked) return;
            trbByMinMemory.Enabled = true;
            lbl0Percent.Enabled = true;
            lbl50Percent.Enabled = true;
            txtMinimumMemorySize.Enabled = true;
            dtpAtTime.Enabled = false;
            cboInterval.Enabled = false;
        }

        private void trbByMinMemory_Scroll( object sender, EventArgs e )
        {
            // Scroll fires on user moves, so after a drag the box shows e.g. "25%". Setting Value
            // in code leaves the old text.
            txtMinimumMemorySize.Text = String.Format( "{0}%", trbByMinMemory.Value );
        }

        /// <summary>Start or cancel the manual memory defragmentation</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnStartMemoryDefrag_Click( object sender, EventArgs e )
        {
            // IsCanceled true means no run is in progress, so the button starts one with the
            // result dialog. Otherwise the same button cancels.
            if (MemoryOptimize.IsCanceled)
            {
                OptimizeMemory( true );
            }
            else
            {
                CancelOptimizing();
            }
            return;
        }

        /// <summary>Load RAM defrag control</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void RAMDefragControl_Load( object sender, EventArgs e )
        {
            // Order matters: texts bind the interval list before the settings select an entry.
            // Then polling starts and the current theme is applied.
            SetDefaultTexts( null, null );
            GetAutoRAMDefragSettings(); 
            tmrMemoryReader.Start();
            ThemeManager_SchemeChanged( sender, e );
        }

        /// <summary>ThemeManager.SchemeChange event </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Args</param>
        private void ThemeManager_SchemeChanged( object sender, EventArgs e )
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            pnlAction.BackColor = BackColor;
            pnlMemoryDefragPanel.BackColor = BackColor;
        }
       
        /// <summary>Automatic defrag start time changed event</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void dtpAtTime_ValueChanged( object sender, EventArgs e )
        {
            // Stored at once. The AtTime branch of AutoDefragTimer_Tick compares the current time
            // with it.
            AutoRAMDefrag.StartTime = dtpAtTime.Value;
        }

        private void trbByMinMemory_ValueChanged( object sender, EventArgs e )
        {
            // The value lies in the track bar's 0 to 50 range and is compared with the free-memory
            // percentage in AutoDefragTimer_Tick.
            AutoRAMDefrag.MinimumMemory = ( UInt32 )trbByMinMemory.Value;
        }

        private void AutoDefragTimer_Tick( object sender, EventArgs e )
        {
            // Skips the tick while a run is in progress.
            if (!MemoryOptimize.IsCanceled) return;

            // A ByTimer tick may have changed the interval. Any other mode resets it to 5000 ms,
            // which the AtTime window assumes.
            if (!rdoByTimer.Checked &&
                AutoDefragTimer.Interval != DEFAULT_TIMER_INTERVAL)
            {
                AutoDefragTimer.Interval = DEFAULT_TIMER_INTERVAL;
            }

            if (rdoAtTime.Checked)
            {
                // Days are not tested, only the time of day. The run fires only when StartTime
                // passed within the last 5 s poll, so one tick runs it.
                TimeSpan time = AutoRAMDefrag.StartTime.Subtract( DateTime.Now );
                // Example: StartTime 14:30:00 and now 14:30:03 give -3 s. Hours and minutes are 0,
                // and -3000 ms lies in (-5000, 0], so it runs. At 14:30:06 the value is -6000 and
                // it does not.
                if (time.Hours == 0 &&
                    time.Minutes == 0 &&
                    time.Seconds * 1000 + time.Milliseconds <= 0 &&
                    time.Seconds * 1000 + time.Milliseconds > -DEFAULT_TIMER_INTERVAL)
                {
                    OptimizeMemory( false );
                }
            }
            else if (rdoByMinMemory.Checked)
            {
                MemoryData curMemory = MemoryData.GetMemoryStatusByWMI( true );
                // This fires when the free share falls to the threshold or below. With 80% used
                // (20% free) and MinimumMemory 25, it runs; with 70% used (30% free) it does not.
                if ((100 - curMemory.UsedMemoryPercent) <= AutoRAMDefrag.MinimumMemory)
                {
                    OptimizeMemory( false );
                }
            }
            else if (rdoByTimer.Checked)
            {
                // From the first ByTimer tick on, the timer uses the stored TimerInterval, and
                // each tick starts a run without the result dialog.
                AutoDefragTimer.Interval = AutoRAMDefrag.TimerInterval;
                OptimizeMemory( false );
            }
        }

        #endregion

        /// <summary>Automatic defrag interval changed event</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        private void cboInterval_SelectionChangeCommitted( object sender, EventArgs e )
        {
            // SelectedValue is the bound MemoryDefragInterval itself, since no ValueMember is set.
            // This event fires on user choice, not when code sets SelectedIndex.
            AutoRAMDefrag.TimerInterval = ( (MemoryDefragInterval)cboInterval.SelectedValue ).Seconds;
        }

        /// <summary>Set Automatick MemoryDefrag options from Form to AutoRAMDefrag class </summary>
        private void SetAutoRAMDefragSettings()
        {
            // With no mode button checked, Model keeps its stored value.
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

            AutoRAMDefrag.MinimumMemory = ( UInt32 )trbByMinMemory.Value;
            AutoRAMDefrag.StartTime = dtpAtTime.Value;
            AutoRAMDefrag.TimerInterval = ( (MemoryDefragInterval)cboInterval.SelectedValue ).Seconds;
        }

        /// <summary>Set Automatick MemoryDefrag options from AutoRAMDefrag class to Form </summary>
        private void GetAutoRAMDefragSettings()
        {
            // Unknown models fall back to ByTimer. Checking a radio here raises its handler, which
            // changes nothing while the automatic box is still unchecked.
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
            // TrackBar throws if the stored value lies outside 0 to 50.
            trbByMinMemory.Value = ( Int32 )AutoRAMDefrag.MinimumMemory;
            // Called directly because assigning an unchanged Value raises no ValueChanged.
            trbByMinMemory_ValueChanged( null, EventArgs.Empty );

            dtpAtTime.Value = AutoRAMDefrag.StartTime;

            // FindIndex returns -1 when no list entry has the stored seconds.
            cboInterval.SelectedIndex =
                MemoryDefragInterval.MemoryDefragIntervalList.FindIndex( memory => ( memory.Seconds == AutoRAMDefrag.TimerInterval ) );

            if (cboInterval.SelectedIndex == -1)
            {
                // Falls back to the fourth list entry. Setting SelectedIndex in code raises no
                // SelectionChangeCommitted, so TimerInterval takes this entry only when settings
                // are copied back on closing.
                cboInterval.SelectedIndex = 3;
            }

            // Set last. If this changes the box, its handler enables the mode inputs, starts
            // AutoDefragTimer and serializes, using the values loaded above.
            ckbAutomaticMemoryDefrag.Checked = AutoRAMDefrag.IsActive;
        }


        private void MemoryOptimize_OptimizeProgress(Object sender, ProcessEventArgs e)
        {
            // Null arguments are ignored. Otherwise the bar mirrors the reported range and
            // position.
            if (e == null ) return;

            prsOptimizeProgress.Maximum = e.Maximum;
            prsOptimizeProgress.Minimum = e.Minimum;
            prsOptimizeProgress.Value = e.Value;
        }

        /// <summary>Optimizing memory</summary>
        /// <param name="showResultDialog">show result</param>
        public void OptimizeMemory( Boolean showResultDialog )
        {
            try
            {
                // A run already in progress is not restarted. This return still passes through the
                // finally block, so CancelOptimizing runs.
                if (!MemoryOptimize.IsCanceled)
                {
                    return;
                }
                btnStartMemoryDefrag.Text = res.btnCancelMemoryDefrag;

                // Reader polling pauses during the run and resumes in CancelOptimizing.
                tmrMemoryReader.Stop();
                MemoryData curMemory = MemoryData.GetMemoryStatusByWMI( true );

                // FillMemory gets the available physical memory read just before the run. Its
                // result decides whether the dialog may appear.
                Boolean isDefraged = MemoryOptimize.FillMemory( curMemory.AvailPhysicalMem,
                                                                false );
                WindowsAPI.ReduceAppMemory();
                if (isDefraged && showResultDialog)
                {
                    // A second reading after the run gives the dialog its before and after
                    // figures.
                    MemoryData after = MemoryData.GetMemoryStatusByWMI( true );
                    if (_frame.UserSettings.ShowRAMDefragSuccess)
                    {
                        SuccessForm.ShowDialog( _frame.Form, _frame, curMemory, after );
                        // Disposes the dialog, so the next result shows a new form.
                        SuccessForm = null;
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are traced, not rethrown, and the finally block still restores the idle
                // state.
                Trace.WriteLine( null, TraceLevel.Error, ex );
            }
            finally
            {
                CancelOptimizing();
            }
        }

        /// <summary>Cancel optimizing and restore the start state</summary>
        public void CancelOptimizing()
        {
            // Marks the optimizer idle, so the button and the automatic timer can start runs
            // again. It then resets the progress bar, the button text and reader polling.
            MemoryOptimize.IsCanceled = true;
            prsOptimizeProgress.Value = 0;
            btnStartMemoryDefrag.Text = res.btnStartMemoryDefrag;
            tmrMemoryReader.Start();
        }
    }
}
