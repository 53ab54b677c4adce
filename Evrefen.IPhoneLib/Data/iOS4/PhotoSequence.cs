/*
 * Reads every row of SQLite's sqlite_sequence table, each pairing a table name with its sequence
 * counter (mapped to Count). It can write a changed counter back through the owning manager.
 */
using System;
using System.Xml.Serialization;

using Evrefen.Serialization.Attributes;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	[Serializable]
	[Table(TableName = "sqlite_sequence")]
	internal class PhotoSequence : DataBase, IPhotoSequence
	{
		[MappingField(IsPrimaryKey = true)]
		public string Name { get; private set;}
		[MappingField(FieldName = "Seq")]
		public int Count { get; set;}
		
		private PhotoSequence(Evrefen.Serialization.IDataAccess manager) : base(manager)
		{
		}
		
		internal static PhotoSequence[] Deserialize(Evrefen.Serialization.IDataAccess manager)
		{
			// The null check comes first so a missing manager fails with a named argument instead
			// of failing on manager.Serializer.
			if (manager == null)
			{
				throw new ArgumentNullException ("manager", "The argument 'manager can not be null.");
			}
			return manager.Serializer.DeserializeArray<PhotoSequence>();
		}
		public override void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}
	}
}
