/*
 * Reports whether any local disk volume needs defragmenting. StartCleaning lists volumes through
 * WMI, runs the defrag analysis of each local disk on a BackgroundWorker, and pumps the message
 * loop until the worker's completion handler or a 30-minute timer sets _recommended. It stops at
 * the first volume that gets a positive result and returns true, otherwise false. The worker, the
 * flag and the timer are fields shared by StartCleaning and the event handlers.
 */
using System;
using System.Windows.Forms;

using Evrefen.Common.PluginBase;
using Evrefen.Common.WMI;
using Evrefen.FileSystem.Resources;
using Evrefen.Common;
using System.Drawing;
using System.Management;
using Application = System.Windows.Forms.Application;

namespace Evrefen.FileSystem
{
    public class HDDDefragAnalysis : ICleaning
    {
        #region Fields

        private System.ComponentModel.BackgroundWorker _worker;
        /// <summary>
        /// Null while a volume is being analysed, then true or false from the worker, or false from
        /// the timer.
        /// </summary>
        private bool? _recommended;
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread, delivered through the DoEvents
        /// loop.
        /// </summary>
        private Timer _emergencyTimer;
        #endregion

        #region ICleaning Members

        public object StartCleaning(IWin32Window owner, string dataPath, params object[] additionalParams)
        {
            // Reset so that a value left from an earlier call does not end the first wait at once.
            _recommended = null;
            _emergencyTimer = new Timer();
            _emergencyTimer.Interval = 1800000;//30 Minutes
            _emergencyTimer.Tick += new EventHandler(EmergencyTimer_Tick);

            VolumeCollection volumeCollection = Volume.GetInstances();
            foreach (Volume volume in volumeCollection)
            {
                // Volumes that report no drive type are skipped.
                if (volume.DriveType != null)
                {
                    // only local file system
                    if (volume.DriveType.Value == DriveTypeValues.Local_Disk)
                    {
                        // A new worker for each volume; replacing the field is what lets
                        // Worker_RunWorkerCompleted ignore a worker from an earlier wait.
                        _worker = new System.ComponentModel.BackgroundWorker();
                        _worker.DoWork += new System.ComponentModel.DoWorkEventHandler(Worker_DoWork);
                        _worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
                        _worker.RunWorkerAsync(volume);
                        // The timer is restarted for each volume, so every wait gets the full interval.
                        _emergencyTimer.Stop();
                        _emergencyTimer.Start();
                        // DoEvents lets the worker's completion and the timer's Tick be delivered
                        // on this thread when StartCleaning runs on a UI thread; either one sets
                        // _recommended and ends the wait.
                        while (_recommended == null)
                        {
                            Application.DoEvents();
                        }
                        // A timeout also lands here as false, so the search moves on to the next
                        // volume while the timed-out worker keeps running.
                        if (_recommended.Value == true)
                        {
                            break;
                        }
                        // Reset before the next volume; without it the next wait loop would exit
                        // at once with the old answer.
                        _recommended = null;
                    }
                }
            }

            _emergencyTimer.Stop();
            _emergencyTimer.Dispose();
            // With no local disks, or none recommended, _recommended is null here and false is
            // returned, boxed into object.
            return _recommended ?? false;
        }

        void EmergencyTimer_Tick(object sender, EventArgs e)
        {
            // A timed-out analysis counts as not recommended.
            _recommended = false;
        }

        public void StopCleaning(IWin32Window owner, params object[] additionalParams)
        {

        }

        #endregion

        #region IPlugin Members

        public object AdditionalInfo
        {
            get
            {
                return null;
            }
            set
            {
                
            }
        }

        public string Description
        {
            get { return Strings.HDDDefragDescription; }
        }

        public Image Icon
        {
            get { return Images.drive_defrag_32; }
        }

        public bool IsDisposed
        {
            get { return false; }
        }

        public bool IsStoppable
        {
            get { return false; }
        }

        public string Name
        {
            get { return Strings.HDDDefrag; }
        }

        public Common.PluginBase.PluginCategory PluginCategory
        {
            get { return PluginCategory.HardDiskDefrag; }
        }

        public byte SortIndex
        {
            get { return 10; }
        }

        public Version Version
        {
            get { return Environment.Version; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion

        #region Methods
        void Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A worker from an earlier, abandoned wait is ignored.
            if (sender != _worker)
            {
                return;
            }
            // If DoWork threw, the volume counts as not advised.
            _recommended = e.Error == null && System.Convert.ToBoolean(e.Result);
        }

        /// <summary>
        /// Runs on a worker thread; the analysis details are discarded and only the recommended
        /// flag goes back through e.Result.
        /// </summary>
        private void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Volume volume = e.Argument as Volume;

            DefragAnalysis analysis;
            bool recommended;
            volume.DefragAnalysis(out analysis, out recommended);

            e.Result = recommended;
        }
        #endregion
    }
}
