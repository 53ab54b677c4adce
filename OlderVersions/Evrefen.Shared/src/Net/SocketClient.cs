/*
 * Holds one TcpClient for a fixed host and port and connects it lazily: ConnectAsync, SendAsync
 * and ReceiveAync each await the private ConnectAsync, which connects only when not already
 * connected and applies the timeout as the socket's send and receive timeouts. The transfers
 * themselves are blocking Socket calls made after that await. Close and Dispose both dispose the
 * single TcpClient, which the constructor creates and nothing replaces, so the instance cannot
 * connect again afterwards.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// Common socket client implementation.
    /// </summary>
    public class SocketClient : ITransferClient, IDisposable
    {
        #region fields

        private readonly string _ipAddressOrHost;
        private readonly int _port;
        private readonly TcpClient _tcpClient;
        /// <summary>
        /// Defaults to three minutes; a change takes effect only at the next connect, because
        /// ConnectAsync copies it to the socket only while not connected.
        /// </summary>
        private TimeSpan _timeout;
        #endregion

        #region c'tor
        /// <summary>
        /// Initializes an instance of the <see cref="SocketClient"/> using specified IP or host and port.
        /// </summary>
        /// <param name="ipAddressOrHost">IP-address or network name.</param>
        /// <param name="port">Port number.</param>
        public SocketClient(string ipAddressOrHost, int port)
        {
            _ipAddressOrHost = ipAddressOrHost;
            _port = port;
            _timeout = TimeSpan.FromMinutes(3);
            _tcpClient = new TcpClient();
        }
        #endregion

        #region properties

        TimeSpan ITransferClient.Timeout
        {
            get => _timeout;
            set => _timeout = value;
        }

        #endregion

        #region Methods

        async Task ITransferClient.ConnectAsync()
        {
            await ConnectAsync();
        }

        async Task ITransferClient.SendAsync(byte[] bytes, int size, SocketFlags flag, CancellationToken cancellationToken)
        {
            await ConnectAsync();
            if (_tcpClient.Client.Connected)
            {
                _tcpClient.Client.Send(bytes, size, flag);
            }
        }

        async Task<int> ITransferClient.ReceiveAync(byte[] bytes, int size, SocketFlags flag, CancellationToken cancellationToken)
        {
            await ConnectAsync();
            if (_tcpClient.Client.Connected)
            {
                // Returns the number of bytes read, at most size; 0 comes both from the branch
                // below when not connected and from Receive when the peer has closed.
                return _tcpClient.Client.Receive(bytes, size, flag);
            }
            return 0;
        }

        void ITransferClient.Close()
        {
            try
            {
                _tcpClient?.Dispose();
            }
            catch (ObjectDisposedException) { }
        }

        void IDisposable.Dispose()
        {
            Dispose();
        }

        /// <summary>
        /// Disposes the resources occupied by this instance.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _tcpClient?.Dispose();
            }
            catch (ObjectDisposedException) { }
        }

        #endregion

        #region Private methods

        private async Task ConnectAsync()
        {
            if (!_tcpClient.Connected)
            {
                // Clamped so the millisecond cast cannot overflow int: the default gives 180000
                // ms, while a timeout beyond about 24.8 days becomes int.MaxValue.
                _tcpClient.SendTimeout = (int)Math.Min(_timeout.TotalMilliseconds, int.MaxValue);
                _tcpClient.ReceiveTimeout = (int)Math.Min(_timeout.TotalMilliseconds, int.MaxValue);
                await _tcpClient.ConnectAsync(_ipAddressOrHost, _port);
            }
        }

        #endregion
    }
}
