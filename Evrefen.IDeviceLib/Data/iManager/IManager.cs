/*
 * Maps rows of the "AppInfo" table to objects through attribute-driven serialization. The stored
 * version string is turned into a System.Version only on first read.
 */
using System;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iManager
{
    [Table(TableName = "AppInfo")]
    internal class IManager : DataBase, IIManager
    {
        [MappingField(FieldName = "id", IsIdentity = true, IsPrimaryKey = true)]
        public uint Id { get; set; }

        [MappingField]
        public string UniqueIdentifier { get; private set; }

        [MappingField(FieldName = "Version")]
        internal string AppVersionInternal { get; private set; }

        private Version _appVersion;
        public Version AppVersion
        {
            get
            {
                // Parsed on first access and cached afterwards; a null or malformed version string
                // makes System.Version's constructor throw here.
                return this._appVersion ?? (this._appVersion = new Version(this.AppVersionInternal));
            }
        }

        internal IManager(IDataAccess dataAccess) : base(dataAccess) { }

        public static IManager Deserialize(IDataAccess dataAccess) {
            // If several rows exist, only the last one is used; an empty table gives null.
            return dataAccess.Serializer.DeserializeList<IManager>().LastOrDefault();
        }
    }
}
