namespace Evrefen.SystemControl
{
    using System;
    using System.IO;

    /// <summary>
    /// A file chosen in the rescue list (FormRescue Open/Restore).
    /// </summary>
    public class IOEventArgs : EventArgs
    {
        public IOEventArgs(FileInfo fileInfo)
        {
            FileInfo = fileInfo;
        }

        public FileInfo FileInfo { get; private set; }
    }
}
