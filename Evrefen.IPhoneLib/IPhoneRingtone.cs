/*
 * Describes one ringtone and moves it between this machine and a device through the DeviceManager
 * given to the constructor. Save uploads the local file to the device and passes upload progress
 * out through the SaveProgress event. Delete removes the ringtone file from the device.
 * ConvertToMediaData copies the metadata into a media data object whose concrete classes depend on
 * the device's major system version. The device path is always built from the first ringtone
 * directory the manager reports, joined with FileName.
 */
using System;
using System.IO;
using Evrefen.Common;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization;

namespace Evrefen.IPhoneLib {
    /// <summary>
    /// This class is a data exchange or data transfer class for a ringtone.
    /// </summary>
    [Serializable]
    internal class IPhoneRingtone
        : ID3Lib.IID3 {
        /// <summary>Raised when upload progress</summary>
        public event EventHandler<EventArgs<string, ProgressEventArgs>> SaveProgress;

        /// <summary>
        /// The Device Manager that is the iPhone.
        /// </summary>
        /// <value>The iPhone manager.</value>
        private DeviceManager DeviceManager { get; set; }
        /// <summary>
        /// File name
        /// </summary>
        public string FileName { get; set; }
        public string GUID { get; set; }
        /// <summary>
        /// These metadata properties are only read by ConvertToMediaData, where null strings become
        /// empty strings and the nullable values are copied as they are.
        /// </summary>
        public Byte? TrackNumber { get; set; }
        public string Title { get; set; }
        public string Artist { get; set; }
        public string AlbumArtist { get; set; }
        public string Album { get; set; }
        public string Genre { get; set; }
        public int? Year { get; set; }
        public TimeSpan? TotalTime_Milliseconds { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Ringtone location on iPhone, not on local system.
        /// </summary>
        private string RingtoneOnIPhone {
            get {
                // The path is rebuilt on each read, so it follows any later change to FileName;
                // for example, directory D and FileName "a.m4r" give "D/a.m4r".
                return String.Format("{0}/{1}", DeviceDirectories.GetRingtonesDir(DeviceManager)[0], FileName);
            }
        }
        /// <summary>
        /// Ringtone location on local system.
        /// </summary>
        public string RingtoneOnLocalMachine { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IPhoneRingtone"/> class.
        /// </summary>
        /// <param name="iDeviceManager">The iPhone manager.</param>
        /// <exception cref="ArgumentNullException"/>
        public IPhoneRingtone(DeviceManager iDeviceManager) {
            // Every later member uses DeviceManager without a null check, so a null manager is
            // refused here.
            if (iDeviceManager == null)
                throw new ArgumentNullException("iDeviceManager", "The parameter 'iPhoneManager' can not be null.");
            this.DeviceManager = iDeviceManager;
            // Format "N" gives 32 hex digits with no hyphens; the first 16 are kept and
            // uppercased, so each instance gets a new 16-character identifier.
            GUID = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpper();
        }

        /// <summary>
        /// With no subscribers the progress report is dropped and nothing is raised.
        /// </summary>
        protected virtual void OnSaveProgress(EventArgs<string, ProgressEventArgs> e) {
            if (SaveProgress != null)
                SaveProgress(this, e);
        }

        /// <summary>
        /// Passed to DeviceManager.Upload as the progress callback; it wraps the reported file name
        /// and progress into one event argument and raises SaveProgress.
        /// </summary>
        private void InternalSaveProgress(string filaName, ProgressEventArgs e) {
            OnSaveProgress(new EventArgs<string, ProgressEventArgs>(filaName, e));
        }

        /// <summary>
        /// Uploads the ringtone from the local machine to the device.
        /// </summary>
        public bool Save() {
            // A null or blank local path is treated as nothing to upload and gives false rather
            // than an exception, while a path that is set but missing throws below.
            if (RingtoneOnLocalMachine.IsNullOrTrimmedEmpty())
                return false;
            if (!File.Exists(RingtoneOnLocalMachine))
                throw new FileNotFoundException(string.Format("The file '{0}' does not exists.", RingtoneOnLocalMachine), RingtoneOnLocalMachine);
            // The result of Upload is returned unchanged, and the upload is stamped with the
            // current local time.
            return DeviceManager.Upload(RingtoneOnLocalMachine, RingtoneOnIPhone, DateTime.Now, InternalSaveProgress);
        }

        /// <summary>
        /// Delete the iPhone ringtone.
        /// </summary>
        /// <exception cref="NullReferenceException"/>
        /// <exception cref="System.IO.FileNotFoundException"/>
        public bool Delete() {
            // FileName is checked because RingtoneOnIPhone is built from it; a blank name would
            // point at the ringtone directory itself.
            if (FileName.IsNullOrTrimmedEmpty())
                throw new NullReferenceException("The property 'FilePath' can not be null.");
            // The method either deletes and returns true or throws, so it never returns false.
            if (DeviceManager.Exists(RingtoneOnIPhone)) {
                DeviceManager.DeleteFile(RingtoneOnIPhone);
                return true;
            } else
                throw new System.IO.FileNotFoundException(string.Format("The physical file '{0}' does not exists on device.", RingtoneOnIPhone), RingtoneOnIPhone);
        }

        /// <summary>
        /// Converts to <see cref="IMediaData"/> view model.
        /// </summary>
        /// <returns></returns>
        public IMediaData ConvertToMediaData() {
            // Major versions below 5 get the iOS4 classes, with the file object set inside the
            // same initializer. For example, version 4.3 takes the iOS4 branch and 5.0 takes the
            // iOS5 branch.
            IMediaData item =
                DeviceManager.SystemVersion.ProductVersion.Major < 5 ?
                    (IMediaData)new Evrefen.IPhoneLib.Data.iOS4.MediaData(null) {
                        Album = this.Album ?? string.Empty,
                        AlbumArtist = this.AlbumArtist ?? string.Empty,
                        Artist = this.Artist ?? string.Empty,
                        Title = this.Title ?? string.Empty,
                        TrackNumber = this.TrackNumber,
                        Genre = this.Genre ?? string.Empty,
                        Year = this.Year,
                        TotalTime_Milliseconds = this.TotalTime_Milliseconds,
                        Comment = this.Comment ?? string.Empty,
                        MediaType = MediaType.Ringtone,
                        File = new Evrefen.IPhoneLib.Data.iOS4.MediaFile(null) {
                            Name = this.FileName,
                            ExtensionType = FileExtensionType.M4R,
                            MediaFileFormat = MediaFileFormat.Ringtone,
                            Location = DeviceDirectories.GetRingtonesDir(DeviceManager)[0]
                        }
                    } :
                    new Evrefen.IPhoneLib.Data.iOS5.MediaData(null) {
                       Album = this.Album ?? string.Empty,
                       AlbumArtist = this.AlbumArtist ?? string.Empty,
                       Artist = this.Artist ?? string.Empty,
                       Title = this.Title ?? string.Empty,
                       TrackNumber = this.TrackNumber,
                       Genre = this.Genre ?? string.Empty,
                       Year = this.Year,
                       TotalTime_Milliseconds = this.TotalTime_Milliseconds,
                       Comment = this.Comment ?? string.Empty,
                       MediaType = MediaType.Ringtone
                    };
            // For whole-number majors this is the exact complement of the check above, so only
            // iOS5 items get their file here. The iOS5 file is built after the media data because
            // its constructor takes that media data object.
            if (DeviceManager.SystemVersion.ProductVersion.Major > 4)
                item.File = new Evrefen.IPhoneLib.Data.iOS5.MediaFile(null, item as Evrefen.IPhoneLib.Data.iOS5.MediaData) {
                    Name = this.FileName,
                    ExtensionType = FileExtensionType.M4R,
                    MediaFileFormat = MediaFileFormat.Ringtone,
                    Location = DeviceDirectories.GetRingtonesDir(DeviceManager)[0]
                };
            return item;
        }
    }
}
