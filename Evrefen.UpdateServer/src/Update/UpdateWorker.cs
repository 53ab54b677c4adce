namespace Evrefen.Common.Update
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;
    using Evrefen.Web.Service.Contracts;

    using Trace = Evrefen.Common.Trace;

    /// <summary>
    /// Updates one installed program: asks the update service for a newer version (Search,
    /// reported by EndSearch), loads the setup and runs it (Download, reported by EndInstall).
    /// </summary>
    public class UpdateWorker
    {
        private readonly CurrentVersionData _currentVersion;
        private readonly WorkerVisualStyle _visualStyle;

        public event EventHandler<EventArgs<OnlineVersionData>> EndSearch;

        public event EventHandler EndInstall;

        public UpdateWorker(CurrentVersionData currentVersion, WorkerVisualStyle visualStyle)
        {
            _currentVersion = currentVersion;
            _visualStyle = visualStyle;
            this.Url = Evrefen.UpdateServer.Properties.Settings.Default.UpdateServiceUrl;
            this.SavePath = Path.GetTempPath();
        }

        /// <summary>Address of the update service (setting UpdateServiceUrl).</summary>
        public string Url { get; set; }

        /// <summary>Folder the setup is saved to.</summary>
        public string SavePath { get; set; }

        /// <summary>
        /// Asks for the newest version of the program; EndSearch gets the answer, or null when
        /// the service has nothing for it. With inBackground the question runs on its own thread.
        /// </summary>
        public void Search(bool inBackground)
        {
            if (inBackground)
            {
                new Thread(() => this.Search(false)) { IsBackground = true }.Start();
                return;
            }

            OnlineVersionData result = null;
            using (UpdateService service = new UpdateService(this.Url))
            {
                ApplicationInfoResponse response = service.CheckForUpdate(
                    _currentVersion.ApplicationName, new VersionRequest(_currentVersion.CurrentVersion));
                if (response != null && response.OnlineVersion != null)
                {
                    result = new OnlineVersionData
                    {
                        ApplicationName = _currentVersion.ApplicationName,
                        CurrentVersion = _currentVersion.CurrentVersion,
                        OnlineVersion = new Version(response.OnlineVersion.ToString()),
                        DownloadUrl = response.DownloadUrl,
                        FileLength = response.FileLength ?? 0
                    };
                }
            }

            this.EndSearch?.Invoke(this, new EventArgs<OnlineVersionData>(result));
        }

        /// <summary>
        /// Loads the setup into SavePath on its own thread and runs it; EndInstall follows when
        /// the setup has ended (or could not be loaded or started, which is traced).
        /// </summary>
        public void Download(OnlineVersionData onlineVersionData)
        {
            new Thread(() =>
            {
                try
                {
                    string fileName = Path.Combine(this.SavePath, Path.GetFileName(new Uri(onlineVersionData.DownloadUrl).LocalPath));
                    using (WebClient client = new WebClient())
                    {
                        client.DownloadFile(onlineVersionData.DownloadUrl, fileName);
                    }

                    Trace.WriteLine(null, TraceLevel.Info, $"start setup {fileName}");
                    using (Process setup = _visualStyle.SilentSetup ? Processing.ProgramStart(fileName, this.SavePath, "/silent") : Processing.ProgramStart(fileName))
                    {
                        setup?.WaitForExit();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }

                this.EndInstall?.Invoke(this, EventArgs.Empty);
            }) { IsBackground = true }.Start();
        }
    }
}
