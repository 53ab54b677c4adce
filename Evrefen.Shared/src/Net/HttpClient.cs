using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// Posts a text or a JSON-serialized object to http://{url}:{port}/ (the phone app's listeners). The shared
    /// System.Net.Http.HttpClient is not touched per call: the timeout is applied through a cancellation.
    /// </summary>
    public class HttpClient : IHttpClient
    {
        private readonly System.Net.Http.HttpClient _client;
        private readonly IJsonSerializer _serializer;

        public HttpClient(System.Net.Http.HttpClient client, IJsonSerializer serializer)
        {
            _client = client;
            _serializer = serializer;
        }

        public TimeSpan Timeout { get; set; } = Defaults.Timeout;

        public async Task<HttpResponseMessage> SendAsync(string url, int port, string message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var uri = new UriBuilder(url.Contains("://") ? url : "http://" + url) { Port = port }.Uri;
            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                // The request ends after Timeout or on the caller's cancellation, whichever comes
                // first.
                timeout.CancelAfter(Timeout);
                // A null message is sent as an empty body. The content type is JSON even for plain
                // echo text.
                var content = new StringContent(message ?? string.Empty, Encoding.UTF8, "application/json");
                return await _client.PostAsync(uri, content, timeout.Token).ConfigureAwait(false);
            }
        }

        public Task<HttpResponseMessage> SendAsync<T>(string url, int port, T graph, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync(url, port, _serializer.Serialize(graph), cancellationToken);
        }
    }
}
