/*
 * Native callback shape stored in BrowseInfo: a window, a message number and two pointer-sized
 * values.
 */
using System;
using System.Runtime.CompilerServices;

namespace Evrefen.Common.FolderBrowse
{
    delegate int BrowseCallBackProc(IntPtr hwnd, int msg, IntPtr lp, IntPtr wp);
}
