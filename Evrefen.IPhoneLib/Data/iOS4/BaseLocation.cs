/*
 * Maps rows of the base_location table to objects that can only be read, through the manager's
 * serializer, which fills ID and Path from their mappings. Rows are fetched by id, all at once, or
 * by a partial path match, while DeserializeOnlyPath reads just the path column with a scalar
 * query. Serialize refuses to write, and CreateNewFromClone yields a copy with no ID.
 */
using System;
using System.Data.SQLite;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
  [Serializable]
  [TableAttribute(TableName = "base_location")]
  class BaseLocation : DataBase, ICloneable
  {
    #region Properties

    [MappingFieldAttribute(IsPrimaryKey = true)]
    public long? ID { get; private set; }

    
    [MappingFieldAttribute(FieldName = "path")]
    public string Path { get; set; }

    #endregion

    #region Constructor...

    private BaseLocation(IDataAccess manager)
        : base(manager)
    {
    }

    #endregion

    #region Deserialize...

    internal static BaseLocation Deserialize(IDataAccess manager, int id)
    {
      return manager.Serializer.Deserialize<BaseLocation>(new Filter("id", id));
    }

    internal static string DeserializeOnlyPath(IDataAccess manager, long id)
    {
      return manager.Store.ExecuteScalarSQL<string>("SELECT path FROM base_location WHERE id = @id", new Filter("id", id));
    }

    internal static BaseLocation[] Deserialize(IDataAccess manager)
    {
      return manager.Serializer.DeserializeArray<BaseLocation>();
    }

    internal static BaseLocation[] DeserializeByPartOfPath(IDataAccess manager, string partOfPath)
    {
      // PartOf matches Path against a fragment rather than the whole value, so one call may return
      // several rows or none.
      return manager.Serializer.DeserializeArray<BaseLocation>(new Filter("Path", partOfPath, FilterType.PartOf));
    }

    #endregion

    #region Overrides of DataBase

    public override void Serialize()
    {
      throw new NotSupportedException();
    }

    #endregion

    #region Implementation of ICloneable

    public object Clone()
    {
      return MemberwiseClone();
    }

    internal BaseLocation CreateNewFromClone()
    {
      var baseLocation = (BaseLocation)Clone();
      // Clearing the key leaves the copy with no row identity, while Path still refers to the same
      // string as the original.
      baseLocation.ID = null;
      return baseLocation;
    }

    #endregion
  }
}
