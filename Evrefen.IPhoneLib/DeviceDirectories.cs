/*
 * Builds device file system paths for media, library databases, mail, SMS, address book, photos,
 * ringtones and downloads. The manager's IsJailbreak flag chooses between an absolute path under
 * /var/mobile and a path relative to the connection root. The music library, location and genius
 * getters also look at the firmware's major version, and from major 5 upward they return
 * Get_iOS5_AudioLibraryDatabasePath. The WAL and SHM helpers build their names from that same
 * path. Every method throws ArgumentNullException for a null manager before reading it, while the
 * constants are fixed absolute paths that ignore the device.
 */
using System;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// iPhone directories list. 
    /// </summary>
    public static class DeviceDirectories
    {
        /// <summary>
        /// Fixed absolute paths on the device file system, used without any check for jailbreak
        /// mode.
        /// </summary>
        public const string UISOUNDS = "/System/Library/Audio/UISounds";

        public const string SPRINGBOARD = "/System/Library/CoreServices/SpringBoard.app";

        public const string SUMMERBOARDTHEMES = "/var/mobile/Library/Summerboard/Themes";

        public const string CALCULATOR = "/Applications/Calculator.app";

        public const string CALENDAR = "/Applications/MobileCal.app";

        public const string SLIDESHOW = "/Applications/MobileSlideShow.app";

        public const string TIMER = "/Applications/MobileTimer.app";

        public const string MUSICPLAYER = "/Applications/MobileMusicPlayer.app";

        public const string MAIL = "/Applications/MobileMail.app";

        public const string MAPS = "/Applications/Maps.app";

        public const string NOTES = "/Applications/MobileNotes.app";

        public const string PHONE = "/Applications/MobilePhone.app";

        public const string SAFARI = "/Applications/MobileSafari.app";

        public const string SETTINGS = "/Applications/Preferences.app";

        public const string SMS = "/Applications/MobileSMS.app";

        public const string STOCKS = "/Applications/Stocks.app";

        public const string WEATHER = "/Applications/Weather.app";

        public const string YOUTUBE = "/Applications/YouTube.app";

        public const string FONTS = "/System/Library/Fonts";

        /// <summary>
        /// This has the same /User/Media/DCIM prefix that GetPictureDir uses for its jailbreak
        /// camera folders, while GetDCIMDir returns /var/mobile/Media/DCIM instead.
        /// </summary>
        public const string CAMERA_DCIM = "/User/Media/DCIM";

        /// <summary>
        /// GetRingtonesDir adds this path to its jailbreak list only.
        /// </summary>
        public const string RINGTONES = "/Library/Ringtones";

        /// <summary>
        /// Unlike SUMMERBOARDTHEMES, this folder sits at the file system root rather than under
        /// /var/mobile.
        /// </summary>
        public const string WINTERBOARDTHEMES = "/Library/Themes";

        public const string SYSTEM_VERSION = "/System/Library/CoreServices/SystemVersion.plist";

        /// <summary>
        /// This is a bare file name with no directory part, unlike the other constants.
        /// </summary>
        public const string EXCHANGE_MAILBOX_INFOFILENAME = "Info.plist";

        /// <summary>
        /// Below major version 5 the library is an itdb file; from 5 on it is the SQLite media
        /// library.
        /// </summary>
        public static string GetAudioLibraryDatabasePath(DeviceManager iDeviceManager)
        {
            // The manager is checked before any of its properties is read, so a null argument
            // fails here rather than as a NullReferenceException.
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            // For example, major version 4 takes the itdb branch, while 5, 6 or higher fall
            // through to the SQLite path.
            if (iDeviceManager.SystemVersion.ProductVersion.Major < 5)
            {
                // A jailbroken device exposes the full file system, so the path is absolute.
                // Otherwise the path is relative to the media root.
                return iDeviceManager.IsJailbreak
                           ? "/var/mobile/Media/iTunes_Control/iTunes/iTunes Library.itlp/Library.itdb"
                           : "/iTunes_Control/iTunes/iTunes Library.itlp/Library.itdb";
            }
            // Here the major version is 5 or higher, so this returns MediaLibrary.sqlitedb in
            // absolute or relative form by IsJailbreak.
            return Get_iOS5_AudioLibraryDatabasePath(iDeviceManager);
        }

        /// <summary>
        /// The name is built from Get_iOS5_AudioLibraryDatabasePath, so the jailbreak choice
        /// matches the main database path.
        /// </summary>
        public static string GetAudioWALLibraryDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            // This is non-null only for major versions above 5. For version 5 itself it returns
            // null.
            if (iDeviceManager.SystemVersion.ProductVersion.Major > 5)
            {
                // It appends the SQLite write-ahead log suffix to the media library path, giving
                // ".../MediaLibrary.sqlitedb-wal".
                return "{0}-wal".FormatPlaceHolders(Get_iOS5_AudioLibraryDatabasePath(iDeviceManager));
            }
            // This is also reached below version 5, where the library is an itdb file, so callers
            // must handle null for every major version up to 5.
            return null;
        }

        /// <summary>
        /// Mirrors GetAudioWALLibraryDatabasePath with the -shm suffix template on the same base
        /// path.
        /// </summary>
        public static string GetAudioSHMLibraryDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            if (iDeviceManager.SystemVersion.ProductVersion.Major > 5)
            {
                // This is the shared memory companion file of the same database, with the same
                // version rule as the WAL path.
                return "{0}-shm".FormatPlaceHolders(Get_iOS5_AudioLibraryDatabasePath(iDeviceManager));
            }
            // Null for every major version of 5 or lower.
            return null;
        }

        /// <summary>
        /// This helper ignores the firmware version and would return the SQLite path even for a
        /// pre-5 device; the public getters guard it with their own version checks.
        /// </summary>
        internal static string Get_iOS5_AudioLibraryDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }
            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Media/iTunes_Control/iTunes/MediaLibrary.sqlitedb"
                       : "/iTunes_Control/iTunes/MediaLibrary.sqlitedb";
        }

        /// <summary>
        /// Before version 5 this returns Locations.itdb inside the iTunes Library.itlp folder,
        /// beside Library.itdb.
        /// </summary>
        public static string GetAudioLocationDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            if (iDeviceManager.SystemVersion.ProductVersion.Major < 5)
            {
                return iDeviceManager.IsJailbreak
                           ? "/var/mobile/Media/iTunes_Control/iTunes/iTunes Library.itlp/Locations.itdb"
                           : "/iTunes_Control/iTunes/iTunes Library.itlp/Locations.itdb";
            }
            // From version 5 on, locations, genius data and the library share the one SQLite file.
            return Get_iOS5_AudioLibraryDatabasePath(iDeviceManager);
        }

        /// <summary>
        /// Same version split as GetAudioLocationDatabasePath, with Genius.itdb before version 5.
        /// </summary>
        public static string GetGeniusDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            if (iDeviceManager.SystemVersion.ProductVersion.Major < 5)
            {
                return iDeviceManager.IsJailbreak
                           ? "/var/mobile/Media/iTunes_Control/iTunes/iTunes Library.itlp/Genius.itdb"
                           : "/iTunes_Control/iTunes/iTunes Library.itlp/Genius.itdb";
            }
            // For major 5 and up the result is identical to GetAudioLibraryDatabasePath.
            return Get_iOS5_AudioLibraryDatabasePath(iDeviceManager);
        }

        /// <summary>
        /// Always names Dynamic.itdb, even on firmwares where the other library getters return the
        /// SQLite file.
        /// </summary>
        public static string GetDynamicDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            // No version check here; this path is returned for every firmware.
            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Media/iTunes_Control/iTunes/iTunes Library.itlp/Dynamic.itdb"
                       : "/iTunes_Control/iTunes/iTunes Library.itlp/Dynamic.itdb";
        }

        /// <summary>
        /// Returns the Envelope Index database; GetProtectedIndexDatabasePath and GetMailPath point
        /// into the same Mail folder.
        /// </summary>
        public static string GetMailDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            // Without a jailbreak, the path climbs out of the media root with "..". It only
            // resolves if the device connection allows that access.
            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Library/Mail/Envelope Index"
                       : "../Library/Mail/Envelope Index";
        }

        /// <summary>
        /// Sibling of the Envelope Index in the same Mail folder, with the same jailbreak split.
        /// </summary>
        public static string GetProtectedIndexDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Library/Mail/Protected Index"
                       : "../Library/Mail/Protected Index";
        }

        /// <summary>
        /// The non-jailbreak form is resolved from the media root, like the mail paths.
        /// </summary>
        public static string GetSMSDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Library/SMS/sms.db"
                       : "../Library/SMS/sms.db";
        }

        public static string GetSMS_WALDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }


            // This is the SQLite write-ahead log of the SMS database, returned whatever the
            // firmware.
            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Library/SMS/sms.db-wal"
                       : "../Library/SMS/sms.db-wal";
        }

        /// <summary>
        /// GetAddressbook_WALDatabasePath gives the -wal companion of this file by the same
        /// jailbreak rule.
        /// </summary>
        public static string GetAddressbookDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }


            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Library/AddressBook/AddressBook.sqlitedb"
                       : "../Library/AddressBook/AddressBook.sqlitedb";
        }

        /// <summary>
        /// Unlike the music library WAL getter, this has no version check and never returns null.
        /// </summary>
        public static string GetAddressbook_WALDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }


            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Library/AddressBook/AddressBook.sqlitedb-wal"
                       : "../Library/AddressBook/AddressBook.sqlitedb-wal";
        }

        /// <summary>
        /// The photo database lies under the media folder, so the non-jailbreak form starts with /
        /// rather than with "..".
        /// </summary>
        static public string GetPhotoDatabasePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }


            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Media/PhotoData/Photos.sqlite"
                       : "/PhotoData/Photos.sqlite";
        }

        /// <summary>
        /// Ringtones.plist sits beside the library files in iTunes_Control/iTunes.
        /// </summary>
        public static string GetRingtoneListFilePath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }


            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Media/iTunes_Control/iTunes/Ringtones.plist"
                       : "/iTunes_Control/iTunes/Ringtones.plist";
        }

        /// <summary>
        /// The Music folder lies under iTunes_Control, next to the iTunes folder that holds the
        /// library databases.
        /// </summary>
        public static string GetMusicDir(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }


            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Media/iTunes_Control/Music"
                       : "/iTunes_Control/Music";
        }

        /// <summary>
        /// A relative path appended to this result matches GetDownloadPath, giving
        /// "/var/mobile/Media/Downloads" when jailbroken or "/Downloads" otherwise.
        /// </summary>
        public static string GetMediaDir(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            // Without a jailbreak, the media root is the connection root, so an empty string is
            // returned.
            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Media"
                       : "";
        }

        /// <summary>
        /// Returns two folders in both modes, the Videos folder first and the recorder folder
        /// second.
        /// </summary>
        static public string[] GetVideoDir(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            // It returns a new array on each call, so callers may change it freely.
            var jbVideoPath = new[]
                          {
                              "/var/mobile/Media/Videos",
                              "/var/mobile/Media/iPhoneVideoRecorder",
                          };

            // The jailbreak array is allocated before this check and discarded on the
            // non-jailbreak branch.
            if (iDeviceManager.IsJailbreak)
                return jbVideoPath;

            var phoneVideoPath = new[]
                          {
                              "/Videos",
                              "/iPhoneVideoRecorder",
                          };
            return phoneVideoPath;
        }

        /// <summary>
        /// Returns the single camera root; GetPictureDir lists its numbered subfolders instead.
        /// </summary>
        static public string GetDCIMDir(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }


            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Media/DCIM"
                       : "/DCIM";
        }

        /// <summary>
        /// Both modes return 22 paths in the same order: the 20 numbered camera folders, then
        /// Photos, then the hidden .MISC folder.
        /// </summary>
        static public string[] GetPictureDir(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            var source = new System.Collections.Generic.List<string>();

            // Adds the 20 camera folders from 100APPLE to 119APPLE; folders numbered 120 or higher
            // are never listed.
            for (int i = 100; i < 120; i++)
                source.Add("/User/Media/DCIM/{0}APPLE".FormatPlaceHolders(i));

            // The jailbreak entries mix prefixes, with the camera folders under /User/Media/DCIM
            // and these two under /var/mobile/Media.
            source.Add("/var/mobile/Media/Photos");
            source.Add("/var/mobile/Media/DCIM/.MISC");

            // The array is copied before the list is cleared for the non-jailbreak paths.
            var jbPicPath = source.ToArray();

            if (iDeviceManager.IsJailbreak)
                return jbPicPath;

            source.Clear();
            // The loop variable fills the {0} slot, giving one folder for each value from 100
            // through 119.
            for (int i = 100; i < 120; i++)
                source.Add("/DCIM/{0}APPLE".FormatPlaceHolders(i));

            source.Add("/Photos");
            source.Add("/DCIM/.MISC");

            return source.ToArray();
        }

        /// <summary>
        /// Returns two paths when jailbroken and one otherwise, with the synced ringtone folder
        /// first in both cases.
        /// </summary>
        public static string[] GetRingtonesDir(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            // A jailbroken device also lists the system ringtone folder.
            var jbRingtonePath = new[]
                          {
                              "/var/mobile/Media/iTunes_Control/Ringtones",
                              DeviceDirectories.RINGTONES,
                          };

            if (iDeviceManager.IsJailbreak)
                return jbRingtonePath;

            var phoneRingtonePath = new[]
                          {
                              "/iTunes_Control/Ringtones"
                          };
            return phoneRingtonePath;
        }

        /// <summary>
        /// This is the folder that holds the Envelope Index and Protected Index files.
        /// </summary>
        public static string GetMailPath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }

            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Library/Mail"
                       : "../Library/Mail";
        }

        /// <summary>
        /// The Downloads folder lies under the media root; GetMediaDir returns that root in the
        /// same two forms.
        /// </summary>
        public static string GetDownloadPath(DeviceManager iDeviceManager)
        {
            if (iDeviceManager == null)
            {
                throw new System.ArgumentNullException("iDeviceManager", "The parameter 'iDeviceManager' can not be null");
            }


            return iDeviceManager.IsJailbreak
                       ? "/var/mobile/Media/Downloads"
                       : "/Downloads";
        }
    }
}
