/*
 * Runs a hidden, minimized form that waits five minutes after start and then scans for
 * per-application CurrentData.xml files. It updates the applications that are due one at a time
 * through an UpdateWorker. Control passes by events: StartAutoUpdate begins a search,
 * Worker_EndSearch either starts a download or moves on, Worker_EndInstall shows a balloon and
 * moves on, and StartNextUpdate counts _progsToUpdate down until the form closes. The handlers
 * share the dictionary and the counter, and the entry being processed sits at index _progsToUpdate
 * - 1. A repeating exit timer closes the form once the counter reaches zero.
 */
namespace Evrefen.UpdateServer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Evrefen.Common;
    using Evrefen.Common.Update;

    public class AutoUpdater : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fires once, 300000 ms (five minutes) after construction, to begin the scan; its property
        /// creates it on first use.
        /// </summary>
        private System.Timers.Timer _startTimer;
        private System.Timers.Timer _notifyTimer;
        private System.Timers.Timer _exitTimer;
        /// <summary>
        /// Count of entries still to handle; it also selects the current entry at index
        /// _progsToUpdate - 1, so entries run from the highest key down to 0.
        /// </summary>
        private int _progsToUpdate;
        /// <summary>
        /// Maps consecutive keys from 0 to a config file path and its deserialized version data, as
        /// built by FindConfigFiles.
        /// </summary>
        private Dictionary<int, KeyValuePair<string, CurrentVersionData>> _progsToUpdateDictionary;
        private UpdateWorker _worker;
        private System.Windows.Forms.NotifyIcon notifyUpdateIco;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created lazily with a 10-second interval; assigning null stops it and hides the tray
        /// icon, and the next read builds a new timer, so each balloon gets a fresh one.
        /// </summary>
        private System.Timers.Timer NotifyTimer
        {
            get
            {
                if (_notifyTimer == null)
                {
                    _notifyTimer = new(10000);
                    _notifyTimer.Elapsed += NotifyTimer_Elapsed;
                }

                return _notifyTimer;
            }

            set
            {
                if (value == null && _notifyTimer != null)
                {
                    _notifyTimer.Stop();
                    notifyUpdateIco.Visible = false;
                }

                _notifyTimer = value;
            }
        }

        /// <summary>
        /// Lazily created 10-second timer; System.Timers.Timer repeats by default, so it keeps
        /// polling until the counter reaches zero.
        /// </summary>
        private System.Timers.Timer ExitTimer
        {
            get
            {
                if (_exitTimer == null)
                {
                    _exitTimer = new(10000);
                    _exitTimer.Elapsed += ExitTimer_Elapsed;
                }

                return _exitTimer;
            }

            set
            {
                if (value == null && _exitTimer != null)
                {
                    _exitTimer.Stop();
                }

                _exitTimer = value;
            }
        }

        private System.Timers.Timer StartTimer
        {
            get
            {
                if (_startTimer == null)
                {
                    _startTimer = new(300000);
                    _startTimer.Elapsed += StartTimer_Elapsed;
                }

                return _startTimer;
            }

            set
            {
                if (value == null && _startTimer != null)
                {
                    _startTimer.Stop();
                }

                _startTimer = value;
            }
        }

        internal AutoUpdater()
        {
            // Timer events arrive on pool threads; this lets them touch the NotifyIcon and form
            // directly, while Exit still marshals Close to the UI thread.
            CheckForIllegalCrossThreadCalls = false;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InstalledUICulture;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;

            this.InitializeComponent();

            // Nothing is scanned until this timer elapses five minutes later.
            this.StartTimer.Start();
        }

        private void StartTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.StartTimer.Stop();
            // Assigning null through the setter discards the one-shot timer so it cannot fire
            // again.
            this.StartTimer = null;

            _progsToUpdateDictionary = this.FindConfigFiles();

            if (_progsToUpdateDictionary.Count > 0)
            {
                // Example: three due files give keys 0 to 2; the counter becomes 3 and the first
                // update handles key 2.
                _progsToUpdate = _progsToUpdateDictionary.Count;
                _ = _progsToUpdateDictionary[_progsToUpdate - 1];
                this.StartAutoUpdate(_progsToUpdate - 1);
            }

            // Started even when nothing was found, so in that case the form closes on the first
            // 10-second tick.
            this.ExitTimer.Start();
        }

        /// <summary>
        /// Assigning null stops the timer and hides the tray icon ten seconds after the balloon
        /// appeared.
        /// </summary>
        private void NotifyTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) => this.NotifyTimer = null;

        private void ExitTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_progsToUpdate <= 0)
            {
                this.ExitTimer.Stop();
                this.Exit();
            }
        }

        private void Worker_EndInstall(object sender, System.EventArgs e)
        {
            // The Tag is set in StartAutoUpdate to the application being processed; without it the
            // handler returns without advancing to the next application.
            if (this.notifyUpdateIco.Tag is not CurrentVersionData baseVersion)
            {
                return;
            }

            EventLog.WriteEntry(CalledAssembly.Name, $"Application {baseVersion.ApplicationName} has been updated", EventLogEntryType.Information);

            this.NotifyTimer.Start();
            this.notifyUpdateIco.Visible = true;
            this.notifyUpdateIco.ShowBalloonTip(10000, strings.EndInstallTitle, string.Format(strings.EndInstall, baseVersion.ApplicationName), ToolTipIcon.Info);

            this.StartNextUpdate();
        }

        private void StartAutoUpdate(int appIndex)
        {
            var visualStyle = new WorkerVisualStyle(true, true);
            var baseVersion = _progsToUpdateDictionary[appIndex].Value;

            _worker = null;
            _worker = new(baseVersion, visualStyle);
            _worker.EndSearch += this.Worker_EndSearch;
            _worker.EndInstall += this.Worker_EndInstall;

            // Kept on the icon so Worker_EndInstall can name the application in its log entry and
            // balloon.
            this.notifyUpdateIco.Tag = baseVersion;

            try
            {
                _worker.Search(false);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(CalledAssembly.Name, $"Error on update of {baseVersion.ApplicationName} {baseVersion.CurrentVersionAsString}\r\n{ex.StackTrace}", EventLogEntryType.Warning);
                // A failed search sets the counter to zero, which skips the remaining applications
                // and lets the exit timer close the form.
                _progsToUpdate = 0;
            }
        }

        private void Worker_EndSearch(object sender, System.EventArgs<OnlineVersionData> e)
        {
            var exit = false;

            try
            {
                var readVersionData = new OnlineVersion();

                // Test Versions
                if (e.Value != null && !string.IsNullOrEmpty(e.Value.DownloadUrl))
                {
                    // A positive comparison starts a download and leaves exit false, because the
                    // worker's EndInstall event later advances to the next application.
                    if (readVersionData.Read(e.Value).CompareVersion(e.Value) > 0)
                    {
                        _worker.Download(e.Value);
                    }
                    else
                    {
                        exit = true;
                    }

                    // LastUpdate is saved as today whenever a download URL came back, newer
                    // version or not, so FindConfigFiles does not pick this application up again
                    // until two days later.
                    if (_progsToUpdateDictionary[_progsToUpdate - 1].Value != null)
                    {
                        _progsToUpdateDictionary[_progsToUpdate - 1].Value.LastUpdate = DateTime.Today;
                        _progsToUpdateDictionary[_progsToUpdate - 1].Value.Serialize(_progsToUpdateDictionary[_progsToUpdate - 1].Key);
                    }
                }
                else
                {
                    exit = true;
                }
            }
            catch (Exception)
            {
                // Any failure while comparing, downloading or saving moves on rather than stopping
                // the run.
                exit = true;
            }

            if (exit)
            {
                this.StartNextUpdate();
            }
        }

        private void StartNextUpdate()
        {
            // Example: with a count of 3, the first call leaves 2 and starts key 1, the next
            // leaves 1 and starts key 0, and the third reaches 0 and closes the form.
            _progsToUpdate -= 1;

            if (_progsToUpdate > 0)
            {
                this.StartAutoUpdate(_progsToUpdate - 1);
                return;
            }

            this.Exit();
        }

        private void Exit()
        {
            // Guards against closing again while the form is being torn down.
            if (this.Disposing)
            {
                return;
            }

            // Called from timer and worker threads, so it re-enters itself on the UI thread before
            // touching the icon; closing the only form ends Application.Run in Main.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.Exit));
                return;
            }

            notifyUpdateIco.Visible = false;
            this.Close();
        }

        /// <summary>
        /// Find All Config Files of Applications.
        /// </summary>
        /// <returns>Dictionary of the config files found; empty if no file found.</returns>
        private Dictionary<int, KeyValuePair<string, CurrentVersionData>> FindConfigFiles()
        {
            var configFilesDictinonary = new Dictionary<int, KeyValuePair<string, CurrentVersionData>>();
            // Looks only in the immediate subfolders of a fixed folder under the user's roaming
            // application-data folder.
            var applicationDataDirectory = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Evrefen");
            var index = 0;

            if (applicationDataDirectory.Exists && applicationDataDirectory.GetDirectories().Length != 0)
            {
                foreach (var applicationFolder in applicationDataDirectory.GetDirectories())
                {
                    // Each subfolder contributes at most one file, since only a top-level file
                    // with this exact name matches.
                    foreach (var configFile in applicationFolder.GetFiles("CurrentData.xml", System.IO.SearchOption.TopDirectoryOnly))
                    {
                        // A file that fails to read or deserialize is skipped without any log
                        // entry.
                        try
                        {
                            var xmlSerializer = CurrentVersionData.Deserialize(configFile.FullName);

                            if (xmlSerializer != null)
                            {
                                // Days counts whole days, so a LastUpdate two days ago (Days = 2)
                                // is due while one from yesterday (Days = 1) is skipped.
                                if (DateTime.Today.Subtract(xmlSerializer.LastUpdate).Days > 1)
                                {
                                    EventLog.WriteEntry(CalledAssembly.Name, $"Application {xmlSerializer.ApplicationName} {xmlSerializer.CurrentVersionAsString} will be update", EventLogEntryType.Information);

                                    // Keys run 0, 1, 2 without gaps because index advances only on
                                    // an add; the counter logic in the form relies on this.
                                    configFilesDictinonary.Add(index, new KeyValuePair<string, CurrentVersionData>(configFile.FullName, xmlSerializer));

                                    index++;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return configFilesDictinonary;
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new(typeof(AutoUpdater));
            this.notifyUpdateIco = new NotifyIcon(this.components);
            SuspendLayout();
            // 
            // notifyUpdateIco
            // 
            this.notifyUpdateIco.Icon = (System.Drawing.Icon)resources.GetObject("notifyUpdateIco.Icon");
            // 
            // AutoUpdater
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoUpdater";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Evrefen AutoUpdater";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            ResumeLayout(false);
        }

        #endregion
    }
}
