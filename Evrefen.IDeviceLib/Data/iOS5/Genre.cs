/*
 * Maps rows of the genre table to objects and back through the serializer held by the data-access
 * manager. The static Deserialize overloads read all genres, one genre by id, or the genres
 * matching a name. Serialize writes the current instance back, and CreateNewFromClone yields a
 * keyless copy that can be stored as a separate row.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS5
{
    [Serializable]
    [Table(TableName = "genre")]
    internal class Genre : DataBase, ICloneable, IGenre
    {
        #region Mapped Properties
        [MappingField(IsPrimaryKey = true , IsIdentity = true, FieldName="genre_id")]
        public long? ID { get; private set; }

        [MappingField(FieldName = "genre")]
        public string Name { get; set; }

        [MappingField(FieldName = "grouping_key")]
        public byte[] GroupingKey { get; set; }

        [MappingField(FieldName = "cloud_status")]
        public long CloudStatus { get; set; }

        [MappingField(FieldName = "representative_item_pid")]
        public long RepresentativeItemId { get; set; }
        #endregion

        #region Constructor
        internal Genre(IDataAccess manager)
            : base(manager)
        { }
        #endregion

        #region Data
        internal static Genre[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Genre>();
        }
        internal static Genre Deserialize(IDataAccess manager, long genreID)
        {
            return manager.Serializer.Deserialize<Genre>("genre_id".GetFilter(genreID));
        }
        /// <summary>
        /// A single-row lookup by name runs first. Only when it finds nothing does a second query
        /// with an explicit Equal filter run, so the caller gets either an array of one or whatever
        /// that array query returns.
        /// </summary>
        internal static Genre[] Deserialize(IDataAccess manager, string genreName)
        {
            Genre genre = manager.Serializer.Deserialize<Genre>("genre".GetFilter(genreName));
            if(genre != null)
                return new[] {genre};
            return manager.Serializer.DeserializeArray<Genre>("genre".GetFilter(genreName, FilterType.Equal));
        }
         public virtual void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }
        #endregion

        #region Special
         public object Clone()
         {
             return MemberwiseClone();
         }

         public Genre CreateNewFromClone()
         {
             // MemberwiseClone copies fields shallowly, so the GroupingKey array is shared with
             // the source object. Clearing ID leaves the copy without the source's identity key.
             var genre = (Genre) Clone();
             genre.ID = null;
             return genre;
         }
        #endregion
    }
}
