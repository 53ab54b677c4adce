using System;

namespace Evrefen.Common.FolderBrowse
{
    /// <summary>
    /// Data of the BFFM_VALIDATEFAILED message: the text typed that names no folder.
    /// </summary>
    public class ValidateFailedEventArgs : EventArgs
    {
        public ValidateFailedEventArgs(string invalidSelection)
        {
            InvalidSelection = invalidSelection;
            DismissDialog = true;
        }

        public string InvalidSelection { get; private set; }

        /// <summary>
        /// Set false to keep the dialog open.
        /// </summary>
        public bool DismissDialog { get; set; }
    }
}
