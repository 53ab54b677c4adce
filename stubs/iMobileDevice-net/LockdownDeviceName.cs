// Stand-in for imobiledevice-net's lockdownd_get_device_name (the phone is a host): the name of the phone folder.
namespace iMobileDevice.Lockdown
{
    public partial interface ILockdownApi
    {
        LockdownError lockdownd_get_device_name(LockdownClientHandle client, out string deviceName);
    }

    public partial class LockdownApi
    {
        public LockdownError lockdownd_get_device_name(LockdownClientHandle client, out string deviceName)
        {
            deviceName = null;
            if (client == null || client.IsInvalid)
                return LockdownError.InvalidArg;
            deviceName = LibiMobileDevice.Udid;
            return LockdownError.Success;
        }
    }
}
