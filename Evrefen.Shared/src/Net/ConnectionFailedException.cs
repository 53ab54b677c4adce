using System;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// No connection to the other side of a transfer (e.g. the app is not paired or its address
    /// is unknown).
    /// </summary>
    [Serializable]
    public class ConnectionFailedException : Exception
    {
        public ConnectionFailedException(string message)
            : base(message)
        {
        }
    }
}
