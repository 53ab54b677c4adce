/*
 * Reads and edits the device's springboard configuration plist. The constructor fills the list of
 * default tones through Load only when the device is both jailbroken and connected; otherwise the
 * list stays empty. SetTones downloads the plist and hands the string-valued SMS and ringtone
 * entries to UpdateTone. It then uploads the result to the same path. The string constants are the
 * plist keys for each alert type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Evrefen.Common;
using Evrefen.Common.PList;
using Evrefen.Common.PList.Container;
using Evrefen.Common.PList.Primitives;
using Evrefen.IDeviceLib.Data;

namespace Evrefen.IDeviceLib
{
    [Serializable]
    internal partial class SpringboardSetting
    {
        private readonly Device _device;
        private readonly List<DeviceDefaultTone> _deviceTones;

        internal const string SENTMAIL_SOUND_IDENTIFIER = "sentmail-sound-identifier";
        internal const string SMS_SOUND_IDENTIFIER = "sms-sound-identifier";
        internal const string CALENDAR_ALERT_SOUND_IDENTIFIER = "calendaralert-sound-identifier";
        internal const string RINGTONE_IDENTIFIER = "ringtone";
        internal const string REMINDER_ALERT_SOUND_IDENTIFIER = "reminderalert-sound-identifier";
        internal const string SENTTWEET_SOUND_IDENTIFIER = "senttweet-sound-identifier";
        internal const string NEWMAIL_SOUND_IDENTIFIER = "newmail-sound-identifier";
        internal const string VOICEMAIL_SOUND_IDENTIFIER = "voicemail-sound-identifier";

        /// <summary>
        /// A read-only view over the live list, so later changes to the list show through it.
        /// </summary>
        internal ReadOnlyCollection<DeviceDefaultTone> DefaultSounds { get { return _deviceTones.AsReadOnly(); } }

        internal SpringboardSetting(Device device)
        {
            _deviceTones = new List<DeviceDefaultTone>();

            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            _device = device;
            if (device.IsJailbreak && device.IsConnected)
            {
                Load();
            }
        }

        /// <summary>
        /// Returns the upload's result on success. It returns false when the root is not a
        /// dictionary, or when any exception occurs, after tracing the exception at Error level.
        /// </summary>
        internal bool SetTones(DeviceDefaultTone ringtone, DeviceDefaultTone smsTone)
        {
            try
            {
                var data = _device.FileSystem.Download(DeviceDirectories.GetSpringboardConfigPath(_device));
                var plist = PlistRoot.Load(data);
                if (!(plist.Root is PListDict))
                {
                    return false;
                }

                foreach (var item in (Dictionary<string, IPListElement>)(PListDict)plist.Root)
                {
                    if (item.Key == null || !(item.Value is PListString))
                    {
                        continue;
                    }

                    // Keys are lower-cased before comparison, so "Ringtone" and "ringtone" both
                    // match; entries that are not strings or have a null key are skipped.
                    var key = item.Key.ToLower();
                    if (string.Equals(key, SMS_SOUND_IDENTIFIER))
                    {
                        UpdateTone(smsTone, item);
                    }

                    if (string.Equals(key, RINGTONE_IDENTIFIER))
                    {
                        UpdateTone(ringtone, item);
                    }
                }

                using (var stream = new MemoryStream())
                {
                    plist.Save(stream);
                    // The same configuration path is computed again, so the edited plist replaces
                    // the file it was read from.
                    return _device.FileSystem.Upload(stream, DeviceDirectories.GetSpringboardConfigPath(_device));
                }
            }
            catch (IOException ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }

            return false;
        }
    }
}
