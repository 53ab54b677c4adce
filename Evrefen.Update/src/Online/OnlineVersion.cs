using System;
using System.IO;
using Evrefen.Common.Logging;
using Evrefen.Web.Service.Contracts;

namespace Evrefen.Update.Online
{
    /// <summary>
    /// Asks the update service for the newest version of the calling program and hands the
    /// version, download address, file name and size to the Controller.
    /// </summary>
    internal class OnlineVersion
    {
        private Log _logger;
        private Controller _controller;

        internal OnlineVersion(Controller oController)
        {
            _logger = LogManager.GetLogger(typeof(OnlineVersion));
            _controller = oController;
        }

        internal void Get()
        {
            _logger.Info("Get ->");
            using (UpdateService service = new UpdateService(Connect.UpdateUrl))
            {
                ApplicationInfoResponse response = service.CheckForUpdate(
                    _controller.CalledProgramName, new VersionRequest(new Version(_controller.CalledProgramVersion)));
                if (response != null && response.OnlineVersion != null)
                {
                    _controller.OnlineFileVersion = response.OnlineVersion.ToString();
                    _controller.DownloadURL = response.DownloadUrl;
                    _controller.DownloadFileSize = response.FileLength ?? 0;
                    if (!string.IsNullOrEmpty(response.DownloadUrl))
                        _controller.DownloadFileName = Path.GetFileName(new Uri(response.DownloadUrl).LocalPath);
                }
            }
            _logger.Info("Get <-");
        }
    }
}
