using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Execute and ExecuteAsync both take a synchronous Func; ExecuteAsync adds a cancellation
    /// token.
    /// </summary>
    public interface IRetryPolicy
    {
        int MaxReTries { get; }

        TimeSpan WaitTime { get; }

        void Execute<TOut>(Func<TOut> action);

        Task ExecuteAsync<TOut>(Func<TOut> action, CancellationToken token);
    }
}
