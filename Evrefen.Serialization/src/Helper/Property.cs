using System;
using System.Reflection;

namespace Evrefen.Serialization.Helper
{
    /// <summary>
    /// Mapping data for one property, built from its MappingFieldAttribute.
    /// </summary>
    [Serializable]
    public sealed class Property
    {
        /// <summary>
        /// Name of the property in object
        /// </summary>
        public string Name { get; set; }


        /// <summary>
        /// Name of the fieldname for mapping in the database table
        /// </summary>
        public string DBFieldName { get; set; }


        /// <summary>
        /// The refection propertyinfo for setting and getting property value
        /// </summary>
        public PropertyInfo PropertyInfo { get; set; }

        /// <summary>
        /// True for the field which is primary key
        /// </summary>
        public bool IsPrimaryKey { get; set; }


        /// <summary>
        /// Only deserialize the data. do not serialize
        /// </summary>
        public bool OnlyDeserialize { get; set; }


        /// <summary>
        /// Aggregation properties are never sent as save parameters.
        /// </summary>
        public bool AggregationObject { get; set; }

        /// <summary>
        /// Tags that decide whether the property takes part in a tagged call.
        /// </summary>
        public string[] IncludeTags { get; set; }

        public string[] ExcludeTags { get; set; }

        public bool IsIdentity { get; set; }

        public string CastToSQLType { get; set; }
    }
}
