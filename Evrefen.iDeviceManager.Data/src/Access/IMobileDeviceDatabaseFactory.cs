using System.Threading;
using System.Threading.Tasks;
using Evrefen.MobileDevice;

namespace Evrefen.iDeviceManager.Data.Access
{
    /// <summary>
    /// Interface that represents a factory to create a database from a connected mobile device.
    /// </summary>
    public interface IMobileDeviceDatabaseFactory
    {
        /// <summary>
        /// Gets a task that creates a database from the device.
        /// </summary>
        /// <param name="deviceIdent">The device.</param>
        /// <param name="name">The database name.</param>
        /// <param name="token">The token.</param>
        Task<DatabaseFile> CreateAsync(DeviceInfo deviceIdent, MobileDeviceDatabaseName name,
            CancellationToken token);


        /// <summary>
        /// Gets a task that creates a database transfer for the given database name.
        /// </summary>
        Task<IDatabaseTransfer> CreateDatabaseTransferAsync(MobileDeviceDatabaseName name, CancellationToken token);
    }
}
