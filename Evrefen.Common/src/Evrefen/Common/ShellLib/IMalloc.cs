/*
 * Declares the COM task allocator under the same IID as the FolderBrowse interface, but with
 * 32-bit sizes and a 16-bit DidAlloc result. PreserveSig returns native values as they are. Member
 * order must follow the vtable, since COM calls methods by slot position.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Evrefen.Common.ShellLib
{
    [ComImport]
    [Guid("00000002-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMalloc
    {
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        IntPtr Alloc([In] UInt32 cb);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        IntPtr Realloc([In] IntPtr pv, [In] UInt32 cb);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        void Free([In] IntPtr pv);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        UInt32 GetSize([In] IntPtr pv);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        Int16 DidAlloc([In] IntPtr pv);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        void HeapMinimize();
    }
}
