/*
 * Holds a lookup from alert-sound display names to their sound files on the device, and creates
 * random four-letter media file names. When asked, it keeps generating names until the device's
 * media database reports none with that name. The database queried depends on the device's major
 * iOS version.
 */
using System;
using System.Collections.Generic;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.iOS4;
using Evrefen.IDeviceLib.Data.iOS5;
using Evrefen.IDeviceLib.Data.iOS6;

namespace Evrefen.IDeviceLib
{
    internal static partial class Helpers
    {
        /// <summary>
        /// One shared generator guarded by lock, because System.Random is not safe for concurrent
        /// use.
        /// </summary>
        private static readonly Random _random = new Random();

        /// <summary>
        /// Keys are the display names of tones. Each value joins a .caf file name to either the
        /// UISounds folder or its New subfolder.
        /// </summary>
        internal static IDictionary<string, string> SystemSoundToFile { get; private set; }

        static Helpers()
        {
            SystemSoundToFile = new Dictionary<string, string>
                                    {
                                        {"Tri-tone", string.Format("{0}/VoiceMail.caf", "/System/Library/Audio/UISounds")},
                                        {"Choo Choo", string.Format("{0}/Choo_Choo.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Update", string.Format("{0}/Update.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Minuet", string.Format("{0}/Minuet.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Spell", string.Format("{0}/Spell.caf", "/System/Library/Audio/UISounds/New")},
                                        {"News Flash", string.Format("{0}/News_Flash.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Telegraph", string.Format("{0}/Telegraph.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Suspense", string.Format("{0}/Suspense.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Anticipate", string.Format("{0}/Anticipate.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Fanfare", string.Format("{0}/Fanfare.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Electronic", string.Format("{0}/sms-received6.caf", "/System/Library/Audio/UISounds")},
                                        {"New Mail", string.Format("{0}/new-mail.caf", "/System/Library/Audio/UISounds")},
                                        {"Ladder", string.Format("{0}/Ladder.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Bloom", string.Format("{0}/Bloom.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Typewriters", string.Format("{0}/Typewriters.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Sent Mail", string.Format("{0}/SentMessage.caf", "/System/Library/Audio/UISounds")},
                                        {"Sherwood Forest", string.Format("{0}/Sherwood_Forest.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Noir", string.Format("{0}/Noir.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Descent", string.Format("{0}/Descent.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Bell", string.Format("{0}/sms-received5.caf", "/System/Library/Audio/UISounds")},
                                        {"Reminder Alert", string.Format("{0}/alarm.caf", "/System/Library/Audio/UISounds")},
                                        {"Glass", string.Format("{0}/sms-received3.caf", "/System/Library/Audio/UISounds")},
                                        {"Tiptoes", string.Format("{0}/Tiptoes.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Sent Tweet", string.Format("{0}/tweet_sent.caf", "/System/Library/Audio/UISounds")},
                                        {"Chime", string.Format("{0}/sms-received2.caf", "/System/Library/Audio/UISounds")},
                                        {"Calypso", string.Format("{0}/Calypso.caf", "/System/Library/Audio/UISounds/New")},
                                        {"Horn", string.Format("{0}/sms-received4.caf", "/System/Library/Audio/UISounds")}
                                    };
        }

        /// <summary>
        /// Returns four random capital letters plus fileExtension. Throws ArgumentNullException
        /// when device is null.
        /// </summary>
        internal static string CreateNewMediaFilename(Device device, string fileExtension, bool checkIfFileExists)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            const string POOL_OF_LETTERS = @"ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            var letterArray = POOL_OF_LETTERS.ToCharArray();
            // Starts as null; appending a char to a null string treats it as empty, so after the
            // loop the name is exactly four letters.
            string newFilename = null;
            lock (_random)
            {
                for (var i = 0; i < 4; i++)
                {
                    // Next(1, 26) yields an index from 1 to 25, so the letters drawn range from
                    // 'B' to 'Z'.
                    newFilename += letterArray[_random.Next(1, 26)];
                }
            }

            // The database lookup runs whether or not checkIfFileExists is set; the flag only
            // decides whether a hit matters. The lookup uses the bare four letters, without the
            // extension.
            var exists = false;
            // Major version below 5 queries the iOS4 MediaFile table through
            // MediaLocationDataAccess; exactly 5 queries iOS5; 6 and above query iOS6.
            if (device.ProductVersion.Major < 5)
            {
                exists = Evrefen.IDeviceLib.Data.iOS4.MediaFile.Exists(device.MultiMedia.MediaLocationDataAccess.Database, newFilename);
            }
            else if (device.ProductVersion.Major == 5)
            {
                exists = Evrefen.IDeviceLib.Data.iOS5.MediaFile.Exists(device.MultiMedia.Database, newFilename);
            }
            else
            {
                exists = Evrefen.IDeviceLib.Data.iOS6.MediaFile.Exists(device.MultiMedia.Database, newFilename);
            }

            if (checkIfFileExists & exists)
            {
                // On a collision it recurses to draw a fresh name, and keeps doing so until a name
                // is not found in the database.
                return CreateNewMediaFilename(device, fileExtension, true);
            }

            // The extension is appended verbatim, so the caller supplies the dot: ".m4a" gives a
            // name like "KQBZ.m4a". A null or blank extension leaves just the letters.
            if (!fileExtension.IsNullOrTrimmedEmpty())
            {
                newFilename += fileExtension;
            }


            return newFilename;
        }
    }
}
