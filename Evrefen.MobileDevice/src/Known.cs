namespace Evrefen.MobileDevice
{
    /// <summary>
    ///  Contains known file and image extension groups that are not available elsewhere
    /// </summary> 
    /// <remarks>
    ///  Image extensions were deprecated in lieu of file extensions. This allows expanding the list to catch outlying
    ///  extensions that would have been missed previously. 
    /// </remarks>
    public static partial class Known 
    {
       /// <summary>
       ///  File extensions (with dot prefix) associated with various types of picture/image/video/audio contents
       /// </summary>
        public static string[] ImageExtensions { get; }

        /// <summary>
        ///  Extenesions for file types associated with media content such as pictures/gif/videos/songs/etc. May contain pseudo-extensions
        /// </summary>
        /// <remarks>
        ///  Pseudo-extensions are defined as extensions that consist of multiple components that differ only in being verbatim. The most obvious one is '.sqlitedb'
        /// </remarks>
        public static string[] FileExtensions { get; } = new string[]
        {

            //------------ images    
            ".png",
            ".jpg",
            ".heif", ".heic",
            ".plist",

            //------------ movies  
            ".gif",
            ".mov",
            ".m4a",
            ".m4v",

            //------------ sounds
            ".mp3",
            ".mpg",  ".mpeg", ".hevc",
            ".m4r",


            //------------ docs

            
            ".doc", ".docx", ".dot", ".dotx",
            ".html", ".htm", ".php", ".ash", ".asm", ".cal",
            ".vcf",

            //------------ database, logs and others (part)
            ".db", ".db-shm", ".db-wal",
            ".sqlite", ".sqlite-shm", ".sqlite-wal",
            ".sqlitedb", ".sqlitedb-shm", ".sqlitedb-wal",
            ".graphdb", ".graphdb-shm", ".graphdb-wal",
            ".lock",
            ".waveform",
            ".cig",
            ".sidf", ".sidl", ".sidv",
            ".backup",
            ".bin",
            ".data",
            ".thm",
            ".composition",
            ".albummetadata"
        };

 
    }

}
