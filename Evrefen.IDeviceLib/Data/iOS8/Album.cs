/*
 * Maps media-library rows from the album, album_artist, item_artist, composer and genre tables
 * onto entity classes through Table and MappingField attributes. Each class reads rows with static
 * Deserialize overloads that pass Filter arrays to the manager's Serializer, and writes itself
 * back with Serialize. The name setters turn null into an empty string and copy the value into
 * SortName, so a sort name is kept only if it is set after Name. CreateNewFromClone-style methods
 * make shallow copies whose identity key is cleared. Where a constructor takes an IID3 object, it
 * fills the name from that tag.
 */
namespace Evrefen.IDeviceLib.Data.iOS8
{
    using ID3Lib;
    using Evrefen.IDeviceLib.Data;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Helper;
    using System;

    /// <summary>
    /// Album entity for the album table, keyed by album_pid, with links to an album artist and a
    /// representative item.
    /// </summary>
    [Table(TableName="album")]
    internal class Album : DataBase, ICloneable, IAlbum, ISerialize
    {
        private string _name;

        internal Album(IDataAccess manager) : base(manager)
        {
        }

        /// <summary>
        /// Runs the plain constructor first so the manager is set, then fills Name from the tag;
        /// throws ArgumentNullException through SetArtist when id3Object is null.
        /// </summary>
        internal Album(IDataAccess manager, IID3 id3Object) : this(manager)
        {
            this.SetArtist(id3Object);
        }

        public object Clone()
        {
            return base.MemberwiseClone();
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares reference fields such as the GroupingKey
        /// array with the original; only ID is reset to null, leaving the copy without the original
        /// row's key.
        /// </summary>
        public Album CreateNewFromClone()
        {
            Album album1 = (Album) this.Clone();
            album1.ID = null;
            return album1;
        }

        /// <summary>
        /// An empty filter array applies no condition, so every album row is returned.
        /// </summary>
        internal static Album[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Album>(new Filter[0]);
        }

        /// <summary>
        /// Matches on the primary key column and returns a single object rather than an array.
        /// </summary>
        internal static Album Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Album>(new Filter[] { new Filter("album_pid", id) });
        }

        internal static Album[] Deserialize(IDataAccess manager, string albumName)
        {
            // An equality match on the album column can hit several rows with the same name, hence
            // the array result.
            return manager.Serializer.DeserializeArray<Album>(new Filter[] { new Filter("album", albumName, FilterType.Equal) });
        }

        public virtual void Serialize()
        {
            base.Manager.Serializer.Serialize<Album>(this);
        }

        /// <summary>
        /// Despite its name, this takes the tag's Album value, not its Artist value; a null tag
        /// value becomes an empty name.
        /// </summary>
        internal void SetArtist(IID3 id3Object)
        {
            if (id3Object == null)
            {
                throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
            }
            this.Name = (id3Object.Album == null) ? string.Empty : id3Object.Album;
        }

        [MappingField(FieldName="cloud_status")]
        public long CloudStatus { get; set; }

        [MappingField(FieldName="grouping_key")]
        public byte[] GroupingKey { get; set; }

        /// <summary>
        /// Null for copies made by CreateNewFromClone; the private setter leaves that method as the
        /// only place in the class that changes it.
        /// </summary>
        [MappingField(IsPrimaryKey=true, IsIdentity=true, FieldName="album_pid")]
        public long? ID { get; private set; }

        [MappingField(FieldName="album")]
        public string Name
        {
            get
            {
                return this._name;
            }
            // Null is stored as an empty string, so Name never reads back null once it has been
            // assigned.
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                this._name = value;
                // Each assignment to Name overwrites SortName with the same text; assign SortName
                // afterwards to give it a different value.
                this.SortName = value;
            }
        }

        [MappingField(FieldName="all_compilations")]
        public int AllCompilations { get; set; }

        [MappingField(FieldName="album_artist_pid")]
        public long AlbumArtistID { get; set; }

        [MappingField(FieldName="feed_url")]
        public string FeedUrl { get; set; }

        [MappingField(FieldName="representative_item_pid")]
        public long RepresentativeItemId { get; set; }

        [MappingField(FieldName="season_number")]
        public int SeasonNumber { get; set; }

        [MappingField(FieldName="sort_album")]
        public string SortName { get; set; }

