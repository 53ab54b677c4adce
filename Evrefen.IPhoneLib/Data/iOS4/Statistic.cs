namespace Evrefen.IPhoneLib.Data.iOS4
{
    using System;

    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Helper;

    /// <summary>
    /// Represent statistic information about media data.
    /// </summary>
    [Serializable]
    [Table(TableName = "item_stats")]
    internal class Statistic : DataBase, ICloneable, IStatistic
    {
        /// <summary>
        /// Initializes a new instance of the <see cref = "Statistic" /> class.
        /// </summary>
        /// <param name="manager">Instance of <see cref="IDataAccess"/>.</param>
        internal Statistic(IDataAccess manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Gets the unique ID of the data.
        /// </summary>
        [MappingField(FieldName = "item_pid")]
        public long? ID { get; private set; }

        /// <summary>
        /// Get a value indicating if the <see cref="MediaData"/> has been played ever ever and ever.
        /// </summary>
        [MappingField(FieldName = "Has_been_played")]
        public bool HasBeenPlayed { get; set; }

        [MappingField(FieldName = "Date_Played")]
        private long DatePlayed { get; set; }

        /// <summary>
        /// Gets last date the track was played.
        /// </summary>
        public DateTime LastPlayed
        {
            get
            {
                // DatePlayed is stored as seconds since the device's reference date, 2001-01-01.
                return iOS5.Helpers.FixFromUnixDateTime(this.DatePlayed).FromUnixDateTime();
            }
        }

        /// <summary>
        /// Gets the user rating(0-100).
        /// </summary>
        [MappingField(FieldName = "User_Rating")]
        public byte UserRating { get; set; }

        /// <summary>
        /// Gets the user rating(Stars).
        /// </summary>
        public Star UserStars
        {
            get
            {
                // The bands are: below 10 is none, 10–29 is one star, 30–49 two, 50–69 three,
                // 70–89 four, and 90 or more is five. For example, 60 gives ThreeStars.
                if (this.UserRating < 10)
                {
                    return Star.NonStars;
                }

                if (this.UserRating < 20)
                {
                    return Star.OneStar;
                }

                if (this.UserRating < 30)
                {
                    return Star.OneStar;
                }

                if (this.UserRating < 40)
                {
                    return Star.TwoStars;
                }

                if (this.UserRating < 50)
                {
                    return Star.TwoStars;
                }

                if (this.UserRating < 60)
                {
                    return Star.ThreeStars;
                }

                if (this.UserRating < 70)
                {
                    return Star.ThreeStars;
                }

                if (this.UserRating < 80)
                {
                    return Star.FourStars;
                }

                if (this.UserRating < 90)
                {
                    return Star.FourStars;
                }

                if (this.UserRating < 100)
                {
                    return Star.FiveStars;
                }

                return Star.FiveStars;
            }
        }

        /// <summary>
        /// Gets the user rating based for common stars (0-100).
        /// </summary>
        [MappingField(FieldName = "User_Rating_common")]
        public byte UserRatingCommon { get; set; }

        /// <summary>
        /// Deserializes a statistic instance from the database.
        /// </summary>
        /// <param name="manager">Instance of <see cref="IDataAccess"/>.</param>
        /// <param name="id">Id of the target <see cref="MediaData"/>.</param>
        /// <returns>Descendent instance of <see cref="Statistic"/>.</returns>
        internal static Statistic Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Statistic>(new Filter("item_pid", id));
        }

        /// <summary>
        /// Serializes the current instance of the class.
        /// </summary>
        public override void Serialize()
        {
            // Statistics can only be read. Any attempt to save throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns>Real clone of current instance.</returns>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Clone current instance and erase the value of ID, so we has a new instance with just one change.
        /// </summary>
        /// <returns>New instance with ID = null and the Message is equal.</returns>
        public Statistic CreateNewFromClone()
        {
            var mes = (Statistic)this.Clone();
            // The copy is shallow, and only the ID is cleared.
            mes.ID = null;
            return mes;
        }
    }
}
