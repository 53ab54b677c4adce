using System;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Tells when devices are connected or removed.
    /// </summary>
    public interface IConnectivityObserver
    {
        void Start(Action<ListenerResult> callback);

        void Stop();
    }
}
