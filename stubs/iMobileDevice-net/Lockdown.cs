// Stand-in for imobiledevice-net's iMobileDevice.Lockdown API (the phone is a host): pairing always succeeds.
using System;
using System.Runtime.InteropServices;
using iMobileDevice.iDevice;

namespace iMobileDevice.Lockdown
{
    public enum LockdownError
    {
        Success = 0,
        InvalidArg = -1,
        InvalidConf = -2,
        PlistError = -3,
        PairingFailed = -4,
        SslError = -5,
        DictError = -6,
        NotEnoughData = -7,
        MuxError = -8,
        NoRunningSession = -9,
        InvalidResponse = -10,
        MissingKey = -11,
        MissingValue = -12,
        GetProhibited = -13,
        SetProhibited = -14,
        RemoveProhibited = -15,
        ImmutableValue = -16,
        PasswordProtected = -17,
        UserDeniedPairing = -18,
        PairingDialogResponsePending = -19,
        MissingHostId = -20,
        InvalidHostId = -21,
        SessionActive = -22,
        SessionInactive = -23,
        MissingSessionId = -24,
        InvalidSessionId = -25,
        MissingService = -26,
        InvalidService = -27,
        ServiceLimit = -28,
        MissingPairRecord = -29,
        SavePairRecordFailed = -30,
        InvalidPairRecord = -31,
        InvalidActivationRecord = -32,
        MissingActivationRecord = -33,
        ServiceProhibited = -34,
        EscrowLocked = -35,
        PairingProhibitedOverThisConnection = -36,
        FmipProtected = -37,
        McProtected = -38,
        McChallengeRequired = -39,
        UnknownError = -256
    }

    public static class LockdownErrorExtensions
    {
        public static bool IsError(this LockdownError value) => value != LockdownError.Success;

        public static void ThrowOnError(this LockdownError value)
        {
            if (value.IsError())
                throw new LockdownException(value);
        }
    }

    public class LockdownException : Exception
    {
        public LockdownError ErrorCode { get; }

        public LockdownException(LockdownError error) : base($"A lockdown error occurred. The error code was {error}")
        {
            ErrorCode = error;
        }
    }

    public class LockdownClientHandle : SafeHandle
    {
        internal iDeviceHandle Device { get; set; }

        public LockdownClientHandle() : base(IntPtr.Zero, true)
        {
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        internal void Open() => SetHandle(new IntPtr(1));

        protected override bool ReleaseHandle() => true;
    }

    public class LockdownServiceDescriptorHandle : SafeHandle
    {
        internal string Service { get; set; }

        public LockdownServiceDescriptorHandle() : base(IntPtr.Zero, true)
        {
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        internal void Open() => SetHandle(new IntPtr(1));

        protected override bool ReleaseHandle() => true;
    }

    public partial interface ILockdownApi
    {
        LockdownError lockdownd_client_new_with_handshake(iDeviceHandle device, out LockdownClientHandle client, string label);
        LockdownError lockdownd_client_set_label(LockdownClientHandle client, string label);
        LockdownError lockdownd_start_service(LockdownClientHandle client, string identifier, out LockdownServiceDescriptorHandle service);
    }

    public partial class LockdownApi : ILockdownApi
    {
        private readonly ILibiMobileDevice _parent;

        public LockdownApi(ILibiMobileDevice parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Always succeeds for an open device and ignores the label; the real call runs the
        /// lockdown handshake and can fail, for example on pairing.
        /// </summary>
        public LockdownError lockdownd_client_new_with_handshake(iDeviceHandle device, out LockdownClientHandle client, string label)
        {
            client = new LockdownClientHandle { Device = device };
            if (device == null || device.IsInvalid)
                return LockdownError.InvalidArg;
            client.Open();
            return LockdownError.Success;
        }

        public LockdownError lockdownd_client_set_label(LockdownClientHandle client, string label)
        {
            return client == null || client.IsInvalid ? LockdownError.InvalidArg : LockdownError.Success;
        }

        /// <summary>
        /// Starts nothing and accepts any identifier; the real call asks the device to start that
        /// service and can fail, for example with InvalidService.
        /// </summary>
        public LockdownError lockdownd_start_service(LockdownClientHandle client, string identifier, out LockdownServiceDescriptorHandle service)
        {
            service = new LockdownServiceDescriptorHandle { Service = identifier };
            if (client == null || client.IsInvalid)
                return LockdownError.InvalidArg;
            service.Open();
            return LockdownError.Success;
        }
    }
}
