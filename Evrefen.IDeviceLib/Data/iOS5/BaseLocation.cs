/*
 * Maps the base_location table, which holds paths, to objects that are loaded and saved through
 * the manager's Serializer.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	[Serializable(), Table(TableName = "base_location")]
	internal class BaseLocation : DataBase, ISerialize, IBaseLocation
	{
		private string _path;

		[MappingField(FieldName = "base_location_id", IsPrimaryKey = true, IsIdentity = true)]
		public long? ID { get; private set; }
		[MappingField]
		public string Path {
			// Reads never return null: an unset or null path comes back as an empty string, while
			// the setter stores null as given.
			get => _path ?? string.Empty;
			set => _path = value;
		}

		internal BaseLocation(IDataAccess manager) : base(manager) { }

		internal static BaseLocation[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<BaseLocation>();
		}
		internal static BaseLocation Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<BaseLocation>(new Filter("base_location_id", id));
		}
		public static BaseLocation[] DeserializeByPartOfPath(IDataAccess manager, string partOfPath)
		{
			// Unlike the id lookup, this filter names "Path" as it is written on the property,
			// whose MappingField gives no FieldName.
			return manager.Serializer.DeserializeArray<BaseLocation>(new Filter("Path", partOfPath, FilterType.PartOf));
		}

		public virtual void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}
	}
}
