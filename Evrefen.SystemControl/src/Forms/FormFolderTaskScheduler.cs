/*
 * Runs a hidden, tray-only cleanup pass. On load it checks the license state and shows a balloon
 * tip. It then clears the directories named in one stored XML list, deletes the files named in
 * another, and closes itself. Both lists are read lazily from the frame's data path, so the frame
 * built in the constructor must exist before Load runs. Each cleanup step has its own try block
 * that only logs, so the form closes whether or not the steps succeed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common;

namespace Evrefen.SystemControl.Forms
{
	/// <summary>
	/// FormFolderTaskScheduler
	/// </summary>
	public class FormFolderTaskScheduler : System.Windows.Forms.Form
	{
        #region fields    

		/// <summary>
		/// Created in the constructor with this form as owner; it supplies the data path, app
		/// settings and license checker that Load relies on.
		/// </summary>
		private IFrame _frame;        
	    private FileSystem.FilesAsXml _filesAsXml;
	    private FileSystem.DirectoriesAsXml _directoriesAsXml;
	    private FileSystem.Folder _folder;
        
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip mnuNotifyIcon;
		private System.Windows.Forms.ToolStripMenuItem mnuCancel;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
        #endregion

        #region properties	

        /// <summary>
        /// Deserialized from the frame's data path on first read and cached, so later reads reuse
        /// the same list without reloading it.
        /// </summary>
        private FileSystem.FilesAsXml FilesAsXml
	    {
	        get
	        {
	            if (this._filesAsXml == null)
                {
                    this._filesAsXml = FileSystem.FilesAsXml.Deserialize(this._frame.DataPath);
                }
	            return this._filesAsXml;
	        }
	    }

	    private FileSystem.DirectoriesAsXml DirectoriesAsXml
	    {
	        get
	        {
                if (this._directoriesAsXml == null)
                {
                    this._directoriesAsXml = FileSystem.DirectoriesAsXml.Deserialize(this._frame.DataPath);
                }
	            return this._directoriesAsXml;
	        }	        
	    }

	    private Evrefen.FileSystem.Folder Folder
	    {
	        get
	        {
                if (this._folder == null)
                {
                    this._folder = new FileSystem.Folder();
                }
	            return this._folder;
	        }	        
	    }
        #endregion
        #region constructor        
		/// <summary>
		/// Initializes a new instance of the FormFolderTaskScheduler class.
		/// </summary>
		public FormFolderTaskScheduler()
		{			
			InitializeComponent();
			
			this._frame = new Frame(this);
			// When the frame reports the main form closing, the tray icon is hidden.
			this._frame.MainFormClosing += Frame_MainFormClosing;

			this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
			this.notifyIcon1.BalloonTipTitle = this._frame.AppSettings.AppDisplayName;
            this.notifyIcon1.BalloonTipText = Resources.strings.TaskSchedulerFolderOnWork;

            this.notifyIcon1.Text = Resources.strings.TaskSchedulerFolderOnWork;
            this.mnuCancel.Text = Resources.strings.Exit;			
		}

        #endregion

        #region events
		private void FormFolderTaskScheduler_Load(object sender, System.EventArgs e)
		{
		    // A zero size at the origin plus Hide keeps the borderless form from appearing, which
		    // leaves the notify icon as the only visible element.
		    this.Visible = false;
		    Hide();
            this.Height = 0;
            this.Width = 0;
            this.Top = 0;
            this.Left = 0;

            // A manipulated license ends the run before any balloon or deletion, closing through
            // the same path as the tray menu's Exit item.
            if (this._frame.LicenseChecker.LicenseStatus == Lima.LicenseStatus.LicenseManipulated)
            {
                // license is not valid close Task Scheduler
                this.mnuCancel_Click(sender, e);
                return;
            }

            this.notifyIcon1.ShowBalloonTip(30);
            
            try
            {
                this.Folder.Clear(null, true, this.DirectoriesAsXml);
            }
            catch (Exception exc)
            {
                Common.Trace.WriteLine(null, TraceLevel.Error, exc);
            }

		    // Kept in its own try block so that an exception from the folder clear above does not
		    // skip the file deletion.
		    try
		    {
                FileFunctions fileFunctions = new FileFunctions();
                fileFunctions.Delete(this.FilesAsXml.ToArray(), true);
            }
            catch (Exception exc)
            {
                Common.Trace.WriteLine(null, TraceLevel.Error, exc);
            }
            
            // Closes right after both steps, whether they succeeded or were only logged, so the
            // form lives for a single Load.
            this.mnuCancel_Click(sender, e);
		}

		private void mnuCancel_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}
		
		private void Frame_MainFormClosing(object sender, FormClosingEventArgs e)
		{
		    this.notifyIcon1.Visible = false;
		}

        #endregion

        #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the notify icon and its context menu, so disposing it also releases
			// the tray icon.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFolderTaskScheduler));
            this.mnuNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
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
            this.ClientSize = new System.Drawing.Size(198, 106);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFolderTaskScheduler";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormFolderTaskScheduler_Load);
            this.mnuNotifyIcon.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

    }
}
