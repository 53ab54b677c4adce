/*
 * Wraps a virtual-file data object with a typed source item; the action goes to the base
 * constructor.
 */
using System;

namespace Evrefen.iDeviceManager.MVVM
{
    public sealed class VirtualFileDataObject<TSource> : VirtualFileDataObject
    {
        public TSource Source { get; }

        public VirtualFileDataObject(TSource source, Action<string> asyncAction) : base(asyncAction)
        {
            Source = source;
        }
    }
}
