using System.Collections.Generic;
using Evrefen.Common.PList;
using Evrefen.Common.PList.Container;
using Evrefen.Common.PList.Primitives;
using Evrefen.IDeviceLib.Data;

namespace Evrefen.IDeviceLib
{
    internal partial class SpringboardSetting
    {
        /// <summary>
        /// The keys Load looks for. An entry is kept only when its lower-cased key equals one of
        /// these, so the match depends on how these constants are cased.
        /// </summary>
        private static readonly string[] ToneIdentifiers =
        {
            SENTMAIL_SOUND_IDENTIFIER, SMS_SOUND_IDENTIFIER, CALENDAR_ALERT_SOUND_IDENTIFIER, RINGTONE_IDENTIFIER,
            REMINDER_ALERT_SOUND_IDENTIFIER, SENTTWEET_SOUND_IDENTIFIER, NEWMAIL_SOUND_IDENTIFIER, VOICEMAIL_SOUND_IDENTIFIER
        };

        /// <summary>
        /// Reads the tone entries (the identifiers above) of the springboard settings.
        /// </summary>
        private void Load()
        {
            using (var data = _device.FileSystem.Download(DeviceDirectories.GetSpringboardConfigPath(_device)))
            {
                var plist = data == null ? null : PlistRoot.Load(data);
                // A missing file or a root that is not a dictionary returns early and leaves
                // _deviceTones as it was.
                if (plist == null || !(plist.Root is PListDict))
                    return;
                foreach (var item in (Dictionary<string, IPListElement>)(PListDict)plist.Root)
                {
                    // Keys are compared lower-cased, but the tone keeps the key's own casing.
                    // Entries whose value is not a string are skipped.
                    if (item.Key != null && item.Value is PListString && System.Array.IndexOf(ToneIdentifiers, item.Key.ToLower()) >= 0)
                        _deviceTones.Add(new DeviceDefaultTone(item.Key, ((PListString)item.Value).Value));
                }
            }
        }

        /// <summary>
        /// Writes the tone into the settings entry; a missing tone leaves the entry as it is.
        /// </summary>
        private static void UpdateTone(DeviceDefaultTone tone, KeyValuePair<string, IPListElement> item)
        {
            // The entry's value must be a PListString; any other element makes the cast throw
            // InvalidCastException.
            if (tone != null && tone.Value != null)
                ((PListString)item.Value).Value = tone.Value;
        }
    }
}
