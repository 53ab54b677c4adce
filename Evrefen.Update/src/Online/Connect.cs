using System;
using System.Net.Sockets;
using Evrefen.Common.Logging;

namespace Evrefen.Update.Online
{
    /// <summary>
    /// Checks that the update server can be reached.
    /// </summary>
    internal class Connect
    {
        internal const string DEFAULT_UPDATEURL = "http://127.0.0.1:8731/OverviewV1.asmx";

        private Log _logger;
        private Controller _controller;

        internal Connect(Controller oController)
        {
            _logger = LogManager.GetLogger(typeof(Connect));
            _controller = oController;
        }

        /// <summary>Address of the update service, from the settings (Update/updateurl).</summary>
        internal static string UpdateUrl
        {
            get { return (string)Settings.UpdateSettings.GetValue("Update", "updateurl", DEFAULT_UPDATEURL); }
        }

        internal bool StartConnection()
        {
            try
            {
                Uri uri = new Uri(UpdateUrl);
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(uri.Host, uri.Port);
                    return client.Connected;
                }
            }
            catch (Exception oEx)
            {
                _logger.Info("StartConnection", oEx);
                return false;
            }
        }
    }
}
