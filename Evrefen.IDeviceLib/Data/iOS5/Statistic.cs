/*
 * Maps the item_stats row for a media item, keyed by the same item_pid as its MediaData, and holds
 * play and skip counts, rating, last-played time, bookmark and download state. The MediaData
 * constructor links both ways by copying the id and registering itself as the data's Statistic.
 * The raw rating and play date are the stored columns; UserStars and LastPlayed derive display
 * values from them.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	[Serializable]
	[Table(TableName = "item_stats")]
	class Statistic : DataBase, ICloneable, IStatistic
	{
		#region CTORs

		internal Statistic(IDataAccess manager):base(manager)
		{
		}

		internal Statistic(IDataAccess manager, MediaData mediaData): base(manager)
		{
			// The key is taken from the media data, so a null argument is rejected before anything
			// is assigned.
			if(mediaData == null)
				throw new ArgumentNullException("mediaData");

			ID = mediaData.ID;
			mediaData.Statistic = this;
		}

		#endregion

		#region IStatistic Members

		[MappingField(FieldName = "item_pid", IsPrimaryKey = true)]
		public long? ID { get; private set; }

		[MappingField(FieldName = "Has_been_played")]
		public bool HasBeenPlayed { get; set; }

		/// <summary>
		/// Private but mapped; callers see it only as the converted LastPlayed value.
		/// </summary>
		[MappingField(FieldName = "Date_Played")]
		private long DatePlayed { get; set; }
		public DateTime LastPlayed
		{
			get
			{
				// Date_Played is stored as seconds since the device's reference date.
				return Helpers.FixFromUnixDateTime(DatePlayed).FromUnixDateTime();
			}
		}

		[MappingField(FieldName = "User_Rating")]
		public byte UserRating { get; set; }
		public Star UserStars
		{
			get
			{
				// The rating is bucketed in tens: under 10 is no stars, 10–29 is one, 30–49 two,
				// 50–69 three, 70–89 four, and 90 or above five. For example, 60 gives three
				// stars.
				if(UserRating < 10)
					return Star.NonStars;
				if(UserRating < 20)
					return Star.OneStar;
				if(UserRating < 30)
					return Star.OneStar;
				if(UserRating < 40)
					return Star.TwoStars;
				if(UserRating < 50)
					return Star.TwoStars;
				if(UserRating < 60)
					return Star.ThreeStars;
				if(UserRating < 70)
					return Star.ThreeStars;
				if(UserRating < 80)
					return Star.FourStars;
				if(UserRating < 90)
					return Star.FourStars;
				if(UserRating < 100)
					return Star.FiveStars;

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

		#endregion

		#region ISerialize Members

		#region Serialization

		internal static Statistic[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<Statistic>();
		}

		internal static Statistic Deserialize(IDataAccess manager, long mediaDataID)
		{
			return manager.Serializer.Deserialize<Statistic>(new Filter("item_pid", mediaDataID));
		}

		public virtual void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}

		#endregion

		#endregion
		#region ICloneable Members

		public object Clone()
		{
			return MemberwiseClone();
		}

		public Statistic CreateNewFromClone()
		{
			var item = (Statistic)Clone();

			// The shallow copy keeps all counters but drops the key, so it is no longer tied to
			// the source item.
			item.ID = null;

			return item;
		}

		#endregion
	}
}
