using System;

namespace Evrefen.Common.FolderBrowse
{
    /// <summary>
    /// Data of the BFFM_IUNKNOWN message: the IUnknown of the dialog's site.
    /// </summary>
    public class IUnknownObtainedEventArgs : EventArgs
    {
        public IUnknownObtainedEventArgs(object siteUnknown)
        {
            SiteUnknown = siteUnknown;
        }

        public object SiteUnknown { get; private set; }
    }
}
