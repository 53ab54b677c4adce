namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// A static class that holds the maximum number of items that can be transferred per day.
    /// </summary>
    public static class LimitationConstants
    {
        /// <summary>
        /// These are read-only properties, so each cap can change only by editing this class.
        /// </summary>
        public static uint MaxPhotoDownloadPerDay => 100;
        public static uint MaxVideoDownloadPerDay => 100;
        public static uint MaxPhotoUploadPerDay => 50;
        public static uint MaxVideoUploadPerDay => 50;
        public static uint MaxFileExplorerDownloadPerDay => 50;
        public static uint MaxContactUploadPerDay => 10;
        public static uint MaxRecordingDownloadPerDay => 5;
        public static uint MaxToneDownloadPerDay => 5;
        public static uint MaxToneUploadPerDay => 1;
    }
}
