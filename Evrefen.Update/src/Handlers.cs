namespace Evrefen.Update
{
    // Delegates between the Controller, its main form and the download thread.
    internal delegate void ExitHandler();
    internal delegate void ReConnectHandler();
    internal delegate void StartDownloadHandler();
    internal delegate void StartSetupHandler();
    internal delegate void ShowLogFileHandler();
    internal delegate void ConnectedHandler(bool connected);
    internal delegate void SaveErrorHandler();
    internal delegate void SaveSuccessfullyHandler();
    internal delegate void DownloadCompleteHandler(byte[] dataDownloaded);
    internal delegate void DownloadProgressHandler(int bytesRead, int totalBytes);
}
