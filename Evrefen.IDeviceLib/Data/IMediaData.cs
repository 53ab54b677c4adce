using System;
using System.Linq;
using ID3Lib;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Class used for access the media table of the Library.itl file.
    /// </summary>
    public interface IMediaData : IID3
    {
        /// <summary>
        /// Gets or sets the <see cref="P:MediaData.ID" /> from the media table.
        /// </summary>
        /// <value>The ID.</value>
        long? ID { get; set; }

        /// <summary>
        /// Gets the type of the <see cref="P:Evrefen.IDeviceLib.Data.IMediaData.MediaType" /> media from the <see cref="P:MediaData.MediaType" /> field in the media table.
        /// </summary>
        /// <value>
        /// The type of the <see cref="P:Evrefen.IDeviceLib.Data.IMediaData.MediaType" /> media.
        /// </value>
        MediaType MediaType { get; set; }

        /// <summary>
        /// Gets the date modified.
        /// </summary>
        /// <value>
        /// The date modified.
        /// </value>
        DateTime DateModified { get; }

        /// <summary>
        /// Gets the content rating.
        /// </summary>
        /// <value>
        /// The content rating.
        /// </value>
        int ContentRating { get; set; }

        /// <summary>
        /// Gets the content rating level.
        /// </summary>
        /// <value>
        /// The content rating level.
        /// </value>
        int ContentRatingLevel { get; set; }

        /// <summary>
        /// Gets or sets the start time milliseconds.
        /// </summary>
        /// <value>
        /// The start time milliseconds.
        /// </value>
        float StartTime_Milliseconds { get; set; }

        /// <summary>
        /// Gets or sets the stop time milliseconds.
        /// </summary>
        /// <value>
        /// The stop time milliseconds.
        /// </value>
        float StopTime_Milliseconds { get; set; }

        /// <summary>
        /// Gets the total time.
        /// </summary>
        DateTime TotalTime { get; }

        /// <summary>
        /// Gets or sets the disc number.
        /// </summary>
        /// <value>
        /// The disc number.
        /// </value>
        int DiscNumber { get; set; }

        /// <summary>
        /// Gets or sets the disc count.
        /// </summary>
        /// <value>
        /// The disc count.
        /// </value>
        int DiscCount { get; set; }

        #region Unknown

        /// <summary>
        /// Gets or sets the composer name.
        /// </summary>
        /// <value>
        /// The name of the composer.
        /// </value>
        string ComposerName { get; set; }
        
        /* IpodDB  */

        /// <summary>
        /// Gets or sets the track count.
        /// </summary>
        /// <value>
        /// The compilation track count.
        /// </value>
        int TrackCount { get; set; }                                        //int32(32),    /* Track count (if part of a compilation/album ???) */
                                                                            //int32(33),    /* Tracknumber (if part of a compilation/album ???) */
        /// <summary>
        /// Gets or sets the description long.
        /// </summary>
        /// <value>
        /// The description long.
        /// </value>
        string DescriptionLong { get; set; }
        //string (37),  /* Some description Long */

        /// <summary>
        ///  Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; set; }
        //string (38),  //Some Description


        /// <summary>
        /// Misc. Timebasevalues....
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is user disabled; otherwise, <c>false</c>.
        /// </value>
        bool IsUserDisabled { get; }

        #endregion


        #region Unknown 11
        /// <summary>
        /// File is the only linked object with a property setter. The other links below are changed
        /// through Set methods.
        /// </summary>
        IMediaFile File { get; set; }
        /// <summary>
        /// Statistic has no setter here, so rating changes go through the IStatistic and its own
        /// Serialize.
        /// </summary>
        IStatistic Statistic { get; }

        /// <summary>
        /// Composer can be read as a property but is replaced only through SetComposer.
        /// </summary>
        IComposer Composer { get; }
        /// <summary>
        /// Genre, album and artist are read through Get methods, and each has a matching Set
        /// method.
        /// </summary>
        IGenre GetGenre();

        void SetGenre(IGenre genre);
        IAlbum GetAlbum();
        IArtist GetArtist();


        /// <summary>
        /// SetArtist takes an IArtist, while IAlbumArtist.SetArtist takes an ID3 tag object.
        /// </summary>
        void SetArtist(IArtist artist);
        void SetAlbum(IAlbum album);
        /// <summary>
        /// Album artist has a setter only. No getter for it is declared in this interface.
        /// </summary>
        void SetAlbumArtist(IAlbumArtist albumArtist);
        void SetComposer(IComposer composer);
        #endregion

        /// <summary>
        /// Destroies this instance.
        /// </summary>
        void Destroy();
    }
}
