/*
 * Loads voice recordings from the device's recording database and, on newer devices, from a
 * separate cloud recording database. It merges both through RecordingsCombinator and caches the
 * merged array until a reload is requested.
 */
using System.Linq;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.iOS9;
using Evrefen.IDeviceLib.Data.iOS13;
using Evrefen.Common;
using System.IO;

namespace Evrefen.IDeviceLib
{
    public class DeviceRecording : DeviceDataAccess
    {
        private IRecording[] _cachedRecordings = null;
        private DeviceDataAccess _iCloudRecordingsDataAccess = null;

        /// <summary>
        /// Created on first use and pointed at the cloud recording database and its WAL and SHM
        /// files; GetRecordings reads it only when that database file exists.
        /// </summary>
        internal DeviceDataAccess CloudDataAccess
        {
            get
            {
                if (_iCloudRecordingsDataAccess == null)
                    _iCloudRecordingsDataAccess = new DeviceDataAccess(DatabaseType.Recording, Device, TempPath, DeviceDirectories.GetCloudRecordingDatabasePath(Device),
                        new string[] { DeviceDirectories.GetCloudRecordingWALDatabasePath(Device),
                        DeviceDirectories.GetCloudRecordingSHMDatabasePath(Device) });

                return _iCloudRecordingsDataAccess;
            }
        }

        internal DeviceRecording(Device device, string tempPath)
            : base(DatabaseType.Recording, device, tempPath, DeviceDirectories.GetRecordingDatabasePath(device), new string[] { DeviceDirectories.GetRecordingData_WALDatabasePath(device), DeviceDirectories.GetRecordingData_SHMDatabasePath(device) })
        {
        }

        public IRecording[] GetRecordings(bool reload = false)
        {
            // Without reload, later calls return the same cached array instance.
            if (reload || _cachedRecordings == null)
            {
                Data.iOS9.Recording[] deviceRecordings = Data.iOS9.Recording.DeserializeAll(Database);
                Data.iOS13.CloudRecording[] cloudRecordings = new Data.iOS13.CloudRecording[0];
                
                // Cloud recordings are read only for major versions above 11 whose cloud database
                // file exists; otherwise an empty array is merged, so a major-11 device yields
                // device recordings alone.
                if (Device.ProductVersion.Major > 11 && File.Exists(CloudDataAccess.Database.Store.AttachDBFilename))
                    cloudRecordings = Data.iOS13.CloudRecording.DeserializeAll(CloudDataAccess.Database);

                RecordingsCombinator combinator = new RecordingsCombinator();

                var result = combinator.Map(deviceRecordings, cloudRecordings).ToArray();

                // The merged sequence is copied into the IRecording array kept as the cache.
                _cachedRecordings = new IRecording[result.Length];
                result.CopyTo(_cachedRecordings, 0);
            }
            return _cachedRecordings;
        }
    }
}
