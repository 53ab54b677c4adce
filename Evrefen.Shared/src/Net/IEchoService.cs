/*
 * Echo service driven by a CommunicationConfiguration. It has a client call that sends an echo
 * string ("1" by default) and returns a bool, a server start, and IsStarted and Stop.
 */
using Evrefen.Shared.Data;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Shared.Net
{
    public interface IEchoService : IDisposable
    {
        bool IsStarted { get; }

        Task<bool> StartEchoClientAsync(CommunicationConfiguration config, CancellationToken token, string echo = "1");

        Task StartEchoServerAsync(CommunicationConfiguration config);

        void Stop();
    }
}
