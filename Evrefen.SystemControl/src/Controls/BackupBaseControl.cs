/*
 * Provides the shared state and helpers for the backup and restore views. Profile lists come from
 * Frame on first read and are reused until cleared. The backup worker is built lazily from the
 * selected profile's drive. A column sorter serves list views, and an event asks the host to
 * switch views. The selected profile is static, so every instance reads and writes the same value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evrefen.SysBackup.Data;
using System.IO;
using Evrefen.SysBackup.Worker;
using Evrefen.SysBackup;
using Evrefen.Common.ColumnSorter;
using Evrefen.SystemControl.Properties;
using Evrefen.Common;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Basisklasse (BackupBaseControl) der Hauptklasse BackupControl
    /// </summary>
    public class BackupBaseControl : BaseControl
    {
        private List<Profile> _allProfileList;
        private List<Profile> _userProfileList;
        /// <summary>
        /// Static, so a profile chosen in one view is seen by every other view built on this class.
        /// </summary>
        private static Profile _currentProfile;
        private AbstractWorker _backupRestoreWorker;
        private ListViewColumnSorter _columnSorter;

        public event EventHandler<EventArgs<BackupControlStep>> ControlChanged;

        /// <summary>
        /// Loaded from Frame on the first read only; later reads return the same list until
        /// ReloadProfileLists clears it.
        /// </summary>
        protected List<Profile> AllProfiles
        {
            get
            {
                if (_allProfileList == null)
                {
                    _allProfileList = Profile.GetAllProfiles(Frame);
                }
                return _allProfileList;
            }
        }

        protected List<Profile> UserProfiles
        {
            get
            {
                if (_userProfileList == null)
                {
                    _userProfileList = Profile.GetUserProfiles(Frame);
                }
                return _userProfileList;
            }
        }

        public static Profile CurrentProfile
        {
            get
            {
                return _currentProfile;
            }
            set
            {
                _currentProfile = value;
            }
        }

        /// <summary>
        /// Aktueller Backup-Worker
        /// </summary>
        public AbstractWorker BackupRestoreWorker
        {
            // Must not be read before CurrentProfile is set, since the first read uses its
            // BackupDrive to pick a worker.
            get
            {
                if (_backupRestoreWorker == null)
                {
                    DriveType driveType = Evrefen.SysBackup.Helper.GetDriveType(Frame, CurrentProfile.BackupDrive);

                    // Only fixed, network and removable drives get a disk worker; for any other
                    // drive type the result stays null and the check runs again on the next read.
                    if ((driveType == DriveType.Fixed)
                        || (driveType == DriveType.Network)
                        || (driveType == DriveType.Removable))
                    {
                        _backupRestoreWorker = new BackupOnDisk(base.Frame, CurrentProfile);
                    }
                }

                // Once created, the worker is kept even if CurrentProfile changes later, unless
                // the protected setter replaces it.
                return _backupRestoreWorker;
            }
            protected set
            {
                _backupRestoreWorker = value;
            }
        }

        protected ListViewColumnSorter ColumnSorter
        {
            get
            {
                if (_columnSorter == null)
                {
                    _columnSorter = new ListViewColumnSorter();
                }

                return _columnSorter;
            }
        }


        /// <summary>
        /// Hosts subscribe to ControlChanged to learn which step to show next; with no subscriber
        /// the call does nothing.
        /// </summary>
        protected virtual void OnControlChanged(EventArgs<BackupControlStep> e)
        {

            if (ControlChanged != null)
            {
                ControlChanged(this, e);
            }
        }


        private BackupBaseControl() : this(null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupBaseControl"/> class.
        /// </summary>
        public BackupBaseControl(IFrame frame) : base(frame) { }

        /// <summary>
        /// Only clears the caches; the lists are fetched again on the next read of AllProfiles or
        /// UserProfiles.
        /// </summary>
        public void ReloadProfileLists()
        {
            _allProfileList = null;
            _userProfileList = null;
        }

        /// <summary>
        /// Event, ausgelöst wenn der Mauszeiger in das Control hovert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackupBaseControl_MouseHover(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        protected void ListViewSort(ListView listView, ColumnClickEventArgs e)
        {
            if ((listView == null) || (e == null))
            {
                return;
            }

            // Spalte schon einmal sortiert
            if (ColumnSorter.SortColumn == e.Column)
            {
                ColumnSorter.Order = (ColumnSorter.Order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                ColumnSorter.SortColumn = e.Column;
            }

            // Sort uses the list view's ListViewItemSorter, so ColumnSorter has to be assigned
            // there for the new column and order to apply.
            listView.Sort();
        }
    }
}
