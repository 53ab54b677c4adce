/*
 * Hosts one backup or restore view at a time inside ContentPanel and switches between them when a
 * child view raises ControlChanged. Each child view is built on first use, docked to fill the
 * panel and wired to the same handler. It is then kept in a field so that it is reused, with its
 * state, on every later switch. On load the startup view is shown. From then on, a child raising a
 * step leads through ShowControl_ControlChanged to ShowControl, which clears the panel and adds
 * the matching view.
 */
using System;
using System.Windows.Forms;
using Evrefen.SysBackup;
using Evrefen.SysBackup.Worker;
using Evrefen.SysBackup.Data;
using Evrefen.SystemControl.Properties;
using Evrefen.Common;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Steuerungsklasse
    /// </summary>
    public class BackupMainControl : BackupBaseControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Cached child views; each is null until its property below is first read, and is never
        /// reset afterwards.
        /// </summary>
        private BackupControl _backupControl;
        private RestoreControl _restoreControl;
       
        private BackupRestoreStartupControl _backupRestoreStartupControl;
        private BackupProfileControl _backupProfileControl;
        private BackupRestoreProgressControl _backupRestoreProgressControl;
        private BackupProfileManagement _backupProfileManagement;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 0);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(725, 491);
            this.ContentPanel.TabIndex = 0;
            // 
            // BackupMainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ContentPanel);
            this.Name = "BackupMainControl";
            this.Size = new System.Drawing.Size(725, 491);
            this.Load += new System.EventHandler(this.BackupMainControl_Load);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The single container for the current view; ShowControl keeps at most one control in it.
        /// </summary>
        private Panel ContentPanel;



        #endregion


        /// <summary>
        /// Each of these lazy properties hooks ControlChanged only when it creates the view, so the
        /// handler is attached once per view even though the property is read on every switch.
        /// </summary>
        private BackupControl BackupControl
        {
            get
            {
                if (_backupControl == null)
                {
                    _backupControl = new BackupControl(this.Frame);
                    _backupControl.Dock = DockStyle.Fill;
                    _backupControl.ControlChanged += ShowControl_ControlChanged;
                }
                return _backupControl;
            }
        }

        private RestoreControl RestoreControl
        {
            get
            {
                if (_restoreControl == null)
                {
                    _restoreControl = new RestoreControl(this.Frame);
                    _restoreControl.Dock = DockStyle.Fill;
                    _restoreControl.ControlChanged += ShowControl_ControlChanged;
                }
                return _restoreControl;
            }
        }

        private BackupRestoreStartupControl BackupRestoreStartupControl
        {
            get
            {
                if (_backupRestoreStartupControl == null)
                {
                    _backupRestoreStartupControl = new BackupRestoreStartupControl(this.Frame);
                    _backupRestoreStartupControl.Dock = DockStyle.Fill;
                    _backupRestoreStartupControl.ControlChanged += ShowControl_ControlChanged;
                }
                return _backupRestoreStartupControl;
            }
        }

        private BackupProfileControl BackupProfileControl
        {
            get
            {
                if (_backupProfileControl == null)
                {
                    _backupProfileControl = new BackupProfileControl(this.Frame);
                    _backupProfileControl.Dock = DockStyle.Fill;
                    _backupProfileControl.ControlChanged += ShowControl_ControlChanged;
                }
                return _backupProfileControl;
            }
        }

        private BackupRestoreProgressControl BackupRestoreProgressControl
        {
            get
            {
                if (_backupRestoreProgressControl == null)
                {
                    _backupRestoreProgressControl = new BackupRestoreProgressControl(this.Frame);
                    _backupRestoreProgressControl.Dock = DockStyle.Fill;
                    _backupRestoreProgressControl.ControlChanged += ShowControl_ControlChanged;
                }
                return _backupRestoreProgressControl;
            }
        }

        private BackupProfileManagement BackupProfileManagement
        {
            get
            {
                if (_backupProfileManagement == null)
                {
                    _backupProfileManagement = new BackupProfileManagement(this.Frame);
                    _backupProfileManagement.Dock = DockStyle.Fill;
                    _backupProfileManagement.ControlChanged += ShowControl_ControlChanged;
                }
                return _backupProfileManagement;
            }
        }
       
        /// <summary>
        /// InitializeComponent creates ContentPanel and hooks Load, so it has to run before any
        /// view is shown.
        /// </summary>
        public BackupMainControl(IFrame frame) : base(frame)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The first view comes from the Startup step, which ShowControl handles through its
        /// default branch.
        /// </summary>
        private void BackupMainControl_Load(object sender, EventArgs e)
        {
            ShowControl(BackupControlStep.Startup);
        }


        private void ShowControl_ControlChanged(Object sender, EventArgs<BackupControlStep> e)
        {
            // A null argument is ignored and the current view stays in place.
            if (e == null)
            {
                return;
            }

            ShowControl(e.Value);
        }


        private void ShowControl(BackupControlStep backupControlStep)
        {
            // Clear only detaches the current view and does not dispose it, so the cached instance
            // can be added again later; for example, going from Profile back to Backup reuses the
            // same BackupControl.
            ContentPanel.Controls.Clear();

            switch (backupControlStep)
            {
                case BackupControlStep.Backup:
                    ContentPanel.Controls.Add(BackupControl);
                    break;

                case BackupControlStep.Profile:
                    ContentPanel.Controls.Add(BackupProfileControl);
                    break;

                case BackupControlStep.Restore:
                    ContentPanel.Controls.Add(RestoreControl);
                    break;

                // RestoreAction shows the same RestoreControl instance as Restore, so both steps
                // share its state.
                case BackupControlStep.RestoreAction:
                    ContentPanel.Controls.Add(RestoreControl);
                    break;

                case BackupControlStep.ProfileManagement:
                    ContentPanel.Controls.Add(BackupProfileManagement);
                    break;

                // Startup and any step not listed above fall back to the startup view.
                default:
                    ContentPanel.Controls.Add(BackupRestoreStartupControl);
                    break;
            }
        }
    }
}