        [MappingField(FieldName="user_rating")]
        public int UserRating { get; set; }
    }

    /// <summary>
    /// AlbumArtist entity for the album_artist table, built the same way as Album but keyed by
    /// album_artist_pid.
    /// </summary>
    [Table(TableName="album_artist")]
    internal class AlbumArtist : DataBase, ICloneable, IAlbumArtist, ISerialize
    {
        private string _name;

        internal AlbumArtist(IDataAccess manager) : base(manager)
        {
        }

        /// <summary>
        /// Fills Name from the tag's Artist value; throws ArgumentNullException when id3Object is
        /// null.
        /// </summary>
        internal AlbumArtist(IDataAccess manager, IID3 id3Object) : this(manager)
        {
            this.SetArtist(id3Object);
        }

        public virtual object Clone()
        {
            return base.MemberwiseClone();
        }

        /// <summary>
        /// Virtual, unlike Album's version, so a subclass can change how copies are made; the base
        /// version shares reference fields and clears ID.
        /// </summary>
        public virtual AlbumArtist CreateNewFromClone()
        {
            AlbumArtist artist1 = (AlbumArtist) this.Clone();
            artist1.ID = null;
            return artist1;
        }

        internal static AlbumArtist[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<AlbumArtist>(new Filter[0]);
        }

        internal static AlbumArtist Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<AlbumArtist>(new Filter[] { new Filter("album_artist_pid", id) });
        }

        internal static AlbumArtist[] Deserialize(IDataAccess manager, string artistName)
        {
            return manager.Serializer.DeserializeArray<AlbumArtist>(new Filter[] { new Filter("album_artist", artistName, FilterType.Equal) });
        }

        public virtual void Serialize()
        {
            base.Manager.Serializer.Serialize<AlbumArtist>(this);
        }

        public void SetArtist(IID3 id3Object)
        {
            if (id3Object == null)
            {
                throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");
            }
            this.Name = (id3Object.Artist == null) ? string.Empty : id3Object.Artist;
        }

        [MappingField(FieldName="cloud_status")]
        public long CloudStatus { get; set; }

        [MappingField(FieldName="grouping_key")]
        public byte[] GroupingKey { get; set; }

        /// <summary>
        /// The setter is protected internal, so subclasses and code in this assembly can also
        /// assign the key, not only this class.
        /// </summary>
        [MappingField(IsPrimaryKey=true, IsIdentity=true, FieldName="album_artist_pid")]
        public long? ID { get; protected internal set; }

        [MappingField(FieldName="album_artist")]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                this._name = value;
                this.SortName = value;
            }
        }

        [MappingField(FieldName="representative_item_pid")]
        public long RepresentativeItemId { get; set; }

        [MappingField(FieldName="sort_album_artist")]
        public string SortName { get; set; }
    }

    /// <summary>
    /// Artist entity for the item_artist table, which also carries series names and their sort
    /// forms.
    /// </summary>
    [Table(TableName="item_artist")]
    internal class Artist : DataBase, IArtist, ISerialize
    {
        private string _name;

        /// <summary>
        /// Assigning Name here makes both Name and SortName start as empty strings instead of null.
        /// </summary>
        internal Artist(IDataAccess manager) : base(manager)
        {
            this.Name = string.Empty;
        }

        /// <summary>
        /// Runs the plain constructor, so Name is already empty before SetArtist replaces it with
        /// the tag's Artist value.
        /// </summary>
        internal Artist(IDataAccess manager, IID3 id3Object) : this(manager)
        {
            this.SetArtist(id3Object);
        }

        public virtual object Clone()
        {
            return base.MemberwiseClone();
        }

        /// <summary>
        /// Same shallow copy with a cleared ID as the other classes.
        /// </summary>
        public virtual Artist CreateNewArtistFromClone()
        {
            Artist artist1 = (Artist) this.Clone();
            artist1.ID = null;
            return artist1;
        }

        internal static Artist[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Artist>(new Filter[0]);
        }

        internal static Artist Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Artist>(new Filter[] { new Filter("item_artist_pid", id) });
        }

        internal static Artist[] Deserialize(IDataAccess manager, string name)
        {
            return manager.Serializer.DeserializeArray<Artist>(new Filter[] { new Filter("item_artist", name, FilterType.Equal) });
        }

        public virtual void Serialize()
        {
            base.Manager.Serializer.Serialize<Artist>(this);
        }

        /// <summary>
        /// Reads the tag's Artist value, turning null into an empty name.
        /// </summary>
        internal void SetArtist(IID3 id3Object)
        {
            this.Name = (id3Object.Artist == null) ? string.Empty : id3Object.Artist;
        }

        [MappingField(FieldName="cloud_status")]
        public long CloudStatus { get; set; }

        [MappingField(FieldName="grouping_key")]
        public byte[] GroupingKey { get; set; }

        [MappingField(IsPrimaryKey=true, IsIdentity=true, FieldName="item_artist_pid")]
        public long? ID { get; private set; }

        [MappingField(FieldName="item_artist")]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                this._name = value;
                this.SortName = value;
            }
        }

        [MappingField(FieldName="representative_item_pid")]
        public long RepresentativeItemId { get; set; }

        [MappingField(FieldName="series_name")]
        public string SeriesName { get; set; }

        [MappingField(FieldName="sort_item_artist")]
        public string SortName { get; set; }

        [MappingField(FieldName="sort_series_name")]
        public string SortSeriesName { get; set; }
    }

    /// <summary>
    /// Composer entity for the composer table; it has no ID3 constructor, so its name is set only
    /// through the Name property.
    /// </summary>
    [Serializable, Table(TableName="composer")]
    internal class Composer : DataBase, ICloneable, IComposer, ISerialize
    {
        private string _name;

        internal Composer(IDataAccess manager) : base(manager)
        {
        }

        public object Clone()
        {
            return base.MemberwiseClone();
        }

        public Composer CreateNewFromClone()
        {
            Composer composer1 = (Composer) this.Clone();
            composer1.ID = null;
            return composer1;
        }

        internal static Composer[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Composer>(new Filter[0]);
        }

        internal static Composer Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Composer>(new Filter[] { new Filter("composer_pid", id) });
        }

        internal static Composer[] Deserialize(IDataAccess manager, string name)
        {
            return manager.Serializer.DeserializeArray<Composer>(new Filter[] { new Filter("composer", name, FilterType.Equal) });
        }

        public virtual void Serialize()
        {
            base.Manager.Serializer.Serialize<Composer>(this);
        }

        [MappingField(FieldName="cloud_status")]
        public long CloudStatus { get; set; }

        [MappingField(FieldName="grouping_key")]
        public byte[] GroupingKey { get; set; }

        /// <summary>
        /// Null on copies from CreateNewFromClone; only this class can assign it.
        /// </summary>
        [MappingField(IsPrimaryKey=true, IsIdentity=true, FieldName="composer_pid")]
        public long? ID { get; private set; }

        [MappingField(FieldName="composer")]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                this._name = value;
                this.SortName = value;
            }
        }

        [MappingField(FieldName="representative_item_pid")]
        public long RepresentativeItemId { get; set; }

        [MappingField(FieldName="sort_composer")]
        public string SortName { get; set; }
    }

    /// <summary>
    /// Genre entity for the genre table, keyed by genre_id; unlike the other classes, it has no
    /// SortName and its Name setter keeps null as is.
    /// </summary>
    [Serializable, Table(TableName="genre")]
    internal class Genre : DataBase, ICloneable, IGenre, ISerialize
    {
        internal Genre(IDataAccess manager) : base(manager)
        {
        }

        public object Clone()
        {
            return base.MemberwiseClone();
        }

        public Genre CreateNewFromClone()
        {
            Genre genre1 = (Genre) this.Clone();
            genre1.ID = null;
            return genre1;
        }

        internal static Genre[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Genre>(new Filter[0]);
        }

        /// <summary>
        /// Looks up one genre by its genre_id key.
        /// </summary>
        internal static Genre Deserialize(IDataAccess manager, long genreID)
        {
            return manager.Serializer.Deserialize<Genre>(new Filter[] { new Filter("genre_id", genreID) });
        }

        /// <summary>
        /// First asks for a single row using a filter without an explicit FilterType; if that finds
        /// one, the result is wrapped in a one-element array. Only when it returns null does the
        /// method query again with an explicit equality filter and return every match.
        /// </summary>
        internal static Genre[] Deserialize(IDataAccess manager, string genreName)
        {
            Genre genre = manager.Serializer.Deserialize<Genre>(new Filter[] { new Filter("genre", genreName) });
            if (genre != null)
            {
                return new Genre[] { genre };
            }
            return manager.Serializer.DeserializeArray<Genre>(new Filter[] { new Filter("genre", genreName, FilterType.Equal) });
        }

        public virtual void Serialize()
        {
            base.Manager.Serializer.Serialize<Genre>(this);
        }

        [MappingField(FieldName="cloud_status")]
        public long CloudStatus { get; set; }

        [MappingField(FieldName="grouping_key")]
        public byte[] GroupingKey { get; set; }

        [MappingField(IsPrimaryKey=true, IsIdentity=true, FieldName="genre_id")]
        public long? ID { get; private set; }

        /// <summary>
        /// A plain auto-property: null is not replaced and no sort field is updated.
        /// </summary>
        [MappingField(FieldName="genre")]
        public string Name { get; set; }

        [MappingField(FieldName="representative_item_pid")]
        public long RepresentativeItemId { get; set; }
    }
}
