using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.iDeviceManager.Data.Access
{
    /// <summary>
    /// An interface that represents a facade to recordings
    /// </summary>
    public interface IMobileRecordingFacade
    {
        /// <summary>
        /// Loads all recordings from database.
        /// </summary>
        Task<IReadOnlyCollection<Recording>> LoadAsync(CancellationToken token);

        /// <summary>
        /// Loads an <see cref="Recording"/> by database ID.
        /// </summary>
        Task<Recording> LoadAsync(int id, CancellationToken token);
    }
}
