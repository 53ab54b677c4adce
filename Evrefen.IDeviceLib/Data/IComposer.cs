using SerTools = Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Class Composer
    /// Databasetable: composer
    /// </summary>
    public interface IComposer
    {
        /// <summary>
        /// Gets the composer PID.
        /// </summary>
        /// <value>The composer PID.</value>
        [SerTools.MappingField(IsPrimaryKey = true, IsIdentity=true, FieldName="pid")]
        long? ID { get; }

        /// <summary>
        /// Gets or sets the composer name.
        /// </summary>
        /// <value>The composer name.</value>
        [SerTools.MappingField]
        string Name { get; set; }
    }
}
