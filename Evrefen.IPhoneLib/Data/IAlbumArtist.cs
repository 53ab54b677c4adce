using ID3Lib;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Class AlbumArtist
    /// Databasetable: album_artist
    /// </summary>
    public interface IAlbumArtist : ISerialize
    {
        /// <summary>
        /// Gets the AlbumArtist ID
        /// </summary>
        long? ID { get; }

        /// <summary>
        /// Gets or sets the AlbumArtist Name.
        /// </summary>
        /// <value>The AlbumArtist Name.</value>
        string Name { get; set; }

        /// <summary>
        /// Takes the album artist from an ID3Lib tag object, while IMediaData.SetArtist takes an
        /// IArtist.
        /// </summary>
        void SetArtist(ID3Lib.IID3 id3Object);
    }
}
