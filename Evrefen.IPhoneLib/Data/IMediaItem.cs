namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface IMediaItem.
    /// </summary>
    internal interface IMediaItem
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        long ID { get; set; }

        /// <summary>
        /// Gets or sets the type of the artwork.
        /// </summary>
        /// <value>The type of the artwork.</value>
        MediaType MediaType { get; set; }

        /// <summary>
        /// Gets or sets the disk number.
        /// </summary>
        /// <value>The disk number.</value>
        int? DiscNumber { get; set; }

        /// <summary>
        /// Gets or sets the track number.
        /// </summary>
        /// <value>The track number.</value>
        byte? TrackNumber { get; set; }

        /// <summary>
        /// Gets or sets the genre ID.
        /// </summary>
        /// <value>The genre ID.</value>
        long GenreID { get; set; }

        /// <summary>
        /// Gets or sets the category ID.
        /// </summary>
        /// <value>The category ID.</value>
        long CategoryID { get; set; }

        /// <summary>
        /// Gets or sets the album ID.
        /// </summary>
        /// <value>The album ID.</value>
        long AlbumID { get; set; }

        /// <summary>
        /// Gets or sets the artist ID.
        /// </summary>
        /// <value>The artist ID.</value>
        long ArtistID { get; set; }

        /// <summary>
        /// Gets or sets the album artist ID.
        /// </summary>
        /// <value>The album artist ID.</value>
        long AlbumArtistID { get; set; }

        /// <summary>
        /// Gets or sets the composer ID.
        /// </summary>
        /// <value>The composer ID.</value>
        long ComposerID { get; set; }

        /// <summary>
        /// Gets or sets the title order.
        /// </summary>
        /// <value>The title order.</value>
        long TitleOrder { get; set; }

        /// <summary>
        /// Gets or sets the artist order.
        /// </summary>
        /// <value>The artist order.</value>
        long ArtistOrder { get; set; }

        /// <summary>
        /// Gets or sets the album order.
        /// </summary>
        /// <value>The album order.</value>
        long AlbumOrder { get; set; }

        /// <summary>
        /// Gets or sets the genre order.
        /// </summary>
        /// <value>The genre order.</value>
        long GenreOrder { get; set; }

        /// <summary>
        /// Gets or sets the composer order.
        /// </summary>
        /// <value>The composer order.</value>
        long ComposerOrder { get; set; }

        /// <summary>
        /// Gets or sets the album artist order.
        /// </summary>
        /// <value>The album artist order.</value>
        long AlbumArtistOrder { get; set; }

        /// <summary>
        /// Gets or sets the series name order.
        /// </summary>
        /// <value>The series name order.</value>
        long SeriesNameOrder { get; set; }

        /// <summary>
        /// Gets or sets the title order section.
        /// </summary>
        /// <value>The title order section.</value>
        long TitleOrderSection { get; set; }

        /// <summary>
        /// Gets or sets the artist order section.
        /// </summary>
        /// <value>The artist order section.</value>
        long ArtistOrderSection { get; set; }

        /// <summary>
        /// Gets or sets the album order section.
        /// </summary>
        /// <value>The album order section.</value>
        long AlbumOrderSection { get; set; }

        /// <summary>
        /// Gets or sets the album artist order section.
        /// </summary>
        /// <value>The album artist order section.</value>
        long AlbumArtistOrderSection { get; set; }

        /// <summary>
        /// Gets or sets the composer order section.
        /// </summary>
        /// <value>The composer order section.</value>
        long ComposerOrderSection { get; set; }

        /// <summary>
        /// Gets or sets the genre order section.
        /// </summary>
        /// <value>The genre order section.</value>
        long GenreOrderSection { get; set; }

        /// <summary>
        /// Gets or sets the series name order section.
        /// </summary>
        /// <value>The series name order section.</value>
        long SeriesNameOrderSection { get; set; }

        /// <summary>
        /// Gets or sets the location kind ID.
        /// </summary>
        /// <value>The location kind ID.</value>
        long LocationKindId { get; set; }

        /// <summary>
        /// Gets or sets the episode sort ID.
        /// </summary>
        /// <value>The episode sort ID.</value>
        long EpisodeSortId { get; set; }

        /// <summary>
        /// Gets or sets the store link ID.
        /// </summary>
        /// <value>The store link ID.</value>
        long? StoreLinkId { get; set; }

        /// <summary>
        /// Gets or sets the category ID.
        /// </summary>
        /// <value>The category ID.</value>
        long? CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the base loaction ID.
        /// </summary>
        /// <value>The base loaction ID.</value>
        long? BaseLocationId { get; set; }

        /// <summary>
        /// Destroy is the only method, and every other member is a get/set property. TrackNumber is
        /// byte?, so track numbers above 255 cannot be held, while DiscNumber is int?. The
        /// interface declares both CategoryID (long) and CategoryId (long?). Their names differ
        /// only in case, so any mapping that ignores case must keep them apart. BaseLocationId is
        /// long? here but long in IMediaFile, and ID is a plain long here but long? in IMediaData.
        /// </summary>
        void Destroy();
    }
}
