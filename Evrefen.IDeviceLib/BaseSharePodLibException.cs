using System;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// Base of the library's own media exceptions.
    /// </summary>
    public class BaseSharePodLibException : Exception
    {
        public BaseSharePodLibException(string message)
            : base(message)
        {
        }

        public string Category { get; protected set; }
    }
}
