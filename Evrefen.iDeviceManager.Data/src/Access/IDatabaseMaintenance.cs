using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.iDeviceManager.Data.Access
{
    /// <summary>
    /// Provides database maintenance tasks.
    /// </summary>
    public interface IDatabaseMaintenance
    {
        /// <summary>
        /// Migrates database with with a migrator object.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Task.</returns>
        Task MigrateAsync(CancellationToken token = default(CancellationToken));
    }
}
