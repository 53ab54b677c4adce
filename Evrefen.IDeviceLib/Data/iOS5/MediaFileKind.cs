/*
 * Maps the location_kind table, whose rows pair an id with a Kind string, and loads kinds all at
 * once, by id, or by partial matches on Kind.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	[Serializable]
	[Table(TableName = "location_kind")]
	class MediaFileKind : DataBase, IMediaFileKind, ICloneable
	{
		internal MediaFileKind(IDataAccess manager): base(manager)
		{
		}

		#region Serialization

		internal static MediaFileKind[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<MediaFileKind>();
		}

		internal static MediaFileKind Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<MediaFileKind>(new Filter("location_kind_id", id));
		}

		internal static MediaFileKind[] DeserializeByPartOfPath(IDataAccess manager, params string[] partOfPath)
		{
			// One PartOf filter is built per fragment and they are combined with OR, so ("Music",
			// "Tone") returns every kind whose Kind contains either string.
			var filters = new Filter[partOfPath.Length];

			for(var i = 0; i < partOfPath.Length; i++)
			{
				filters[i] = new Filter("Kind", partOfPath[i], FilterType.PartOf, OperatorType.OR);
			}
			
			return manager.Serializer.DeserializeArray<MediaFileKind>(filters);
		}

		#endregion

		#region IMediaFileKind Members

		[MappingField(IsPrimaryKey = true, FieldName = "location_kind_id")]
		public long? ID { get; private set; }

		[MappingField]
		public string Kind { get; set; }

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return MemberwiseClone();
		}

		public MediaFileKind CreateNewFromClone()
		{
			// The shallow copy keeps Kind but drops the id, so it no longer refers to the source
			// row.
			var item = (MediaFileKind)Clone();

			item.ID = null;

			return item;
		}

		#endregion
	}
}
