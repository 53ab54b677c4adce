/*
 * Reads and writes rows of the location_kind table through the manager's serializer. Deserialize
 * loads one row by its key, Serialize writes the object back, and Clone makes a shallow copy.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS5
{
	/// <summary>
	/// Maps location_kind, the lookup of kinds referenced by MediaItem.LocationKindId (the same
	/// entity as Evrefen.IDeviceLib.Data.iOS5.MediaFileKind).
	/// </summary>
	[Serializable]
	[Table(TableName = "location_kind")]
	class MediaFileKind : DataBase, ICloneable
	{
		internal MediaFileKind(IDataAccess manager) : base(manager)
		{
		}

		internal static MediaFileKind Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<MediaFileKind>(new Filter("location_kind_id", id));
		}

		[MappingField(IsPrimaryKey = true, FieldName = "location_kind_id")]
		public long? ID { get; private set; }

		[MappingField]
		public string Kind { get; set; }

		public override void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}

		public object Clone()
		{
			// The copy keeps the same ID and Kind as the source.
			return MemberwiseClone();
		}
	}
}
