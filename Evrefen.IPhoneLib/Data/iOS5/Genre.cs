using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;
using Evrefen.Common;

namespace Evrefen.IPhoneLib.Data.iOS5
{
  /// <summary>Music genre</summary>
  [Serializable]
  [Table(TableName = "genre")]
  internal class Genre : DataBase, ICloneable, IGenre, ISerialize
  {
    /// <summary>Genre unique identificator</summary>
    [MappingField(IsPrimaryKey = true, FieldName = "genre_id")]
    public long? ID { get; private set; }

    /// <summary>Genre name</summary>
    [MappingField(FieldName = "genre")]
    public string Name { get; set; }

    /// <summary>Genre grouping key</summary>
    [MappingField(FieldName = "grouping_key")]
    public byte[] GroupingKey { get; set; }

    /// <summary>Cloud status</summary>
    [MappingField(FieldName = "cloud_status")]
    public long CloudStatus { get; set; }

    /// <summary>Representative item id</summary>
    [MappingField(FieldName = "representative_item_pid")]
    public long RepresentativeItemId { get; set; }

    //construct a genre
    internal Genre(Serialization.IDataAccess manager) : base(manager) { }

    /// <summary>Method gets all genres</summary>
    /// <returns> </returns>
    internal static Genre[] Deserialize(Serialization.IDataAccess manager)
    {
      // Every row in the genre table is loaded, without a filter.
      return manager.Serializer.DeserializeArray<Genre>();
    }

    /// <summary>Method gets genre object with passed id</summary>
    /// <param name="genreID">Genre ID</param>
    /// <returns></returns>
    internal static Genre Deserialize(Serialization.IDataAccess manager, long genreID)
    {
      // This returns a single genre for the ID through the serializer's Deserialize call, which
      // takes only a filter.
      return manager.Serializer.Deserialize<Genre>(new Filter("genre_id", genreID));
    }

    /// <summary>Method gets all genres matching to passed name</summary>
    /// <param name="genreName"></param>
    /// <returns></returns>
    internal static Genre[] Deserialize(Serialization.IDataAccess manager, string genreName)
    {
      // Try deserialize with filter
      var genre = manager.Serializer.Deserialize<Genre>(new Filter("genre", genreName));
      // Check result
      if (genre != null) return new[] { genre };
      // Search for genres containing the name
      return manager.Serializer.DeserializeArray<Genre>(new Filter("genre", genreName, FilterType.PartOf));
    }

    /// <summary>Serialize this object</summary>
    public override void Serialize()
    {
      Manager.Serializer.Serialize(this);
    }

    /// <summary>Clone this object</summary>
    /// <returns>New object which is a copy of this instance</returns>
    public object Clone()
    {
      // This is a shallow copy, so the GroupingKey array is shared with the original.
      return this.MemberwiseClone();
    }

    /// <summary>Clone this object as new object</summary>
    /// <returns>New object which is a copy of this instance as new</returns>
    public Genre CreateNewFromClone()
    {
      // Clone
      var clone = (Genre)this.Clone();
      // Set internals
      clone.ID = null;
      // 
      return clone;
    }
  }
}
