using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.iDeviceManager.Data.Access
{
    /// <summary>
    /// Interface that represents a repository that access ringtone database on device.
    /// </summary>
    public interface IMobileRingtoneRepository
    {
        /// <summary>
        /// Loads all ringtones from devices.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;IReadOnlyCollection`1&gt;.</returns>
        Task<IReadOnlyCollection<Ringtone>> LoadAsync(CancellationToken token);

        /// <summary>
        /// Saves a new ringtone.
        /// </summary>
        Task SaveAsync(Ringtone source, CancellationToken token);

        /// <summary>
        /// Saves a new range of objects.
        /// </summary>
        Task SaveAsync(IEnumerable<Ringtone> source, CancellationToken token);

        /// <summary>
        /// Removes the ringtone object.
        /// </summary>
        Task RemoveAsync(IEnumerable<Ringtone> source, CancellationToken token);
    }
}
