/*
 * Maps album_artist rows to objects that can be read, built from a tag object and written back
 * through the manager's serializer. The Name setter keeps SortName in step with Name, so setting a
 * name, directly or through SetArtist, overwrites any sort name set earlier. Rows are read all at
 * once, by primary key, or by a partial name match, and CreateNewFromClone gives a copy without
 * its key.
 */
using System;
using System.Data.SQLite;
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS5
{
  [TableAttribute(TableName = "album_artist")]
  class AlbumArtist : DataBase, ICloneable, IAlbumArtist, ISerialize
  {
    private string _name;

    #region Properties

    [MappingFieldAttribute(IsPrimaryKey = true, FieldName = "album_artist_pid")]
    public long? ID { get; protected internal set; }

    [MappingFieldAttribute(FieldName = "album_artist")]
    public string Name
    {
      get { return _name; }
      // A null name is stored as an empty string, and SortName is assigned right after it, so a
      // SortName set before Name is lost.
      set
      {
        // ReSharper disable ConditionIsAlwaysTrueOrFalse
        if (value == null)
          value = string.Empty;
        // ReSharper restore ConditionIsAlwaysTrueOrFalse
        _name = value;
        SortName = value;
      }
    }

    [MappingFieldAttribute(FieldName = "sort_album_artist")]
    public string SortName { get; set; }

    [MappingFieldAttribute(FieldName = "representative_item_pid")]
    public long RepresentativeItemId { get; set; }

    
    [MappingFieldAttribute(FieldName = "grouping_key")]
    public byte[] GroupingKey { get; set; }

    
    [MappingFieldAttribute(FieldName = "cloud_status")]
    public long CloudStatus { get; set; }

    
    [MappingFieldAttribute(FieldName = "artwork_cache_id")]
    public long ArtworkCacheId { get; set; }

    #endregion

    #region Implementation of ICloneable

    /// <summary>
    ///   Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    ///   A new object that is a copy of this instance.
    /// </returns>
    public virtual object Clone()
    {
      return MemberwiseClone();
    }

    #endregion

    #region Constructor...

    internal AlbumArtist(IDataAccess manager)
        : base(manager)
    {
    }

    internal AlbumArtist(IDataAccess manager, IID3 id3Object)
        : this(manager)
    {
      SetArtist(id3Object);
    }

    #endregion

    #region Deserialize methods...

    internal static AlbumArtist[] Deserialize(IDataAccess manager)
    {
      return manager.Serializer.DeserializeArray<AlbumArtist>();
    }

    internal static AlbumArtist Deserialize(IDataAccess manager, long id)
    {
      return manager.Serializer.Deserialize<AlbumArtist>(new Filter("album_artist_pid", id));
    }

    internal static AlbumArtist[] Deserialize(IDataAccess manager, string artistName)
    {
      // PartOf matches a fragment of the name, so "Beat" can return several artists or none.
      return manager.Serializer.DeserializeArray<AlbumArtist>(new Filter("album_artist", artistName,
                                                                         FilterType.PartOf));
    }

    #endregion

    #region Overrides of DataBase

    public override void Serialize()
    {
      Manager.Serializer.Serialize(this);
    }

    #endregion

    #region Instance methods...

    public void SetArtist(IID3 id3Object)
    {
      if (id3Object == null)
        throw new ArgumentNullException("id3Object", "The parameter 'id3Object' cannot be null.");

      // A tag with no artist still sets Name to empty, which also clears SortName.
      Name = (id3Object.Artist ?? string.Empty);
    }

    #endregion

    #region Clone methods...

    /// <summary>
    ///   Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    ///   A new object that is a copy of this instance.
    /// </returns>
    public virtual AlbumArtist CreateNewFromClone()
    {
      AlbumArtist artistClone = (AlbumArtist)Clone();
      // MemberwiseClone shares the GroupingKey array with the original, so only the ID is reset
      // here, and changes to the key's bytes show in both objects.
      artistClone.ID = null;
      return artistClone;
    }

    #endregion
  }
}
