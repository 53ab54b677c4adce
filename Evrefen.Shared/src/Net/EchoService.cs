using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Shared.Data;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// Checks that a peer is reachable: the server sends back the text it receives, the client posts a text to
    /// the peer's addresses and is answered when one of them sends the same text back.
    /// </summary>
    public class EchoService : IEchoService
    {
        private readonly ITcpServer _tcpServer;
        private readonly IHttpClient _httpClient;
        private CancellationTokenSource _cancellation;

        public EchoService(ITcpServer tcpServer, IHttpClient httpClient)
        {
            _tcpServer = tcpServer;
            _httpClient = httpClient;
        }

        public bool IsStarted { get; private set; }

        /// <summary>
        /// Addresses are tried in configuration order. The first success status whose body equals
        /// echo exactly returns true; an empty list or no answer returns false.
        /// </summary>
        public async Task<bool> StartEchoClientAsync(CommunicationConfiguration config, CancellationToken token, string echo = "1")
        {
            _httpClient.Timeout = config.Timeout;
            foreach (var communication in config.DeviceCommunications)
            {
                // A failure on one address moves on to the next. Once the token is cancelled, the
                // exception reaches the caller instead.
                try
                {
                    using (var response = await _httpClient.SendAsync(communication.IPAddress, communication.Port, echo, token))
                    {
                        if (response.IsSuccessStatusCode && await response.Content.ReadAsStringAsync() == echo)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception) when (!token.IsCancellationRequested)
                {
                    // no answer on this address
                }
            }

            return false;
        }

        public Task StartEchoServerAsync(CommunicationConfiguration config)
        {
            // A new source on each start; Stop cancels only the latest one.
            _cancellation = new CancellationTokenSource();
            _tcpServer.Timeout = config.Timeout;
            _tcpServer.SendHttpStatus = true;
            // Only the first communication is listened on. An empty list falls back to a default
            // Communication.
            var communication = config.DeviceCommunications.FirstOrDefault() ?? new Communication();
            // Set before the server task runs, so it is true even when StartAsync later fails.
            IsStarted = true;
            return _tcpServer.StartAsync(communication,
                response => new TcpRequest { Body = TcpMessage.GetBody(response, _tcpServer.TransferEncoding) },
                _cancellation.Token);
        }

        public void Stop()
        {
            _cancellation?.Cancel();
            _tcpServer.Close();
            IsStarted = false;
        }

        public void Dispose()
        {
            Stop();
            _tcpServer.Dispose();
        }
    }
}
