/*
 * Maps one row of the item_stats table, which holds an item's play and skip counts, rating,
 * last-played date, bookmark and hidden flag, keyed by item_pid. The constructor that takes a
 * MediaData copies its ID and registers itself as that MediaData's Statistic, linking the two.
 * LastPlayed and UserStars derive readable values from the stored date and rating.
 * CreateNewFromClone copies a row and clears its key so the copy can be saved as a new row.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS8
{
    [Serializable]
    [Table(TableName = "item_stats")]
    class MediaStatistic : DataBase, ICloneable, IStatistic, ISerialize
    {

        /// <summary>
        /// The private setter limits key changes to this class and the serializer's mapping.
        /// </summary>
        [MappingField(FieldName = "item_pid", IsPrimaryKey = true)]
        public long? ID { get; private set; }

        [MappingField(FieldName = "Has_been_played")]
        public bool HasBeenPlayed { get; set; }

        /// <summary>
        /// Private and mapped, so the raw date column is exposed only through the read-only
        /// LastPlayed.
        /// </summary>
        [MappingField(FieldName = "Date_Played")]
        long DatePlayed { get; set; }

        public DateTime LastPlayed
        {
            get
            {
                // The stored count is seconds since the device's reference date.
                return Helpers.FixFromUnixDateTime(DatePlayed).FromUnixDateTime();
            }
        }

        [MappingField(FieldName = "User_Rating")]
        public byte UserRating { get; set; }

        public Star UserStars
        {
            get
            {
                // Buckets the rating by tens: below 10 gives no stars, 10 to 29 one, 30 to 49 two,
                // 50 to 69 three, 70 to 89 four, and 90 or more five; for example 60 gives
                // ThreeStars and 100 gives FiveStars.
                if (UserRating < 10) return Star.NonStars;
                else if (UserRating < 20) return Star.OneStar;
                else if (UserRating < 30) return Star.OneStar;
                else if (UserRating < 40) return Star.TwoStars;
                else if (UserRating < 50) return Star.TwoStars;
                else if (UserRating < 60) return Star.ThreeStars;
                else if (UserRating < 70) return Star.ThreeStars;
                else if (UserRating < 80) return Star.FourStars;
                else if (UserRating < 90) return Star.FourStars;
                else return Star.FiveStars;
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


        internal MediaStatistic(IDataAccess manager)
            : base(manager)
        {        }

        internal MediaStatistic(IDataAccess manager, MediaData mediaData)
            : base(manager)
        {
            // Rejects a null argument before any field is set.
            if (mediaData == null)
                throw new ArgumentNullException("mediaData");

            // The statistic uses the MediaData's ID as its item_pid, so the two rows share a key.
            ID = mediaData.ID;

            // The back-reference lets the MediaData reach this statistic without another query.
            mediaData.Statistic = this;
        }

        internal static MediaStatistic[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<MediaStatistic>();
        }

        internal static MediaStatistic Deserialize(IDataAccess manager, long mediaDataID)
        {
            // Loads the single row whose item_pid equals the given media data ID.
            return manager.Serializer.Deserialize<MediaStatistic>(new Serialization.Helper.Filter("item_pid", mediaDataID));
        }

        public virtual void Serialize()
        {
            Manager.Serializer.Serialize<MediaStatistic>(this);
        }

        public object Clone()
        {
            // The copy is shallow and keeps ID, so it refers to the same row until
            // CreateNewFromClone clears the key.
            return MemberwiseClone();
        }

        public MediaStatistic CreateNewFromClone()
        {
            var result = (MediaStatistic) Clone();
            // Clearing the key makes the copy a new row that does not reuse the original's
            // item_pid.
            result.ID = null;
            return result;
        }
    }
}
