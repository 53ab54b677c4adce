/*
 * Reads the mail database's version from row 1 of the properties table, either as a whole mapped
 * object through the serializer or as a single byte through a direct SQL query. The record is
 * read-only here: writing it back is refused.
 */
using System;

using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	[Serializable]
	[Table(TableName="properties")]
	internal class MailMessageVersion : DataBase
	{
		[MappingField(FieldName="ROWID")]
		public uint? ID { get; private set; }
		public string Key { get; private set; }
		[MappingField(FieldName = "value")]
		public byte Version { get; private set; }
		
		private MailMessageVersion(Evrefen.Serialization.IDataAccess manager) : base(manager)
		{
		}
		
		internal static MailMessageVersion Deserialize(Evrefen.Serialization.IDataAccess manager)
		{
			return manager.Serializer.Deserialize<MailMessageVersion>(new Filter("ROWID", 1));
		}
		internal static byte GetMailMessageDatabaseVersion(Evrefen.Serialization.IDataAccess manager)
		{
			// Skips object mapping and reads only the value column of row 1, returning it as a
			// byte.
			return manager.Store.ExecuteScalarSQL<byte>("SELECT [Value] FROM properties WHERE [RowId] = 1");
		}
		
		public override void Serialize()
		{
			// Always throws, so a loaded version record can never be written back through the
			// common Serialize path.
			throw new NotSupportedException();
		}
	}
}
