/*
 * Sends GET and JSON POST requests to a host taken from the WebApiHost app setting or, without
 * one, chosen by UI language. Each call builds the full URL from a relative path. It then uses the
 * caller's handler or builds one, and creates a new HttpClient with the Timeout value and an
 * X-Language header. GetAsync returns the body text whatever the status, while PostAsync returns
 * the whole response for the caller to check.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Shared;

namespace Evrefen.Net
{
    internal class WebApiService
    {
        private readonly IJsonSerializer _jsonSerializer;

        /// <summary>
        /// Defaults to three minutes and is copied onto each new client.
        /// </summary>
        internal virtual TimeSpan Timeout { get; set; } = TimeSpan.FromMinutes(3);

        internal WebApiService(IJsonSerializer jsonSerializer)
        {
            _jsonSerializer = jsonSerializer;
        }

        internal async Task<string> GetAsync(
            string pathAndQuery,
            HttpClientHandler httpClientHandler = null,
            CancellationToken token = new CancellationToken()
        )
        {
            var url = CreateUrl(pathAndQuery);
            HttpClientHandler httpHandler = httpClientHandler ?? CreateHttpClientHandler();
            // The HttpClient(handler) constructor disposes the handler together with the client,
            // including a handler the caller passed in, so one handler serves only one call.
            using (var client = new HttpClient(httpHandler))
            {
                client.Timeout = Timeout;
                client.DefaultRequestHeaders.Add("X-Language", CurrentTwoLetterLanguage());

                // ResponseContentRead buffers the whole body before the call returns, and the
                // status code is not checked, so an error page comes back as ordinary text.
                using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseContentRead, token))
                using (HttpContent content = response.Content)
                {
                    return await content.ReadAsStringAsync();
                }
            }
        }

        internal async Task<HttpResponseMessage> PostAsync<TContent>(
            string pathAndQuery,
            TContent content,
            HttpClientHandler httpClientHandler = null,
            CancellationToken token = new CancellationToken()
        )
        {
            var url = CreateUrl(pathAndQuery);
            HttpClientHandler httpHandler = httpClientHandler ?? CreateHttpClientHandler();
            using (var client = new HttpClient(httpHandler))
            {
                client.Timeout = Timeout;
                client.DefaultRequestHeaders.Add("X-Language", CurrentTwoLetterLanguage());

                var jsonVersionContent = _jsonSerializer.Serialize(content);
                using (var httpContent = new StringContent(jsonVersionContent, Encoding.UTF8, "application/json"))
                {
                    // StringContent sets "application/json; charset=utf-8", and this replaces it
                    // with bare "application/json"; the body bytes stay UTF-8.
                    httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    return await client.PostAsync(url, httpContent, token);
                }
            }
        }

        private string GetApiHost()
        {
            // The program's setting WebApiHost, where it has one; else the maker's host for the language.
            return ConfigurationManager.AppSettings["WebApiHost"] ?? (CurrentTwoLetterLanguage().Equals("de")
                ? "https://www.vendor-de.example"
                : "https://www.vendor-intl.example");
        }

        /// <summary>
        /// Both "api/x" and "/api/x" give the host followed by "/api/x".
        /// </summary>
        private string CreateUrl(string pathAndQuery)
        {
            return pathAndQuery.StartsWith("/")
                ? GetApiHost() + pathAndQuery
                : GetApiHost() + "/" + pathAndQuery;
        }

        /// <summary>
        /// Redirects are followed, gzip and deflate replies are decompressed automatically, and
        /// only TLS 1.1 and 1.2 are offered.
        /// </summary>
        private HttpClientHandler CreateHttpClientHandler()
        {
            return new HttpClientHandler
            {
                AllowAutoRedirect = true,
                AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip,
                CheckCertificateRevocationList = false,
                SslProtocols = SslProtocols.Tls11 | SslProtocols.Tls12
            };
        }

        /// <summary>
        /// Gives for example "de" for a German UI culture. The value feeds both the X-Language
        /// header and the host choice.
        /// </summary>
        private string CurrentTwoLetterLanguage()
        {
            return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
