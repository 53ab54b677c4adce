/*
 * Maps ZNOTE rows onto Note objects and, after each row is read, links the note to its body
 * through the NotesCacheBase cache. Content is not a column here: the body is found by ContentId
 * once deserialization has run. Dates are stored as reals and shifted by 31 years on every read
 * and write.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS7
{
	[Serializable]
	[Table(TableName = "ZNOTE")]
	internal class Note : NotesCacheBase, INote
	{
		#region Fields
		private INoteContent _noteContent;
		private INoteAttachment[] _attachments;
		#endregion
		#region Properties
		[MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
		public uint Id { get; private set; }
		[MappingField]
		public uint Z_Ent { get; set; }
		[MappingField]
		public uint Z_Opt { get; set; }
		[MappingField(FieldName = "ZTITLE")]
		public string Title { get; set; }
		[MappingField(FieldName = "ZBODY")]
		private uint ContentId { get; set; }
		/// <summary>
		/// Reads as an empty string when no body was found for ContentId.
		/// </summary>
		public string Content { get { return _noteContent == null ? string.Empty : _noteContent.GetContent(this); } }
		[MappingField(FieldName = "ZCONTENTTYPE")]
		private uint ContentType { get; set; }
		/// <summary>
		/// Only a ContentType of 0 reads as true. Setting true writes 0 and setting false writes 1,
		/// so a stored 2 reads as false and becomes 1 if written back.
		/// </summary>
		public bool IsHtmlContent
		{
			get { return ContentType == 0; }
			set { ContentType = value ? (uint)0 : 1; }
		}
		[MappingField(FieldName = "ZSTORE")]
		public uint? AccountId { get; set; }
		public uint? Folder { get; set; }
		[MappingField(FieldName = "ZCONTENTTYPE")]
		public uint BodyType { get; set; }
		[MappingField(FieldName = "ZCREATIONDATE", CastToSQLType = "real")]
		private double? CreationDateInternal { get; set; }
		public DateTime? CreationDate
		{
			get { return CreationDateInternal?.FromUnixDateTime().AddYears(31); }
			// Undoes the getter's 31-year shift before converting to the stored real value.
			private set { CreationDateInternal = value?.AddYears(-31).ToUnixDateTime(); }
		}
		[MappingField(FieldName = "ZMODIFICATIONDATE", CastToSQLType = "real")]
		private double? ModificationDateInternal { get; set; }
		public DateTime? ModificationDate
		{
			get { return ModificationDateInternal?.FromUnixDateTime().AddYears(31); }
			set { ModificationDateInternal = value?.AddYears(-31).ToUnixDateTime(); }
		}
		[MappingField(FieldName = "ZAUTHOR")]
		public string Author { get; set; }
		/// <summary>
		/// Created lazily as an empty array on first read, so callers never receive null.
		/// </summary>
		public INoteAttachment[] Attachments { get { return _attachments ?? (_attachments = new INoteAttachment[0]); } }

		#endregion

		#region Init
        private Note(IDataAccess dataAccess)
			: base(dataAccess)
		{
		}

		#endregion
		#region Methods

		public static Note[] Deserialize(IDataAccess dataAccess)
		{
			return dataAccess.Serializer.DeserializeArray<Note>();
		}
		[PostDeserialization]
		private void OnPostDeserialize()
		{
			// The cache is built first because the next line reads NoteContents from it.
			InitOrUpdateCache(false);
			NoteContents.TryGetValue(ContentId, out _noteContent);
		}
		#endregion
	}
}
