/*
 * Maps one row of the album table to an object whose properties are bound to columns through
 * MappingField attributes, and reads and writes it through the serializer of the IDataAccess
 * manager passed at construction. The static Deserialize overloads load every row, one row by
 * album_pid, or the rows whose album column equals a given name, and Serialize writes the current
 * state back. An album can be started from ID3 tag data, and CreateNewFromClone copies an existing
 * album without its key.
 */
using System;
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS5
{
  [Table(TableName = "album")]
  internal class Album : DataBase, ICloneable, Data.IAlbum, ISerialize
  {
    private string _name;

    [MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "album_pid")]
    public long? ID { get; private set; }

    [MappingField(FieldName = "album")]
    public string Name
    {
      get { return this._name; }
      // A null value becomes an empty string, and every assignment also overwrites SortName, so a
      // sort name that differs from the name must be set after Name.
      set {
        if (value == null)
          value = string.Empty;
        this._name = value;
        this.SortName = value;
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

    internal Album(IDataAccess manager) : base(manager) { }

    internal Album(IDataAccess manager, IID3 id3Object) 
      : this(manager)
    {
      this.SetArtist(id3Object);
    }

    internal static Album[] Deserialize(IDataAccess manager)
    {
      return manager.Serializer.DeserializeArray<Album>(new Filter[] { });
    }

    /// <summary>
    /// Hides the base Deserialize and returns the single row whose album_pid equals id.
    /// </summary>
    internal new static Album Deserialize(IDataAccess manager, long id)
    {
      return manager.Serializer.Deserialize<Album>(new Filter[] { new Filter("album_pid", id) });
    }

    /// <summary>
    /// The filter matches albums whose name is equal to albumName.
    /// </summary>
    internal new static Album[] Deserialize(IDataAccess manager, string albumName)
    {
      return manager.Serializer.DeserializeArray<Album>(new Filter[] { new Filter("album", albumName, FilterType.Equal) });
    }

    public virtual void Serialize()
    {
      Manager.Serializer.Serialize(this);
    }

    internal void SetArtist(IID3 id3Object)
    {
      // The check throws before Name is touched, so a null argument leaves the album unchanged; a
      // missing Album tag gives an empty name, which then also becomes the sort name.
      if (id3Object == null)
        throw new ArgumentNullException("id3Object", @"The parameter 'id3Object' cannot be null.");
      this.Name = (id3Object.Album == null ? string.Empty : id3Object.Album);
    }

    public object Clone()
    {
      return this.MemberwiseClone();
    }

    public Album CreateNewFromClone()
    {
      // MemberwiseClone is shallow, so the copy shares the same GroupingKey array and manager;
      // only ID is cleared, which leaves the copy without a primary key.
      var albumMusic = (Album)this.Clone();
      albumMusic.ID = null;
      return albumMusic;
    }
  }
}
