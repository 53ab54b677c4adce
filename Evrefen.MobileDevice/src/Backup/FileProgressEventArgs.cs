using System;

namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Progress of the file being transferred; sizes are display texts such as "12.5 MB".
    /// </summary>
    public sealed class FileProgressEventArgs : EventArgs
    {
        public int Percentage { get; set; }

        public string ToTransfer { get; set; }

        public string Transferred { get; set; }
    }
}
