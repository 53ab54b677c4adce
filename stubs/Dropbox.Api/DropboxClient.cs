// Stand-in for Dropbox.Api.DropboxClient and DropboxClientConfig. The Dropbox host is not here: the routes refuse.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Dropbox.Api
{
    public sealed class DropboxClient : IDisposable
    {
        /// <summary>
        /// The token and config are ignored, and every route fails, unlike Dropbox.Api, which sends
        /// requests.
        /// </summary>
        public DropboxClient(string oauth2AccessToken, DropboxClientConfig config)
        {
            Users = new Users.UsersUserRoutes();
            Files = new Files.FilesUserRoutes();
        }

        public Users.UsersUserRoutes Users { get; }

        public Files.FilesUserRoutes Files { get; }

        public void Dispose()
        {
        }

        internal static Task<T> Refuse<T>() =>
            Task.FromException<T>(new HttpRequestException("Dropbox is not reachable (no cloud service here)."));
    }

    public sealed class DropboxClientConfig
    {
        public DropboxClientConfig(string userAgent)
        {
            UserAgent = userAgent;
        }

        public string UserAgent { get; }

        public HttpClient HttpClient { get; set; }
    }
}
