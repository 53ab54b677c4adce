// The media row of the iOS 7 library database (item_extra): the same columns and behaviour as the
// iOS 8 row, read as this type so that the iOS7 media file and statistic classes take it.
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS7
{
	[Serializable]
	[Table(TableName = "item_extra")]
	internal class MediaData : iOS8.MediaData
	{
		public MediaData(IDataAccess manager) : base(manager)
		{
		}

		internal static new MediaData[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<MediaData>();
		}

		internal static new MediaData[] Deserialize(IDataAccess manager, MediaSearchCriterias searchCriteria)
		{
			return Deserialize<MediaData>(manager, searchCriteria);
		}
	}
}
