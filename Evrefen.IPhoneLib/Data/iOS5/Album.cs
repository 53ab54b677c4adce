/*
 * Maps one row of the album table to an object whose properties are bound to columns through
 * MappingField attributes, and reads or writes rows through the serializer of the IDataAccess
 * passed in. Rows are loaded by primary key, all at once, or by a partial album name. Serialize
 * writes the current state back. Setting Name also resets SortName, and CreateNewFromClone gives a
 * copy whose key is cleared.
 */
using System;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using ID3Lib;

namespace Evrefen.IPhoneLib.Data.iOS5
{
    [Table(TableName = "album")]
    class Album : DataBase, ICloneable, IAlbum
    {
        #region IAlbum Members

        #region Fields

        /// <summary>
        /// Backing value for Name; once the setter has run it is never null.
        /// </summary>
        private string _name = null;

        #endregion

        #region Properties

        /// <summary>
        /// Primary key with a private setter; within this class only CreateNewFromClone writes it,
        /// setting it to null.
        /// </summary>
        [MappingField(IsPrimaryKey = true, FieldName = "album_pid")]
        public long? ID { get; private set; }

        [MappingField(FieldName = "album")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // A null name becomes empty, and SortName is overwritten with the same text, so a
                // distinct sort name must be set after Name. For example, Name = null leaves both
                // Name and SortName as an empty string.
                _name = value ?? string.Empty;

                SortName = _name;
            }
        }

        [MappingField(FieldName = "sort_album")]
        public string SortName { get; set; }

        [MappingField(FieldName = "album_artist_pid")]
        public long AlbumArtistID { get; set; }


        [MappingField(FieldName = "representative_item_pid")]
        public long RepresentativeItemId { get; set; }

        [MappingField(FieldName = "grouping_key")]
        public byte[] GroupingKey { get; set; }

        [MappingField(FieldName = "cloud_status")]
        public long CloudStatus { get; set; }

        [MappingField(FieldName = "artwork_cache_id")]
        public long ArtworkCacheId { get; set; }

        [MappingField(FieldName = "user_rating")]
        public int UserRating { get; set; }

        [MappingField(FieldName = "all_compilations")]
        public int AllCompilations { get; set; }

        [MappingField(FieldName = "feed_url")]
        public string FeedUrl { get; set; }

        [MappingField(FieldName = "season_number")]
        public int SeasonNumber { get; set; }

        #endregion

        #endregion

        #region Constructor

        internal Album(IDataAccess manager) : base(manager) { }

        /// <summary>
        /// Builds an album whose name comes from the tag's Album value; a null tag throws
        /// ArgumentNullException.
        /// </summary>
        internal Album(IDataAccess manager, IID3 id3Object) : this(manager)
        {
            SetArtist(id3Object);
        }

        #endregion

        #region Static Methods

        internal static Album[] Deserialize(IDataAccess manager)
        {
            // Loads every album row with no filter applied.
            return manager.Serializer.DeserializeArray<Album>();
        }

        internal static Album Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Album>(new Filter("album_pid", id));
        }

        internal static Album[] Deserialize(IDataAccess manager, string name, string artist)
        {
            // The name is matched with Contains on the album column. This table holds no artist
            // name (only album_artist_pid), so the artist does not narrow the lookup.
            return manager.Serializer.DeserializeArray<Album>(new Filter("album", name, FilterType.PartOf));
        }

        #endregion

        #region Methods

        public override void Serialize()
        {
            Manager.Serializer.Serialize<Album>(this);
        }

        internal void SetArtist(IID3 id3Object)
        {
            if(id3Object == null) throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
            Name = id3Object.Album ?? string.Empty;
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Shallow copy with ID cleared; string and byte array references such as GroupingKey are
        /// shared with the source.
        /// </summary>
        public Album CreateNewFromClone()
        {
            Album clone = (Album)Clone();
            clone.ID = null;
            return clone;
        }

        #endregion
    }
}
