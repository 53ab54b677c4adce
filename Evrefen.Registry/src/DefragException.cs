using System;

namespace Evrefen.Registry
{
    /// <summary>A failure of registry defragmentation: thrown by Start during a run, or passed with the DefragException event.</summary>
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
