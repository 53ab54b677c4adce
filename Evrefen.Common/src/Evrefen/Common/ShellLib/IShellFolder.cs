/*
 * Declares the shell folder COM interface. Through it, code turns display names into item ID
 * lists, enumerates children, binds to subfolders or other interfaces, compares items, reads
 * attributes and display names, and renames items. Every method uses PreserveSig, so each returns
 * the raw HRESULT as an int that callers must check themselves; zero means success. Items travel
 * as raw IntPtr ID lists. Declaration order mirrors the native vtable, so members must not be
 * reordered or removed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Evrefen.Common.ShellLib
{
    [ComImport,
    Guid("000214E6-0000-0000-C000-000000000046"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShellFolder
    {
        /// <summary>
        /// pchEaten and pdwAttributes are passed in and out. The attributes sent in select which
        /// ones are queried, and ppidl receives a new ID list that the caller must free.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int ParseDisplayName(IntPtr hwnd, IntPtr pbc, 
          [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, 
          ref uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int EnumObjects(IntPtr hwnd, int grfFlags, out IntPtr ppenumIDList);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int BindToObject(IntPtr pidl, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int BindToStorage(IntPtr pidl, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int CompareIDs(int lParam, IntPtr pidl1, IntPtr pidl2);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int CreateViewObject(IntPtr hwndOwner, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
        /// <summary>
        /// SizeParamIndex = 0 takes the array length from cidl, so cidl must equal apidl's length
        /// or the marshaller copies the wrong count.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetAttributesOf(UInt32 cidl,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)]
            IntPtr[] apidl, ref uint rgfInOut);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetUIObjectOf(IntPtr
          hwndOwner, UInt32 cidl, IntPtr[] apidl, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, ref UInt32
          rgfReserved, out IntPtr ppv);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetDisplayNameOf(IntPtr pidl, uint uFlags, out ShellApi.STRRET pName);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr)] string pszName,
          uint uFlags, out IntPtr ppidlOut);
    }
}
