/*
 * Maps one row of the album_artist table, a key and a name, and reads or writes it through the
 * serializer of the IDataAccess it was created with. A row is loaded only by its album_artist_pid,
 * and CreateNewFromClone gives a shallow copy with the key cleared.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using ID3Lib;

namespace Evrefen.IPhoneLib.Data.iOS5
{
    [Table(TableName = "album_artist")]
    class AlbumArtist : DataBase, ICloneable, IAlbumArtist
    {
        #region IAlbum Members

        #region Properties

        [MappingField(IsPrimaryKey = true, FieldName = "album_artist_pid")]
        public long? ID { get; private set; }

        [MappingField(FieldName = "album_artist")]
        public string Name { get; set; }

        #endregion

        #endregion

        #region Constructor

        internal AlbumArtist(IDataAccess manager) : base(manager) { }
   
        #endregion

        #region Static Methods

        internal static AlbumArtist Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<AlbumArtist>(new Filter("album_artist_pid", id));
        }

        #endregion
       
        #region Methods

        public override void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Clears only ID; Name is carried over from the source by MemberwiseClone.
        /// </summary>
        public AlbumArtist CreateNewFromClone()
        {
            AlbumArtist clone = (AlbumArtist)Clone();
            clone.ID = null;
            return clone;
        }

        #endregion
    }
}
