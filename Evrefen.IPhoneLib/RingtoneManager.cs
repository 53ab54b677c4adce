/*
 * Keeps an in-memory list of the ringtones registered on a device and writes it back to the
 * device. The constructor calls Load, which has GetRingtonesPlist copy the device's ringtone
 * plist, or a bundled template, into a temp file and then parses it. Add and Delete change the
 * list and may call Save. Save rebuilds the plist from the template, turns it into binary on
 * firmware above 4, uploads it, and then saves each ringtone. Load and Save both use the same temp
 * file path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System;
using System.Reflection;
using System.Diagnostics;
using ID3Lib;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.PList;
using Evrefen.IPhoneLib.Data.iOS4;
using System.Xml.Linq;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneLib
{
    [Serializable]
    class RingtoneManager
    {
        /// <summary>
        /// The only store of ringtones. Ringtones hands out a copy, so callers cannot change this
        /// list through it.
        /// </summary>
        readonly List<IPhoneRingtone> _ringtones;
        private DeviceManager DeviceManager { get; set; }

        internal IPhoneRingtone[] Ringtones
        {
            // ToArray copies, so Save iterates over a snapshot.
            get { return _ringtones.ToArray(); }
        }

        internal RingtoneManager( DeviceManager iDeviceManager )
        {
            if( iDeviceManager == null )
                throw new ArgumentNullException( "iDeviceManager", "The argument 'iPhoneManager' can not be null." );

            this.DeviceManager = iDeviceManager;
            _ringtones = new List<IPhoneRingtone>();

            // Because Load runs here, building a manager already reads from the device.
            Load();
        }

        #region -- Save --

        internal bool Save()
        {
            // GetRingtonesPlist is called here for its path. The copy it makes is overwritten by
            // the XML written below.
            var localPListFilePath = GetRingtonesPlist();

            // Each save starts from the bundled template, not from the loaded file, so the list
            // holds only the template's own content plus the entries in _ringtones.
            var dataStream = Assembly.GetAssembly( this.GetType() ).GetManifestResourceStream( "Evrefen.IPhoneLib.Resources.Ringtones_Template.plist" );
            // Without the template nothing is uploaded and Save reports false.
            if( dataStream == null )
                return false;

            XmlDocument document = new XmlDocument();
            document.Load( dataStream );

            // If the template lacks the inner dict, the file is written with no ringtone entries.
            XmlNode rootNode = document.SelectSingleNode( "/plist/dict/dict" );
            if( rootNode != null )
            {
                foreach( var ringtone in Ringtones )
                {
                    //Add ringtone file name
                    var fileNameKeyNode = document.CreateElement( "key" );
                    // Each ringtone becomes a key holding its file name, followed by a dict of key
                    // and value pairs. Load reads this same layout back.
                    fileNameKeyNode.InnerText = ringtone.FileName;
                    rootNode.AppendChild( fileNameKeyNode );

                    var fileInfoDictNode = document.CreateElement( "dict" );
                    rootNode.AppendChild( fileInfoDictNode );

                    //GUID
                    var guidKeyNode = document.CreateElement( "key" );
                    guidKeyNode.InnerText = "GUID";
                    fileInfoDictNode.AppendChild( guidKeyNode );

                    var guidNode = document.CreateElement( "string" );
                    guidNode.InnerText = ringtone.GUID;
                    fileInfoDictNode.AppendChild( guidNode );

                    //Title
                    var titleKeyNode = document.CreateElement( "key" );
                    titleKeyNode.InnerText = "Name";
                    fileInfoDictNode.AppendChild( titleKeyNode );

                    var titleNode = document.CreateElement( "string" );
                    // Text fields go through UnicodeToAscii because the file is written with ASCII
                    // encoding.
                    titleNode.InnerText = UnicodeToAscii( ringtone.Title );
                    fileInfoDictNode.AppendChild( titleNode );

                    //Artist
                    var artistKeyNode = document.CreateElement( "key" );
                    artistKeyNode.InnerText = "Artist";
                    fileInfoDictNode.AppendChild( artistKeyNode );

                    var artistNode = document.CreateElement( "string" );
                    artistNode.InnerText = UnicodeToAscii( ringtone.Artist );
                    fileInfoDictNode.AppendChild( artistNode );

                    //Album Artist
                    var albumArtistKeyNode = document.CreateElement( "key" );
                    albumArtistKeyNode.InnerText = "Album Artist";
                    fileInfoDictNode.AppendChild( albumArtistKeyNode );

                    var albumArtistNode = document.CreateElement( "string" );
                    albumArtistNode.InnerText = UnicodeToAscii( ringtone.AlbumArtist );
                    fileInfoDictNode.AppendChild( albumArtistNode );

                    //Album
                    var albumKeyNode = document.CreateElement( "key" );
                    albumKeyNode.InnerText = "Album";
                    fileInfoDictNode.AppendChild( albumKeyNode );

                    var albumNode = document.CreateElement( "string" );
                    albumNode.InnerText = UnicodeToAscii( ringtone.Album );
                    fileInfoDictNode.AppendChild( albumNode );

                    //Genre
                    var genreKeyNode = document.CreateElement( "key" );
                    genreKeyNode.InnerText = "Genre";
                    fileInfoDictNode.AppendChild( genreKeyNode );

                    var genreNode = document.CreateElement( "string" );
                    genreNode.InnerText = UnicodeToAscii( ringtone.Genre );
                    fileInfoDictNode.AppendChild( genreNode );

                    //TotalTime
                    var totalTimeKeyNode = document.CreateElement( "key" );
                    totalTimeKeyNode.InnerText = "Total Time";
                    fileInfoDictNode.AppendChild( totalTimeKeyNode );

                    var totalTimeNode = document.CreateElement( "integer" );
                    // TotalMilliseconds is a double, so 30 seconds is written as "30000". A
                    // missing time is written as 0.
                    totalTimeNode.InnerText = ringtone.TotalTime_Milliseconds.HasValue ? ringtone.TotalTime_Milliseconds.Value.TotalMilliseconds.ToString() : "0";
                    fileInfoDictNode.AppendChild( totalTimeNode );
                }
            }

            using( XmlWriter writer = XmlWriter.Create( localPListFilePath, new XmlWriterSettings { Encoding = Encoding.ASCII } ) )
            {
                document.Save( writer );
            }

            // Firmware above 4 gets a binary plist: the XML is reloaded and saved beside it with a
            // .bin suffix, and that file is uploaded instead.
            if( DeviceManager.SystemVersion.ProductVersion.Major > 4 )
            {
                //write as binary format - instead of XML format
                var binaryPlistTempFilename = String.Format( "{0}.bin", localPListFilePath );
                var plist = PlistRoot.Load( localPListFilePath );
                plist.Save( binaryPlistTempFilename, PListFormat.Binary );
                localPListFilePath = binaryPlistTempFilename;
            }

            // The result of the upload decides whether the ringtone files are saved at all.
            var saved = DeviceManager.Upload( localPListFilePath, DeviceDirectories.GetRingtoneListFilePath( DeviceManager ), DateTime.Now );
            
            // if everything went ok then save all ringsounds on the device.
            // Ringtone files are copied only after the list uploads; a failure while copying
            // is logged, the remaining copies still go on, and Save then returns false.
            if( saved )
            {
                foreach( IPhoneRingtone ringtone in Ringtones )
                {
                    try
                    {
                        ringtone.Save();
                    }
                    catch( Exception ex )
                    {
                        Trace.WriteLine( null, TraceLevel.Verbose, ex, "RingtoneManager: Upload ringtone error" );
                        saved = false;
                    }
                }
            }

            //cleanup temp files
            try
            {
                // Deletes whichever file was uploaded; a failure is only logged and does not
                // change the result.
                File.Delete( localPListFilePath );
            }
            catch( Exception ex )
            {
                Trace.WriteLine( null, TraceLevel.Verbose, ex, "RingtoneManager: Delete PlistFile error" );
            }

            return saved;
        }

        /// <summary>
        /// Adds a ringtone to the list of ringtones - but does not overwrite - 
        /// if a ringtone with the same filename exists already.
        /// </summary>
        /// <param name="ringtone"></param>
        /// <param name="save"></param>
        private void Add( IPhoneRingtone ringtone, bool save = false )
        {
            // An exact, case-sensitive file-name match, whereas Delete compares ignoring case.
            if( _ringtones.Exists(r => String.Equals(r.FileName, ringtone.FileName)).Equals(true) )
                return;

            _ringtones.Add( ringtone );

            // save defaults to false, so a caller adding several ringtones can call Save once at
            // the end.
            if( save )
                Save();
        }

        internal void Add( IID3 id3Object, string sourceRingtoneFilePath, bool save = false )
        {
            // Tags come from the ID3 object. FileName keeps only the file-name part of the source
            // path, while RingtoneOnLocalMachine keeps the full local path.
            var ringtone = new IPhoneRingtone( DeviceManager )
            {
                Album = id3Object.Album,
                AlbumArtist = id3Object.AlbumArtist,
                Artist = id3Object.Artist,
                Comment = id3Object.Comment,
                Genre = id3Object.Genre,
                Title = id3Object.Title,
                TotalTime_Milliseconds = id3Object.TotalTime_Milliseconds,
                TrackNumber = id3Object.TrackNumber,
                Year = id3Object.Year,
                FileName = Path.GetFileName( sourceRingtoneFilePath ),
                RingtoneOnLocalMachine = sourceRingtoneFilePath
            };

            Add( ringtone, save );
        }

        #endregion

        internal void Delete( string fileName )
        {
            // A blank name throws ArgumentNullException even when the string itself is not null.
            if( fileName.IsNullOrTrimmedEmpty() )
                throw new ArgumentNullException( "fileName", "The argument 'fileName' can not be null." );

            var deleteCandidates = new List<IPhoneRingtone>();
            foreach( var ringtone in _ringtones )
            {
                try
                {
                    // fileName may be a full path; only its file-name part is compared, ignoring
                    // case.
                    if( string.Equals( ringtone.FileName, Path.GetFileName( fileName ), StringComparison.InvariantCultureIgnoreCase ) )
                    {
                        // Only ringtones whose Delete returns true leave the list. If an exception
                        // is thrown, it is logged and that ringtone stays.
                        if( ringtone.Delete() )
                            deleteCandidates.Add( ringtone );
                    }
                }
                catch( Exception ex )
                {
                    Trace.WriteLine( null, TraceLevel.Warning, ex );
                }
            }

            // Removal waits until after the loop because changing a List during foreach throws.
            foreach( var item in deleteCandidates )
            {
                _ringtones.Remove( item );
            }

            // Save runs even when nothing matched, so the list is uploaded again on every call.
            Save();
        }

        /// <summary>
        /// Reads the ringtone list (Ringtones.plist of the device, or the template when the device
        /// has none): each key under the inner dict names a file, the dict after it holds its tags.
        /// A binary list (iOS 5 and later) is turned into XML first.
        /// </summary>
        private void Load()
        {
            var localPListFilePath = GetRingtonesPlist();
            var document = new XmlDocument();
            try
            {
                document.Load( localPListFilePath );
            }
            catch( XmlException )
            {
                // An XmlException is taken to mean a binary plist. The file is rewritten as XML in
                // the same temp file and loaded again.
                PlistRoot.Load( localPListFilePath ).Save( localPListFilePath, PListFormat.Xml );
                document.Load( localPListFilePath );
            }

            var rootNode = document.SelectSingleNode( "/plist/dict/dict" );
            if( rootNode == null )
                return;
            // Holds the last key seen. A dict takes its name from the key before it, or null if no
            // key came first.
            string fileName = null;
            foreach( XmlNode node in rootNode.ChildNodes )
            {
                if( node.Name == "key" )
                {
                    fileName = node.InnerText;
                    continue;
                }
                if( node.Name != "dict" )
                    continue;
                var ringtone = new IPhoneRingtone( DeviceManager ) { FileName = fileName };
                for( var child = node.FirstChild; child != null; child = child.NextSibling )
                {
                    // Keys are read as pairs with the following sibling. A trailing key with no
                    // value is skipped, and the switch ignores unknown keys.
                    if( child.Name != "key" || child.NextSibling == null )
                        continue;
                    var value = child.NextSibling.InnerText;
                    switch( child.InnerText )
                    {
                        case "GUID": ringtone.GUID = value; break;
                        case "Name": ringtone.Title = value; break;
                        case "Artist": ringtone.Artist = value; break;
                        case "Album Artist": ringtone.AlbumArtist = value; break;
                        case "Album": ringtone.Album = value; break;
                        case "Genre": ringtone.Genre = value; break;
                        case "Total Time":
                            int milliseconds;
                            // A total time that does not parse as an int leaves
                            // TotalTime_Milliseconds unset.
                            if( int.TryParse( value, out milliseconds ) )
                                ringtone.TotalTime_Milliseconds = TimeSpan.FromMilliseconds( milliseconds );
                            break;
                    }
                }
                // Adds directly, without Add's duplicate-name check, so repeated keys in the file
                // give repeated entries.
                _ringtones.Add( ringtone );
            }
        }

        #region Private methods

        private static string UnicodeToAscii( string text )
        {
            // Null or empty input returns an empty string, so the plist never gets null text.
            if( string.IsNullOrEmpty( text ) )
                return String.Empty;

            var fromEncoding = Encoding.ASCII;
            var toEncoding = Encoding.Unicode;
            var bytesValue = toEncoding.GetBytes( text );
            // Encoding.Convert from UTF-16 to ASCII replaces each character outside ASCII with
            // '?', so "Café" becomes "Caf?".
            var result = Encoding.Convert( toEncoding, fromEncoding, bytesValue );
            var chars = new char[fromEncoding.GetCharCount( result, 0, result.Length )];
            fromEncoding.GetChars( result, 0, result.Length, chars, 0 );
            return new string( chars );
        }

        private string GetRingtonesPlist()
        {
            var tempDir = this.DeviceManager.TempPath;
           
            if( !Directory.Exists( tempDir ) )
                Directory.CreateDirectory( tempDir );
            
            // Ensures a trailing backslash before the file name is appended.
            if( !tempDir.EndsWith( "\\" ) )
                tempDir = string.Format( "{0}\\", tempDir );
            
            // The local file name is the segment after the last '/' of the device path, so a
            // device path a/b/X.plist gives TempPath\X.plist.
            var localPListFilePath = string.Format( "{0}{1}", tempDir, DeviceDirectories.GetRingtoneListFilePath( DeviceManager ).Substring( DeviceDirectories.GetRingtoneListFilePath( DeviceManager ).LastIndexOf( '/' ) + 1 ) );

            var ringtoneListFile = DeviceDirectories.GetRingtoneListFilePath( DeviceManager );
            if( DeviceManager.Exists( ringtoneListFile ) )
            {
                using( var ringtonePlistFile = DeviceFile.OpenRead( DeviceManager, DeviceDirectories.GetRingtoneListFilePath( DeviceManager ) ) )
                using( var destination = File.Open( localPListFilePath, FileMode.Create, FileAccess.Write, FileShare.Read ) )
                {
                    // Copies in 8192-byte chunks until Read returns 0.
                    byte[] buffer = new byte[8192];
                    int read = ringtonePlistFile.Read( buffer, 0, buffer.Length );
                    while( read > 0 )
                    {
                        destination.Write( buffer, 0, read );
                        read = ringtonePlistFile.Read( buffer, 0, buffer.Length );
                    }
                }
            }
            else // if file do not exist 
            {
                Trace.WriteLine( null, TraceLevel.Error, "Ringtone file '{0}' does not exists on iPhone".FormatPlaceHolders( ringtoneListFile ) );
                // default file is loading from assembly
                Stream textStreamReader = Assembly.GetExecutingAssembly().GetManifestResourceStream( "Evrefen.IPhoneLib.Resources.Ringtones_Template.plist" );
                if( textStreamReader == null )
                    throw new FileNotFoundException( "Evrefen.IPhoneLib.Resources.Ringtones_Template.plist", "The assembly file 'Evrefen.IPhoneLib.Resources.Ringtones_Template.plist' were not found." );

                using ( StreamReader reader = new StreamReader( textStreamReader ) )
                using ( var writer = new StreamWriter( localPListFilePath, false ) )
                {
                    writer.Write( reader.ReadToEnd() );
                }

                Trace.WriteLine( null, TraceLevel.Info, "Ringtone file loaded from Assembly");
            }

            return localPListFilePath;
        }

        #endregion
    }
}
