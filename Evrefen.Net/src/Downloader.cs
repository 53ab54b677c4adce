/*
 * Downloads a URL into a local file with a WebClient and reports the outcome through three events:
 * Progress, Completed (which carries the file path) and Error. Both interface StartAsync entries
 * lead into the private StartAsync. That method stores the destination path, creates a new
 * WebClient for each call and awaits the download. The WebClient callbacks then turn into events.
 * The completion handler reports whatever _destinationFile holds when it runs, which is the path
 * given by the latest start.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;

namespace Evrefen.Net
{
    public class Downloader : IDownloader
    {
        private WebClient _client;

        private string _destinationFile;

        public event EventHandler<System.ProgressEventArgs> Progress;

        public event EventHandler<System.EventArgs<string>> Completed;

        public event EventHandler<System.EventArgs<Exception>> Error;

        async Task IDownloader.StartAsync(string url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }

            // GetTempFileName creates an empty file and returns its path. For a URL such as
            // "x/setup.exe?v=2", which matches ".exe?", the download goes to that path with ".exe"
            // added instead.
            await StartAsync(
                new Uri(url),
                url.EndsWith(".exe") || url.Contains(".exe?")
                    ? System.IO.Path.GetTempFileName() + ".exe"
                    : System.IO.Path.GetTempFileName());
        }

        async Task IDownloader.StartAsync(Uri uri, string destinationFile)
        {
            await StartAsync(uri, destinationFile);
        }

        protected virtual void OnProgress(System.ProgressEventArgs e)
        {
            var @event = Progress;
            if (@event != null)
            {
                // Each handler is called on its own. A target that implements ISynchronizeInvoke
                // and needs marshaling is run through Invoke on its own thread, which waits for
                // the call to finish. An exception from one handler is traced, so the remaining
                // handlers still run.
                foreach (EventHandler<System.ProgressEventArgs> key in @event.GetInvocationList())
                {
                    var @object = key.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if (@object != null && @object.InvokeRequired)
                        {
                            @object.Invoke(key, new object[] { this, e });
                        }
                        else
                        {
                            key(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Completed and Error, unlike Progress, are raised directly on the thread that raises the
        /// WebClient callback, and their handler exceptions are not caught here.
        /// </summary>
        protected virtual void OnCompleted(System.EventArgs<string> e)
        {
            Completed?.Invoke(this, e);
        }

        protected virtual void OnError(System.EventArgs<Exception> e)
        {
            Error?.Invoke(this, e);
        }

        private async Task StartAsync(Uri uri, string destinationFile)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            _destinationFile = destinationFile
                               ?? throw new ArgumentNullException("destinationFile");

            // The handlers are attached before the download starts, so no progress callback is
            // missed.
            _client = new WebClient();
            _client.DownloadProgressChanged += Client_DownloadProgressChanged;
            _client.DownloadFileCompleted += Client_DownloadFileCompleted;
            // On failure or cancellation the awaited task ends faulted or canceled, so callers can
            // see the outcome here as well as through the events.
            await _client.DownloadFileTaskAsync(uri, destinationFile);
        }

        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // TotalBytesToReceive is -1 when the server sends no length, and that value is passed
            // on unchanged.
            OnProgress(new System.ProgressEventArgs(e.BytesReceived, e.TotalBytesToReceive, 0));
        }

        /// <summary>
        /// A canceled download raises no event at all. A failed one raises only Error, and any
        /// other outcome raises only Completed with the stored path.
        /// </summary>
        private void Client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }

            if (e.Error != null)
            {
                OnError(new System.EventArgs<Exception>(e.Error));
                return;
            }

            OnCompleted(new System.EventArgs<string>(_destinationFile));
        }
    }
}
