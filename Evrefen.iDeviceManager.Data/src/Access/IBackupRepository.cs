using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.iDeviceManager.Data.Access
{
    /// <summary>
    /// Interface that exposes backup tasks.
    /// </summary>
    public interface IBackupRepository
    {
        /// <summary>
        /// Gets the asynchronous.
        /// </summary>
        /// <param name="backupPath">The backup path.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;IReadOnlyCollection&lt;BackupItem&gt;&gt;.</returns>
        Task<IReadOnlyCollection<BackupItem>> GetAsync(string backupPath, CancellationToken token);
    }
}
