using System;

namespace Evrefen.Common.FolderBrowse
{
    /// <summary>
    /// Data of the BFFM_SELCHANGED message: the item list of the newly selected folder.
    /// </summary>
    public class FolderSelChangedEventArgs : EventArgs
    {
        public FolderSelChangedEventArgs(IntPtr pidlNewSelect)
        {
            PidlNewSelect = pidlNewSelect;
        }

        public IntPtr PidlNewSelect { get; private set; }
    }
}
