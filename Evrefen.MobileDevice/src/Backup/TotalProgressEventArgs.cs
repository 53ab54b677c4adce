using System;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Overall progress as a percentage, with the transferred amount given as text.
    /// </summary>
    public sealed class TotalProgressEventArgs : EventArgs
    {
        public int Percentage { get; set; }

        public string Transferred { get; set; }
    }
}
