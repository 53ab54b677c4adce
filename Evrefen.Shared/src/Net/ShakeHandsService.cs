using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Shared.Data;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// The hand-shake over the network: the server answers each ShakeHandsRequest (JSON over HTTP) with its own
    /// DeviceInfo; the client posts a request to the peer's addresses until one answers.
    /// </summary>
    public class ShakeHandsService : IShakeHandsService
    {
        private readonly ITcpServer _tcpServer;
        private readonly IHttpClient _httpClient;
        private readonly IJsonSerializer _serializer;
        private CancellationTokenSource _cancellation;

        public ShakeHandsService(ITcpServer tcpServer, IHttpClient httpClient, IJsonSerializer serializer)
        {
            _tcpServer = tcpServer;
            _httpClient = httpClient;
            _serializer = serializer;
        }

        /// <summary>
        /// The result starts as NotFound, so an empty address list returns NotFound. Each address
        /// overwrites the status: RequestTimeout on an exception, otherwise the received code. When
        /// none succeeds, the last address decides.
        /// </summary>
        public async Task<ShakeHandsResponse> StartClientAsync(CommunicationConfiguration config, ShakeHandsRequest request)
        {
            var result = new ShakeHandsResponse { HttpStatus = HttpStatusCode.NotFound };
            // The timeout stays set on the IHttpClient instance after this call.
            _httpClient.Timeout = config.Timeout;
            foreach (var communication in config.DeviceCommunications)
            {
                try
                {
                    using (var response = await _httpClient.SendAsync(communication.IPAddress, communication.Port, request))
                    {
                        result.HttpStatus = response.StatusCode;
                        if (response.IsSuccessStatusCode)
                        {
                            // When result.Success is false, the next address is tried, but this
                            // DeviceInfo stays in the result.
                            result.DeviceInfo = _serializer.Deserialize<DeviceInfo>(await response.Content.ReadAsStringAsync());
                            if (result.Success)
                            {
                                return result;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // the peer does not answer on this address: try the next one
                    result.HttpStatus = HttpStatusCode.RequestTimeout;
                }
            }

            return result;
        }

        public Task StartServerAsync(CommunicationConfiguration config, DeviceInfo thisDevice, Action<ShakeHandsRequest> processor)
        {
            // A new source on each start; Stop cancels only the latest one.
            _cancellation = new CancellationTokenSource();
            _tcpServer.Timeout = config.Timeout;
            _tcpServer.SendHttpStatus = true;
            var communication = config.DeviceCommunications.FirstOrDefault() ?? new Communication();
            return _tcpServer.StartAsync(communication, response =>
            {
                // The lambda's parameter is the incoming message. An unreadable body gives no
                // processor call, but this device's DeviceInfo is answered in every case.
                var request = _serializer.Deserialize<ShakeHandsRequest>(TcpMessage.GetBody(response, _tcpServer.TransferEncoding));
                if (request != null)
                {
                    processor(request);
                }

                return new TcpRequest { Body = _serializer.Serialize(thisDevice) };
            }, _cancellation.Token);
        }

        public void Stop()
        {
            _cancellation?.Cancel();
            _tcpServer.Close();
        }

        public void Dispose()
        {
            Stop();
            _tcpServer.Dispose();
        }
    }
}
