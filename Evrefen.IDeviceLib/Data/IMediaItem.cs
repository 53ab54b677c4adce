using System;
using System.Drawing;
using System.Collections.Generic;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    internal interface IMediaItem
    {
        /// <summary>
        /// The ID properties of the linked album, artist, composer and genre have setters. Their
        /// Order and OrderSection values are read-only.
        /// </summary>
        long AlbumArtistID { get; set; }
        long AlbumArtistOrder { get; }
        long AlbumArtistOrderSection { get; }
        long AlbumID { get; set; }
        long AlbumOrder { get; }
        long AlbumOrderSection { get; }
        long ArtistID { get; set; }
        long ArtistOrder { get; }
        long ArtistOrderSection { get; }
        long BaseLocationId { get; set; }
        long ComposerID { get; set; }
        long ComposerOrder { get; }
        long ComposerOrderSection { get; }
        void Destroy();
        int DiscNumber { get; set; }
        long EpisodeSortId { get; }
        long GenreID { get; set; }
        long GenreOrder { get; }
        long GenreOrderSection { get; }
        long ID { get; set; }
        MediaType MediaType { get; }
        void Serialize();
        long SeriesNameOrder { get; }
        long SeriesNameOrderSection { get; }
        long TitleOrder { get; }
        long TitleOrderSection { get; }
        /// <summary>
        /// A byte, so only track numbers 0 to 255 fit.
        /// </summary>
        byte TrackNumber { get; }
    }
}
