using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Evrefen.Common;
using ID3Lib;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Base of the MediaUploadFacade of each iOS version: a sync session around the upload of
    /// media files (StartSync), the tracks added during it (TracksList) and the music folder a
    /// new file goes to (GetRandomMediaFilePathNumber). The version's facade writes the tracks
    /// into its library database and uploads that database.
    /// </summary>
    [Serializable]
    internal abstract class MediaUploadBaseFacade
    {
        private const int MUSIC_FOLDER_COUNT = 50;
        private static readonly Random _random = new Random();

        protected MediaUploadBaseFacade(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            Device = device;
            TracksList = new TracksList();
        }

        protected internal Device Device { get; private set; }

        /// <summary>
        /// The library database on the device the tracks of this sync are added to.
        /// </summary>
        protected string ITunesDB
        {
            get { return DeviceDirectories.GetAudioLibraryDatabasePath(Device); }
        }

        /// <summary>
        /// The tracks added during the running sync.
        /// </summary>
        protected internal TracksList TracksList { get; private set; }

        internal abstract bool AddMediaData(IID3 id3Object, string fileOnDevice, ulong fileSize, MediaType mediaType, out IMediaData createdMediaDataObject);

        /// <summary>
        /// True when tracks were added in this sync; the facades then remove the sync lock and
        /// upload their database.
        /// </summary>
        internal virtual bool UploadDatabase()
        {
            return TracksList.Count > 0;
        }

        /// <summary>
        /// Runs the upload under the sync lock file of the media library, so the device does not
        /// read the library while it is being changed. The lock is removed when the sync ends.
        /// </summary>
        internal void StartSync(Action sync)
        {
            if (sync == null)
            {
                throw new ArgumentNullException("sync");
            }

            string lockFile = DeviceDirectories.GetAudioLibraryLockFilePath(Device);
            TracksList.Clear();
            try
            {
                using (var empty = new MemoryStream())
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Sync lock created: {0}".FormatPlaceHolders(Device.FileSystem.Upload(empty, lockFile)));
                }
                sync();
            }
            finally
            {
                if (Device.FileSystem.Exists(lockFile))
                {
                    Device.FileSystem.DeleteFile(lockFile);
                }
            }
        }

        /// <summary>
        /// One of the music folders F00 to F49 below iTunes_Control/Music.
        /// </summary>
        protected string GetRandomMediaFilePathNumber()
        {
            lock (_random)
            {
                return "F{0:00}".FormatPlaceHolders(_random.Next(MUSIC_FOLDER_COUNT));
            }
        }
    }

    /// <summary>
    /// The tracks added to a library database during one sync.
    /// </summary>
    [Serializable]
    internal class TracksList : List<KeyValuePair<string, IMediaData>>
    {
        internal void Add(string libraryDatabase, IMediaData mediaData)
        {
            if (mediaData != null)
            {
                Add(new KeyValuePair<string, IMediaData>(libraryDatabase, mediaData));
            }
        }
    }
}
