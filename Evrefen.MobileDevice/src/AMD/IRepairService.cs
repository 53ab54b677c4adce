/*
 * Contract for a repair routine started with a cancellation token.
 */
using System.Threading;

namespace Evrefen.MobileDevice.AMD
{
    public interface IRepairService
    {
        void StartAsync(CancellationToken token);
    }
}
