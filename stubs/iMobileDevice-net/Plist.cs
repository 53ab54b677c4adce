// Stand-in for imobiledevice-net's iMobileDevice.Plist API (the phone is a host): string nodes only.
using System;
using System.Runtime.InteropServices;

namespace iMobileDevice.Plist
{
    public class PlistHandle : SafeHandle
    {
        internal string Value { get; set; }

        public PlistHandle() : base(IntPtr.Zero, true)
        {
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        internal void Open() => SetHandle(new IntPtr(1));

        /// <summary>
        /// Frees nothing here; the real handle frees its plist node.
        /// </summary>
        protected override bool ReleaseHandle() => true;
    }

    public interface IPlistApi
    {
        void plist_get_string_val(PlistHandle node, out string val);
    }

    public class PlistApi : IPlistApi
    {
        private readonly ILibiMobileDevice _parent;

        public PlistApi(ILibiMobileDevice parent)
        {
            _parent = parent;
        }

        public void plist_get_string_val(PlistHandle node, out string val)
        {
            val = node == null || node.IsInvalid ? null : node.Value;
        }
    }
}
