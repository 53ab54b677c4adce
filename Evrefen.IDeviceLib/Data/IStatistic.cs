/*
 * Rating statistic contract whose ID and user rating map to the fields named in MappingField
 * attributes.
 */
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data
{
    public interface IStatistic
    {
        #region "Properties"
        [MappingField(FieldName = "item_pid")]
        long? ID { get; }

        [MappingField(FieldName = "User_Rating")]
        byte UserRating { get; set; }

        Star UserStars { get; }
        #endregion
    }
}
