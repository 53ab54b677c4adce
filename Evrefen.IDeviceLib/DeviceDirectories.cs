/*
 * Every getter turns a device folder or database into one path string, and all of them except the
 * two app-database getters route through Select, which picks the absolute or the relative form
 * from device.IsJailbreak. The "-wal" and "-shm" getters append a suffix to their base database
 * getter, so they always follow the same choice as that database. The audio library getters also
 * look at ProductVersion.Major to pick the file and to decide whether the journal files exist at
 * all. GetPictureDir builds a whole list from GetDCIMDir and GetMediaDir, while the iManager and
 * WhatsApp paths are fixed strings that need no device.
 */
using System.Collections.Generic;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Paths of the device folders and databases. A jailbroken device is served from the file system
    /// root (afc2), so its paths are absolute; otherwise the AFC root is /var/mobile/Media and the paths
    /// are relative to it (paths outside it are then reached through a backup).
    /// </summary>
    public static class DeviceDirectories
    {
        /// <summary>
        /// Every getter that passes through here rejects a null device with ArgumentNullException
        /// before any path is chosen. For example, GetDCIMDir on a jailbroken device yields
        /// "/var/mobile/Media/DCIM", and on any other device it yields "/DCIM".
        /// </summary>
        private static string Select(Device device, string jailbreakPath, string mediaPath)
        {
            if (device == null)
                throw new System.ArgumentNullException("device");
            return device.IsJailbreak ? jailbreakPath : mediaPath;
        }

        public static string GetDCIMDir(Device device)
        {
            return Select(device, "/var/mobile/Media/DCIM", "/DCIM");
        }

        public static string GetMediaDir(Device device)
        {
            // The non-jailbroken form is the empty string, because the AFC root itself is the
            // media folder. A caller that appends a subfolder, as GetPictureDir does with
            // "/Photos", then gets a root-relative path such as "/Photos".
            return Select(device, "/var/mobile/Media", "");
        }

        public static string GetMusicDir(Device device)
        {
            return Select(device, "/var/mobile/Media/iTunes_Control/Music", "/iTunes_Control/Music");
        }

        public static string GetDownloadPath(Device device)
        {
            return Select(device, "/var/mobile/Media/Downloads", "/Downloads");
        }

        public static string GetRecordingsDir(Device device)
        {
            return Select(device, "/var/mobile/Media/Recordings", "/Recordings");
        }

        public static string GetAudioLibraryLockFilePath(Device device)
        {
            return Select(device, "/var/mobile/Media/com.apple.itunes.lock_sync", "/com.apple.itunes.lock_sync");
        }

        public static string GetDynamicDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Media/iTunes_Control/iTunes/iTunes Library.itlp/Dynamic.itdb", "/iTunes_Control/iTunes/iTunes Library.itlp/Dynamic.itdb");
        }

        public static string GetAudioLocationDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Media/iTunes_Control/iTunes/iTunes Library.itlp/Locations.itdb", "/iTunes_Control/iTunes/iTunes Library.itlp/Locations.itdb");
        }

        public static string GetCustomRingtoneListFilePath(Device device)
        {
            return Select(device, "/var/mobile/Media/iTunes_Control/iTunes/Ringtones.plist", "/iTunes_Control/iTunes/Ringtones.plist");
        }

        public static string GetPhotoDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Media/PhotoData/Photos.sqlite", "/PhotoData/Photos.sqlite");
        }

        public static string GetRecordingDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Media/Recordings/Recordings.db", "/Recordings/Recordings.db");
        }

        public static string GetCloudRecordingDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Media/Recordings/CloudRecordings.db", "/Recordings/CloudRecordings.db");
        }

        public static string GetSMSDatabasePath(Device device)
        {
            // The relative form starts with "..", which climbs one level above the media root.
            // Resolved against /var/mobile/Media it lands on /var/mobile/Library/SMS/sms.db, the
            // same file as the jailbroken form. The other Library paths below follow the same
            // pattern.
            return Select(device, "/var/mobile/Library/SMS/sms.db", "../Library/SMS/sms.db");
        }

        public static string GetAddressbookDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Library/AddressBook/AddressBook.sqlitedb", "../Library/AddressBook/AddressBook.sqlitedb");
        }

        /// <summary>
        /// The pictures of the address book's persons.
        /// </summary>
        public static string GetAddressbookImagesDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Library/AddressBook/AddressBookImages.sqlitedb", "../Library/AddressBook/AddressBookImages.sqlitedb");
        }

        public static string GetAddressbook_WALDatabasePath(Device device)
        {
            // The suffix is added to whichever form Select chose. A jailbroken device gets
            // "/var/mobile/Library/AddressBook/AddressBook.sqlitedb-wal", and any other device
            // gets "../Library/AddressBook/AddressBook.sqlitedb-wal".
            return GetAddressbookDatabasePath(device) + "-wal";
        }

        public static string GetAddressbook_SHMDatabasePath(Device device)
        {
            return GetAddressbookDatabasePath(device) + "-shm";
        }

        public static string GetCalendarDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Library/Calendar/Calendar.sqlitedb", "../Library/Calendar/Calendar.sqlitedb");
        }

        public static string GetNoteDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Library/Notes/notes.sqlite", "../Library/Notes/notes.sqlite");
        }

        public static string GetNoteStoreDatabasePath(Device device)
        {
            return Select(device, "/var/mobile/Library/Notes/NoteStore.sqlite", "../Library/Notes/NoteStore.sqlite");
        }

        public static string GetMailPath(Device device)
        {
            return Select(device, "/var/mobile/Library/Mail", "../Library/Mail");
        }

        public static string GetSpringboardConfigPath(Device device)
        {
            return Select(device, "/var/mobile/Library/Preferences/com.apple.springboard.plist", "../Library/Preferences/com.apple.springboard.plist");
        }

        public static string GetPhotoData_WALDatabasePath(Device device)
        {
            return GetPhotoDatabasePath(device) + "-wal";
        }

        public static string GetPhotoData_SHMDatabasePath(Device device)
        {
            return GetPhotoDatabasePath(device) + "-shm";
        }

        public static string GetSMS_WALDatabasePath(Device device)
        {
            return GetSMSDatabasePath(device) + "-wal";
        }

        public static string GetSMS_SHMDatabasePath(Device device)
        {
            return GetSMSDatabasePath(device) + "-shm";
        }

        public static string GetCalendar_WALDatabasePath(Device device)
        {
            return GetCalendarDatabasePath(device) + "-wal";
        }

        public static string GetCalendar_SHMDatabasePath(Device device)
        {
            return GetCalendarDatabasePath(device) + "-shm";
        }

        public static string GetNote_WALDatabasePath(Device device)
        {
            return GetNoteDatabasePath(device) + "-wal";
        }

        public static string GetNote_SHMDatabasePath(Device device)
        {
            return GetNoteDatabasePath(device) + "-shm";
        }

        public static string GetNoteStore_WALDatabasePath(Device device)
        {
            return GetNoteStoreDatabasePath(device) + "-wal";
        }

        public static string GetNoteStore_SHMDatabasePath(Device device)
        {
            return GetNoteStoreDatabasePath(device) + "-shm";
        }

        public static string GetRecordingData_WALDatabasePath(Device device)
        {
            return GetRecordingDatabasePath(device) + "-wal";
        }

        public static string GetRecordingData_SHMDatabasePath(Device device)
        {
            return GetRecordingDatabasePath(device) + "-shm";
        }

        public static string GetCloudRecordingWALDatabasePath(Device device)
        {
            return GetCloudRecordingDatabasePath(device) + "-wal";
        }

        public static string GetCloudRecordingSHMDatabasePath(Device device)
        {
            return GetCloudRecordingDatabasePath(device) + "-shm";
        }

        /// <summary>
        /// Below iOS 5 the library is an itdb file; from 5 on it is the SQLite media library.
        /// </summary>
        public static string GetAudioLibraryDatabasePath(Device device)
        {
            // A null device fails the first test and takes the second branch, where Select throws
            // ArgumentNullException. For a non-null device, Major 4 picks Library.itdb, while
            // Major 5 and above pick MediaLibrary.sqlitedb.
            return device != null && device.ProductVersion.Major < 5
                       ? Select(device, "/var/mobile/Media/iTunes_Control/iTunes/iTunes Library.itlp/Library.itdb", "/iTunes_Control/iTunes/iTunes Library.itlp/Library.itdb")
                       : Select(device, "/var/mobile/Media/iTunes_Control/iTunes/MediaLibrary.sqlitedb", "/iTunes_Control/iTunes/MediaLibrary.sqlitedb");
        }

        /// <summary>
        /// The write-ahead log and shared memory files exist from iOS 6 on; null before.
        /// </summary>
        public static string GetAudioWALLibraryDatabasePath(Device device)
        {
            // The test is Major > 5, not >= 5. On Major 5 the base file is already
            // MediaLibrary.sqlitedb, yet null is returned. On Major 6, a non-jailbroken device
            // gets "/iTunes_Control/iTunes/MediaLibrary.sqlitedb-wal".
            return device.ProductVersion.Major > 5 ? GetAudioLibraryDatabasePath(device) + "-wal" : null;
        }

        public static string GetAudioSHMLibraryDatabasePath(Device device)
        {
            // This uses the same version rule as the -wal path, so the two journal paths are
            // either both null or both present.
            return device.ProductVersion.Major > 5 ? GetAudioLibraryDatabasePath(device) + "-shm" : null;
        }

        /// <summary>
        /// The camera folders 100APPLE..119APPLE, Photos and DCIM/.MISC.
        /// </summary>
        public static string[] GetPictureDir(Device device)
        {
            // The DCIM folder is computed once and reused for the camera folders and for .MISC, so
            // all of them share the same jailbreak form.
            var dcim = GetDCIMDir(device);
            var result = new List<string>();
            // i runs from 100 to 119, giving 20 folders. A non-jailbroken device gets
            // "/DCIM/100APPLE" through "/DCIM/119APPLE".
            for (int i = 100; i < 120; i++)
                result.Add(string.Format("{0}/{1}APPLE", dcim, i));
            // On a non-jailbroken device the media dir is "", so this entry becomes "/Photos". A
            // jailbroken device gets "/var/mobile/Media/Photos".
            result.Add(GetMediaDir(device) + "/Photos");
            result.Add(dcim + "/.MISC");
            // The array always holds 22 entries in a fixed order: the 20 camera folders, then
            // Photos, then .MISC.
            return result.ToArray();
        }

        /// <summary>
        /// The database of the iManager phone app inside the app's container, with its AppInfo
        /// table. This file name is the library's own.
        /// </summary>
        public static string GetIManagerDatabasePath()
        {
            // No device is taken and Select is not used, so the path is the same whether or not
            // the device is jailbroken. It is relative to the app's container, not to the media
            // root.
            return "/Documents/iManager.sqlite";
        }

        /// <summary>
        /// WhatsApp's chat database inside the app's container (house arrest service).
        /// </summary>
        public static string GetWhatsAppDatabasePath()
        {
            // Like the iManager path, this is a fixed string with no jailbreak branch, and it
            // resolves against the app's container rather than the AFC root.
            return "/Documents/ChatStorage.sqlite";
        }
    }
}
