using System.Linq;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Values are neither ordered nor contiguous. Unknown is 1502, not 0, so
    /// default(PhotoAlbumType) has no name.
    /// </summary>
    public enum PhotoAlbumType : uint
    {
        Generic = 1600,

        Face = 15,

        Event = 1551,

        PhotoArchive = 1552,

        /// <summary>
        /// CameraRoll and CameraRoll2 are two numbers with the same note, so checks for the camera
        /// roll need both.
        /// </summary>
        CameraRoll = 1000, // you must create Photo object on the device, album is not available (iPhone OS 3.1.1 and newer)
        CameraRoll2 = 4005, // you must create Photo object on the device, album is not available (iPhone OS 3.1.1 and newer)

        PhotoStream = 1602,

        RecordedVideos = 1603, // containing all video files from camera roll (iPhone OS 3.1.1 and newer)

        Wallpaper = 1501,

        Unknown = 1502,

        /// <summary>
        /// during synchronization
        /// </summary>
        Progress_Sync = 3571,

        /// <summary>
        /// only when an iPhone is being set up: OTA restore
        /// </summary>
        Progress_OTA_Restore = 3572,

        /// <summary>
        /// only when an iPhone is being set up with firmware version prior to 3.0: Filesystem import
        /// </summary>
        Progress_FS_Import = 3573,

        /// <summary>
        /// iOS 3.1.1.: everything saved with ImageIO.ImageWriteCGImage
        /// </summary>
        Custom = 1550
    }
}
