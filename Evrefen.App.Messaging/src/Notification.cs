namespace Evrefen.App.Messaging
{
    /// <summary>
    /// The notification names sent through <see cref="IMessagingService"/>.
    /// </summary>
    public static class Notification
    {
        /// <summary>
        /// Each value equals its constant's name. Receivers match the string carried by
        /// NotificationMessage, so changing a value stops delivery to every handler that compares
        /// against the old text.
        /// </summary>
        public const string AppCenterDropboxAuthPage = "AppCenterDropboxAuthPage";

        public const string AppCenterMsGraphAuthPage = "AppCenterMsGraphAuthPage";

        public const string AppShouldBeRated = "AppShouldBeRated";

        public const string ApplicationStarted = "ApplicationStarted";

        public const string ApplyTargetDirectory = "ApplyTargetDirectory";

        public const string AskForRating = "AskForRating";

        /// <summary>
        /// Failed and Succeeded notifications come in separate pairs per provider, so a handler
        /// listening for one outcome does not see the other.
        /// </summary>
        public const string AuthenticationDropboxFailed = "AuthenticationDropboxFailed";

        public const string AuthenticationDropboxSucceeded = "AuthenticationDropboxSucceeded";

        public const string CheckForUpdatesReload = "CheckForUpdatesReload";

        public const string Close = "Close";

        public const string ClosingAuthPageDialog = "ClosingAuthPageDialog";

        public const string CloudStorageSignIn = "CloudStorageSignIn";

        public const string CloudStorageSignInFailed = "CloudStorageSignInFailed";

        public const string CloudStorageSignInSucceeded = "CloudStorageSignInSucceeded";

        public const string ConnectionLost = "ConnectionLost";

        public const string CopyToDropbox = "CopyToDropbox";

        public const string CopyToOneDrive = "CopyToOneDrive";

        public const string DeviceConnected = "DeviceConnected";

        public const string DeviceConnectionAlive = "DeviceConnectionAlive";

        public const string DeviceDisconnected = "DeviceDisconnected";

        public const string DeviceFound = "DeviceFound";

        public const string DeviceInfo = "DeviceInfo";

        public const string DeviceSelected = "DeviceSelected";

        public const string DeviceTagsChanged = "DeviceTagsChanged";

        /// <summary>
        /// Plural, and a separate string from DeviceDisconnected and ConnectionLost. Each is
        /// subscribed to on its own.
        /// </summary>
        public const string DevicesConnectionAborted = "DevicesConnectionAborted";

        public const string DownloadLimitReached = "DownloadLimitReached";

        public const string FileExplorerLimitReached = "FileExplorerLimitReached";

        public const string FilesCopyingFinished = "FilesCopyingFinished";

        public const string HideProgressRing = "HideProgressRing";

        public const string LimitReachedDuringTransfer = "LimitReachedDuringTransfer";

        public const string MigrateDatabase = "MigrateDatabase";

        public const string MsAuthenticationFailed = "MsAuthenticationFailed";

        public const string MsAuthenticationSucceeded = "MsAuthenticationSucceeded";

        public const string NavigateToContentPage = "NavigateToContentPage";

        public const string OnlineStorageCancel = "OnlineStorageCancel";

        public const string OnlineStorageConnect = "OnlineStorageConnect";

        public const string OnlineStorageConnectFailed = "OnlineStorageConnectFailed";

        public const string OnlineStorageConnected = "OnlineStorageConnected";

        public const string PhotoFileLimitReached = "PhotoFileLimitReached";

        public const string ProgramLicenseChanged = "ProgramLicenseChanged";

        public const string ProgramUpdate = "ProgramUpdate";

        public const string ReloadPhotosView = "ReloadPhotosView";

        public const string RequestClose = "RequestClose";

        public const string RequestRemoveRestrictions = "RequestRemoveRestrictions";

        public const string ResetView = "ResetView";

        /// <summary>
        /// Restart, RestartApp and RestartNeeded are three distinct strings. A handler for one
        /// never receives the others.
        /// </summary>
        public const string Restart = "Restart";

        public const string RestartApp = "RestartApp";

        public const string RestartNeeded = "RestartNeeded";

        public const string SyncOnlineStorageLink = "SyncOnlineStorageLink";

        public const string SynchronizedDevice = "SynchronizedDevice";

        public const string Synchronizing = "Synchronizing";

        public const string TransferToOnlineStorage = "TransferToOnlineStorage";

        public const string UnrecoverableError = "UnrecoverableError";
    }
}
