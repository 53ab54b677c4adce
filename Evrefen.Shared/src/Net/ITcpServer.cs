/*
 * TCP server contract with a timeout, a text encoding and a flag for sending an HTTP status.
 */
using Evrefen.Shared.Data;
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Shared.Net
{
    public interface ITcpServer : IDisposable
    {
        TimeSpan Timeout { get; set; }

        bool SendHttpStatus { get; set; }

        Encoding TransferEncoding { get; set; }

        /// <summary>
        /// In this overload the processor maps a TcpResponse to a TcpRequest; the Action overload
        /// below returns nothing.
        /// </summary>
        Task StartAsync(Communication config, Func<TcpResponse, TcpRequest> processor, CancellationToken cancellationToken = default(CancellationToken));

        Task StartAsync(Communication config, Action<TcpResponse> processor, CancellationToken cancellationToken = default(CancellationToken));

        void Close();
    }
}
