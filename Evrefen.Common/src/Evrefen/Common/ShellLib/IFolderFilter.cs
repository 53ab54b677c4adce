/*
 * Declares the shell's folder filter COM interface. ShouldShow returns an HRESULT that decides
 * whether an item is visible, and GetEnumFlags returns a folder's enumeration flags through
 * pgrfFlags. PreserveSig keeps both HRESULTs as plain int.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Evrefen.Common.ShellLib
{
    [ComImport,
    Guid("9CC22886-DC8E-11d2-B1D0-00C04F8EEB3E"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFolderFilter
    {
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int ShouldShow([MarshalAs(UnmanagedType.Interface)] 
            object psf, IntPtr pidlFolder, IntPtr pidlItem);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetEnumFlags([MarshalAs(UnmanagedType.Interface)] 
            object psf, IntPtr pidlFolder, IntPtr phwnd, out uint pgrfFlags);
    }
}
