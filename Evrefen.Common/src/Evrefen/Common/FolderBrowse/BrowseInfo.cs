/*
 * Mirrors the folder browse dialog's argument block: owner, root item, name and title as native
 * string pointers, flag bits, a function-pointer callback, its data and an image index.
 */
using System;
using System.Runtime.InteropServices;

namespace Evrefen.Common.FolderBrowse
{


    struct BrowseInfo
    {
        public IntPtr hwndOwner;
        public IntPtr pidlRoot;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string displayname;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string title;
        public int flags;
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public BrowseCallBackProc callback;
        public IntPtr lparam;
        public int image;
    }
}
