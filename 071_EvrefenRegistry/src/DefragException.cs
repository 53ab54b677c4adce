using System;

namespace Evrefen.Registry
{
    /// <summary>Raised when registry defragmentation cannot be started.</summary>
    [Serializable]
    public class DefragException : Exception
    {
        public DefragException()
        {
        }

        public DefragException(string message)
            : base(message)
        {
        }

        public DefragException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
