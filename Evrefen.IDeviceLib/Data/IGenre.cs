using SerTools = Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Class Genre
    /// Database table name: genre.
    /// </summary>
    public interface IGenre
    {
        /// <summary>
        /// Gets the genre ID.
        /// </summary>
        /// <value>The genre ID.</value>
        [SerTools.MappingField(IsPrimaryKey=true)]
        long? ID { get; }

        /// <summary>
        /// Gets the genre name.
        /// </summary>
        /// <value>The genre name.</value>
        [SerTools.MappingField(FieldName="genre")]
        string Name { get; }
    }
}
