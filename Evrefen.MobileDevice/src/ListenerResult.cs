namespace Evrefen.MobileDevice
{
    /// <summary>
    /// A device event told by <see cref="IConnectivityObserver"/>.
    /// </summary>
    public sealed class ListenerResult
    {
        public string UUID { get; set; }

        public DeviceActionType ActionType { get; set; }

        public DeviceConnectionType ConnectionType { get; set; }

        public override string ToString() => $"UUID:{UUID}; ActionType:{ActionType}; ConnectionType:{ConnectionType}";
    }
}
