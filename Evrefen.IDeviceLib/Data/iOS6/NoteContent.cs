/*
 * Maps a ZNOTEBODY row that holds a note's body text, which notes read through GetContent.
 */
using System;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Table(TableName = "ZNOTEBODY")]
    internal class NoteContent : DataBase, INoteContent
    {
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint Id { get; private set; }

        [MappingField]
        public uint Z_Ent { get; set; }

        [MappingField]
        public uint Z_Opt { get; set; }

        [MappingField(FieldName = "ZOWNER")]
        public uint NoteId { get; set; }

        /// <summary>
        /// Private, so the text can be reached only through GetContent.
        /// </summary>
        [MappingField(FieldName = "ZCONTENT")]
        private string Content { get; set; }

        internal NoteContent(Serialization.IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public static NoteContent[] Deserialize(Serialization.IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<NoteContent>();
        }

        public string GetContent(INote note)
        {
            // Returns the stored body whatever note is passed in; the argument is not used.
            return Content;
        }
    }
}
