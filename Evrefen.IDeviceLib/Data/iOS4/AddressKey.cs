using System;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// Represents the an address key definition.
    /// </summary>
    [Serializable]
    [Table(TableName = "ABMultiValueEntryKey")]
    internal class AddressKey : DataBase
    {
        #region internal keys

        /// <summary>
        /// Represents the city field.
        /// </summary>
        internal const string CITY = "city";

        /// <summary>
        /// Represents the country field.
        /// </summary>
        internal const string COUNTRY = "country";

        /// <summary>
        /// Represents the country code field.
        /// </summary>
        internal const string COUNTRYCODE = "countrycode";

        /// <summary>
        /// Represents the street field.
        /// </summary>
        internal const string STREET = "street";

        /// <summary>
        /// Represents the postal code field.
        /// </summary>
        internal const string POSTALCODE = "zip";
        #endregion internal keys

        #region public properties

        /// <summary>
        /// Gets the id of the key.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [MappingField(FieldName = "ROWID", OnlyDeserialize = true)]
        public uint ID { get; private set; }

        /// <summary>
        /// Gets the name of the key.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [MappingField(FieldName = "value")]
        public string Name { get; private set; }

        #endregion public properties

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressKey" /> class.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        private AddressKey(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        #endregion constructors

        #region public methods

        /// <summary>
        /// Deserializes all.
        /// </summary>
        /// <param name="dataAccess">The data access.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">dataAccess</exception>
        internal static AddressKey[] DeserializeAll(IDataAccess dataAccess)
        {
            // Loads the whole ABMultiValueEntryKey table without a filter. The result is cached by
            // Address and used for both reading and creating address values.
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }
            
            // ID is read from ROWID and is never written back. Name holds the key text that the
            // lowercase constants above are compared against, for example "zip" for the postal
            // code.
            return dataAccess.Serializer.DeserializeArray<AddressKey>();
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return "ID:{0}; Name:{1}".FormatPlaceHolders(ID, Name);
        }

        #endregion public methods
    }
}
