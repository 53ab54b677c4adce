/*
 * Shake hands contract. The client sends a ShakeHandsRequest and awaits a ShakeHandsResponse; the
 * server takes this device's DeviceInfo and a callback for incoming requests.
 */
using Evrefen.Shared.Data;
using System;
using System.Threading.Tasks;

namespace Evrefen.Shared.Net
{
    public interface IShakeHandsService: IDisposable
    {      
        Task<ShakeHandsResponse> StartClientAsync(CommunicationConfiguration config, ShakeHandsRequest request);

        Task StartServerAsync(CommunicationConfiguration config, DeviceInfo thisDevice, Action<ShakeHandsRequest> processor);

        void Stop();
    }
}
