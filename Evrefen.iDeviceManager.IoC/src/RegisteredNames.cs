/*
 * Supplies the fixed string keys that components are registered and resolved under, grouped by
 * kind: storage containers, thumbnail caches, data readers, storage backends, databases, constants
 * and service names. Each key comes from nameof, so it equals the property's own name and follows
 * a rename, with one exception below. All values are distinct, so no two registrations share a
 * key.
 */
namespace Evrefen.iDeviceManager.IoC
{
    /// <summary>
    /// Definition of the Unity registered names that are used 
	/// to register/resolve components.
    /// </summary>
    public static class RegisteredNames
    {
        // registered containers

        public static string OneDrive => nameof(OneDrive);

        public static string Dropbox => nameof(Dropbox);

        // registered image caches

        public static string ThumbnailMetadata => nameof(ThumbnailMetadata);

        public static string ThumbnailSharedPhotos => nameof(ThumbnailSharedPhotos);

        public static string ThumbnailCamera => nameof(ThumbnailCamera);

        public static string ThumbnailCamera5005 => nameof(ThumbnailCamera5005);

        // registered data readers
        public static string CameraRoll => nameof(CameraRoll);

        // registered model read/write storage names

        public static string LimitationStorage => nameof(LimitationStorage);

        public static string IsolatedStorage => nameof(IsolatedStorage);

        // registered database names

        public static string MobilePhotosSqliteDatabaseFile => nameof(MobilePhotosSqliteDatabaseFile);

        public static string PhotoThumbnails5005 => nameof(PhotoThumbnails5005);

        public static string PhotoThumbnails5003 => nameof(PhotoThumbnails5003);

        public static string MobileRecordingsSqliteDatabaseFile => nameof(MobileRecordingsSqliteDatabaseFile);

        public static string MobileCloudRecordingsSqliteDatabaseFile => nameof(MobileCloudRecordingsSqliteDatabaseFile);

        public static string MobileRingtonesDatabaseFile => nameof(MobileRingtonesDatabaseFile);

        // registered constants

        public static string AppName => nameof(AppName);

        public static string AppVersion => nameof(AppVersion);

        public static string WindowsName => nameof(WindowsName);

        public static string PCToken => nameof(PCToken);

        public static string CallerToken => nameof(CallerToken);

        public static string MsGraphAuthentication => nameof(MsGraphAuthentication);

        // registered names

        public static string MsGraphAppClientId => "AppClientId";

        public static string Outlook => nameof(Outlook);

        public static string Google =>  nameof(Google);

        public static string GoogleAppClientId => nameof(GoogleAppClientId);

        public static string GoogleAppSecret => nameof(GoogleAppSecret);

        public static string CsvContacts => nameof(CsvContacts);

    }
}
