/*
 * Holds one default tone setting: an identifier and its raw value, which the constructor
 * classifies by text prefix into a RingtoneType. The constructor also keeps the part after the
 * first colon as NameOrGUID. Every property is set once there and is read-only afterwards.
 * TonePrefix supplies the three prefixes it tests.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data
{
    [Serializable]
    internal class DeviceDefaultTone
    {
        internal string Identifier
        {
            get;
            private set;
        }

        internal string Value
        {
            get;
            private set;
        }

        internal string NameOrGUID
        {
            get;
            private set;
        }

        internal RingtoneType Type
        {
            get;
            private set;
        }

        internal DeviceDefaultTone(string identifier, string value)
        {
            Identifier = identifier;
            Value = value;

            // A null value gives Unknown and returns early, so NameOrGUID stays null.
            if (value == null)
            {
                Type = RingtoneType.Unknown;
                return;
            }

            // Prefixes are tested in this order, and the first match wins. A value matching none
            // leaves Type unset but still gets a NameOrGUID.
            if (value.StartsWith(TonePrefix.CUSTOM_TONE_PREFIX))
            {
                Type = RingtoneType.Custom;
            }
            else if (value.StartsWith(TonePrefix.SYSTEM_SOUND_PREFIX))
            {
                Type = RingtoneType.SystemSound;
            }
            else if (value.StartsWith(TonePrefix.SYSTEM_TONE_PREFIX))
            {
               Type = RingtoneType.SystemTone;
            }

            // Only the second colon-separated piece is kept: "itunes:ABC" gives "ABC", "a:b:c"
            // gives "b", and a value with no colon is used whole.
            string[] splitted = value.Split(':');
            NameOrGUID = splitted.Length > 1 ? splitted[1] : value;
        }
    }

    internal class TonePrefix
    {
        internal const string SYSTEM_SOUND_PREFIX = "texttone:";
        internal const string SYSTEM_TONE_PREFIX = "system:";
        internal const string CUSTOM_TONE_PREFIX = "itunes:";
    }
}
