namespace Evrefen.IDeviceLib.Data.ITunes.DB
{
    /// <see cref="MSMediaLibraryXMLElement"/>
    /// <see cref="MSMediaLibraryDBObject"/>
    enum MHSDSectionType : int
    {
        /// <summary>
        /// List of <see cref="MHITSection"/> containing <see cref="MHITItem"/>
        /// </summary>
        Tracks = 1,        

        /// <summary>
        /// List of Playlists containing songs
        /// </summary>
        Playlists = 2,       

        PlaylistsV2 = 3,  

        Albums = 4,       

        /// <summary>
        /// Type5 and Type6 carry only their raw numbers as names.
        /// </summary>
        Type5 = 5,     

        Type6 = 6,    

        /// <summary>
        /// Unknown is 999, not 0, so default(MHSDSectionType) is 0, which has no name.
        /// </summary>
        Unknown = 999
        
    }
}
