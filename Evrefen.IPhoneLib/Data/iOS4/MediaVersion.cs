/*
 * Loads row 1 of the media database's version_info table into a read-only object. It exposes the
 * major, minor, compatibility, update-level and platform numbers. It also offers a firmware-4 test
 * that compares the minor number against a fixed threshold.
 */
using System;

using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	[Serializable]
	[Table(TableName="version_info")]
	internal class MediaVersion : DataBase
	{
		[MappingField(IsPrimaryKey=true, IsIdentity=true)]
		public uint? Id { get; private set; }
		[MappingField]
		public int Major { get; set; }
		[MappingField]
		public int Minor { get; set; }
		[MappingField]
		public int Compatibility { get; set; }
		[MappingField(FieldName = "Update_Level")]
		public int UpdateLevel { get; set; }
		[MappingField(FieldName = "Device_Update_Level")]
        public int DeviceUpdateLevel { get; set; }
        [MappingField]
        public int Platform { get; set; }
        
		
		/// <summary>
		/// Is media version for selected device for firmware 4 or higher version of firmware.
		/// </summary>
		public bool IsFirmware4 { get{ return this.Minor > 46; } }
		
		private MediaVersion(Evrefen.Serialization.IDataAccess manager) : base(manager)
		{
		}
		
		/// <summary>
		/// The filter picks the row whose id is 1, so only that row is read.
		/// </summary>
		internal static MediaVersion Deserialize(Evrefen.Serialization.IDataAccess manager)
		{
			return manager.Serializer.Deserialize<MediaVersion>(new Filter("id", 1));
		}
		
		/// <summary>
		/// Applies the same test as IsFirmware4, but to the value passed in rather than to this
		/// object's Minor. For example, 47 gives true and 46 gives false.
		/// </summary>
		public bool IsMediaVersionOnFirmware4Device(int minor)
		{
			return minor > 46;
		}
		
		public override void Serialize()
		{
			// Always throws, so version rows are never written back from this class.
			throw new NotSupportedException();
		}
	}
}
