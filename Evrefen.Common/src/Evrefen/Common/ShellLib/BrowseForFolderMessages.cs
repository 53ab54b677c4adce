/*
 * Message numbers for the folder browse dialog. Values 1 to 5 are notifications the dialog sends
 * its callback, and the rest are messages sent to the dialog. The A and W pairs choose ANSI or
 * UTF-16 text.
 */
using System.Diagnostics.CodeAnalysis;

namespace Evrefen.Common.ShellLib
{
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources")]
    public enum BrowseForFolderMessages : uint
    {
        BFFM_INITIALIZED = 1,
        BFFM_SELCHANGED = 2,
        BFFM_VALIDATEFAILEDA = 3,
        BFFM_VALIDATEFAILEDW = 4,
        BFFM_IUNKNOWN = 5,
        /// <summary>
        /// WM_USER is 1024, so 1024 + 100 gives 1124.
        /// </summary>
        BFFM_SETSTATUSTEXTA = 1124, // WM_USER + 100
        BFFM_ENABLEOK = 1125, // WM_USER + 101
        BFFM_SETSELECTIONA = 1126, // WM_USER + 102
        BFFM_SETSELECTIONW = 1127, // WM_USER + 103
        BFFM_SETSTATUSTEXTW = 1128, // WM_USER + 104
        BFFM_SETOKTEXT = 1129, // WM_USER + 105
        BFFM_SETEXPANDED = 1130, // WM_USER + 106
    }
}
