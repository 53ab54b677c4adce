using System;

namespace Evrefen.Serialization.Attributes
{
    /// <summary>
    /// Maps a field or property to a database column; this attribute supplies the data kept in
    /// Property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property,
        AllowMultiple = false,
        Inherited = false)]
    public class MappingFieldAttribute : Attribute
    {
        /// <summary>
        /// Field name of the database. if none assigned, the property name found
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// True for the field which is primary key
        /// </summary>
        public bool IsPrimaryKey { get; set; }


        /// <summary>
        /// Only deserialize the data. do not serialize (update)
        /// </summary>
        public bool OnlyDeserialize { get; set; }

        public bool AggregationObject { get; set; }

        /// <summary>
        /// Only one include tag and one exclude tag per member, while Property keeps arrays.
        /// </summary>
        public string IncludeTag { get; set; }

        public string ExcludeTag { get; set; }

        public bool IsIdentity { get; set; }

        public string CastToSQLType { get; set; }
    }
}
