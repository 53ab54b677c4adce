using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data.Access;

namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice
{
    /// <summary>
    /// The voice memos of the device: the recordings database and the cloud recordings database, one list.
    /// </summary>
    public sealed class MobileRecordingFacade : IMobileRecordingFacade
    {
        private readonly MobileDeviceDatabaseContext _recordings;
        private readonly MobileDeviceDatabaseContext _cloudRecordings;
        private readonly ILogging _logging;

        /// <summary>
        /// cloudRecordings may be null; then only the recordings database is read.
        /// </summary>
        public MobileRecordingFacade(MobileDeviceDatabaseContext recordings, MobileDeviceDatabaseContext cloudRecordings, ILogging logging)
        {
            _recordings = recordings;
            _cloudRecordings = cloudRecordings;
            _logging = logging;
        }

        public async Task<IReadOnlyCollection<Recording>> LoadAsync(CancellationToken token)
        {
            var result = await _recordings.Recordings
                .Select(r => new Recording { Id = r.Id, Path = r.Path, Label = r.Label, Duration = r.Duration })
                .ToListAsync(token).ConfigureAwait(false);
            // The cloud database exists from iOS 12 on; an older device leaves nothing at its path.
            if (_cloudRecordings != null && System.IO.File.Exists(_cloudRecordings.DatabaseFile.FilePath))
            {
                result.AddRange(await _cloudRecordings.CloudRecordings
                    .Select(r => new Recording { Id = r.Id, Path = r.Path, Label = r.Label, Duration = r.Duration })
                    .ToListAsync(token).ConfigureAwait(false));
            }

            _logging?.Debug($"MobileRecordingFacade.LoadAsync: {result.Count} recordings");
            return result.AsReadOnly();
        }

        /// <summary>
        /// This loads the whole list from both databases for each call. An unknown id gives null.
        /// An id found in both databases gives the recording from the recordings database, as it is
        /// listed first.
        /// </summary>
        public async Task<Recording> LoadAsync(int id, CancellationToken token)
        {
            return (await LoadAsync(token).ConfigureAwait(false)).FirstOrDefault(r => r.Id == id);
        }
    }
}
