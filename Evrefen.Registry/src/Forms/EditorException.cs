using System;

namespace Evrefen.Registry.Forms
{
    /// <summary>Raised when the registry entry editor cannot be set up or read back.</summary>
    [Serializable]
    public class EditorException : Exception
    {
        public EditorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
