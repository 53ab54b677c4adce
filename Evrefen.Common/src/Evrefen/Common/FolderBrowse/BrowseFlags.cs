using System;

namespace Evrefen.Common.FolderBrowse
{
    /// <summary>
    /// Values match the shell BIF_ constants and OR together. BrowseInfo.flags is an int, so cast:
    /// ReturnOnlyFSDirs | NewDialogStyle gives 0x41.
    /// </summary>
    [Flags]
    public enum BrowseFlags
    {
        ReturnOnlyFSDirs = 0x00000001,    // For finding a folder to start document searching
        DontGoBelowDomain = 0x00000002,    // For starting the Find Computer
        ShowStatusText = 0x00000004,
        ReturnFSancestors = 0x00000008,
        EditBox = 0x00000010,    // Add an editbox to the dialog
        Validate = 0x00000020,    // insist on valid result (or CANCEL)
        NewDialogStyle = 0x00000040,    // Use the new 'Windows 2000' version of the dialog; note this has been made obselete, it is now the default and NewDialogStyle can be ignored by the dialog
        BrowseIncludeURLs = 0x00000080,    // Allow URLs to be displayed or entered. (Requires BIF_USENEWUI)
        AddUsageHint = 0x00000100,    // Add a UA hint to the dialog, in place of the edit box. May not be combined with BIF_EDITBOX
        NoNewFolderButton = 0x00000200,    // Do not add the "New Folder" button to the dialog.  Only applicable with BIF_NEWDIALOGSTYLE.
        BrowseForComputer = 0x00001000,    // Browsing for Computers.
        BrowseForPrinter = 0x00002000,    // Browsing for Printers
        IncludeFiles = 0x00004000,    // Browsing for Everything
        ShowShareable = 0x00008000    // sharable resources displayed (remote shares, requires BIF_USENEWUI)
    }
}
