/*
 * Binds the COM task allocator interface by its IID. PreserveSig hands each native return value
 * back unchanged instead of turning HRESULTs into exceptions. Sizes are IntPtr, so they follow
 * pointer width. The methods must stay in vtable order, because calls go by slot position.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Evrefen.Common.FolderBrowse
{
    [ComImport,
    Guid("00000002-0000-0000-C000-000000000046"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IMalloc
    {
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        IntPtr Alloc(IntPtr cb);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        IntPtr Realloc(IntPtr pv, IntPtr cb);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        void Free(IntPtr pv);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        IntPtr GetSize(IntPtr pv);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int DidAlloc(IntPtr pv);
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        void HeapMinimize();
    }
}
