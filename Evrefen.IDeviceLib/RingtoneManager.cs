/*
 * Keeps the device's custom ringtones in memory and writes them back as the device's ringtone list
 * plist. Load, called from the constructor, fills the list. Save fills an embedded plist template
 * with one entry per ringtone and uploads it; for devices above iOS 4 it converts the file to
 * binary first. Only after a successful upload does Save copy the ringtone files themselves. Add
 * and Delete change the list; Delete always saves afterwards, Add only when asked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using ID3Lib;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.iDeviceManager.Data;

namespace Evrefen.IDeviceLib
{
    [Serializable]
    internal partial class RingtoneManager
    {
        private readonly List<Ringtone> _ringtones;
        private Device Device { get; set; }

        /// <summary>
        /// Returns a new array on each access, so callers cannot change the list through it, and
        /// loops over it see a snapshot.
        /// </summary>
        internal Ringtone[] Ringtones { get { return _ringtones.ToArray(); } }


        /// <summary>
        /// Throws ArgumentNullException for a null device. Load runs last, after Device and the
        /// empty list are in place.
        /// </summary>
        internal RingtoneManager(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device", "The argument 'iPhoneManager' can not be null.");
            }

            Device = device;
            _ringtones = new List<Ringtone>();
            Load();
        }

        internal IMediaData GetRingtone(string guid)
        {
            // GUIDs are compared case-sensitively and ordinally; the first match wins, and no
            // match returns null.
            var ringtone = Array.Find(Ringtones, ringer => string.Equals(ringer.GUID, guid));
            if (ringtone != null)
            {
                return ringtone.ConvertToMediaData();
            }

            return null;
        }

        /// <summary>
        /// Returns false without uploading when the embedded template is missing. Otherwise it
        /// returns false if the list upload fails or any ringtone file fails to save.
        /// </summary>
        internal bool Save()
        {
            // Only the local path is used here: whatever GetRingtonesPlist copied there is
            // overwritten below by the document built from the template.
            var ringtonesPlist = GetRingtonesPlist();
            var templateStream = Assembly.GetAssembly(GetType()).GetManifestResourceStream("Evrefen.IDeviceLib.Resources.Ringtones_Template.plist");
            if (templateStream == null)
            {
                return false;
            }

            var document = new XmlDocument();
            document.Load(templateStream);
            // Entries go under the second-level dict. If the template lacks that node, the
            // document is saved with no entries.
            var parentDictNode = document.SelectSingleNode("/plist/dict/dict");
            if (parentDictNode != null)
            {
                // Each ringtone becomes a key holding its file name, followed by a dict with GUID,
                // Name, Artist, Album Artist, Album, Genre and Total Time.
                foreach (var ringtone in Ringtones)
                {
                    XmlNode nameNode = document.CreateElement("key");
                    nameNode.InnerText = ringtone.FileName;
                    parentDictNode.AppendChild(nameNode);

                    XmlNode dictNode = document.CreateElement("dict");
                    parentDictNode.AppendChild(dictNode);

                    XmlNode guidNameNode = document.CreateElement("key");
                    guidNameNode.InnerText = "GUID";
                    dictNode.AppendChild(guidNameNode);
                    XmlNode guidValueNode = document.CreateElement("string");
                    guidValueNode.InnerText = ringtone.GUID;
                    dictNode.AppendChild(guidValueNode);

                    XmlNode nNameNode = document.CreateElement("key");
                    nNameNode.InnerText = "Name";
                    dictNode.AppendChild(nNameNode);
                    XmlNode nValueNode = document.CreateElement("string");
                    // Text fields pass through UnicodeToAscii to suit the ASCII writer below; null
                    // or empty values become empty strings.
                    nValueNode.InnerText = UnicodeToAscii(ringtone.Title);
                    dictNode.AppendChild(nValueNode);

                    XmlNode aNameNode = document.CreateElement("key");
                    aNameNode.InnerText = "Artist";
                    dictNode.AppendChild(aNameNode);
                    XmlNode aValueNode = document.CreateElement("string");
                    aValueNode.InnerText = UnicodeToAscii(ringtone.Artist);
                    dictNode.AppendChild(aValueNode);

                    XmlNode aaNameNode = document.CreateElement("key");
                    aaNameNode.InnerText = "Album Artist";
                    dictNode.AppendChild(aaNameNode);
                    XmlNode aaValueNode = document.CreateElement("string");
                    aaValueNode.InnerText = UnicodeToAscii(ringtone.AlbumArtist);
                    dictNode.AppendChild(aaValueNode);

                    XmlNode arNameNode = document.CreateElement("key");
                    arNameNode.InnerText = "Album";
                    dictNode.AppendChild(arNameNode);
                    XmlNode arValueNode = document.CreateElement("string");
                    arValueNode.InnerText = UnicodeToAscii(ringtone.Album);
                    dictNode.AppendChild(arValueNode);

                    XmlNode gNameNode = document.CreateElement("key");
                    gNameNode.InnerText = "Genre";
                    dictNode.AppendChild(gNameNode);
                    XmlNode gValueNode = document.CreateElement("string");
                    gValueNode.InnerText = UnicodeToAscii(ringtone.Genre);
                    dictNode.AppendChild(gValueNode);

                    XmlNode tNameNode = document.CreateElement("key");
                    tNameNode.InnerText = "Total Time";
                    dictNode.AppendChild(tNameNode);
                    XmlNode tValueNode = document.CreateElement("integer");
                    // TotalTime_Milliseconds holds a TimeSpan and is written as its total
                    // milliseconds in invariant culture. For example, 30.5 seconds gives "30500";
                    // a missing value gives "0".
                    tValueNode.InnerText = ringtone.TotalTime_Milliseconds.HasValue ? ringtone.TotalTime_Milliseconds.Value.TotalMilliseconds.ToString(CultureInfo.InvariantCulture) : "0";
                    dictNode.AppendChild(tValueNode);
                }
            }

            using (var writer = XmlWriter.Create(ringtonesPlist, new XmlWriterSettings { Encoding = System.Text.Encoding.ASCII }))
            {
                document.Save(writer);
            }

            if (Device.ProductVersion.Major > 4)
            {
                // For iOS 5 and later, the XML is converted to a binary plist at the same path
                // plus ".bin". ringtonesPlist then points at that file, so the binary copy is what
                // gets uploaded and deleted.
                var binaryPlist = "{0}.bin".FormatPlaceHolders(ringtonesPlist);
                Evrefen.Common.PList.PlistRoot.Load(ringtonesPlist).Save(binaryPlist, Evrefen.Common.PList.PListFormat.Binary);
                ringtonesPlist = binaryPlist;
            }

            var result = Device.FileSystem.Upload(ringtonesPlist, DeviceDirectories.GetCustomRingtoneListFilePath(Device), DateTime.Now);
            // Ringtone files are copied only after the list uploaded; a failure while saving one
            // is logged, the remaining ones are still saved, and the result turns false.
            if (result)
            {
                foreach (var ringtone in Ringtones)
                {
                    try
                    {
                        ringtone.Save();
                    }
                    catch (Exception ex)
                    {
                        Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex, "RingtoneManager: Upload ringtone error");
                        result = false;
                    }
                }
            }


            // Failing to remove the local temporary file is only traced and does not change the
            // result.
            try
            {
                File.Delete(ringtonesPlist);
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, ex, "RingtoneManager: Delete PlistFile error");
            }


            return result;
        }

        /// <summary>
        /// A ringtone whose FileName is already listed (case-sensitive, ordinal comparison) is
        /// silently ignored, and Save is then skipped even when save is true.
        /// </summary>
        private void Add(Ringtone ringtone, bool save = false)
        {
            if (_ringtones.Exists(r => string.Equals(r.FileName, ringtone.FileName)))
            {
                return;
            }

            _ringtones.Add(ringtone);
            if (save)
            {
                Save();
            }
        }

        internal void Add(IID3 id3Object, string sourceRingtoneFilePath, bool save = false)
        {
            // FileName keeps only the file-name part of the source path, while
            // RingtoneOnLocalMachine keeps the full path.
            var ringtone = new Ringtone(Device)
                                {
                                    Album = id3Object.Album, AlbumArtist = id3Object.AlbumArtist, Artist = id3Object.Artist, Comment = id3Object.Comment, Genre = id3Object.Genre, Title = id3Object.Title, TotalTime_Milliseconds = id3Object.TotalTime_Milliseconds, TrackNumber = id3Object.TrackNumber, Year = id3Object.Year, FileName = Path.GetFileName(sourceRingtoneFilePath),  RingtoneOnLocalMachine = sourceRingtoneFilePath
                                };
            Add(ringtone, save);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null or blank name. Only the file-name part of the
        /// argument is compared, ignoring case.
        /// </summary>
        internal void Delete(string fileName)
        {
            if (fileName.IsNullOrTrimmedEmpty())
            {
                throw new ArgumentNullException("fileName", "The argument 'fileName' can not be null.");
            }

            // Matches are collected first and removed after the loop, because removing from a List
            // inside its own foreach throws InvalidOperationException. A ringtone whose Delete
            // returns false or throws stays in the list; exceptions are traced as warnings.
            var deleted = new List<Ringtone>();
            foreach (var ringtone in _ringtones)
            {
                try
                {
                    if (string.Equals(ringtone.FileName, Path.GetFileName(fileName), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (ringtone.Delete())
                        {
                            deleted.Add(ringtone);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Evrefen.Common.Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
            }

            foreach (var ringtone in deleted)
            {
                _ringtones.Remove(ringtone);
            }

            // Saves even when nothing matched, so the device list is rewritten on every call.
            this.Save();
        }

        /// <summary>
        /// Encodes the text as UTF-16 and converts it to ASCII, where the standard ASCII encoding
        /// replaces each non-ASCII character with '?'. For example, "Café" becomes "Caf?".
        /// </summary>
        private static string UnicodeToAscii(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var asciiEncoding = System.Text.Encoding.ASCII;
            var unicodeEncoding = System.Text.Encoding.Unicode;

            var unicodeBytes = unicodeEncoding.GetBytes(text);
            var asciiBytes = System.Text.Encoding.Convert(unicodeEncoding, asciiEncoding, unicodeBytes);

            char[] asciiChars = new char[asciiEncoding.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            asciiEncoding.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);

            return new string(asciiChars);
        }

        /// <summary>
        /// Returns a local temporary path named after the last segment of the device's ringtone
        /// list path. If the device has that file, it is copied there in 8 KB chunks; otherwise the
        /// embedded template is written there.
        /// </summary>
        private string GetRingtonesPlist()
        {
            var tempPath = Device.FileSystem.TempPath;
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            // Adds a trailing backslash so the file name can be appended directly. For example,
            // "C:\Temp" plus "list.plist" gives "C:\Temp\list.plist".
            if (!tempPath.EndsWith("\\"))
            {
                tempPath = string.Format("{0}\\", tempPath);
            }

            var plistRingtonesPath = DeviceDirectories.GetCustomRingtoneListFilePath(Device);
            var localPlistRingtonesPath = string.Format("{0}{1}", tempPath, plistRingtonesPath.Substring(plistRingtonesPath.LastIndexOf('/') + 1));
            if (Device.FileSystem.Exists(plistRingtonesPath))
            {
                // Device has ringtone list plist file
                using (var remoteStreamReader = DeviceFileStream.OpenRead(Device.FileSystem, plistRingtonesPath))
                {
                    using (var streamWriter = File.Open(localPlistRingtonesPath, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        var data = new byte[8192];
                        var size = remoteStreamReader.Read(data, 0, data.Length);
                        while (size > 0)
                        {
                            streamWriter.Write(data, 0, size);
                            size = remoteStreamReader.Read(data, 0, data.Length);
                        }
                    }
                }
            }
            else
            {
                // Jailbroken or not, the code falls back to the template; the only difference is
                // the trace level of the message.
                if (Device.IsJailbreak)
                {
                    Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, "Ringtone file '{0}' does not found on jailbroken device".FormatPlaceHolders(plistRingtonesPath));
                }
                else
                {
                    Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, "Device is not jailbroken, load ringtone file from assembly");
                }
                
                var assemblyStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.IDeviceLib.Resources.Ringtones_Template.plist");
                if (assemblyStream == null)
                {
                    // With no template resource in the assembly, no local file exists to return,
                    // so this case throws instead.
                    throw new FileNotFoundException("Evrefen.IDeviceLib.Resources.Ringtones_Template.plist", "The assembly file 'Evrefen.IDeviceLib.Resources.Ringtones_Template.plist' were not found.");
                }

                using (var assemblyStreamReader = new StreamReader(assemblyStream))
                {
                    using (var streamWriter = new StreamWriter(localPlistRingtonesPath, false))
                    {
                        streamWriter.Write(assemblyStreamReader.ReadToEnd());
                    }
                }

                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, "Ringtone file loaded from Assembly");
            }

            return localPlistRingtonesPath;
        }
    }
}
