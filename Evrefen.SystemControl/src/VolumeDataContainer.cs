/*
 * Runs WMI defragmentation analysis and defragmentation for one logical disk on background workers
 * and reports back to the list view row that shows it. StartAnalysis or StartDefrag lazily builds
 * a worker and passes the container itself as the work argument. It also starts a shared timer
 * that raises ProgressChanged for the row until a completion handler stops it. The DoWork handlers
 * write results into the container's properties. The completed handlers raise Analysed or
 * Defragmented unless the run was cancelled or its worker has since been replaced. Reset rebinds
 * the container to a new row and disk, cancels running work and discards the workers and timer.
 */
namespace Evrefen.SystemControl
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;

    using Evrefen.Common;
    using Evrefen.Common.WMI;

    using Trace = Evrefen.Common.Trace;

    public class VolumeDataContainer
    {
        #region Events

        public event EventHandler<EventArgs<VolumeDataContainer>> Analysed;
        public event EventHandler<EventArgs<VolumeDataContainer>> Defragmented;
        public event EventHandler<EventArgs<ListViewItem>> ProgressChanged;

        protected virtual void OnAnalysed(EventArgs<VolumeDataContainer> e)
        {
            // Copy to a temporary variable to be thread-safe.
            var eh = Analysed;

            if (eh != null)
            {
                eh(this, new EventArgs<VolumeDataContainer>(this));
            }
        }

        protected virtual void OnDefragmented(EventArgs<VolumeDataContainer> e)
        {
            // Copy to a temporary variable to be thread-safe.
            var eh = Defragmented;

            if (eh != null)
            {
                eh(this, new EventArgs<VolumeDataContainer>(this));
            }
        }

        protected virtual void OnProgressChanged(EventArgs<ListViewItem> e)
        {
            // Copy to a temporary variable to be thread-safe.
            var eh = ProgressChanged;

            if (eh != null)
            {
                eh(this, e);
            }
        }

        #endregion Events

        #region Fields

        private readonly int _embeddedControlIndex;

        private BackgroundWorker _analysisWorker;
        private BackgroundWorker _defragWorker;
        private Timer _timer;

        #endregion Fields

        #region Properties

        private IWin32Window Owner { get; set; }
        public ListViewItem Item { get; private set; }
        public LogicalDisk Disk { get; private set; }

        public Volume Volume { get; set; }
        public DefragAnalysis Analysis { get; set; }
        public bool? DefragRecommended { get; set; }
        public DefragAnalysis Defrag { get; set; }

        /// <summary>
        /// True when no analysis worker exists yet or the current one is idle. After Reset it is
        /// true again, because the field is null.
        /// </summary>
        public bool CanAnalysing
        {
            get { return _analysisWorker == null || !_analysisWorker.IsBusy; }
        }

        public bool CanDefragmenting
        {
            get { return _defragWorker == null || !_defragWorker.IsBusy; }
        }

        /// <summary>
        /// Created on first access with its handlers wired once. Reset nulls the field, so the next
        /// access builds a fresh worker, and the completed handler tells old from new by comparing
        /// sender with the field.
        /// </summary>
        private BackgroundWorker AnalysisWorker
        {
            get
            {
                if (_analysisWorker == null)
                {
                    _analysisWorker = new BackgroundWorker();
                    _analysisWorker.WorkerSupportsCancellation = true;
                    _analysisWorker.DoWork += AnalysisBackgroundWorker_DoWork;
                    _analysisWorker.RunWorkerCompleted += AnalysisBackgroundWorker_RunWorkerCompleted;
                }

                return _analysisWorker;
            }
        }

        private BackgroundWorker DefragWorker
        {
            get
            {
                if (_defragWorker == null)
                {
                    _defragWorker = new BackgroundWorker();
                    _defragWorker.WorkerSupportsCancellation = true;
                    _defragWorker.DoWork += DefragBackgroundWorker_DoWork;
                    _defragWorker.RunWorkerCompleted += DefragBackgroundWorker_RunWorkerCompleted;
                }

                return _defragWorker;
            }
        }

        /// <summary>
        /// A new Windows Forms timer starts at the default 100 ms interval, so the first tick comes
        /// quickly before the tick handler changes the interval.
        /// </summary>
        private Timer WorkingTimer
        {
            get
            {
                if (_timer == null)
                {
                    _timer = new Timer();
                    _timer.Tick += WorkingTimer_Tick;
                }

                return _timer;
            }
        }

        #endregion Properties

        #region Class lifecycle

        public VolumeDataContainer(
            IWin32Window owner,
            int embeddedControlIndex,
            ListViewItem item,
            LogicalDisk disk)
        {
            Owner = owner;
            _embeddedControlIndex = embeddedControlIndex;
            Item = item;
            Disk = disk;
        }

        #endregion Class lifecycle

        #region Public methods

        /// <summary>
        /// Does nothing while an analysis is already running. Writes into the third column, so Item
        /// needs at least three subitems.
        /// </summary>
        public void StartAnalysis()
        {
            if (!AnalysisWorker.IsBusy)
            {
                Item.SubItems[2].Text = Resources.strings.DefragAnalysisStarted;
                AnalysisWorker.RunWorkerAsync(this);
                WorkingTimer.Start();
            }
        }

        public void StartDefrag()
        {
            if (!DefragWorker.IsBusy)
            {
                DefragWorker.RunWorkerAsync(this);
                WorkingTimer.Start();
            }
        }

        /// <summary>
        /// Volume is cleared here, so the caller must set it again before the next start. Otherwise
        /// DoWork's null dereference is caught and traced, and the event still fires.
        /// </summary>
        public void Reset(ListViewItem item, LogicalDisk disk)
        {
            Item = item;
            Disk = disk;

            Volume = null;
            Analysis = null;
            Defrag = null;

            if (_defragWorker != null)
            {
                if (_defragWorker.IsBusy)
                {
                    _defragWorker.CancelAsync();
                }
            }
            // Dropping the reference right after CancelAsync is safe: a cancelled or replaced
            // worker discards its results and raises no event for the new item and disk.
            _defragWorker = null;

            if (_analysisWorker != null)
            {
                if (_analysisWorker.IsBusy)
                {
                    _analysisWorker.CancelAsync();
                }
            }
            _analysisWorker = null;

            if (_timer != null)
            {
                _timer.Stop();
            }
            // Stopping and dropping the timer ends ProgressChanged for the old row. WorkingTimer
            // builds a new timer on the next start.
            _timer = null;
        }

        #endregion Public methods

        #region Private events

        private void AnalysisBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var dataContainer = e.Argument as VolumeDataContainer;

            try
            {
                DefragAnalysis analysis;
                bool recommended;

                // Blocking WMI call on the worker thread, with results returned through out
                // parameters.
                dataContainer.Volume.DefragAnalysis(out analysis, out recommended);

                // Cancellation is only checked after the WMI call returns, so a cancelled run
                // still waits for it, but its results are not stored.
                if (((BackgroundWorker)sender).CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                dataContainer.Analysis = analysis;
                dataContainer.DefragRecommended = recommended;
            }
            catch (Exception exc)
            {
                // Failures are traced and swallowed so the completed handler always runs and the
                // list is told the volume finished unless the run was cancelled.
                Trace.WriteLine(Owner, TraceLevel.Error, exc, Resources.strings.ErrorOnWMIDefragAnalysis);
            }

            // Also picks up a cancellation requested during the catch block or after the
            // properties were set, so the completed handler skips the event.
            e.Cancel = ((BackgroundWorker)sender).CancellationPending;

            e.Result = dataContainer;
        }

        private void AnalysisBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Comparing sender with the field drops completions from a worker that Reset
            // discarded. The early return also avoids reading e.Result on a cancelled run, where
            // BackgroundWorker throws.
            if (e.Cancelled || sender != _analysisWorker)
            {
                return;
            }

            // Runs on the synchronization context captured by RunWorkerAsync, so the Forms timer
            // is stopped there rather than from the worker thread.
            WorkingTimer.Stop();

            OnAnalysed(new EventArgs<VolumeDataContainer>(e.Result as VolumeDataContainer));
        }

        private void DefragBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var dataContainer = e.Argument as VolumeDataContainer;

            try
            {
                DefragAnalysis analysis;
                // The analysis returned after defragmenting goes to Defrag, leaving Analysis as it
                // was.
                dataContainer.Volume.Defrag(true, out analysis);

                if (((BackgroundWorker)sender).CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                dataContainer.Defrag = analysis;
            }
            catch (Exception exc)
            {
                // Swallowed like the analysis path, so Defragmented still fires with Defrag
                // unchanged.
                Trace.WriteLine(Owner, TraceLevel.Error, exc, Resources.strings.ErrorOnWMIDefragAnalysis);
            }

            e.Cancel = ((BackgroundWorker)sender).CancellationPending;

            e.Result = dataContainer;
        }

        private void DefragBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Same guard as the analysis handler: skips cancelled runs and workers replaced by
            // Reset.
            if (e.Cancelled || sender != _defragWorker)
            {
                return;
            }
            WorkingTimer.Stop();

            OnDefragmented(new EventArgs<VolumeDataContainer>(e.Result as VolumeDataContainer));
        }

        private void WorkingTimer_Tick(object sender, EventArgs e)
        {
            // Reads Item at tick time, so after Reset a new timer reports the new row.
            OnProgressChanged(new EventArgs<ListViewItem>(Item));

            // Alternates the interval: from the default 100 ms the first tick sets 1000, the next
            // 500, then 1000 again, so ticks come 1.0 s and 0.5 s apart in turn.
            WorkingTimer.Interval = (WorkingTimer.Interval == 1000 ? 500 : 1000);
        }

        #endregion Private events
    }
}
