/*
 * Maps rows of the item_stats table, one per media item keyed by item_pid, holding play, skip,
 * rating, bookmark, hidden and download state. Rows are loaded all at once or by a single item id.
 * They are written back through the manager given at construction. Raw stored values are turned
 * into friendlier forms by read-only properties: a DateTime for the play date and a star band for
 * the rating. A statistic can also be copied for another item by cloning it and clearing its key.
 */
using System;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS5
{
	[Serializable]
	[Table(TableName="item_stats")]
	internal class Statistic : DataBase, ICloneable, IStatistic
    {
        /*
            item_pid          | bigint  NOT NULL DEFAULT 0
            has_been_played    | integer
            date_played        | integer
             user_rating        | tinyint DEFAULT NULL
             play_count_user    | integer
             play_count_recent  | integer
             date_skipped       | integer
             skip_count_user    | integer
             skip_count_recent  | integer
             bookmark_time_ms   | double
             hidden             | integer
             is_downloading     | integer
             download_identifier| varchar(255) DEFAULT NULL
         */

        [MappingField(IsPrimaryKey=true, FieldName="item_pid")]
        public long? ID { get; private set; }

		[MappingField(FieldName = "Has_been_played")]
		public bool HasBeenPlayed { get; set; }

		/// <summary>
		/// Private, so callers see this stored value only through LastPlayed.
		/// </summary>
		[MappingField(FieldName = "Date_Played")]
		private long DatePlayed { get; set; }
		/// <summary>
		/// DatePlayed is stored as seconds since the device's reference date, 2001-01-01.
		/// </summary>
		public DateTime LastPlayed 
		{
			get
			{
				// Computed on every read by passing DatePlayed through Helpers.FixFromUnixDateTime
				// and then FromUnixDateTime; the result is not cached.
				return Helpers.FixFromUnixDateTime(DatePlayed).FromUnixDateTime();
			}
		}

		[MappingField(FieldName = "User_Rating")]
        public byte UserRating { get; set; }
        public Star UserStars
        {
            get
            {
                // Maps the 0–255 rating into bands of twenty: 0–9 gives none, 10–29 one star,
                // 30–49 two, 50–69 three, 70–89 four, and 90 or more five. For example, 45 yields
                // TwoStars.
                if (UserRating < 10) { return Star.NonStars; }
                if (UserRating < 20) { return Star.OneStar; }
                if (UserRating < 30) { return Star.OneStar; }
                if (UserRating < 40) { return Star.TwoStars; }
                if (UserRating < 50) { return Star.TwoStars; }
                if (UserRating < 60) { return Star.ThreeStars; }
                if (UserRating < 70) { return Star.ThreeStars; }
                if (UserRating < 80) { return Star.FourStars; }
                if (UserRating < 90) { return Star.FourStars; }
                if (UserRating < 100) { return Star.FiveStars; }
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

		[MappingField(FieldName = "is_downloading")]
		public uint IsDownloading { get; set; }

		[MappingField(FieldName = "download_identifier")]
		public string DownloadIdentifier { get; set; }


        internal Statistic(IDataAccess manager) : base(manager)
        { }

        /// <summary>
        /// Sets the key to an existing media item's id, so the new row is tied to that item.
        /// </summary>
        internal Statistic(IDataAccess manager, long mediaDataId) : base(manager)
        { this.ID = mediaDataId; }

        /// <summary>
        /// Returns every row of item_stats, not filtered by item.
        /// </summary>
        internal static Statistic[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Statistic>();
        }

        internal static Statistic Deserialize(IDataAccess manager, long mediaDataID)
        {
            // Looks up the single row whose item_pid equals the given id.
            return manager.Serializer.Deserialize<Statistic>(new Filter("item_pid", mediaDataID));
        }

        public override void Serialize()
        { Manager.Serializer.Serialize(this); }

        /// <summary>
        /// A shallow copy of every field, including those inherited from DataBase, so the clone
        /// shares the same manager and the same DownloadIdentifier string.
        /// </summary>
        public object Clone()
        { return this.MemberwiseClone(); }

        public Statistic CreateNewFromClone()
        {
            var item = (Statistic) Clone();
            // Clearing the key means the copy no longer carries the original item's item_pid.
            item.ID = null;
            return item;
        }
    }
}
