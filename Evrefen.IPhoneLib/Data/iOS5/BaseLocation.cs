/*
 * Maps the base_location table to objects keyed by the identity column base_location_id. It
 * supports lookup by key or by a path fragment, and writes objects back through the serializer.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS5
{
	[Serializable]
	[Table(TableName = "base_location")]
    internal class BaseLocation : DataBase
	{
		#region IBaseLocation Members

		[MappingField(FieldName = "base_location_id", IsPrimaryKey = true, IsIdentity = true)]
		public long? ID
		{
			get;
			private set;
		}

        private String _path;
		[MappingField]
        public String Path
        {
			// Reads never return null: an unset path reads as an empty string. The setter rejects
			// null, empty or whitespace-only values with ArgumentNullException.
			get { return this._path ?? String.Empty; }
			set
			{
				if (value.IsNullOrTrimmedEmpty())
					throw new ArgumentNullException("value", "The path can not be null or empty.");

				this._path = value;
			}
        }
		#endregion

		internal BaseLocation(IDataAccess manager) : base(manager)
		{
		}

		internal static BaseLocation Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<BaseLocation>(new Filter("base_location_id", id));
		}

		public static BaseLocation[] DeserializeByPartOfPath(IDataAccess manager, String partOfPath)
		{
			return manager.Serializer.DeserializeArray<BaseLocation>(new Filter("Path", partOfPath, FilterType.PartOf));
		}

        public override void Serialize()
        {
			this.Manager.Serializer.Serialize(this);
        }
	}
}
