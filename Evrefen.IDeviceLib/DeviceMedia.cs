using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Data;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.Serialization;
using Evrefen.Serialization.Exceptions;
using System.Windows.Forms;
using ID3Lib;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Contains all public and internal methods and properties to communicate with the local media or ipod library database
    /// and the devices system database.
    /// </summary>
    public partial class DeviceMedia : DeviceDataAccess
    {
        #region fields

        private const string _systemRingtoneLocation = "/Library/Ringtones";
        private const string _toneLibraryFrameworkDirectory = "System/Library/PrivateFrameworks/ToneLibrary.framework";

        private static readonly object _ringtoneManagerLock = new object();
        private static readonly object _springboardSettingLock = new object();
        private static readonly object _ringtoneLoadingLock = new object();
        private static readonly object _toneLibrariesLock = new object();

        private static IDictionary<string, List<IMediaData>> _toneLibraries;

        private bool _toneLibrariesLoaded;

        private DeviceDataAccess _mediaLocationDataAccess;
        private DeviceDataAccess _mediaDynamicDataAccess;
        private RingtoneManager _ringtoneManager;
        private IMediaData[] _ringtones;
        private IMediaData[] _systemRingtoneCache;
        private SpringboardSetting _springboardSetting;

        private string[] _systemToneFiles;

        #endregion

        #region properties

        /// <summary>
        /// Indicates if the access to the Media database is successful. This is a requirement for copy operations.
        /// </summary>
        public bool IsEnhancedAccessible
        {
            get
            {
                // Both the location and the dynamic databases must be readable, and reading this
                // property creates them if they do not exist yet.
                return MediaLocationDataAccess.IsAccessible && MediaDynamicDataAccess.IsAccessible;
            }
        }

        internal DeviceDataAccess MediaLocationDataAccess
        {
            get
            {
                // Created on first use and dropped by ClearCache, so the next access opens a fresh
                // copy of the location database.
                return _mediaLocationDataAccess ?? (_mediaLocationDataAccess = new DeviceDataAccess(
                                                        DatabaseType.MusicLocation,
                                                        Device,
                                                        TempPath,
                                                        DeviceDirectories.GetAudioLocationDatabasePath(Device)));
            }
        }

        internal DeviceDataAccess MediaDynamicDataAccess
        {
            get
            {
                return _mediaDynamicDataAccess ?? (_mediaDynamicDataAccess = new DeviceDataAccess(
                                                        DatabaseType.MusicDynamic,
                                                        Device,
                                                        TempPath,
                                                        DeviceDirectories.GetDynamicDatabasePath(Device)));
            }
        }

        internal RingtoneManager RingtoneManager
        {
            get
            {
                if (_ringtoneManager != null)
                {
                    return _ringtoneManager;
                }
                // Double-checked creation: the unlocked check avoids taking the lock once the
                // manager exists, and the second check stops two threads from each building a
                // manager.
                lock (_ringtoneManagerLock)
                {
                    if (_ringtoneManager != null)
                    {
                        return _ringtoneManager;
                    }
                    return _ringtoneManager ?? (_ringtoneManager = new RingtoneManager(Device));
                }
            }
        }

        private SpringboardSetting SpringboardSetting
        {
            get
            {
                if (_springboardSetting != null)
                {
                    return _springboardSetting;
                }
                // Same double-checked pattern as RingtoneManager, so only one SpringboardSetting
                // is built per cache lifetime.
                lock (_springboardSettingLock)
                {
                    if (_springboardSetting != null)
                    {
                        return _springboardSetting;
                    }
                    return _springboardSetting ?? (_springboardSetting = new SpringboardSetting(Device));
                }
            }
        }

        private static IDictionary<string, List<IMediaData>> ToneLibraries
        {
            get
            {
                // Static, so all DeviceMedia instances share one language-to-tones map; ClearCache
                // on any instance resets it for all of them.
                return _toneLibraries ?? (_toneLibraries = new Dictionary<string, List<IMediaData>>());
            }
        }

        #endregion

        internal DeviceMedia(Device device, string tempPath)
            : base(DatabaseType.Music,
                   device,
                   tempPath,
                   DeviceDirectories.GetAudioLibraryDatabasePath(device), DeviceDirectories.GetAudioWALLibraryDatabasePath(device),
                   DeviceDirectories.GetAudioSHMLibraryDatabasePath(device))
        {
        }

        #region ImediaData Methods

        #region GetMediaData

        /// <summary>
        /// Creates a IMediaData object from the local iPod music database and returns it.
        /// </summary>
        /// <param name="mediaDataId">Defines the ID of the song.</param>
        /// <returns>
        /// Returns null if the database do not contains a song with the specified ID 
        /// otherwise a IMediaData object filled with the song data of the songs id.
        /// </returns>
        public IMediaData GetMediaData(long mediaDataId)
        {
            if (!IsBackupAccessible)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "No local copy of the mediadata database exists.");
                return null;
            }
            // Database layout by OS major version: below 5 uses iOS4, 5 uses iOS5, and 6 or higher
            // uses iOS6.
            if (Device.ProductVersion.Major < 5)
            {
                return Evrefen.IDeviceLib.Data.iOS4.MediaData.Deserialize(Database, mediaDataId);
            }

            if (Device.ProductVersion.Major < 6)
            {
                return Evrefen.IDeviceLib.Data.iOS5.MediaData.Deserialize(Database, mediaDataId);
            }
            return Evrefen.IDeviceLib.Data.iOS6.MediaData.Deserialize(Database, mediaDataId);
        }

        /// <summary>
        /// Creates a IMediaData object from the local iPod music database and returns it.
        /// </summary>
        /// <param name="mediaFile">Defines an object which reference to the media data that should be deserialized.</param>
        /// <returns>
        /// Returns null if the database do not contains a song with the specified mediafile object 
        /// otherwise a IMediaData object filled with the music data of the songs id.
        /// </returns>
        public IMediaData GetMediaData(IMediaFile mediaFile)
        {
            if (mediaFile == null)
            {
                throw new ArgumentNullException("mediaFile", "The argument 'mediaFile' can not be null.");
            }
            if (!IsBackupAccessible)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "No local copy of the mediadata database exists.");
                return null;
            }

            // The iOS4 path needs an iOS4 MediaFile to read its ID. For any other file type on
            // these versions the call falls through to the iOS5 reader.
            if (Device.ProductVersion.Major < 5 && mediaFile is Evrefen.IDeviceLib.Data.iOS4.MediaFile)
            {
                return Evrefen.IDeviceLib.Data.iOS4.MediaData.Deserialize(Database, ((Evrefen.IDeviceLib.Data.iOS4.MediaFile)mediaFile).ID.GetValueOrDefault());
            }

            if (Device.ProductVersion.Major < 6)
            {
                return Evrefen.IDeviceLib.Data.iOS5.MediaData.Deserialize(Database, mediaFile);
            }
            return Evrefen.IDeviceLib.Data.iOS6.MediaData.Deserialize(Database, mediaFile);
        }

        /// <summary>
        /// Creates a IMediaData object from the local iPod music database and returns it.
        /// </summary>
        /// <param name="fileName">Defines the unique local fileName path of the song.</param>
        /// <returns>
        /// Returns null if the database do not contains a song with the specified fileName 
        /// otherwise a IMediaData object filled with the music data of the songs file name.
        /// </returns>
        public IMediaData GetMediaData(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName", "The argument 'fileName' can not be null.");
            }
            if (!IsBackupAccessible)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "No local copy of the mediadata database exists.");
                return null;
            }
            if (Device.ProductVersion.Major < 5)
            {
                // Below iOS 5, the file name is first resolved to an item ID; an unknown name
                // returns null.
                var mid = Evrefen.IDeviceLib.Data.iOS4.MediaFile.GetItemId(Database, fileName);
                if (mid == null)
                {
                    return null;
                }
                return Evrefen.IDeviceLib.Data.iOS4.MediaData.Deserialize(Database, mid.Value);
            }

            if (Device.ProductVersion.Major < 6)
            {
                return Evrefen.IDeviceLib.Data.iOS5.MediaData.Deserialize(Database, fileName);
            }
            return Evrefen.IDeviceLib.Data.iOS6.MediaData.Deserialize(Database, fileName);
        }

        /// <summary>
        /// Creates a IMediaData object from the local iPod music database and returns it.
        /// </summary>
        /// <param name="searchCriterias">Defines the search criterias which will be used to grab the musics from the local database.</param>
        /// <param name="reload">Indicates if the library should be reload from the device.</param>
        /// <returns>
        /// Returns an empty array if the database do not contains a song with the specified search conditions 
        /// otherwise a IMediaData[] object filled with the music data of the songs file name.
        /// </returns>
        public IMediaData[] GetMediaData(MediaSearchCriterias searchCriterias = null, bool reload = false)
        {
            if (reload)
            {
                ClearCache();
            }
            if (!IsBackupAccessible)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "No local copy of the mediadata database exists.");
                return new IMediaData[0];
            }

            IMediaData[] datas;
            // Reader chosen by OS major version, up to the iOS8 layout for version 8 and above.
            // The typed array is copied into an IMediaData array because arrays of the derived
            // types are read here.
            if (Device.ProductVersion.Major < 5)
            {
                var iosdatas = Evrefen.IDeviceLib.Data.iOS4.MediaData.Deserialize(Database, searchCriterias);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            else if (Device.ProductVersion.Major < 6)
            {
                var iosdatas = Evrefen.IDeviceLib.Data.iOS5.MediaData.Deserialize(Database, searchCriterias);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            else if (Device.ProductVersion.Major < 7)
            {
                var iosdatas = Evrefen.IDeviceLib.Data.iOS6.MediaData.Deserialize(Database, searchCriterias);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            else if (Device.ProductVersion.Major < 8)
            {
                var iosdatas = Evrefen.IDeviceLib.Data.iOS7.MediaData.Deserialize(Database, searchCriterias);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            else
            {
                var iosdatas = Data.iOS8.MediaData.Deserialize(Database, searchCriterias);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            // Items with no file name are dropped, and the rest are sorted by title ignoring case
            // and culture, so the order does not depend on the user's locale.
            datas = datas.Where(f => !string.IsNullOrEmpty(f.File != null ? f.File.Name : null)).ToArray();
            Array.Sort(datas, (m1, m2) => StringComparer.InvariantCultureIgnoreCase.Compare(m1.Title, m2.Title));
            return datas;
        }

        /// <summary>
        /// Creates a IMediaData object from the local iPod music database and returns it.
        /// </summary>
        /// <param name="reload">Indicates if the library should be reload from the device.</param>
        /// <returns>
        /// Returns an empty array if the database do not contains a song 
        /// otherwise a IMediaData[] object filled with the music data of the songs file name.
        /// </returns>
        public IMediaData[] GetAllMediaData(bool reload = false)
        {
            if (reload)
            {
                ClearCache();
            }
            if (!IsBackupAccessible)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "No local copy of the mediadata database exists.");
                return new IMediaData[0];
            }
            IMediaData[] datas;
            // Same version choice as GetMediaData, but with no search filter, no removal of items
            // without a file, and no sorting.
            if (Device.ProductVersion.Major < 5)
            {
                var iosdatas = Evrefen.IDeviceLib.Data.iOS4.MediaData.Deserialize(Database);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            else if (Device.ProductVersion.Major < 6)
            {
                var iosdatas = Evrefen.IDeviceLib.Data.iOS5.MediaData.Deserialize(Database);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            else if (Device.ProductVersion.Major < 7)
            {
                var iosdatas = Evrefen.IDeviceLib.Data.iOS6.MediaData.Deserialize(Database);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            else if (Device.ProductVersion.Major < 8)
            {
                var iosdatas = Evrefen.IDeviceLib.Data.iOS7.MediaData.Deserialize(Database);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            else
            {
                var iosdatas = Data.iOS8.MediaData.Deserialize(Database);
                datas = new IMediaData[iosdatas.Length];
                iosdatas.CopyTo(datas, 0);
            }
            return datas;
        }

        /// <summary>
        /// Returns all found tones on system into an array of IMediaData. 
        /// </summary>
        /// <param name="currentUICulture"></param>
        /// <param name="reload">Indicates if the library should be reload from the device.</param>
        /// <returns>Returns always an array of IMediaData objects' found on the different storages.</returns>
        public IMediaData[] GetAllRingtones(System.Globalization.CultureInfo currentUICulture, bool reload = false)
        {
            // Custom ringtones come first, then system ringtones, then system sounds; system
            // sounds are not reloaded here.
            List<IMediaData> datas = new List<IMediaData>();
            datas.AddRange(GetCustomRingtones(reload, true));
            datas.AddRange(GetSystemRingtones(reload, true));
            datas.AddRange(GetSystemSounds(currentUICulture, true));
            return datas.ToArray();
        }

        /// <summary>
        /// Grab all tones from the internal device memory.
        /// </summary>
        /// <param name="reload">Indicates if the library should be reload from the device.</param>
        /// <param name="orderedByTitle">Indicates if the query results should be ordered by the title field.</param>
        /// <returns>
        /// Returns always an array of IMediaData objects. 
        /// If no tones where found an IMediaData array with zero items will be returned.
        /// </returns>
        public IMediaData[] GetCustomRingtones(bool reload = false, bool orderedByTitle = true)
        {
            if (_ringtones != null)
            {
                if (!reload || _ringtones.Any(r => r == null))
                {
                    return _ringtones;
                }
            }
            // Loading and replacing _ringtones happens under this lock so concurrent callers never
            // see a half-filled array from this method.
            lock (_ringtoneLoadingLock)
            {
                if (_ringtones != null && !reload)
                {
                    if (_ringtones.All(r => r != null))
                    {
                        return _ringtones;
                    }
                }
                // Below iOS 5, ringtones live in the music library database, so the whole database
                // cache has to be dropped; from iOS 5 on, clearing the ringtone manager and
                // springboard data is enough.
                if (reload && Device.ProductVersion.Major < 5)
                {
                    ClearCache();
                }
                else if (reload)
                {
                    ClearRingtoneCache();
                }
                // Below iOS 5, ringtones come straight from the music library database, filtered
                // to MediaType.Ringtone. The result is returned without sorting, whatever
                // orderedByTitle says.
                if (Device.ProductVersion.Major < 5)
                {
                    var iosdatas = Evrefen.IDeviceLib.Data.iOS4.MediaData.Deserialize(Database, new MediaSearchCriterias { MediaTypes = new[] { MediaType.Ringtone } });
                    _ringtones = new IMediaData[iosdatas.Length];
                    Array.Copy(iosdatas, _ringtones, _ringtones.Length);
                    return _ringtones;
                }
                if (_ringtones != null & reload)
                {
                    // reset RingtoneManager before accessing it!
                    _ringtoneManager = null;
                }

                // Each entry is converted one by one; the array length always matches
                // RingtoneManager.Ringtones, so a device with no custom tones gives an empty
                // array.
                _ringtones = new IMediaData[RingtoneManager.Ringtones.Length];
                for (int i = 0; i < RingtoneManager.Ringtones.Length; i++)
                {
                    _ringtones[i] = RingtoneManager.Ringtones[i].ConvertToMediaData();
                }
                if (orderedByTitle)
                {
                    // Null entries compare as equal to everything, so sorting does not throw when
                    // a conversion returned null.
                    Array.Sort(
                        _ringtones,
                        (data1, data2) => data1 != null && data2 != null
                                              ? String.Compare(data1.Title, data2.Title, StringComparison.OrdinalIgnoreCase)
                                              : 0);
                }
            }
            return _ringtones;
        }

        /// <summary>
        /// Grab all system tones from the device.
        /// </summary>
        /// <param name="reload">Indicates if the library should be reload from the device.</param>
        /// <param name="orderedByTitle">Indicates if the query results should be ordered by the title field.</param>
        /// <returns>
        /// Returns always an array of IMediaData objects. 
        /// If no tones where found an IMediaData array with zero items will be returned.
        /// </returns>
        public IMediaData[] GetSystemRingtones(bool reload = false, bool orderedByTitle = true)
        {
            List<IMediaData> datas = new List<IMediaData>();
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "GetSystemRingtones ->");

                if (!reload)
                {
                    // The cache is used only when it has at least one non-null entry, so an empty
                    // or all-null cache triggers a new read from the device.
                    if (_systemRingtoneCache != null && _systemRingtoneCache.Any(r => r != null))
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Get from cache");
                        return _systemRingtoneCache;
                    }
                }

                IEnumerable<string> files = GetSystemTonesInternal();

                if (files == null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "No files found");
                    return datas.ToArray();
                }

                foreach (string file in files)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("System ringtone name: {0}", file));
                    // Keeps the Windows Forms message loop responsive while each file name is
                    // turned into a media object; this can re-enter UI event handlers during the
                    // loop.
                    Application.DoEvents();
                    IMediaData mediadata = CreateMediaDataFromSystemRingtone(file);
                    datas.Add(mediadata);
                }
            }
            catch (IOException e)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, e);
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "GetSystemRingtones <-");
            }
            if (orderedByTitle)
            {
                datas.Sort((data1, data2) => data1 != null && data2 != null
                                                 ? String.Compare(data1.Title, data2.Title, StringComparison.OrdinalIgnoreCase)
                                                 : 0);
            }
            // The list built in this call replaces the cache and is returned.
            return _systemRingtoneCache = datas.ToArray();
        }

        /// <summary>
        /// GetSystemSounds query a database table in the tone library for jailbroken devices only.
        /// Non jailbroken devices will always return a zero sized array.
        /// </summary>
        /// <param name="currentUICulture">Defines the culture which should be used for language selection inside the dictionary.</param>
        /// <param name="fallbackSupport">Indicates if the method should search fallback support for english languages.</param>
        /// <returns>Returns always an array of IMediaData which where queried and converted or an zero sized array if there was a problem during the query.</returns>
        public IMediaData[] GetSystemSounds(System.Globalization.CultureInfo currentUICulture, bool fallbackSupport = true)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "GetSystemSounds ->");
                PreInitialize();
                Trace.WriteLine(null, TraceLevel.Verbose, "Get from cache");
                // Keys are lower-case two-letter language codes, for example "de", as built by
                // PreInitialize from the .lproj directory names.
                if (ToneLibraries.ContainsKey(currentUICulture.TwoLetterISOLanguageName.ToLower()))
                {
                    return ToneLibraries[currentUICulture.TwoLetterISOLanguageName.ToLower()].ToArray();
                }
                // English is used only when the requested language is missing and fallback is
                // allowed; otherwise an empty array is returned.
                if (fallbackSupport && ToneLibraries.ContainsKey("en"))
                {
                    return ToneLibraries["en"].ToArray();
                }
            }
            catch (IOException e)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, e);
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "GetSystemSounds <-");
            }
            return new IMediaData[0];
        }

        /// <summary>
        /// Compares the custom ringtone list on the device with the given fileName 
        /// and returns a IMediaData object with all meta data. 
        /// </summary>
        /// <param name="fileName">Defines the file name of the ringtone. This is not the complete path name but only the file name with his extension.</param>
        /// <returns>Returns a IMediaData object or null.</returns>
        public IMediaData FindRingtoneByFileName(string fileName)
        {
            if (fileName.IsNullOrTrimmedEmpty())
            {
                return null;
            }
            // Only the file name part is compared, so a full path matches too; the custom list is
            // always reloaded before the search.
            fileName = Path.GetFileName(fileName);
            GetCustomRingtones(true);
            Ringtone customRingtone = Array.Find(
                RingtoneManager.Ringtones,
                r => String.Equals(r.FileName, fileName, StringComparison.InvariantCultureIgnoreCase));
            return customRingtone != null ? customRingtone.ConvertToMediaData() : null;
        }

        /// <summary>
        /// Saves an ID3 tag as the given ringtone format.
        /// 
        /// </summary>
        /// <param name="ringtone"></param>
        /// <param name="sourceRingtoneFilePath"></param>
        public void SetRingtone(IID3 ringtone, string sourceRingtoneFilePath)
        {
            RingtoneManager.Add(ringtone, sourceRingtoneFilePath, save: false);
        }

        /// <summary>
        /// Saves an ID3 tag as the given ringtone format and stores it on the device in a special internal storage folder.
        /// </summary>
        /// <param name="ringtone">Defines the ID3 tag object with meta informations which should be saved as a ringtone.</param>
        /// <param name="sourceRingtoneFilePath">Defines the unique path and file name to the ringtone on the local computer.</param>
        /// <returns>Returns true if successfully saved and added otherwise false.</returns>
        public bool SetAndSaveRingtone(IID3 ringtone, string sourceRingtoneFilePath)
        {
            SetRingtone(ringtone, sourceRingtoneFilePath);
            // The media database is updated only after the ringtone manager has saved
            // successfully.
            bool retValue = RingtoneManager.Save();
            if (retValue)
            {
                retValue = AddRingtoneToMediaDatabase(ringtone, sourceRingtoneFilePath);
            }
            return retValue;
        }

        /// <summary>
        /// Query the local media database and returns the first found IMediaData with type RINGTONE.
        /// </summary>
        /// <returns>Returns a IMediaData object filled with all data found or null.</returns>
        public IMediaData GetFirstRingtone()
        {
            // The first-item queries exist only for the iOS4 database layout; newer versions
            // always get null.
            if (Device.ProductVersion.Major < 5)
            {
                return Evrefen.IDeviceLib.Data.iOS4.MediaData.DeserializeFirstRingtone(Database);
            }
            return null;
        }

        /// <summary>
        /// Query the local media database and returns the first found IMediaData with type SONG.
        /// </summary>
        /// <returns>Returns a IMediaData object filled with all data found or null.</returns>
        public IMediaData GetFirstSong()
        {
            if (Device.ProductVersion.Major < 5)
            {
                return Evrefen.IDeviceLib.Data.iOS4.MediaData.DeserializeFirstSong(Database);
            }
            return null;
        }

        /// <summary>
        /// Query the local media database and returns the first found IMediaData with type PODCAST.
        /// </summary>
        /// <returns>Returns a IMediaData object filled with all data found or null.</returns>
        public IMediaData GetFirstPodCast()
        {
            if (Device.ProductVersion.Major < 5)
            {
                return Evrefen.IDeviceLib.Data.iOS4.MediaData.DeserializeFirstPodCast(Database);
            }
            return null;
        }

        /// <summary>
        /// Query the local media database and returns the first found IMediaData with type VOICE MEMO.
        /// </summary>
        /// <returns>Returns a IMediaData object filled with all data found or null.</returns>
        public IMediaData GetFirstVoiceMemo()
        {
            if (Device.ProductVersion.Major < 5)
            {
                return Evrefen.IDeviceLib.Data.iOS4.MediaData.DeserializeFirstVoiceMemo(Database);
            }
            return null;
        }
        #endregion

        #region SaveMediaData

        /// <summary>
        /// Uploads all item of a dictionary value object (ID3 tag) to the connected device media library and adds it to the local database file.
        /// </summary>
        /// <param name="filesToUpload">Defines the dictionary which contains all files on the local computer and the ID3 tag for the meta data of the files.</param>
        /// <param name="notUploadedFiles">All files which were not uploaded from the list 'filesToUpload'.</param>
        /// <param name="progress">Defines an callback to disable progress visualization.</param>
        /// <returns>Returns true if successfully saved and added.</returns>
        public bool SaveMediaDatas(IDictionary<string, IID3> filesToUpload, out ICollection<string> notUploadedFiles, Action<EventArgs<string, ProgressEventArgs>> progress = null)
        {
            if (filesToUpload == null)
            {
                throw new ArgumentNullException("filesToUpload");
            }
            notUploadedFiles = new List<string>();
            var notUploadedFilesInternal = new List<string>();
            var uploadedFilesInternal = new List<Tuple<KeyValuePair<string, IID3>, string>>();
            if (progress == null)
            {
                progress = (args) => { };
            }
            bool success = false;

            try
            {
                MediaUploadBaseFacade dbUpload;

                // Upload facade chosen by OS major version; only iOS4 needs the separate location
                // database.
                if (Device.ProductVersion.Major < 5)
                {
                    dbUpload = new Evrefen.IDeviceLib.Data.iOS4.MediaUploadFacade(Device, this, MediaLocationDataAccess);
                }
                else if (Device.ProductVersion.Major == 5)
                {
                    dbUpload = new Evrefen.IDeviceLib.Data.iOS5.MediaUploadFacade(Device, this);
                }
                else if (Device.ProductVersion.Major == 6)
                {
                    dbUpload = new Evrefen.IDeviceLib.Data.iOS6.MediaUploadFacade(Device, this);
                }
                else if (Device.ProductVersion.Major == 7)
                {
                    dbUpload = new Evrefen.IDeviceLib.Data.iOS7.MediaUploadFacade(Device, this);
                }
                else
                {
                    dbUpload = new Evrefen.IDeviceLib.Data.iOS8.MediaUploadFacade(Device, this);
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "IPhoneMediaDatabase initialized");
                Trace.WriteLine(null, TraceLevel.Verbose, "Start sync ->");
                // The whole batch runs inside StartSync. Files are checked, recorded in the
                // database copy and uploaded one at a time, and the database goes to the device
                // only if the last step succeeded.
                dbUpload.StartSync(() =>
                {
                    int index = 1;
                    int count = filesToUpload.Count();
                    bool allUploaded = true;
                    foreach (var fileInfo in filesToUpload)
                    {
                        string localFilePath = fileInfo.Key;
                        IID3 id3object = fileInfo.Value;
                        // Entries with a missing tag or an empty path are skipped and reported
                        // back to the caller, not thrown.
                        if (id3object == null || localFilePath.IsNullOrTrimmedEmpty())
                        {
                            notUploadedFilesInternal.Add(localFilePath);
                            continue;
                        }
                        FileInfo info = new FileInfo(localFilePath);
                        if (!info.Exists)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, new FileNotFoundException("The file '{0}' where not found.".FormatPlaceHolders(localFilePath), localFilePath));
                            notUploadedFilesInternal.Add(localFilePath);
                            continue;
                        }
                        if (FileFunctions.IsFileInUse(localFilePath))
                        {
                            Trace.WriteLine(null, TraceLevel.Error, new IOException("The file '{0}' is not accessible.".FormatPlaceHolders(localFilePath)));
                            notUploadedFilesInternal.Add(localFilePath);
                            continue;
                        }
                        // Progress is reported only for files that passed the checks, so index
                        // counts accepted files while count is the total number of entries,
                        // skipped ones included.
                        progress(new EventArgs<string, ProgressEventArgs>(localFilePath, new ProgressEventArgs(index, count, 0)));
                        index++;
                        Trace.WriteLine(null, TraceLevel.Verbose, "Add song to database ->");
                        string fileName = CreateNewMediaFilename(Path.GetExtension(localFilePath),true);
                        IMediaData data;
                        // A negative length is clamped to zero before it is converted to unsigned,
                        // so Convert.ToUInt64 cannot throw on it.
                        success = dbUpload.AddMediaData(id3object, fileName, info.Length < 0L ? 0ul : Convert.ToUInt64(info.Length), MediaType.Song, out data);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Add song to database result = '{0}' <-".FormatPlaceHolders(success));
                        // Success depends on whether a media object came back; the Boolean
                        // returned by AddMediaData is overwritten here.
                        success = data != null;
                        Trace.WriteLine(null, TraceLevel.Verbose, "new MediaData object is null '{0}'".FormatPlaceHolders(data == null));
                        if (success && data != null)
                        {
                            success = Device.FileSystem.Upload(localFilePath, data.File.FullFilePath);
                            if (success)
                            {
                                uploadedFilesInternal.Add(new Tuple<KeyValuePair<string, IID3>, string>(fileInfo, data.File.FullFilePath));
                            }
                            else
                            {
                                allUploaded = false;
                                notUploadedFilesInternal.Add(localFilePath);
                            }
                            Trace.WriteLine(null, TraceLevel.Verbose, "Uploaded song file result = '{0}'".FormatPlaceHolders(success));
                        }
                    }

                    // The database is uploaded only when the last file succeeded and no earlier
                    // device upload failed.
                    if (success)
                    {
                        // Upload database since everything was successful
                        success = allUploaded && dbUpload.UploadDatabase();

                        // rollback stage 2
                        if (!success)
                        {
                            // If a file or the database upload fails, every song file already copied in this
                            // batch is deleted from the device and listed as not uploaded, so
                            // files and database stay consistent.
                            foreach (var fileInfo in uploadedFilesInternal)
                            {
                                Device.FileSystem.DeleteFile(fileInfo.Item2);
                                if (!notUploadedFilesInternal.Contains(fileInfo.Item1.Key))
                                {
                                    notUploadedFilesInternal.Add(fileInfo.Item1.Key);
                                }
                                Trace.WriteLine(null, TraceLevel.Verbose, "Deleted new song file because error on a previous step");
                            }
                        }
                    }
                });

                // rollback stage 1
                notUploadedFilesInternal.ForEach(notUploadedFiles.Add);
                Trace.WriteLine(null, TraceLevel.Verbose, "End sync <-");
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e);
                throw;
            }
            // True only when the last step succeeded and no file at all was left out.
            return success && notUploadedFiles.Count == 0;
        }

        /// <summary>
        /// Uploads all item of a dictionary value object (ID3 tag) to the connected device media library and adds it to the local database file.
        /// </summary>
        /// <param name="id3Object">Defines the ID3 tag object with meta tags which should be saved.</param>
        /// <param name="sourceFile">Defines the path to the local file.</param>
        /// <returns>Returns true if successfully saved and added.</returns>
        public bool SaveMediaData(IID3 id3Object, string sourceFile)
        {
            ICollection<string> notSavedFiles;
            var success = SaveMediaDatas(new Dictionary<string, IID3> { { sourceFile, id3Object } }, out notSavedFiles);
            return success && notSavedFiles.Count == 0;
        }
        #endregion

        #endregion

        #region IMediaFile Methods

        /// <summary>
        /// Query the local media database and returns the IMediaFile object which belongs to the given media data.
        /// </summary>
        /// <param name="mediaData">Defines the media data ID.</param>
        /// <returns>Returns a IMediaFile object filled with the found data or null.</returns>
        public IMediaFile GetMediaFile(IMediaData mediaData)
        {
            if (mediaData == null)
            {
                throw new ArgumentException("The argument 'mediaData' can not be null and the unique must be exists.");
            }
            if (Device.ProductVersion.Major < 5)
            {
                // Below iOS 5, file records live in the location database, looked up by media ID;
                // a missing ID reads ID 0.
                return Evrefen.IDeviceLib.Data.iOS4.MediaFile.Deserialize(MediaLocationDataAccess.Database, mediaData.ID.GetValueOrDefault());
            }
            if (Device.ProductVersion.Major < 6)
            {
                return Evrefen.IDeviceLib.Data.iOS5.MediaFile.Deserialize(Database, mediaData as Evrefen.IDeviceLib.Data.iOS5.MediaData);
            }
            if (Device.ProductVersion.Major < 7)
            {
                return Evrefen.IDeviceLib.Data.iOS6.MediaFile.Deserialize(Database, mediaData as Evrefen.IDeviceLib.Data.iOS6.MediaData);
            }
            // For iOS 7 and later, only iOS7 media data objects are resolved; any other type gives
            // null.
            if (mediaData is Evrefen.IDeviceLib.Data.iOS7.MediaData)
            {
                return Evrefen.IDeviceLib.Data.iOS7.MediaFile.Deserialize(Database, mediaData as Evrefen.IDeviceLib.Data.iOS7.MediaData);
            }
            return null;
        }

        /// <summary>
        /// Query the local media database and returns the IMediaFile object which belongs to the given file name.
        /// </summary>
        /// <param name="fileName">Defines the local media file name path.</param>
        /// <returns>Returns a IMediaFile object filled with the found data or null.</returns>
        public IMediaFile GetMediaFile(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName", "The argument 'ringtone' can not be null.");
            }
            if (Device.ProductVersion.Major < 5)
            {
                // Below iOS 5, the separate location database is searched; newer versions use the
                // main library database.
                return Evrefen.IDeviceLib.Data.iOS4.MediaFile.Deserialize(MediaLocationDataAccess.Database, fileName);
            }
            if (Device.ProductVersion.Major < 6)
            {
                return Evrefen.IDeviceLib.Data.iOS5.MediaFile.Deserialize(Database, fileName);
            }
            if (Device.ProductVersion.Major < 7)
            {
                return Evrefen.IDeviceLib.Data.iOS6.MediaFile.Deserialize(Database, fileName);
            }
            return Evrefen.IDeviceLib.Data.iOS7.MediaFile.Deserialize(Database, fileName);

        }

        #endregion

        /// <summary>
        /// Creates a unique file name inside the local Itunes_Control music directory of the connected device. 
        /// </summary>
        /// <param name="fileExtension">Defines the file extension of the new file name e.g.: .m4a.</param>
        /// <param name="checkIfFileExists">Indicates if the new file name should be validated to be really a unique file name to avoid file override operations.</param>
        /// <returns>Returns a unique file name if possible otherwise an empty string.</returns>
        public string CreateNewMediaFilename(string fileExtension, bool checkIfFileExists)
        {
            return Helpers.CreateNewMediaFilename(Device, fileExtension, checkIfFileExists);
        }

        /// <summary>
        /// Query the local media database and returns all Genres in a IGenre[].
        /// </summary>
        /// <returns>
        /// Returns a IGenre[] object filled with all data found.
        /// If an error occured during the access of the local media database an empty IGenre[] array will be returned.
        /// </returns>
        public IGenre[] GetGenres()
        {
            Evrefen.IDeviceLib.Data.iOS4.Genre[] oGenres;
            IGenre[] retValues = null;
            try
            {
                if (Device.ProductVersion.Major < 5)
                {
                    oGenres = Evrefen.IDeviceLib.Data.iOS4.Genre.Deserialize(Database);
                    retValues = new IGenre[oGenres.Length];
                    oGenres.CopyTo(retValues, 0);
                }
                else if (Device.ProductVersion.Major < 6)
                {
                    var iosdatas = Evrefen.IDeviceLib.Data.iOS5.Genre.Deserialize(Database);
                    retValues = new IGenre[iosdatas.Length];
                    iosdatas.CopyTo(retValues, 0);
                }
                else if (Device.ProductVersion.Major < 7)
                {
                    var iosdatas = Evrefen.IDeviceLib.Data.iOS6.Genre.Deserialize(Database);
                    retValues = new IGenre[iosdatas.Length];
                    iosdatas.CopyTo(retValues, 0);
                }
                else if (Device.ProductVersion.Major < 8)
                {
                    var iosdatas = Evrefen.IDeviceLib.Data.iOS7.Genre.Deserialize(Database);
                    retValues = new IGenre[iosdatas.Length];
                    iosdatas.CopyTo(retValues, 0);
                }                
                else
                {
                    var iosdatas = Data.iOS8.Genre.Deserialize(Database);
                    retValues = new IGenre[iosdatas.Length];
                    iosdatas.CopyTo(retValues, 0);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e);
            }
            // An error during reading is logged and gives an empty array instead of null.
            return retValues ?? new IGenre[0];
        }

        /// <summary>
        /// Deletes a ringtone IMediaData object.
        /// Removes the ringtone file from the device.
        /// Below iOS5 it also deletes the object from the local media databases and uploads them to the device.
        /// </summary>
        /// <param name="ringtone">Defines the ringtone object which should be deleted.</param>
        /// <returns>Returns true if successfully deleted and removed otherwise false.</returns>
        public bool DeleteRingtone(IMediaData ringtone)
        {
            bool retValue = true;
            if (ringtone == null || ringtone.File == null)
            {
                return false;
            }
            if (Device.ProductVersion.Major < 5)
            {
                try
                {
                    Trace.WriteLine(null, TraceLevel.Warning, "MediaFile object found");
                    // The library and location databases are changed in nested transactions, so a
                    // DBException rolls back both before anything is uploaded.
                    Database.ExecuteInTransaction((Action)(() =>
                    {
                        MediaLocationDataAccess.Database.ExecuteInTransaction((Action)(() =>
                        {
                            if (ringtone.File is IDestroy)
                            {
                                ((IDestroy)ringtone.File).Destroy();
                            }
                            ringtone.Destroy();
                        }));
                    }));
                    // Both local database copies are uploaded only after both transactions commit;
                    // the location database goes first.
                    Device.FileSystem.Upload(MediaLocationDataAccess.CopyOfDatabaseFile, DeviceDirectories.GetAudioLocationDatabasePath(Device), DateTime.Now);
                    Device.FileSystem.Upload(CopyOfDatabaseFile, DeviceDirectories.GetAudioLibraryDatabasePath(Device), DateTime.Now);
                }
                catch (DBException e)
                {
                    retValue = false;
                    Trace.WriteLine(null, TraceLevel.Error, e);
                }
            }
            // The ringtone file is removed through the RingtoneManager on every OS version. A
            // failure here is only logged as a warning and does not change the return value.
            try
            {
                RingtoneManager.Delete(ringtone.File.Name);
                Trace.WriteLine(null, TraceLevel.Verbose, "Ringtone fileName deleted");
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Warning, e);
            }
            return retValue;
        }

        /// <summary>
        /// Grabs the default ringtone object from the connected device.
        /// </summary>
        /// <returns>
        /// Returns the default ringtone object from the connected device or null.
        /// </returns>
        public IMediaData GetDefaultRingtone()
        {
            return GetDefaultTone("ringtone", System.Threading.Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Grabs the default sms tone object from the connected device.
        /// </summary>
        /// <param name="currentUICulture">Defines the culture which should be used for language selection inside the dictionary.</param>
        /// <returns>
        /// Returns the default sms tone object from the connected device or null.
        /// </returns>
        public IMediaData GetDefaultSMSTone(System.Globalization.CultureInfo currentUICulture)
        {
            return GetDefaultTone("sms-sound-identifier", currentUICulture);
        }

        /// <summary>
        /// Grabs the default e-mail tone object from the connected device.
        /// </summary>
        /// <param name="currentUICulture">Defines the culture which should be used for language selection inside the dictionary.</param>
        /// <returns>
        /// Returns the default e-mail tone object from the connected device or null.
        /// </returns>
        public IMediaData GetDefaultEmailTone(System.Globalization.CultureInfo currentUICulture)
        {
            return GetDefaultTone("sentmail-sound-identifier", currentUICulture);
        }

        /// <summary>
        /// Saves the default ringtone object and the sms tone to the connected device.
        /// </summary>
        /// <param name="ringtone">The ringtone which will be used as default tone for ringtone events.</param>
        /// <param name="smsTone">The tone which will be used as sms tone for sms message events</param>
        /// <returns>True if the ringtones where saved properly otherwise false.</returns>
        public bool SetDefaultTones(IMediaData ringtone, IMediaData smsTone)
        {
            string rpath;
            // The prefix tells the springboard which store the tone comes from: CAF files are text
            // tones, files under /Library/Ringtones are system tones, and everything else is an
            // iTunes tone.
            if (ringtone.File.ExtensionType == FileExtensionType.CAF)
            {
                rpath = "texttone:";
            }
            else
            {
                if (ringtone.File.FullFilePath.Contains("/Library/Ringtones"))
                {
                    rpath = "system:";
                }
                else
                {
                    rpath = "itunes:";
                }
            }
            string spath;
            if (smsTone.File.ExtensionType == FileExtensionType.CAF)
            {
                spath = "texttone:";
            }
            else
            {
                if (smsTone.File.FullFilePath.Contains("/Library/Ringtones"))
                {
                    spath = "system:";
                }
                else
                {
                    spath = "itunes:";
                }
            }
            DeviceDefaultTone defaultSound = new DeviceDefaultTone("ringtone", rpath + ringtone.File.Tag);
            DeviceDefaultTone defaultTextTone = new DeviceDefaultTone("sms-sound-identifier", spath + smsTone.File.Tag);
            return SpringboardSetting.SetTones(defaultSound, defaultTextTone);
        }

        #region privateMethods

        /// <summary>
        /// Adds the ringtone media of a file and its ID3 object to the local database file.
        /// </summary>
        /// <param name="ringtone">Defines the ID3 tag object with meta tags which should be saved.</param>
        /// <param name="ringtoneFilePath">Defines the path to the local file.</param>
        /// <returns>Returns true if successfully saved and added.</returns>
        private bool AddRingtoneToMediaDatabase(IID3 ringtone, string ringtoneFilePath)
        {
            // From iOS 5 on, ringtones are kept only by the RingtoneManager, so no media database
            // row is needed and this reports success.
            if (Device.ProductVersion.Major > 4)
            {
                return true;
            }

            var dbUpload = new Evrefen.IDeviceLib.Data.iOS4.MediaUploadFacade(Device, this, MediaLocationDataAccess);
            Trace.WriteLine(null, TraceLevel.Verbose, "IPhoneMediaDatabase initialized");

            FileInfo info = new FileInfo(ringtoneFilePath);
            Trace.WriteLine(null, TraceLevel.Verbose, "Add IPhone ringtone to database ->");
            IMediaData data;
            // The file name without its folder is stored, and a negative length is clamped to zero
            // before the unsigned conversion.
            var retu = dbUpload.AddRingtone(ringtone, info.Name, info.Length < 0L ? 0ul : Convert.ToUInt64(info.Length), out data);
            Trace.WriteLine(null, TraceLevel.Verbose, "Add IPhone ringtone to database result = '{0}' <-".FormatPlaceHolders(retu));
            retu = data != null;
            Trace.WriteLine(null, TraceLevel.Verbose, "new MediaData object is null '{0}' <-".FormatPlaceHolders(data == null));
            if (retu)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Update database ->");
                // The library database copy is uploaded before the location database copy; both
                // are uploaded only when a media object was created.
                Device.FileSystem.Upload(CopyOfDatabaseFile, DeviceDirectories.GetAudioLibraryDatabasePath(Device), DateTime.Now);
                Trace.WriteLine(null, TraceLevel.Verbose, "Update library database finished");
                Device.FileSystem.Upload(MediaLocationDataAccess.CopyOfDatabaseFile, DeviceDirectories.GetAudioLocationDatabasePath(Device), DateTime.Now);
                Trace.WriteLine(null, TraceLevel.Verbose, "Update location database finished");
                Trace.WriteLine(null, TraceLevel.Verbose, "Update database <-");
            }
            return retu;
        }

        private IMediaData GetDefaultTone(string identifier, System.Globalization.CultureInfo currentUICulture)
        {
            // Looks up the setting by identifier, ignoring case; a missing entry means the device
            // has no default tone for this event, and the method returns null.
            DeviceDefaultTone sound = SpringboardSetting.DefaultSounds.FirstOrDefault(t => String.Equals(t.Identifier, identifier, StringComparison.InvariantCultureIgnoreCase));
            if (sound == null)
            {
                // no sound defined
                return null;
            }
            IMediaData mediadata = null;
            switch (sound.Type)
            {
                case RingtoneType.Custom:
                    // Custom tones are matched by GUID: first in the manager's list, then against
                    // the File.Tag of the cached custom ringtones, so both lists must come from
                    // the same load.
                    Ringtone ringer = RingtoneManager.Ringtones.FirstOrDefault(r => String.Equals(r.GUID, sound.NameOrGUID));
                    if (ringer != null)
                    {
                        mediadata = GetCustomRingtones().FirstOrDefault(t => t != null && t.File != null && t.File.Tag != null && String.Equals(t.File.Tag.ToString(), ringer.GUID, StringComparison.InvariantCultureIgnoreCase));
                    }
                    break;
                case RingtoneType.SystemTone:
                    // System tones are matched by title, which is the file name without its
                    // extension.
                    mediadata = GetSystemRingtones().FirstOrDefault(t => String.Equals(t.Title, sound.NameOrGUID, StringComparison.InvariantCultureIgnoreCase));
                    break;
                case RingtoneType.SystemSound:
                    // System sounds are matched by file name in the culture's tone library,
                    // falling back to English.
                    mediadata = GetSystemSounds(currentUICulture).FirstOrDefault(t => String.Equals(t.File.Name, sound.NameOrGUID, StringComparison.InvariantCultureIgnoreCase));
                    break;
            }
            return mediadata;
        }

        private IEnumerable<string> GetSystemTonesInternal()
        {
            try
            {
                if (Device.IsJailbreak && Device.IsConnected && Device.FileSystem.ExistsDirectory("/Library/Ringtones"))
                {
                    // A non-empty file list is cached for the life of this object and reused
                    // without asking the device again; an empty result is fetched again on the
                    // next call.
                    return _systemToneFiles = _systemToneFiles != null && _systemToneFiles.Length > 0
                                                  ? _systemToneFiles
                                                  : Device.FileSystem.GetFiles("/Library/Ringtones", "*.m4r");
                }
                // When the device is not jailbroken, not connected or lacks the folder, any
                // earlier list is kept; otherwise an empty array is stored, so the result is never
                // null.
                return _systemToneFiles = _systemToneFiles ?? new string[0];
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e);
            }
            return new string[0];
        }

        private IMediaData CreateMediaDataFromSystemRingtone(string file)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Create media data object ->"));
            IMediaData mediadata;
            // The media data class is chosen by OS major version: below 6 uses the iOS5 type, 6
            // uses iOS6, and 7 or later uses iOS7.
            if (Device.ProductVersion.Major < 6)
            {
                mediadata = new Evrefen.IDeviceLib.Data.iOS5.MediaData(Database);
            }
            else if (Device.ProductVersion.Major < 7)
            {
                mediadata = new Evrefen.IDeviceLib.Data.iOS6.MediaData(Database);
            }
            else
            {
                mediadata = new Evrefen.IDeviceLib.Data.iOS7.MediaData(Database);
            }
            mediadata.Title = Path.GetFileNameWithoutExtension(file);
            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Title '{0}'".FormatPlaceHolders(mediadata.Title)));
            // The same SystemRingtoneFile type is used for every OS version, with the file name
            // joined under /Library/Ringtones, for example "Marimba.m4r" becomes
            // "/Library/Ringtones/Marimba.m4r".
            mediadata.File = new Evrefen.IDeviceLib.Data.iOS5.SystemRingtoneFile
            {
                Name = file,
                FullFilePath = _systemRingtoneLocation + "/" + file,
                Location = _systemRingtoneLocation,
                ExtensionType = FileExtensionType.M4R,
                // The settings name a system tone by its title ("system:Marimba").
                Tag = mediadata.Title,
            };

            Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Created media data object <-"));
            return mediadata;
        }

        #endregion

        internal void PreInitialize()
        {
            // Tone libraries are read only on jailbroken devices; on other devices the dictionary
            // stays empty and GetSystemSounds returns an empty array.
            if (!Device.IsJailbreak || _toneLibrariesLoaded)
            {
                return;
            }
            // Checked again under the lock because another thread may have finished loading
            // between the unlocked check and taking the lock.
            lock (_toneLibrariesLock)
            {
                if (_toneLibrariesLoaded)
                {
                    return;
                }
                try
                {
                    Trace.WriteLine(null, TraceLevel.Info, "PreInitialize =>");
                    if (Device.FileSystem.ExistsDirectory(_toneLibraryFrameworkDirectory))
                    {
                        foreach (string filePath in Device.FileSystem.GetDirectories(_toneLibraryFrameworkDirectory))
                        {
                            if (filePath != null && filePath.EndsWith("lproj", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Splits a directory name such as "de.lproj" into "de" and
                                // "lproj"; the first segment is used as the language key for
                                // CreateTone.
                                string[] seg = filePath.Split('.');
                                if (seg.Length >= 1)
                                {
                                    Trace.WriteLine(null, TraceLevel.Verbose, "Language directory '{0}/{1}' on the jailbroken device found".FormatPlaceHolders(_toneLibraryFrameworkDirectory, filePath));
                                    CreateTone(filePath, seg[0]);
                                }
                            }
                        }
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Info, "Directory '{0}' on the jailbroken device not exists".FormatPlaceHolders(_toneLibraryFrameworkDirectory));
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(null, TraceLevel.Error, e, "Error on initializing of tone libraries");
                }
                finally
                {
                    Trace.WriteLine(null, TraceLevel.Info, "PreInitialize <=");
                    // Set in finally so a failed or partial load is never retried; only ClearCache
                    // resets the dictionary and this flag.
                    _toneLibrariesLoaded = true;
                }
            }
        }

        /// <summary>
        /// Drops the library database cache, the ringtone caches and both extra database accesses,
        /// so the next call reads everything again from the device.
        /// </summary>
        internal override void ClearCache()
        {
            Trace.WriteLine(null, TraceLevel.Info, "DeviceMedia ClearCache =>");
            base.ClearCache();
            ClearRingtoneCache();
            if (_mediaDynamicDataAccess != null)
            {
                _mediaDynamicDataAccess.ClearCache();
            }
            _mediaDynamicDataAccess = null;

            if (_mediaLocationDataAccess != null)
            {
                _mediaLocationDataAccess.ClearCache();
            }
            _mediaLocationDataAccess = null;

            if (_toneLibraries != null)
            {
                _toneLibraries.Clear();
            }
            _toneLibraries = null;
            _toneLibrariesLoaded = false;

            Trace.WriteLine(null, TraceLevel.Info, "DeviceMedia ClearCache <=");
        }

        internal void ClearRingtoneCache()
        {
            Trace.WriteLine(null, TraceLevel.Info, "DeviceMedia ClearRingtoneCache =>");

            if (_ringtones != null)
            {
                // The old array is emptied before it is released, so a caller still holding it
                // sees null entries instead of stale tones.
                Array.Clear(_ringtones, 0, _ringtones.Length);
            }
            _ringtones = null;

            _ringtoneManager = null;
            _springboardSetting = null;
            Trace.WriteLine(null, TraceLevel.Info, "DeviceMedia ClearRingtoneCache <=");
        }
    }
}
