using System;
using Evrefen.IDeviceLib.Data;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
  /// <summary>Class with sms grups (ported from Evrefen.IPhoneLib.Data.iOS4.SMSMessageGroup)</summary>
  [Serializable]
  [Table(TableName = "msg_group")]
  class SMSMessageGroup : DataBase, ICloneable, ISMSMessageGroup, ISerialize
  {
    /// <summary>ID</summary>
    [MappingField(FieldName = "rowid", IsPrimaryKey = true)]
    public int? ID { get; private set; }

    /// <summary>Type. Function is unknow</summary>
    [MappingField]
    public int Type { get; private set; }

    /// <summary>Newest message id</summary>
    [MappingField(FieldName = "newest_message")]
    public int NewestMessage { get; private set; }

    /// <summary>Unreads messages</summary>
    [MappingField(FieldName = "unread_count")]
    public int UnreadMessages { get; private set; }

    /// <summary>Group Hash</summary>
    [MappingField]
    public int Hash { get; private set; }

    /// <summary>
    /// Instances are created only by the serializer through the static Deserialize methods.
    /// </summary>
    private SMSMessageGroup(IDataAccess manager) : base(manager) { }

    /// <summary>Method gets SMS group</summary>
    /// <param name="id">Group ID</param>
    /// <returns></returns>
    internal static SMSMessageGroup Deserialize(IDataAccess manager, int id)
    {
      // This looks up one group by its rowid through a single-object Deserialize call.
      return manager.Serializer.Deserialize<SMSMessageGroup>(new Filter("rowid", id));
    }

    /// <summary>Deserialize all groups</summary>
    /// <returns></returns>
    internal static SMSMessageGroup[] Deserialize(IDataAccess manager)
    {
      return manager.Serializer.DeserializeArray<SMSMessageGroup>();
    }

    /// <summary>Saving groups is not supported</summary>
    public override void Serialize()
    {
      // Groups are read-only here. Any attempt to save one throws.
      throw new NotSupportedException();
    }

    /// <summary>Clone this object</summary>
    /// <returns>New object which is a copy of this instance</returns>
    public object Clone()
    {
      // This is a shallow copy. CreateNewFromClone clears ID so the copy counts as a new row.
      return this.MemberwiseClone();
    }

    /// <summary>Clone this object as new object</summary>
    /// <returns>New object which is a copy of this instance as new</returns>
    internal SMSMessageGroup CreateNewFromClone()
    {
      // Clone
      var clone = (SMSMessageGroup)this.Clone();
      // Set internals
      clone.ID = null;
      //
      return clone;
    }
  }
}
