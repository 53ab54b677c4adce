/*
 * Service identifier strings used on the device, with one constant for each DeviceServices member
 * and the same name. The values are plain constants, so callers compare or pass them as exact,
 * case-sensitive text.
 */
namespace Evrefen.MobileDevice
{
    internal static class Services
    {
        public const string Afc = "com.apple.afc";

        public const string HouseArrest = "com.apple.mobile.house_arrest";

        public const string DebugServer = "com.apple.debugserver";

        public const string FileRelay = "com.apple.mobile.file_relay";

        public const string HeartBeat = "com.apple.mobile.heartbeat";

        public const string MobileBackup = "com.apple.mobilebackup";

        public const string MobileBackup2 = "com.apple.mobilebackup2";

        public const string MobileSync = "com.apple.mobilesync";

        public const string SpringBoard = "com.apple.springboardservices";

        public const string Screenshot = "com.apple.mobile.screenshotr";

        public const string NotificationProxy = "com.apple.mobile.notification_proxy";

        public const string MobileImageMounter = "com.apple.mobile.mobile_image_mounter";

        /// <summary>
        /// The only constant without a DeviceServices counterpart; it is a label rather than a
        /// service identifier.
        /// </summary>
        public const string LockdownLabel = "Quamotion";
    }
}
