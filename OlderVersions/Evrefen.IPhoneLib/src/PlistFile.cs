/*
 * Keeps an in-memory list of ringtone entries that mirrors the device's ringtone property-list
 * file, and writes that list back to the device. Read pulls the device file into a local temp copy
 * through the lazy PlistFilePathOnPC getter and GetRingtonesPlist. It then parses each key/dict
 * pair into an IPhoneRingtone, drops entries whose audio file is missing on the device, and
 * deletes the local copy. AddRingtone and RemoveRingtone first fill an empty list from a fresh
 * Read, so edits apply to the device's current entries, and then optionally call Save. Save
 * rebuilds the XML from an embedded template, writes it as ASCII to the cached temp path, uploads
 * it and deletes the local file again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Evrefen.Common;

namespace Evrefen.IPhoneLib
{
    [Serializable]
    public class PlistFile
    {
        #region Private fields

        /// <summary>
        /// Entries are kept in file order: Read prunes this list, AddRingtone and RemoveRingtone
        /// edit it, and Save writes it out in this order. AddRingtone and RemoveRingtone treat an
        /// empty list as not yet loaded.
        /// </summary>
        private readonly List<IPhoneRingtone> _ringtoneList;
        /// <summary>
        /// Cached local path of the temporary plist copy; it is set once by the getter and kept
        /// even after the file itself has been deleted.
        /// </summary>
        private string _plistOnComputer;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the 'Ringtones.plist' file path on PC.
        /// </summary>
        private string PlistFilePathOnPC
        {
            get
            {
                // The first access calls GetRingtonesPlist, which downloads the device file or
                // writes the template as a side effect. Later accesses return the cached path
                // without touching the device.
                if (string.IsNullOrEmpty(this._plistOnComputer))
                {
                    this._plistOnComputer = GetRingtonesPlist();
                }

                return this._plistOnComputer;
            }
        }

        /// <summary>
        /// Gets the list of all ringtones contained in the 'Ringtones.plist' file.
        /// </summary>
        public ReadOnlyCollection<IPhoneRingtone> RingtoneList
        {
            // AsReadOnly wraps the live list rather than copying it, so Count and indexing reflect
            // later removals, which the pruning loop in Read relies on.
            get { return this._ringtoneList.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the IPhoneManager object that provide all common functionality for accessing and managing the iPhone connection.
        /// </summary>
        private IPhoneManager IPhoneManager { get; set; }

        #endregion

        /// <summary>
        /// Private, so instances come only from Create (empty list, no device access yet) or from
        /// Read (list filled from the device).
        /// </summary>
        private PlistFile(IPhoneManager iPhoneManager)
        {
            if (iPhoneManager == null)
            {
                throw new ArgumentNullException("iPhoneManager", "The parameter 'iPhoneManager' can not be null.");
            }

            this.IPhoneManager = iPhoneManager;
            this._ringtoneList = new List<IPhoneRingtone>();
        }

        /// <summary>
        /// Returns an instance with an empty list and no device access; the first AddRingtone or
        /// RemoveRingtone call loads the device's entries.
        /// </summary>
        public static PlistFile Create(IPhoneManager iPhoneManager)
        {
            return new PlistFile(iPhoneManager);
        }

        /// <summary> 
        /// Reads the 'Ringtones.plist' file that contains information about all ringtones located on the iPhone. 
        /// </summary> 
        public static PlistFile Read(IPhoneManager iPhoneManager)
        {
            var plistFile = new PlistFile(iPhoneManager);
            // Reading the property here performs the download. If no local copy appears, an empty
            // PlistFile is returned without parsing or cleanup.
            if (string.IsNullOrEmpty(plistFile.PlistFilePathOnPC) || !File.Exists(plistFile.PlistFilePathOnPC))
            {
                return plistFile;
            }

            try
            {
                // A null resolver stops external resources from being fetched. Allowing the DTD
                // lets the plist's DOCTYPE declaration load instead of raising an XmlException.
                var settings = new XmlReaderSettings
                                   {
                                       XmlResolver = null,
                                       ProhibitDtd = false,
                                   };

                using (var stream = XmlReader.Create(plistFile.PlistFilePathOnPC, settings))
                {
                    var document = new XmlDocument();
                    document.Load(stream);

                    // Entries sit in the inner dictionary as alternating children: a key element
                    // carrying the ringtone's file name, followed by a dict element carrying its
                    // properties.
                    var dictionaryItemsNode = document.SelectSingleNode("/plist/dict/dict");
                    if (dictionaryItemsNode != null)
                    {
                        var key = null as string;
                        // key holds the most recent key text, so each dict child is named by the
                        // key that precedes it. A dict with no preceding key gets a null FileName.
                        foreach (XmlNode dictionaryItemNode in dictionaryItemsNode.ChildNodes)
                        {
                            if (dictionaryItemNode.Name.Equals("key"))
                            {
                                key = dictionaryItemNode.InnerText;
                            }

                            if (dictionaryItemNode.Name.Equals("dict"))
                            {
                                var keyNodeList = dictionaryItemNode.SelectNodes("key");
                                var stringNodeList = dictionaryItemNode.SelectNodes("string");
                                var integerNodeList = dictionaryItemNode.SelectNodes("integer");

                                // FileName comes from the preceding key; fields whose keys are
                                // absent from this dict keep their default values.
                                var ringtone = new IPhoneRingtone(iPhoneManager)
                                                   {
                                                       FileName = key
                                                   };

                                if (keyNodeList != null && stringNodeList != null && integerNodeList != null)
                                {
                                    // The property key at position i is paired with the string
                                    // child at position i, compared ignoring case, and unknown
                                    // keys are skipped. For example, keys GUID and Name with
                                    // strings G and N give GUID = G and Title = N.
                                    for (var i = 0; i < keyNodeList.Count; i++)
                                    {
                                        if (keyNodeList[i].InnerText.Equals("GUID", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            ringtone.GUID = stringNodeList[i].InnerText;
                                        }
                                        else if (keyNodeList[i].InnerText.Equals("Name",
                                                                                 StringComparison.
                                                                                     InvariantCultureIgnoreCase))
                                        {
                                            ringtone.Title = stringNodeList[i].InnerText;
                                        }
                                        else if (keyNodeList[i].InnerText.Equals("Artist",
                                                                                 StringComparison.
                                                                                     InvariantCultureIgnoreCase))
                                        {
                                            ringtone.Artist = stringNodeList[i].InnerText;
                                        }
                                        else if (keyNodeList[i].InnerText.Equals("Album Artist",
                                                                                 StringComparison.
                                                                                     InvariantCultureIgnoreCase))
                                        {
                                            ringtone.AlbumArtist = stringNodeList[i].InnerText;
                                        }
                                        else if (keyNodeList[i].InnerText.Equals("Album",
                                                                                 StringComparison.
                                                                                     InvariantCultureIgnoreCase))
                                        {
                                            ringtone.Album = stringNodeList[i].InnerText;
                                        }
                                        else if (keyNodeList[i].InnerText.Equals("Genre",
                                                                                 StringComparison.
                                                                                     InvariantCultureIgnoreCase))
                                        {
                                            ringtone.Genre = stringNodeList[i].InnerText;
                                        }
                                        else if (keyNodeList[i].InnerText.Equals("Total Time",
                                                                                 StringComparison.
                                                                                     InvariantCultureIgnoreCase))
                                        {
                                            // The duration always comes from the first integer
                                            // child, wherever the Total Time key sits; an
                                            // unparsable value leaves 0. For example, integer
                                            // 30000 becomes a TimeSpan of 30 seconds.
                                            var totalTimeMilliseconds = 0;
                                            if (integerNodeList.Count > 0)
                                            {
                                                int.TryParse(integerNodeList[0].InnerText, out totalTimeMilliseconds);
                                            }
                                            ringtone.TotalTime_Milliseconds = new TimeSpan(0, 0, 0, 0, totalTimeMilliseconds);
                                        }
                                    }

                                    // Only dicts whose three node lists are non-null are added;
                                    // any other dict is dropped.
                                    plistFile._ringtoneList.Add(ringtone);
                                }
                            }
                        }

                        // Removes entries whose file is not present in the first ringtone
                        // directory on the device. For example, directory D and file name F are
                        // checked as D/F.
                        for (var i = 0; i < plistFile.RingtoneList.Count; i++)
                        {
                            var ringtone = plistFile.RingtoneList[i];
                            if (!iPhoneManager.Exists(string.Format("{0}/{1}",
                                                                    IPhoneDirectories.GetRingtonesDir(iPhoneManager)[0],
                                                                    ringtone.FileName)))
                            {
                                plistFile._ringtoneList.Remove(ringtone);
                                // Stepping back after Remove keeps the index on the element that
                                // shifted into this slot, so consecutive missing entries are all
                                // removed.
                                i--;
                            }
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                // A malformed file keeps whatever entries were added before the failure. The
                // exception is only traced, and the method still deletes the local copy and
                // returns.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex);

                try
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, string.Format("Delete erroneous plist file {0}", plistFile.PlistFilePathOnPC));
                }
                catch(Exception ex2)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex2);
                }
            }

            // Runs after both success and XML failure, so the temporary download does not outlive
            // the call; a failed delete is traced, not thrown.
            try
            {
                File.Delete(plistFile.PlistFilePathOnPC);
            }
            catch(Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Warning, ex);
            }

            return plistFile;
        }

        /// <summary>
        /// Adds the ringtone to the plist file.
        /// </summary>
        public bool AddRingtone(IPhoneRingtone ringtone, bool save)
        {
            // An empty list is first filled from a fresh Read. Save then writes the device's
            // existing entries plus the new one, instead of replacing them with just this
            // ringtone.
            if (this._ringtoneList.Count == 0)
            {
                this._ringtoneList.AddRange(Read(this.IPhoneManager).RingtoneList);
            }

            // There is no duplicate check: adding a file name that is already listed produces a
            // second key/dict pair in the saved file.
            this._ringtoneList.Add(ringtone);

            // With save false the call returns true and the change stays in memory; otherwise it
            // returns whatever Save reports.
            return !save || Save();
        }

        /// <summary>
        /// Removes the ringtone from the plist file.
        /// </summary>
        public bool RemoveRingtone(string ringtoneFileName, bool save)
        {
            if (this._ringtoneList.Count == 0)
            {
                this._ringtoneList.AddRange(Read(this.IPhoneManager).RingtoneList);
            }

            // Removes every entry whose file name matches ignoring case, not just the first. The
            // i-- after each removal keeps the next element from being skipped.
            for (var i = 0; i < this._ringtoneList.Count; i++)
            {
                var ringtone = this._ringtoneList[i];
                if (string.Equals(ringtone.FileName, ringtoneFileName, StringComparison.InvariantCultureIgnoreCase))
                {
                    this._ringtoneList.Remove(ringtone);
                    i--;
                }
            }

            return !save || Save();
        }
        /// <summary>
        /// Saves the ringtones into the 'Ringtones.plist' file and uploads it into iPhone.
        /// </summary>
        public bool Save()
        {
            // The XML is rebuilt from the embedded template on each call rather than edited from
            // the downloaded file, so only the fields written below survive a save.
            var stream = Assembly.GetAssembly(GetType())
                                  .GetManifestResourceStream(
                                      @"Evrefen.IPhoneLib.Resources.Ringtones_Template.plist");
            // Without the template resource, nothing is written or uploaded and false is returned.
            if (stream == null)
            {
                return false;
            }

            var document = new XmlDocument();
            document.Load(stream);

            // If the template lacks the inner dictionary, the loop is skipped and the template is
            // uploaded with no entries.
            var dictionaryItemsNode = document.SelectSingleNode("/plist/dict/dict");
            if (dictionaryItemsNode != null)
            {
                foreach (var ringtone in this.RingtoneList)
                {
                    var keyElement = document.CreateElement("key");
                    keyElement.InnerText = ringtone.FileName;
                    dictionaryItemsNode.AppendChild(keyElement);

                    var dictElement = document.CreateElement("dict");
                    dictionaryItemsNode.AppendChild(dictElement);

                    var guidKeyElement = document.CreateElement("key");
                    guidKeyElement.InnerText = "GUID";
                    dictElement.AppendChild(guidKeyElement);
                    var guidElement = document.CreateElement("string");
                    guidElement.InnerText = ringtone.GUID;
                    dictElement.AppendChild(guidElement);

                    var nameKeyElement = document.CreateElement("key");
                    nameKeyElement.InnerText = "Name";
                    dictElement.AppendChild(nameKeyElement);
                    var nameElement = document.CreateElement("string");
                    // Text fields pass through UnicodeToAscii to match the ASCII writer settings
                    // below; FileName and GUID are written unchanged.
                    nameElement.InnerText = UnicodeToAscii(ringtone.Title);
                    dictElement.AppendChild(nameElement);

                    var artistKeyElement = document.CreateElement("key");
                    artistKeyElement.InnerText = "Artist";
                    dictElement.AppendChild(artistKeyElement);
                    var artistElement = document.CreateElement("string");
                    artistElement.InnerText = UnicodeToAscii(ringtone.Artist);
                    dictElement.AppendChild(artistElement);

                    var albumArtistKeyElement = document.CreateElement("key");
                    albumArtistKeyElement.InnerText = "Album Artist";
                    dictElement.AppendChild(albumArtistKeyElement);
                    var albumArtistElement = document.CreateElement("string");
                    albumArtistElement.InnerText = UnicodeToAscii(ringtone.AlbumArtist);
                    dictElement.AppendChild(albumArtistElement);

                    var albumKeyElement = document.CreateElement("key");
                    albumKeyElement.InnerText = "Album";
                    dictElement.AppendChild(albumKeyElement);
                    var albumElement = document.CreateElement("string");
                    albumElement.InnerText = UnicodeToAscii(ringtone.Album);
                    dictElement.AppendChild(albumElement);

                    var genreKeyElement = document.CreateElement("key");
                    genreKeyElement.InnerText = "Genre";
                    dictElement.AppendChild(genreKeyElement);
                    var genreElement = document.CreateElement("string");
                    genreElement.InnerText = UnicodeToAscii(ringtone.Genre);
                    dictElement.AppendChild(genreElement);

                    var totalTimeKeyElement = document.CreateElement("key");
                    totalTimeKeyElement.InnerText = "Total Time";
                    dictElement.AppendChild(totalTimeKeyElement);
                    var totalTimeElement = document.CreateElement("integer");
                    // A null duration is written as 0; otherwise the whole TimeSpan is written in
                    // milliseconds. For example, 30 seconds becomes 30000, matching how Read
                    // parses Total Time.
                    totalTimeElement.InnerText = ringtone.TotalTime_Milliseconds == null ? "0" : ringtone.TotalTime_Milliseconds.Value.TotalMilliseconds.ToString();
                    dictElement.AppendChild(totalTimeElement);
                }
            }

            var settings = new XmlWriterSettings
                               {
                                   Encoding = Encoding.ASCII
                               };

            // On an instance from Create, this is the first property access. It downloads the
            // device file just to obtain the path, and that copy is then overwritten here.
            using (var stream2 = XmlWriter.Create(PlistFilePathOnPC, settings))
            {
                document.Save(stream2);
            }
 
            // The upload result becomes the method's result, and the local file is removed whether
            // or not the upload succeeded.
            var ok = this.IPhoneManager.Upload(PlistFilePathOnPC, IPhoneDirectories.GetRingtoneListFilePath(this.IPhoneManager), DateTime.Now);

            try
            {
                File.Delete(PlistFilePathOnPC);
            }
            catch(Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, ex, "PlistFile.Save(): Delete PlistFile error");
            }

            return ok;
        }

        /// <summary> 
        /// Makes conversion of UniCode string to ASCII string. 
        /// </summary> 
        /// <param name="text">Initial text string.</param> 
        /// <returns>ASCII text string.</returns> 
        /// <remarks> 
        /// In some languages, such as Russian or Czech, text strings can not be exported from PC 
        /// to iPhone properly. 
        /// </remarks> 
        private static string UnicodeToAscii(string text)
        {
            // Null and empty input both give an empty string, so missing fields are saved as empty
            // strings rather than failing.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // Encoding.ASCII replaces each character outside the 0–127 range with '?' during the
            // conversion. For example, "Café" becomes "Caf?".
            var asciiEncoding = Encoding.ASCII;
            var unicodeEncoding = Encoding.Unicode;

            // Convert the string into a byte[]. 
            var unicodeBytes = unicodeEncoding.GetBytes(text);

            // Perform the conversion from one encoding to the other. 
            var asciiBytes = Encoding.Convert(unicodeEncoding, asciiEncoding, unicodeBytes);

            // Convert the new byte[] into a char[] and then into a string.
            var asciiChars = new char[asciiEncoding.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            asciiEncoding.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);
            return new string(asciiChars);
        }

        private string GetRingtonesPlist()
        {
            // Always use the manager's temp location for plist file
            var tempPath = this.IPhoneManager.TempPath;

            // The temp directory is created on demand so the download or template copy below has a
            // place to be written.
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            // A trailing backslash is added so the file name can be appended directly.
            if (!tempPath.EndsWith(@"\"))
            {
                tempPath = string.Format(@"{0}\", tempPath);
            }

            // The local file takes the device path's last segment after '/'. For temp path C:\t
            // and device path /a/b/x.plist, the result is C:\t\x.plist. A path with no '/' is used
            // whole, because -1 + 1 is 0.
            var plistFilePathOnComputer = string.Format(@"{0}{1}",
                                                        tempPath,
                                                        IPhoneDirectories.GetRingtoneListFilePath(this.IPhoneManager)
                                                        .Substring(
                                                            IPhoneDirectories.GetRingtoneListFilePath(
                                                                this.IPhoneManager).LastIndexOf('/') + 1));

            var ringtoneListFilePath = IPhoneDirectories.GetRingtoneListFilePath(this.IPhoneManager);
            // When the device has the file, it is copied byte for byte; otherwise the embedded
            // template is written in its place, so callers still get a parseable file.
            if (this.IPhoneManager.Exists(ringtoneListFilePath))
            {
                // Download plist file from iPhone
                using (var instream = IPhoneFile.OpenRead(this.IPhoneManager, IPhoneDirectories.GetRingtoneListFilePath(this.IPhoneManager)))
                {
                    using (var outstream = File.Open(plistFilePathOnComputer, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        // Copies in 8 KB chunks until Read returns 0, writing only the bytes
                        // actually read each time.
                        var buffer = new byte[8192];
                        var read = instream.Read(buffer, 0, buffer.Length);
                        while (read > 0)
                        {
                            outstream.Write(buffer, 0, read);
                            read = instream.Read(buffer, 0, buffer.Length);
                        }
                    }
                }
            }
            else
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, "Ringtone file '{0}' does not exists on iPhone".FormatPlaceHolders(ringtoneListFilePath));

                // Load plist file template from resources
                var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Evrefen.IPhoneLib.Resources.Ringtones_Template.plist");
                // Unlike in Save, a missing template here raises an exception instead of returning
                // false. The exception propagates through the PlistFilePathOnPC getter to its
                // caller.
                if (stream == null)
                {
                    throw new FileNotFoundException(@"Evrefen.IPhoneLib.Resources.Ringtones_Template.plist", "The assembly file 'Evrefen.IPhoneLib.Resources.Ringtones_Template.plist' were not found.");
                }

                // The template is copied as text through a reader and a writer rather than as raw
                // bytes.
                using (var reader = new StreamReader(stream))
                {
                    using (var writer = new StreamWriter(plistFilePathOnComputer, false))
                    {
                        writer.Write(reader.ReadToEnd());
                    }
                }
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "Ringtone file loaded from Assembly");

            }
          

            // Both branches return the same path, which the getter then caches.
            return plistFilePathOnComputer;
        }
    }
}
