using System;
using System.Threading.Tasks;

namespace Evrefen.Net
{
    public interface IDownloader
    {
        event EventHandler<ProgressEventArgs> Progress;

        /// <summary>
        /// Carries the path of the downloaded file.
        /// </summary>
        event EventHandler<EventArgs<string>> Completed;

        event EventHandler<EventArgs<Exception>> Error;

        /// <summary>
        /// Downloads into a new temp file.
        /// </summary>
        Task StartAsync(string url);

        Task StartAsync(Uri uri, string destinationFile);
    }
}
