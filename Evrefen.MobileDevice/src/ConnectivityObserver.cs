namespace Evrefen.MobileDevice
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using iMobileDevice;

    /// <summary>
    /// Watches the device list (once a second) and tells each device that comes or goes.
    /// </summary>
    public sealed class ConnectivityObserver : IConnectivityObserver
    {
        private static readonly TimeSpan Interval = TimeSpan.FromSeconds(1);
        private readonly object _lock = new object();
        private Timer _timer;
        private Action<ListenerResult> _callback;
        private HashSet<string> _known = new HashSet<string>();

        /// <summary>
        /// Replaces any running poll. The known set is cleared, so every device present at the
        /// first tick, which comes at once, is reported as Add.
        /// </summary>
        public void Start(Action<ListenerResult> callback)
        {
            lock (_lock)
            {
                Stop();
                _callback = callback;
                _known = new HashSet<string>();
                _timer = new Timer(_ => Poll(), null, TimeSpan.Zero, Interval);
            }
        }

        /// <summary>
        /// A tick that takes the lock after Stop finds no callback and returns. Results already
        /// gathered by a running tick may still be delivered.
        /// </summary>
        public void Stop()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
                _callback = null;
            }
        }

        private void Poll()
        {
            Action<ListenerResult> callback;
            var results = new List<ListenerResult>();
            lock (_lock)
            {
                callback = _callback;
                if (callback == null)
                    return;
                var count = 0;
                LibiMobileDevice.Instance.iDevice.idevice_get_device_list(out ReadOnlyCollection<string> devices, ref count);
                // A null list is treated as empty, so every known device is then reported as
                // removed.
                var current = new HashSet<string>(devices ?? new ReadOnlyCollection<string>(new string[0]));
                // For example, known {A, B} and current {B, C} give Add C and Remove A. Every
                // event is reported as USB.
                results.AddRange(current.Except(_known).Select(u => new ListenerResult { UUID = u, ActionType = DeviceActionType.Add, ConnectionType = DeviceConnectionType.USB }));
                results.AddRange(_known.Except(current).Select(u => new ListenerResult { UUID = u, ActionType = DeviceActionType.Remove, ConnectionType = DeviceConnectionType.USB }));
                _known = current;
            }

            // Callbacks run outside the lock so a slow callback does not hold up Start or Stop.
            foreach (var result in results)
                callback(result);
        }
    }
}
