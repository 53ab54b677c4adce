/*
 * Performs one download of a fixed URL and reports the outcome through callbacks. Subscribers
 * attach to CompleteCallback, and optionally to ProgressCallback, before Download runs. Download
 * fetches the bytes with WebDownload, passes the progress delegate along, and hands the result to
 * the completion delegate. A thread abort is logged at Info level and any other exception at Error
 * level; neither is rethrown by this code.
 */
using System;
using Evrefen.Common.Logging;

namespace Evrefen.Update
{
    [Serializable]
    class DownloadThread
    {
        #region Eigenschaften
        private DownloadCompleteHandler _callbackComplete;
        private DownloadProgressHandler _callbackProgress;
        private Log _logger;
        private String _downloadUrl = "";
        #endregion

        #region Ereignisse
        internal event DownloadCompleteHandler CompleteCallback
        {
            add
            {
                // These explicit accessors keep subscribers in the private delegate fields, so
                // Download can test those fields for null and invoke them directly.
                this._callbackComplete = (DownloadCompleteHandler)Delegate.Combine(this._callbackComplete, value);
            }
             remove
            {
                this._callbackComplete = (DownloadCompleteHandler)Delegate.Remove(this._callbackComplete, value);
            }
        }
        internal event DownloadProgressHandler ProgressCallback
        {
            add
            {
                this._callbackProgress = (DownloadProgressHandler)Delegate.Combine(this._callbackProgress, value);
            }
             remove
            {
                this._callbackProgress = (DownloadProgressHandler)Delegate.Remove(this._callbackProgress, value);
            }
        }
        #endregion

        #region Konstruktoren
         internal DownloadThread(String DownloadURL)
        {
            _logger = LogManager.GetLogger(typeof(DownloadThread));
            _logger.Info("DownloadThread beginnt");
            _downloadUrl = DownloadURL;
            _logger.Debug("DownloadURL: " + _downloadUrl);
        }
        #endregion

        #region Methoden
        internal void Download()
        {
            try
            {
                _logger.Info("Download ->");
                // Without a completion handler the data would have nowhere to go, so the download
                // is skipped and the method only logs its exit.
                if (_callbackComplete != null && _downloadUrl != "")
                {
                    WebDownload  d = new WebDownload();
                    // _callbackProgress is null when nobody subscribed, and it is handed to
                    // WebDownload as it is.
                    Byte[] downloadData=d.DoDownload(_downloadUrl, _callbackProgress);
                    // The completion handler runs on the thread that called Download, and it
                    // receives whatever DoDownload returned.
                    _callbackComplete(downloadData);
                }
            } catch (System.Threading.ThreadAbortException oEx2) {
                // An aborted download is logged at Info level and the completion callback is
                // skipped. The runtime raises the abort again once this handler ends.
                _logger.Info("Download: ", oEx2);
            } catch (Exception oEx) {
                _logger.Error("Download: ", oEx);
            }

            _logger.Info("Download <-");
        }
        #endregion
    }
}
