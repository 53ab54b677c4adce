/*
 * Bit flags for the folder browse dialog. Every member is a single bit except BIF_USENEWUI, so
 * members combine with | and are tested with &.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Evrefen.Common.ShellLib
{
    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources")]
    [Flags]
    public enum BrowseInfoFlag
    {
        BIF_RETURNONLYFSDIRS = 0x0001,
        BIF_DONTGOBELOWDOMAIN = 0x0002,
        BIF_STATUSTEXT = 0x0004,
        BIF_RETURNFSANCESTORS = 0x0008,
        BIF_EDITBOX = 0x0010,
        BIF_VALIDATE = 0x0020,
        BIF_NEWDIALOGSTYLE = 0x0040,
        /// <summary>
        /// 0x0040 | 0x0010 gives 0x0050, so a test for this value needs both bits set.
        /// </summary>
        BIF_USENEWUI =  (BIF_NEWDIALOGSTYLE | BIF_EDITBOX),
        BIF_BROWSEINCLUDEURLS = 0x0080,
        BIF_UAHINT = 0x0100,
        BIF_NONEWFOLDERBUTTON = 0x0200,
        BIF_NOTRANSLATETARGETS = 0x0400,
        BIF_BROWSEFORCOMPUTER = 0x1000,
        BIF_BROWSEFORPRINTER = 0x2000,
        BIF_BROWSEINCLUDEFILES = 0x4000,
        BIF_SHAREABLE = 0x8000
    }
}
