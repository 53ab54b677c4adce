using System;
using System.IO;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// A custom ringtone of the device's ringtone list (Ringtones.plist): its tags and the file in
    /// the ringtone folder. Ported from Evrefen.IPhoneLib.IPhoneRingtone.
    /// </summary>
    [Serializable]
    internal class Ringtone : ID3Lib.IID3
    {
        /// <summary>
        /// Relative to the afc root. With afc2 the root is the whole file system, hence the media
        /// prefix in RingtonesDir.
        /// </summary>
        private const string RINGTONES_DIR = "/iTunes_Control/Ringtones";

        private Device Device { get; set; }
        public string FileName { get; set; }
        public string GUID { get; set; }
        public byte? TrackNumber { get; set; }
        public string Title { get; set; }
        public string Artist { get; set; }
        public string AlbumArtist { get; set; }
        public string Album { get; set; }
        public string Genre { get; set; }
        public int? Year { get; set; }
        public TimeSpan? TotalTime_Milliseconds { get; set; }
        public string Comment { get; set; }
        public string RingtoneOnLocalMachine { get; set; }

        private string RingtonesDir
        {
            // Worked out on each access, as IsJailbreak is only known once the device is
            // connected.
            get { return Device.IsJailbreak ? "/var/mobile/Media" + RINGTONES_DIR : RINGTONES_DIR; }
        }

        private string RingtoneOnDevice
        {
            get { return "{0}/{1}".FormatPlaceHolders(RingtonesDir, FileName); }
        }

        public Ringtone(Device device)
        {
            if (device == null)
                throw new ArgumentNullException("device");
            Device = device;
            // The first 16 of the 32 hex digits of a new GUID, uppercased.
            GUID = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpper();
        }

        public bool Save()
        {
            // Without a local file there is nothing to save; a path that is set but missing throws
            // instead.
            if (RingtoneOnLocalMachine.IsNullOrTrimmedEmpty())
                return false;
            if (!File.Exists(RingtoneOnLocalMachine))
                throw new FileNotFoundException("The file '{0}' does not exists.".FormatPlaceHolders(RingtoneOnLocalMachine), RingtoneOnLocalMachine);
            // Needs a connected device. Upload creates the ringtone folder when it is missing.
            return Device.FileSystem.Upload(RingtoneOnLocalMachine, RingtoneOnDevice, DateTime.Now);
        }

        public bool Delete()
        {
            // Checked first, as without FileName the device path would end in '/'.
            if (FileName.IsNullOrTrimmedEmpty())
                throw new NullReferenceException("The property 'FileName' can not be null.");
            if (!Device.FileSystem.Exists(RingtoneOnDevice))
                throw new FileNotFoundException("The physical file '{0}' does not exists on device.".FormatPlaceHolders(RingtoneOnDevice), RingtoneOnDevice);
            // The delete result is not checked; true only means the file existed.
            Device.FileSystem.DeleteFile(RingtoneOnDevice);
            return true;
        }

        /// <summary>
        /// A media object (not stored) for the ringtone; its file carries the GUID as Tag.
        /// </summary>
        public IMediaData ConvertToMediaData()
        {
            // Below iOS 5, including the 0.0 of an unread version, the iOS4 layout is used and the
            // file Location holds just the name. From iOS 5 name and folder are kept apart, and
            // album, artist and genre are not set.
            if (Device.ProductVersion.Major < 5)
            {
                return new Data.iOS4.MediaData(null)
                {
                    Album = Album ?? string.Empty, AlbumArtist = AlbumArtist ?? string.Empty, Artist = Artist ?? string.Empty,
                    Title = Title ?? string.Empty, TrackNumber = TrackNumber, Genre = Genre ?? string.Empty, Year = Year,
                    TotalTime_Milliseconds = TotalTime_Milliseconds, Comment = Comment ?? string.Empty, MediaType = MediaType.Ringtone,
                    File = new Data.iOS4.MediaFile(null)
                    {
                        Location = FileName, ExtensionType = FileExtensionType.M4R, MediaFileFormat = MediaFileFormat.Ringtone, Tag = GUID
                    }
                };
            }
            var item = new Data.iOS5.MediaData(null)
            {
                Title = Title ?? string.Empty, TrackNumber = TrackNumber, Year = Year,
                TotalTime_Milliseconds = TotalTime_Milliseconds, Comment = Comment ?? string.Empty, MediaType = MediaType.Ringtone
            };
            // The file is made after the item because its constructor takes the item.
            item.File = new Data.iOS5.MediaFile(null, item)
            {
                Name = FileName, ExtensionType = FileExtensionType.M4R, MediaFileFormat = MediaFileFormat.Ringtone, Location = RingtonesDir, Tag = GUID
            };
            return item;
        }
    }
}
