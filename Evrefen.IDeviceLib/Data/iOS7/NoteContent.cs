/*
 * Maps ZNOTEBODY rows onto NoteContent objects, each holding one note body keyed by ZOWNER. It
 * loads the whole table through the IDataAccess serializer.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;


namespace Evrefen.IDeviceLib.Data.iOS7
{
	[Serializable]
	[Table(TableName = "ZNOTEBODY")]
	internal class NoteContent : DataBase, INoteContent
	{
		#region Properties
		[MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
		public uint Id { get; private set; }
		[MappingField]
		public uint Z_Ent { get; set; }
		[MappingField]
		public uint Z_Opt { get; set; }
		[MappingField(FieldName = "ZOWNER")]
		public uint NoteId { get; set; }
		/// <summary>
		/// Private, so the body text is reached only through GetContent.
		/// </summary>
		[MappingField(FieldName = "ZCONTENT")]
		private string Content { get; set; }
		#endregion

		#region Init
        internal NoteContent(IDataAccess dataAccess)
			: base(dataAccess)
		{
		}

		#endregion
		#region Methods

		public static NoteContent[] Deserialize(IDataAccess dataAccess)
		{
			return dataAccess.Serializer.DeserializeArray<NoteContent>();
		}

		/// <summary>
		/// Returns the stored ZCONTENT text; the note argument is not consulted.
		/// </summary>
		public String GetContent(INote note)
		{
			return Content;
		}

		#endregion
	}
}
