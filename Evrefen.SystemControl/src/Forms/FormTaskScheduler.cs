/*
 * Runs a hidden, tray-only registry maintenance pass. Load checks the license, shows a balloon tip
 * and starts a registry scan over the categories from Registry.Data.Category. When the scan
 * reports completion, the found errors are backed up to an XML backup file and then deleted.
 * Defragmentation starts next, and its finish event closes the form. The scanner and defragmenter
 * are created lazily with their handlers attached, each step logs exceptions instead of breaking
 * the chain, and closing is cancelled while defragmentation runs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry;

namespace Evrefen.SystemControl.Forms
{
	/// <summary>
	/// TaskSchedulerForm
	/// </summary>
	public class FormTaskScheduler : System.Windows.Forms.Form
	{
        #region fields    

		private IFrame _frame;
	    private RegScan _regScan;       
        private Defragment _defrag;
		        
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip mnuNotifyIcon;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ToolStripMenuItem mnuCancel;

        #endregion

        #region properties	

        /// <summary>
        /// The first read creates the scanner and hooks its completion and exception events, so
        /// Start, BackupErrors and DeleteErrors all act on one instance.
        /// </summary>
        private RegScan RegScan
	    {
	        get
	        {
                if (this._regScan == null)
                {
                    this._regScan = new RegScan();
                    this._regScan.ScanIsDone += RegScan_ScanIsDone;
                    this._regScan.RegistryAnalyseException += RegScan_RegistryAnalyseException;
                }
	            return this._regScan;
	        }
            set
            {
                // Assigning null stops and disposes the current scanner; the next read then builds
                // a fresh one with its handlers attached.
                if (this._regScan != null && value == null)
                {
                    this._regScan.Stop();
                    this._regScan.Dispose();
                }
                this._regScan = value;
            }
	    }

        /// <summary>
        /// Gets or sets Defragmentation
        /// </summary>
        public Defragment Defragmentation
        {
            get
            {
                if (this._defrag == null)
                {
                    this._defrag = new Defragment();
                    this._defrag.DefragException += Defragmentation_DefragException;
                    this._defrag.DefragFinish += Defragmentation_DefragFinish;
                }
                return this._defrag;
            }
            // An assigned instance is used as given; the getter attaches handlers only to
            // instances it creates itself.
            set { this._defrag = value; }
        }

        #endregion

        #region constructor
		
		/// <summary>
		/// Initializes a new instance of the FormTaskScheduler class.
		/// </summary>
		public FormTaskScheduler()
		{			
			InitializeComponent();
			
			this._frame = new Frame(this);
			this._frame.MainFormClosing += Frame_MainFormClosing;

			this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
			this.notifyIcon1.BalloonTipTitle = this._frame.AppSettings.AppDisplayName;
            this.notifyIcon1.BalloonTipText = Resources.strings.TaskSchedulerRegistryOnWork;

            this.notifyIcon1.Text = Resources.strings.TaskSchedulerRegistryOnWork;
            this.mnuCancel.Text = Resources.strings.Exit;			
		}

        #endregion

        #region events
		private void TaskSchedulerForm_Load(object sender, System.EventArgs e)
		{
		    this.Visible = false;
            Hide();

            this.Height = 0;
            this.Width = 0;
            this.Top = 0;
            this.Left = 0;

            // A manipulated license closes the form before any scan starts.
            if (this._frame.LicenseChecker.LicenseStatus == Lima.LicenseStatus.LicenseManipulated)
            {
                // license is not valid close Task Scheduler
                this.mnuCancel_Click(sender, e);                
                return;
            }

            try
            {
                this.notifyIcon1.ShowBalloonTip(30);
                // Load itself never closes the form; the run continues only from
                // RegScan_ScanIsDone.
                this.RegScan.Start(Registry.Data.Category.GetCategories(), this._frame.UserSettings.CultureInfo, this._frame.ScanExceptionList);
            }
            catch (Exception exc)
            {
                Common.Trace.WriteLine(null, TraceLevel.Error, exc);
            }
		}

		private void mnuCancel_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}

		private void RegScan_ScanIsDone(object sender, EventArgs e)
		{
            try
            {
                // The backup runs first and shares a try block with the deletion, so if the backup
                // throws, no errors are deleted.
                this.RegScan.BackupErrors(this._frame.CreateRegistryBackupFile(Common.BackupTypes.XmlFormat), Common.BackupTypes.XmlFormat);
                this.RegScan.DeleteErrors();
            }
            catch (Exception exc)
            {
                Common.Trace.WriteLine(null, TraceLevel.Error, exc);
            }
		    
            // A separate try block, so defragmentation starts even when the backup or the deletion
            // failed.
            try
            {
                this.Defragmentation.Start(this._frame.UserSettings.CultureInfo);
            }
            catch (Exception exc)
            {
                Common.Trace.WriteLine(null, TraceLevel.Error, exc);
            }
		}

        /// <summary>
        /// Defragmentation finishing is the normal end of the run and closes the form.
        /// </summary>
        private void Defragmentation_DefragFinish(object sender, EventArgs e)
        {
            this.mnuCancel_Click(sender, e);
        }
		
		/// <summary>
		/// Wired both to the frame's MainFormClosing and to this form's own FormClosing in
		/// InitializeComponent.
		/// </summary>
		private void Frame_MainFormClosing(object sender, FormClosingEventArgs e)
		{
            if (this.RegScan != null)
            {
                this.RegScan.Stop();                
            }
            // Reading Defragmentation creates a defragmenter if none exists yet; one that is still
            // running cancels the close.
            if (this.Defragmentation.IsRunning)
            {
                e.Cancel = true;
            }
		    // The icon is hidden even when this close has just been cancelled.
		    this.notifyIcon1.Visible = false;
		}

        /// <summary>
        /// Scan errors are only traced at Info level and do not stop the scan.
        /// </summary>
        private void RegScan_RegistryAnalyseException(object sender, RegistryExceptionEventArgs e)
        {
            Common.Trace.WriteLine(this, TraceLevel.Info, "Registry TaskScheduler Analysis");
            Common.Trace.WriteLine(this, TraceLevel.Info, e.RegKey.ToString());
            Common.Trace.WriteLine(this, TraceLevel.Info, e.RegistryException);
        }

        private void Defragmentation_DefragException(object sender, RegistryExceptionEventArgs e)
        {
            Common.Trace.WriteLine(this, TraceLevel.Info, "Registry TaskScheduler Defrag");
            Common.Trace.WriteLine(this, TraceLevel.Info, e.RegistryException);
        }

        #endregion

        #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the notify icon and its menu, so disposing it removes the tray icon.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTaskScheduler));
            this.mnuNotifyIcon = new System.Windows.Forms.ContextMenuStrip(components);
            this.mnuCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(components);
            this.mnuNotifyIcon.SuspendLayout();

            this.SuspendLayout();
            this.mnuNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCancel});
            this.mnuNotifyIcon.Name = "mnuNotifyIcon";
            this.mnuNotifyIcon.Size = new System.Drawing.Size(111, 26);

            this.mnuCancel.Image = global::Evrefen.SystemControl.Properties.Resources.Handstop_16;
            this.mnuCancel.Name = "mnuCancel";
            this.mnuCancel.Size = new System.Drawing.Size(110, 22);
            this.mnuCancel.Text = "Cancel";
            this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);

            this.notifyIcon1.ContextMenuStrip = this.mnuNotifyIcon;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Visible = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(216, 56);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskSchedulerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frame_MainFormClosing);
            this.Load += new System.EventHandler(this.TaskSchedulerForm_Load);
            this.mnuNotifyIcon.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

    }
}
