/*
 * Runs as a hidden tray program that waits five minutes after loading, runs one registry scan, and
 * offers to remove the errors it found. Load sets the tray and menu texts and starts the one-shot
 * timer. The tick subscribes to the scan's events and starts the analysis. Category events add to
 * the error count, and the done event shows a balloon and reveals the remove item. That item
 * writes an XML backup before deleting anything. Every step reaches the scanner, paths and
 * settings through the one lazily created Frame, and closing stops the timer and the scan.
 */
namespace Evrefen.SCObserver
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    using Evrefen.Common;
    using Evrefen.ObserverLib;
    using Evrefen.Registry;
    using Evrefen.SCObserver.Resources;

    using Trace = Evrefen.Common.Trace;
    using Application = System.Windows.Forms.Application;

    #pragma warning disable 1591

    /// <summary>
    /// Invisible host form: zero opacity, no border and no taskbar entry, so only the tray icon and
    /// its menu are seen.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// 300000 ms = 5 minutes; replaces the 180000 ms set in InitializeComponent.
        /// </summary>
        private const int TIMER_INTERVAL = 300000; // wait for 5 minutes before start

        /// <summary>
        /// Backing field for the Frame property; it stays null until the first access.
        /// </summary>
        private Frame _frame;

        /// <summary>
        /// Summed over all categories of the one scan; it is never reset, because the scan runs
        /// once per process.
        /// </summary>
        private int _errorsFound;

        #region Windows-Forms entwickler Zeugs

        private System.ComponentModel.IContainer components;

        private NotifyIcon notifyIcon1;

        private ContextMenuStrip notifyMenu;

        private ToolStripMenuItem startMainAppMenuItem;

        private ToolStripMenuItem exitMenuItem;

        private ToolStripSeparator SplitterMenuItem;

        private Timer StartTimer;

        private ToolStripMenuItem RemoveRegistryProblemsMenuItem;

        private ToolStripSeparator toolStripMenuItem2;

        private ToolStripMenuItem DisableObservationMenu;

        /// <summary>
        /// The components container owns the tray icon, its menu and the timer, so disposing it
        /// also removes them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        // ReSharper disable once MethodTooLong
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.startMainAppMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveRegistryProblemsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SplitterMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.DisableObservationMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.notifyMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            this.notifyIcon1.ContextMenuStrip = this.notifyMenu;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = @"notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // notifyMenu
            // 
            this.notifyMenu.Items.AddRange(
                new ToolStripItem[]
                {
                    this.startMainAppMenuItem, 
                    this.RemoveRegistryProblemsMenuItem, 
                    this.toolStripMenuItem2, 
                    this.DisableObservationMenu, 
                    this.SplitterMenuItem, 
                    this.exitMenuItem
                });
            this.notifyMenu.Name = @"notifyMenu";
            this.notifyMenu.Size = new System.Drawing.Size(216, 126);
            // 
            // startMainAppMenuItem
            // 
            this.startMainAppMenuItem.Name = @"startMainAppMenuItem";
            this.startMainAppMenuItem.Size = new System.Drawing.Size(215, 22);
            this.startMainAppMenuItem.Text = @"Start Main program";
            this.startMainAppMenuItem.Click += new System.EventHandler(this.StartMainAppMenuItem_Click);
            // 
            // RemoveRegistryProblemsMenuItem
            // 
            this.RemoveRegistryProblemsMenuItem.Name = @"RemoveRegistryProblemsMenuItem";
            this.RemoveRegistryProblemsMenuItem.Size = new System.Drawing.Size(215, 22);
            this.RemoveRegistryProblemsMenuItem.Text = @"Remove Registry problems";
            this.RemoveRegistryProblemsMenuItem.Visible = false;
            this.RemoveRegistryProblemsMenuItem.Click += new System.EventHandler(this.RemoveRegistryProblemsMenuItem_Click);
            // 
            // SplitterMenuItem
            // 
            this.SplitterMenuItem.Name = @"SplitterMenuItem";
            this.SplitterMenuItem.Size = new System.Drawing.Size(212, 6);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = @"exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(215, 22);
            this.exitMenuItem.Text = @"Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // StartTimer
            // 
            this.StartTimer.Interval = 180000;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // DisableObservationMenu
            // 
            this.DisableObservationMenu.Name = @"DisableObservationMenu";
            this.DisableObservationMenu.Size = new System.Drawing.Size(215, 22);
            this.DisableObservationMenu.Text = @"Observation disable";
            this.DisableObservationMenu.Click += new System.EventHandler(DisableObservationMenu_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = @"toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(212, 6);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = @"MainForm";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = @"MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.notifyMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private Frame Frame
        {
            get
            {
                // The first access creates the Frame for this form, and later accesses return that
                // same instance. The handlers therefore share one scanner, so Stop and
                // DeleteErrors act on the scan that StartAnalysing began.
                return this._frame ?? (this._frame = new Frame(this));
            }
        }

        public MainForm()
        {
            this.InitializeComponent();
            this.Visible = false;
            // Must come after InitializeComponent, otherwise the designer's 180000 ms (3 minutes)
            // would stay in effect.
            this.StartTimer.Interval = TIMER_INTERVAL;
        }

        #region Navigations Menü Methoden
        // ReSharper disable InconsistentNaming
        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The scan is stopped before closing; a failure here is only traced, so Exit
                // always closes the form.
                if (this.Frame.RegScan.IsRunning)
                {
                    this.Frame.RegScan.Stop();    
                }
            }
            catch (Exception ex)
            {
                
                // Trace failures here and continue, so the Close below still runs.
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }

            this.Close();
        }

        private static void DisableObservationMenu_Click(object sender, EventArgs e)
        {
            // Only uninstalls; this tray instance keeps running until Exit.
            Service.Uninstall();
        }
        #endregion

        #region Button Methods

        private void StartMainAppMenuItem_Click(object sender, EventArgs e)
        {
            // Starts the main application's executable, passing this program's startup folder.
            Processing.ProgramStart(this.Frame.MainApplicationExe, Application.StartupPath);
        }

        private void RemoveRegistryProblemsMenuItem_Click(object sender, EventArgs e)
        {
            // Errors are deleted only after the XML backup was written successfully.
            if (this.Frame.RegScan.BackupErrors(this.Frame.CreateRegistryBackupFile(BackupTypes.XmlFormat), BackupTypes.XmlFormat))
            {
                this.Frame.RegScan.DeleteErrors();
            }
            
            // Hidden even when the backup fails; it reappears only after another finished scan
            // with errors.
            this.RemoveRegistryProblemsMenuItem.Visible = false;
        }

        #endregion

        #region EVENT Methods

        private void MainForm_Load(object sender, EventArgs e)
        {
            // SetCultureTexts runs first, so the tray tooltip shows the display name until the
            // tick replaces it with the analysing text.
            this.SetCultureTexts();
            // The first and only tick comes TIMER_INTERVAL (300000 ms) after the form loads.
            this.StartTimer.Start();
        }

        private void StartTimer_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot. Stopping it first also keeps the handlers below from being
            // subscribed twice.
            this.StartTimer.Enabled = false;
            this.StartTimer.Stop();

            // The handlers are attached before StartAnalysing, so no category or done event raised
            // by the scan is missed.
            this.Frame.RegScan.ScanIsDone += new EventHandler(this.RegScan_ScanIsDone);
            this.Frame.RegScan.FoundCategoryErrors += new EventHandler<CategoryErrorEventArgs>(this.RegScan_FoundCategoryErrors);
            this.Frame.RegScan.StartAnalysing(this, this.Frame.DataPath);
            this.notifyIcon1.Text = Strings.AnalysingRunning;
        }

        private void RegScan_FoundCategoryErrors(object sender, CategoryErrorEventArgs e)
        {
            // For example, categories reporting 3 and 2 errors leave a total of 5 for the done
            // handler.
            this._errorsFound += e.ErrorCount;
        }

        private void RegScan_ScanIsDone(object sender, EventArgs e)
        {
            this.notifyIcon1.Text = Strings.AnalysingFinished;
            // With no errors there is no balloon and no remove item. With errors the balloon is
            // shown for 10000 ms.
            if (this._errorsFound > 0)
            {
                this.RemoveRegistryProblemsMenuItem.Visible = true;
                // The summed count fills the localized balloon text; a total of 5 is inserted as
                // the number 5.
                this.notifyIcon1.BalloonTipText = string.Format(Strings.BalloonTipText, this._errorsFound);
                this.notifyIcon1.ShowBalloonTip(10000);
            }
        }

        #endregion

        #region Methoden für AnwendungsSteuerung

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                this.StartTimer.Stop();
                // Unlike Exit, this calls Stop without checking IsRunning; any exception it throws
                // is caught below. After Exit this is the second Stop call.
                this.Frame.RegScan.Stop();
                // Hides the icon so it does not remain in the tray after the process ends.
                this.notifyIcon1.Visible = false;
            }
            catch (Exception ex)
            {
                
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
        }

        private void SetCultureTexts()
        {
            // The tooltip and the balloon title use the same formatted display-name text.
            this.notifyIcon1.Text = string.Format(Strings.NotifyIconText, this.Frame.AppSettings.AppDisplayName);
            this.notifyIcon1.BalloonTipTitle = string.Format(Strings.NotifyIconText, this.Frame.AppSettings.AppDisplayName);

            this.startMainAppMenuItem.Text = string.Format(
                Strings.StartAppMenuItemText, this.Frame.AppSettings.AppDisplayName);
            // Without a display name there is nothing to start, so the item and its separator are
            // hidden.
            this.startMainAppMenuItem.Visible = !string.IsNullOrEmpty(this.Frame.AppSettings.AppDisplayName);
            // The separator follows the start item's visibility, so a hidden start item leaves no
            // separator behind.
            this.SplitterMenuItem.Visible = this.startMainAppMenuItem.Visible;

            this.exitMenuItem.Text = Strings.ExitMenuItemText;
            this.DisableObservationMenu.Text = Strings.DisableObservation;

            // The remove item gets its text here but stays hidden until a finished scan reports
            // errors.
            this.RemoveRegistryProblemsMenuItem.Text = Strings.RemoveRegistryProblemsMenuItem;
        }

        #endregion

        // ReSharper restore InconsistentNaming
    }
}
