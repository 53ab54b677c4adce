// Stand-in for imobiledevice-net's lockdownd_get_value (the phone is a host): the key's string in the phone folder's
// System/Library/CoreServices/SystemVersion.plist, like stubs/iTunesMobileDevice.
using System.IO;
using System.Text.RegularExpressions;
using iMobileDevice.Plist;

namespace iMobileDevice.Lockdown
{
    public partial interface ILockdownApi
    {
        LockdownError lockdownd_get_value(LockdownClientHandle client, string domain, string key, out PlistHandle value);
    }

    public partial class LockdownApi
    {
        /// <summary>
        /// The domain is ignored here; the real call asks the device for it.
        /// </summary>
        public LockdownError lockdownd_get_value(LockdownClientHandle client, string domain, string key, out PlistHandle value)
        {
            value = new PlistHandle();
            if (client == null || client.IsInvalid)
                return LockdownError.InvalidArg;
            var file = Path.Combine(LibiMobileDevice.Root, "System", "Library", "CoreServices", "SystemVersion.plist");
            var match = File.Exists(file)
                ? Regex.Match(File.ReadAllText(file), "<key>" + Regex.Escape(key ?? string.Empty) + "</key>\\s*<string>(.*?)</string>", RegexOptions.Singleline)
                : Match.Empty;
            if (!match.Success)
                return LockdownError.MissingValue;
            value.Value = match.Groups[1].Value;
            value.Open();
            return LockdownError.Success;
        }
    }
}
