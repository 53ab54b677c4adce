/*
 * Disposable socket-style client with connect and close. It sends or receives a byte buffer with a
 * size, SocketFlags and a cancellation token, and the receive call yields an int.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Shared.Net
{
    public interface ITransferClient : IDisposable 
    {
        TimeSpan Timeout { get; set; }

        Task ConnectAsync();

        Task SendAsync(byte[] bytes, int size, SocketFlags flag = SocketFlags.None, CancellationToken cancellationToken = default(CancellationToken));

        Task<int> ReceiveAync(byte[] bytes, int size, SocketFlags flag = SocketFlags.None, CancellationToken cancellationToken = default(CancellationToken));

        void Close();
    }
}
