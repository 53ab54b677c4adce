/*
 * Rebuilds the manager's in-memory ringtone list from a local copy of the device's ringtone plist.
 * The constructor calls Load once, right after creating the empty list, and Load appends to that
 * list without clearing it first.
 */
using System;
using System.Xml;
using Evrefen.Common.PList;

namespace Evrefen.IDeviceLib
{
    internal partial class RingtoneManager
    {
        /// <summary>
        /// Reads the ringtone list (Ringtones.plist of the device, or the template when the device
        /// has none): each key under the inner dict names a file, the dict after it holds its tags.
        /// A binary list (iOS 5 and later) is turned into XML first. Ported from
        /// Evrefen.IPhoneLib.RingtoneManager.
        /// </summary>
        private void Load()
        {
            var localPListFilePath = GetRingtonesPlist();
            var document = new XmlDocument();
            try
            {
                // A binary plist is not XML, so this load throws XmlException and the catch branch
                // converts the file.
                document.Load(localPListFilePath);
            }
            catch (XmlException)
            {
                // The local copy is overwritten in place in XML format and then loaded again; a
                // failure during conversion propagates to the caller.
                PlistRoot.Load(localPListFilePath).Save(localPListFilePath, PListFormat.Xml);
                document.Load(localPListFilePath);
            }

            var rootNode = document.SelectSingleNode("/plist/dict/dict");
            if (rootNode == null)
                return;
            // Holds the most recent key so that the dict after it gets that file name; a dict with
            // no key before it gets null.
            string fileName = null;
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.Name == "key")
                {
                    fileName = node.InnerText;
                    continue;
                }
                if (node.Name != "dict")
                    continue;
                var ringtone = new Ringtone(Device) { FileName = fileName };
                for (var child = node.FirstChild; child != null; child = child.NextSibling)
                {
                    // Tags are key/value sibling pairs; a trailing key with no value is skipped,
                    // and unknown keys fall through the switch unused.
                    if (child.Name != "key" || child.NextSibling == null)
                        continue;
                    var value = child.NextSibling.InnerText;
                    switch (child.InnerText)
                    {
                        case "GUID": ringtone.GUID = value; break;
                        case "Name": ringtone.Title = value; break;
                        case "Artist": ringtone.Artist = value; break;
                        case "Album Artist": ringtone.AlbumArtist = value; break;
                        case "Album": ringtone.Album = value; break;
                        case "Genre": ringtone.Genre = value; break;
                        case "Total Time":
                            int milliseconds;
                            // Total Time is in milliseconds, so 30000 becomes a 30-second
                            // TimeSpan; a value that is not an integer leaves the time unset.
                            if (int.TryParse(value, out milliseconds))
                                ringtone.TotalTime_Milliseconds = TimeSpan.FromMilliseconds(milliseconds);
                            break;
                    }
                }
                // Added directly, without the file-name duplicate check that Add performs.
                _ringtones.Add(ringtone);
            }
        }
    }
}
