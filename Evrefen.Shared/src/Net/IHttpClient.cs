/*
 * HTTP sender with a settable timeout. One overload sends a ready string, the other a typed object
 * graph, both to a url and port with optional cancellation.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Shared.Net
{
    public interface IHttpClient
    {
        TimeSpan Timeout { get; set; }
      
        Task<HttpResponseMessage> SendAsync(string url, int port, string message, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpResponseMessage> SendAsync<T>(string url, int port, T graph, CancellationToken cancellationToken = default(CancellationToken));
    }
}
