/*
 * Maps one row of the item_stats table to one media item's playback statistics: rating, play and
 * skip counts, bookmark and download state. Each property is bound to a column through its
 * MappingField attribute. Rows are loaded through the manager's Serializer, either all of them or
 * the single row whose item_pid matches, and written back with Serialize. The MediaData
 * constructor links a statistic to its item in both directions. CreateNewFromClone produces a
 * keyless copy.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Table(TableName = "item_stats")]
    class Statistic : DataBase, ICloneable, IStatistic, ISerialize
    {
        [MappingField(FieldName = "item_pid", IsPrimaryKey = true)]
        public Int64? ID { get; private set; }

        [MappingField(FieldName = "Has_been_played")]
        public bool HasBeenPlayed { get; set; }

        [MappingField(FieldName = "Date_Played")]
        long DatePlayed{ get; set; }
        /// <summary>
        /// DatePlayed is stored as seconds since the device's reference date.
        /// </summary>
        public DateTime LastPlayed { get { return Helpers.FixFromUnixDateTime(DatePlayed).FromUnixDateTime(); } }

        [MappingField(FieldName = "User_Rating")]
        public byte UserRating { get; set; }
        public Star UserStars
        {
            get
            {
                // Maps the 0–255 rating onto bands: 0–9 none, 10–29 one, 30–49 two, 50–69 three,
                // 70–89 four, 90 and above five. For example, 60 fails the <60 test and passes
                // <70, so it gives ThreeStars.
                if(UserRating< 10)
                    return Star.NonStars;
                else if(UserRating < 20)
                    return Star.OneStar;
                else if(UserRating < 30)
                    return Star.OneStar;
                else if(UserRating < 40)
                    return Star.TwoStars;
                else if(UserRating < 50)
                    return Star.TwoStars;
                else if(UserRating < 60)
                    return Star.ThreeStars;
                else if(UserRating < 70)
                    return Star.ThreeStars;
                else if(UserRating < 80)
                    return Star.FourStars;
                else if(UserRating < 90)
                    return Star.FourStars;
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
        public Double? BookmarkTime_MS{ get; set; }

        [MappingField]
        public uint Hidden { get; set; }

        [MappingField(FieldName = "is_downloading")]
        public uint IsDownloading { get; set; }

        [MappingField(FieldName = "download_identifier")]
        public String DownloadIdentifier { get; set; }

        internal Statistic(IDataAccess manager)
            : base(manager)
        {
            
        }

        internal Statistic(IDataAccess manager, MediaData mediaData)
            : base(manager)
        {
            // The check comes before any assignment, so a null item leaves this statistic without
            // an ID.
            if (mediaData == null)
                throw new ArgumentNullException("mediaData");

            // The statistic shares the media item's ID as its item_pid primary key.
            this.ID = mediaData.ID;
            // Back-link, so the media item reaches this statistic through its own Statistic
            // property.
            mediaData.Statistic = this;
        }

        internal static Statistic[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Statistic>();
        }

        internal static Statistic Deserialize(IDataAccess manager, Int64 mediaDataID)
        {
            // Filters on the same item_pid column that is mapped as the primary key.
            return manager.Serializer.Deserialize<Statistic>(new Filter("item_pid", mediaDataID));
        }

        public virtual void Serialize()
        {
            this.Manager.Serializer.Serialize<Statistic>(this);
        }

        public object Clone()
        {
            // MemberwiseClone is shallow, so the copy shares the Manager and DownloadIdentifier
            // references with this instance.
            return this.MemberwiseClone();
        }

        public Statistic CreateNewFromClone()
        {
            Statistic res = (Statistic)this.Clone();
            // Clearing the key leaves the copy with no item_pid value tying it to this row.
            res.ID = null;
            return res;
        }
    }
}
