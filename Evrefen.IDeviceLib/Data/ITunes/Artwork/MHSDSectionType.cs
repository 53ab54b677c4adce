namespace Evrefen.IDeviceLib.Data.ITunes.Artwork
{
    /// <see cref="MSMediaLibraryXMLElement"/>
    /// <see cref="MSMediaLibraryDBObject"/>
    enum MHSDSectionType : int
    {
        /// <summary>
        /// List of jpegs
        /// </summary>
        Images = 1,       

        /// <summary>
        /// List of <see cref="MHIASection"/> containing <see cref="MHIIRecord"/>
        /// </summary>
        Albums = 2,        

        /// <summary>
        /// This artwork MHSDSectionType is separate from the DB enum of the same name, and their
        /// values differ.
        /// </summary>
        Files = 3         
    }
}
