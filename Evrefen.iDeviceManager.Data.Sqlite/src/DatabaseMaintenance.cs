/*
 * Carries out the IDatabaseMaintenance migration call by passing it to the injected
 * DatabaseContext's MigrateAsync, with the same cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

using Evrefen.iDeviceManager.Data.Access;

namespace Evrefen.iDeviceManager.Data.Sqlite
{
    public sealed class DatabaseMaintenance : IDatabaseMaintenance
    {
        private readonly DatabaseContext _context;

        public DatabaseMaintenance(DatabaseContext context)
        {
            _context = context;
        }

        async Task IDatabaseMaintenance.MigrateAsync(CancellationToken token)
        {
            await _context.MigrateAsync(token);
        }
    }
}
