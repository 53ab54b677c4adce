/*
 * Maps rows of the item table, which tie a media item to its album, artists, composer, genre, sort
 * orders and storage location through id columns. Instances are read through the manager's
 * serializer, all at once or by item_pid, given directly or taken from a MediaData's ID, and are
 * written or deleted through the same serializer. The location kind is a lazily loaded object kept
 * in step with LocationKindId: it is fetched on first request and cached, and replacing it updates
 * the stored id.
 */
using System;
using System.Data.SQLite;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS5
{
  [Serializable]
  [TableAttribute(TableName = "item")]
  class MediaItem : DataBase, IMediaItem
  {
    /// <summary>
    /// Cache for GetLocationKind; null means not yet loaded, or cleared through
    /// SetLocationKind(null).
    /// </summary>
    private MediaFileKind _locationKind;

    #region Properties

    [MappingFieldAttribute(IsPrimaryKey = true, FieldName = "item_pid")]
    public long ID { get; set; }

    [MappingFieldAttribute(FieldName = "media_type")]
    public MediaType MediaType { get; set; }

    [MappingFieldAttribute(FieldName = "disc_number")]
    public int? DiscNumber { get; set; }

    /// <summary>
    /// A nullable byte, so track numbers above 255 can't be held.
    /// </summary>
    [MappingFieldAttribute(FieldName = "track_number")]
    public byte? TrackNumber { get; set; }

    
    [MappingFieldAttribute(FieldName = "genre_id")]
    public long GenreID { get; set; }

    
    [MappingFieldAttribute(FieldName = "category_id")]
    public long CategoryID { get; set; }

    [MappingFieldAttribute(FieldName = "album_pid")]
    public long AlbumID { get; set; }

    
    [MappingFieldAttribute(FieldName = "item_artist_pid")]
    public long ArtistID { get; set; }

    [MappingFieldAttribute(FieldName = "album_artist_pid")]
    public long AlbumArtistID { get; set; }

    [MappingFieldAttribute(FieldName = "composer_pid")]
    public long ComposerID { get; set; }

    [MappingFieldAttribute(FieldName = "title_order")]
    public long TitleOrder { get; set; }

    [MappingFieldAttribute(FieldName = "item_artist_order")]
    public long ArtistOrder { get; set; }

    [MappingFieldAttribute(FieldName = "album_order")]
    public long AlbumOrder { get; set; }

    [MappingFieldAttribute(FieldName = "genre_order")]
    public long GenreOrder { get; set; }

    [MappingFieldAttribute(FieldName = "composer_order")]
    public long ComposerOrder { get; set; }

    [MappingFieldAttribute(FieldName = "album_artist_order")]
    public long AlbumArtistOrder { get; set; }

    [MappingFieldAttribute(FieldName = "series_name_order")]
    public long SeriesNameOrder { get; set; }

    [MappingFieldAttribute(FieldName = "title_order_section")]
    public long TitleOrderSection { get; set; }

    [MappingFieldAttribute(FieldName = "item_artist_order_section")]
    public long ArtistOrderSection { get; set; }

    [MappingFieldAttribute(FieldName = "album_order_section")]
    public long AlbumOrderSection { get; set; }

    [MappingFieldAttribute(FieldName = "album_artist_order_section")]
    public long AlbumArtistOrderSection { get; set; }

    [MappingFieldAttribute(FieldName = "composer_order_section")]
    public long ComposerOrderSection { get; set; }

    [MappingFieldAttribute(FieldName = "genre_order_section")]
    public long GenreOrderSection { get; set; }

    [MappingFieldAttribute(FieldName = "series_name_order_section")]
    public long SeriesNameOrderSection { get; set; }

    [MappingFieldAttribute(FieldName = "location_kind_id")]
    public long LocationKindId { get; set; }

    
    [MappingFieldAttribute(FieldName = "episode_sort_id")]
    public long EpisodeSortId { get; set; }

    
    [MappingFieldAttribute(FieldName = "store_link_id")]
    public long? StoreLinkId { get; set; }

    [MappingFieldAttribute(FieldName = "category_id")]
    public long? CategoryId { get; set; }

    [MappingFieldAttribute(FieldName = "base_location_id")]
    public long? BaseLocationId { get; set; }

    #endregion

    #region Constructor...

    internal MediaItem(IDataAccess manager)
        : base(manager)
    {
    }

    /// <summary>
    /// Sets only the key; every other column keeps its default until assigned or deserialized.
    /// </summary>
    internal MediaItem(IDataAccess manager, long mediaDataId)
        : base(manager)
    {
      ID = mediaDataId;
    }

    #endregion

    #region Deserialize...

    internal static MediaItem[] Deserialize(IDataAccess manager)
    {
      return manager.Serializer.DeserializeArray<MediaItem>();
    }

    internal static MediaItem Deserialize(IDataAccess manager, long id)
    {
      return manager.Serializer.Deserialize<MediaItem>(new Filter("item_pid", id));
    }

    internal static MediaItem Deserialize(IDataAccess manager, MediaData mediaData)
    {
      if (mediaData == null)
        throw new ArgumentNullException("mediaData", "The argument 'mediaData' can not be null.");
      // mediaData.ID is used as the item_pid, so the item and its media data share one key.
      return manager.Serializer.Deserialize<MediaItem>(new Filter("item_pid", mediaData.ID));
    }

    #endregion

    public MediaFileKind GetLocationKind()
    {
      // The ?? with an assignment loads the kind once; if Deserialize returns null, the cache
      // stays null and the next call queries again.
      return _locationKind ?? (_locationKind = MediaFileKind.Deserialize(Manager, LocationKindId));
    }

    /// <summary>
    /// Replaces the cached kind and points LocationKindId at it.
    /// </summary>
    public void SetLocationKind(MediaFileKind mediaFileKind)
    {
      _locationKind = mediaFileKind;
      // A null kind, or one with no ID, still replaces the cache but leaves LocationKindId
      // unchanged, so the stored id and the cached object can differ until a kind with an ID is
      // set.
      if (mediaFileKind != null && mediaFileKind.ID != null)
        LocationKindId = mediaFileKind.ID.Value;
    }

    #region Overrides of DataBase

    public override void Serialize()
    {
      Manager.Serializer.Serialize(this);
    }

    #endregion

    #region Implementation of IDestroy

    public void Destroy()
    {
      Manager.Serializer.Destroy(this);
    }

    #endregion
  }
}
