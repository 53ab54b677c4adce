// The media row of the iOS 6 library database (item_extra): the iOS 5 row with its columns and
// behaviour, read as this type so that the iOS6 media file and statistic classes take it.
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
	// IncludeBaseTypes maps the private columns of the iOS 5 row as well.
	[Serializable]
	[Table(TableName = "item_extra", IncludeBaseTypes = true)]
	internal class MediaData : iOS5.MediaData
	{
		public MediaData(IDataAccess manager) : base(manager)
		{
		}

		internal static new MediaData Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<MediaData>(new Filter("item_pid", id));
		}

		internal static new MediaData[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<MediaData>();
		}

		// The iOS 5 lookups find the rows; each is read again by its ID as this type.
		internal static new MediaData[] Deserialize(IDataAccess manager, MediaSearchCriterias searchCriteria)
		{
			return Array.ConvertAll(iOS5.MediaData.Deserialize(manager, searchCriteria), data => Deserialize(manager, data.ID ?? 0));
		}

		internal static new MediaData Deserialize(IDataAccess dataAccess, IMediaFile mediaFile)
		{
			iOS5.MediaData data = iOS5.MediaData.Deserialize(dataAccess, mediaFile);
			return data == null ? null : Deserialize(dataAccess, data.ID ?? 0);
		}

		internal static new MediaData Deserialize(IDataAccess dataAccess, string fileName)
		{
			iOS5.MediaData data = iOS5.MediaData.Deserialize(dataAccess, fileName);
			return data == null ? null : Deserialize(dataAccess, data.ID ?? 0);
		}
	}
}
