using System;
using System.Collections.Generic;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;
using System.Linq;

namespace Evrefen.IDeviceLib.Data.iOS11_1
{
    /// <summary>
    /// Represents note account data structure.
    /// </summary>
    [Serializable]
    [Table(TableName = "ZICCLOUDSYNCINGOBJECT")]
    internal class NoteAccount : Notes11CacheBase, INoteAccount
    {
        private INote[] _noteItems;



        /// <summary>
        /// Gets the account id.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint Id { get; private set; }

        /// <summary>
        /// Gets the default store id.
        /// </summary>
        public uint DefaultStoreId => 0;

        /// <summary>
        /// Gets the name.
        /// </summary>
        [MappingField(FieldName = "ZNAME")]
        public string Name { get; set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        [MappingField(FieldName = "ZTITLE2")]
        public string Title { get; set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        [MappingField(FieldName = "ZIDENTIFIER")]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets the type of the folder.
        /// </summary>
        [MappingField(FieldName = "ZFOLDERTYPE")]
        public int? FolderType { get; set; }

        /// <summary>
        /// Gets the account name for sorting.
        /// </summary>
        [MappingField(FieldName = "ZACCOUNTNAMEFORACCOUNTLISTSORTING")]
        private string AccountNameForSorting { get; set; }



        /// <summary>
        /// Gets a value indicating if the account is a trash.
        /// </summary>
        public bool IsTrash => FolderType == 1;

        /// <summary>
        /// Gets all notes in this account.
        /// </summary>
        public INote[] Items => _noteItems;




        internal NoteAccount(IDataAccess access) :
            base(access)
        {
            _noteItems = new INote[0];
        }




        /// <summary>
        /// Accounts come in pairs that share a sorting name. One row holds ZNAME and the other
        /// holds ZTITLE2. For each named row, the first titled row with the same sorting name is
        /// kept and given the name. Because of the Id check, each titled row is added only once. A
        /// named row with no titled partner is dropped.
        /// </summary>
        internal static NoteAccount[] GetVisibleAll(IDataAccess access)
        {
            var ac = access.Serializer.DeserializeArray<NoteAccount>(new Filter("ZACCOUNTNAMEFORACCOUNTLISTSORTING", (object)null, FilterType.Not));

            var groups = new List<NoteAccount>();
            foreach (var noteAccount in ac.Where(a => !a.IsTrash && !string.IsNullOrEmpty(a.Name)))
            {
                if (groups.Any(a => a.Id == noteAccount.Id))
                    continue;

                var nac = ac.FirstOrDefault(a => !a.IsTrash && !string.IsNullOrEmpty(a.Title) && a.AccountNameForSorting == noteAccount.AccountNameForSorting);
                if (nac == null)
                    continue;

                nac.Name = noteAccount.Name;
                groups.Add(nac);
            }
            return groups.ToArray();
        }

        /// <summary>
        /// Matches any row whose identifier contains "Trash", so more than one row can be returned.
        /// </summary>
        internal static NoteAccount[] GetTrashes(IDataAccess access)
        {
            return access.Serializer.DeserializeArray<NoteAccount>(new Filter("ZIDENTIFIER", "Trash", FilterType.PartOf));
        }

        internal static NoteAccount[] GetAll(IDataAccess access)
        {
            return access.Serializer.DeserializeArray<NoteAccount>(
                new Filter("ZACCOUNTNAMEFORACCOUNTLISTSORTING", (object)null, FilterType.Not),
                new Filter("ZTITLE2", (object)null, FilterType.Not));
        }





        /// <summary>
        /// The cache is initialized before the note lookup. If an account has no notes, Items is
        /// set to an empty array, never null.
        /// </summary>
        [PostDeserialization]
        private new void OnPostDeserialize()
        {
            InitOrUpdateCache();

            if (!Notes.TryGetValue(Id, out _noteItems))
                _noteItems = new INote[0];
        }
    }
}
