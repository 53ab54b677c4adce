/*
 * Maps one row of the item_stats table, keyed by item_pid, to a media item's play, skip, rating
 * and bookmark figures. Rows are read through the manager's Serializer with either Deserialize
 * overload and written back with Serialize. The constructor that takes a MediaData copies that
 * item's ID and links both objects to each other. CreateNewFromClone gives a shallow copy with the
 * key cleared.
 */
namespace Evrefen.IDeviceLib.Data.iOS7
{
    #region using

    using Serialization;
    using Serialization.Attributes;
    using Serialization.Helper;
    using System;

    #endregion

    [Serializable]
    [Table(TableName = @"item_stats")]
    internal class MediaStatistic : DataBase, ICloneable, IStatistic, ISerialize
    {
        #region Constructors

        internal MediaStatistic(IDataAccess manager) : base(manager)
        {
        }

        /// <summary>
        /// Copies mediaData.ID once and never refreshes it, so mediaData must already have its
        /// final ID; the facade serializes the media item before it builds its statistic. Setting
        /// mediaData.Statistic links the two objects in both directions.
        /// </summary>
        internal MediaStatistic(IDataAccess manager, MediaData mediaData) : base(manager)
        {
            if (mediaData == null)
                throw new ArgumentNullException(nameof(mediaData));

            ID = mediaData.ID;
            mediaData.Statistic = this;
        }

        #endregion

        #region properties

        [MappingField(FieldName = "item_pid", IsPrimaryKey = true)]
        public long? ID { get; private set; }

        [MappingField(FieldName = "Has_been_played")]
        public bool HasBeenPlayed { get; set; }

        /// <summary>
        /// Private mapped column; outside code reads it only through LastPlayed.
        /// </summary>
        [MappingField(FieldName = "Date_Played")]
        long DatePlayed { get; set; }

        /// <summary>
        /// DatePlayed is stored as seconds since the device's reference date.
        /// </summary>
        public DateTime LastPlayed => Helpers.FixFromUnixDateTime(DatePlayed).FromUnixDateTime();

        [MappingField(FieldName = "User_Rating")]
        public byte UserRating { get; set; }

        /// <summary>
        /// Sorts the raw rating into bands of ten: 0–9 no stars, 10–29 one, 30–49 two, 50–69 three,
        /// 70–89 four, 90 and above five. For example, 45 is not below 40 but is below 50, so it
        /// gives TwoStars.
        /// </summary>
        public Star UserStars
        {
            get
            {
                if (UserRating < 10)
                    return Star.NonStars;

                if (UserRating < 20)
                    return Star.OneStar;

                if (UserRating < 30)
                    return Star.OneStar;

                if (UserRating < 40)
                    return Star.TwoStars;

                if (UserRating < 50)
                    return Star.TwoStars;

                if (UserRating < 60)
                    return Star.ThreeStars;

                if (UserRating < 70)
                    return Star.ThreeStars;

                if (UserRating < 80)
                    return Star.FourStars;

                if (UserRating < 90)
                    return Star.FourStars;

                return Star.FiveStars;
            }
        }

        [MappingField(FieldName = "play_count_user")]
        public uint PlayCountUser { get; set; }

        [MappingField(FieldName = "play_count_recent")]
        public uint PlayCountRecent { get; set; }

        [MappingField(FieldName = "date_skipped")]
        public uint DateSkipped { get; set; }

        [MappingField(FieldName = "skip_count_user")]
        public uint SkipCountUser { get; set; }

        [MappingField(FieldName = "skip_count_recent")]
        public uint SkipCountRecent { get; set; }

        [MappingField(FieldName = "bookmark_time_ms")]
        public double? BookmarkTime_MS { get; set; }

        [MappingField]
        public uint Hidden { get; set; }

        [MappingField(FieldName = "download_identifier")]
        public string DownloadIdentifier { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Passes an empty filter array, so no condition narrows the query to a single item.
        /// </summary>
        internal static MediaStatistic[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MediaStatistic>(Array.Empty<Filter>());
        }

        /// <summary>
        /// Filters on item_pid, the column that ID maps to, so this looks up the statistic row of
        /// one media item.
        /// </summary>
        internal static MediaStatistic Deserialize(IDataAccess manager, long mediaDataID)
        {
            return manager.Serializer.Deserialize<MediaStatistic>(new Filter("item_pid", mediaDataID));
        }

        #endregion

        #region ISerialize

        public virtual void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        #endregion

        #region ICloneable

        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        #region IStatistic

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the copy shares the manager and any
        /// reference values. Clearing ID detaches the copy from the original row's primary key.
        /// </summary>
        public MediaStatistic CreateNewFromClone()
        {
            MediaStatistic result = (MediaStatistic)Clone();
            result.ID = null;

            return result;
        }

        #endregion
    }
}
