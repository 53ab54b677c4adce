/*
 * Maps a ZACCOUNT row to a notes account and, after deserialization, attaches the notes the shared
 * Notes cache holds under its Id.
 */
using System;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Table(TableName = "ZACCOUNT")]
    internal class NoteAccount : NotesCacheBase, INoteAccount
    {
        private INote[] _noteItems;

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint Id { get; private set; }

        [MappingField(FieldName = "ZDEFAULTSTORE")]
        public uint DefaultStoreId { get; set; }

        [MappingField(FieldName = "ZNAME")]
        public string Name { get; set; }

        [MappingField(FieldName = "ZACCOUNTIDENTIFIER")]
        public string Account { get; set; }

        public INote[] Items
        {
            // Null until OnPostDeserialize has run, and never null afterwards.
            get { return _noteItems; }
        }

        private NoteAccount(Serialization.IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public static NoteAccount[] Deserialize(Serialization.IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<NoteAccount>();
        }

        [PostDeserialization]
        private void OnPostDeserialize()
        {
            InitOrUpdateCache();
            // An account with no entry in Notes gets an empty array.
            if (!Notes.TryGetValue(Id, out _noteItems))
                _noteItems = new INote[0];
        }
    }
}
