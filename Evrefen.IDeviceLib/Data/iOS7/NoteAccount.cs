/*
 * Maps ZACCOUNT rows onto NoteAccount objects. After each row is read, it attaches the notes
 * stored under the account's DefaultStoreId, taken from the shared NotesCacheBase cache.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
{
	[Serializable]
	[Table(TableName = "ZACCOUNT")]
	internal class NoteAccount : NotesCacheBase, INoteAccount
	{
		#region Fields
		private INote[] _noteItems;
		#endregion
		#region Properties
		[MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
		public uint Id { get; private set; }
		[MappingField(FieldName = "ZDEFAULTSTORE")]
		public uint DefaultStoreId { get; set; }
		[MappingField(FieldName = "ZNAME")]
		public string Name { get; set; }
		[MappingField(FieldName = "ZACCOUNTIDENTIFIER")]
		public string Account { get; set; }
		/// <summary>
		/// Null until OnPostDeserialize has run, and never null afterwards.
		/// </summary>
		public INote[] Items { get { return _noteItems; } }
		#endregion
		#region Init
        private NoteAccount(IDataAccess dataAccess)
			: base(dataAccess)
		{
		}

		#endregion
		#region Methods

		public static NoteAccount[] Deserialize(IDataAccess dataAccess)
		{
			// Loads only the rows that match a Filter on ZDIDCHOOSETOMIGRATE with a null value.
			return dataAccess.Serializer.DeserializeArray<NoteAccount>(new Filter("ZDIDCHOOSETOMIGRATE", null));
		}

		[PostDeserialization]
		private void OnPostDeserialize()
		{
			// Builds the cache first, then falls back to an empty array when no notes are keyed by
			// DefaultStoreId.
			InitOrUpdateCache(false);
			if (!Notes.TryGetValue(DefaultStoreId, out _noteItems))
			{
				_noteItems = new INote[0];
			}
		}
		#endregion
	}
}
