using SerTools = Evrefen.Serialization.Attributes;

namespace Evrefen.IPhoneLib.Data
{
    public interface IStatistic : ISerialize
    {
        /// <summary>
        /// Gets the <see cref="P:Statistic.PlayCount_PID" />
        /// </summary>
        /// <value>The Play count pid.</value>
        [SerTools.MappingField(FieldName = "item_pid")]
        long? ID { get; }

        /// <summary>
        /// Gets or sets the <see cref="P:Statistic.UserRating" /> bitfield. Half, Full, full + half includet for one star.
        /// 0 = No Rating, 10 = 0,5 Star, 20 = 1 Star, 30 = Half and Full Star 1,5 stars, ..., 100 = 5 Stars / CharID="4F5E" = Double (Tabledefinition Planet_Space Stat_TYPE)
        /// </summary>
        /// <value>The User Rating.</value>
        [SerTools.MappingField(FieldName = "User_Rating")]
        byte UserRating { get; set; }

        /// <summary>
        /// UserStars is read-only, so change UserRating instead. On the 0–100 scale above, each
        /// star is 20, so 60 is three stars.
        /// </summary>
        Star UserStars { get; }
    }
}
