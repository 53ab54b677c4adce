/*
 * Maps rows of the composer table onto Composer objects. It loads them in full, by id or by name
 * through the IDataAccess serializer, and writes one back with Serialize. The Name setter keeps
 * SortName in step, and the clone helpers produce a copy with its identity key cleared.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Serializable]
    [Table(TableName = "composer")]
    internal class Composer : DataBase, ICloneable, IComposer, ISerialize
    {
        #region Fields
        private string _name;
        #endregion
        #region Properties
        [MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "composer_pid")]
        public long? ID { get; private set; }
        [MappingField(FieldName = "composer")]
        public string Name
        {
            get { return _name; }
            // Null is stored as an empty string, and SortName is overwritten with the same value
            // on every set. Any SortName assigned before Name is therefore lost, so set SortName
            // afterwards to keep a distinct sort key.
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                _name = value;
                SortName = value;
            }
        }
        [MappingField(FieldName = "sort_composer")]
        public string SortName { get; set; }
        [MappingField(FieldName = "representative_item_pid")]
        public long RepresentativeItemId { get; set; }
        [MappingField(FieldName = "grouping_key")]
        public byte[] GroupingKey { get; set; }
        [MappingField(FieldName = "cloud_status")]
        public long CloudStatus { get; set; }
        #endregion
        #region Init
        internal Composer(IDataAccess manager): base(manager) {}
        #endregion
        #region Static Methods
        internal static Composer[] Deserialize(IDataAccess manager)
        {
            return manager.Serializer.DeserializeArray<Composer>();
        }
        internal static Composer Deserialize(IDataAccess manager, long id)
        {
            return manager.Serializer.Deserialize<Composer>(new Filter("composer_pid", id));
        }
        /// <summary>
        /// Uses a PartOf Filter on the composer column and returns an array, because several rows
        /// can come back.
        /// </summary>
        internal static Composer[] Deserialize(IDataAccess manager, string name)
        {
            return manager.Serializer.DeserializeArray<Composer>(new Filter("composer", name, FilterType.PartOf));
        }
        #endregion
        #region Methods
        public virtual void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }
        #endregion
        #region ICloneable Support
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the GroupingKey array with the original.
        /// ID is then set to null so the copy carries no row id.
        /// </summary>
        public Composer CreateNewFromClone()
        {
            Composer clone = (Composer)Clone();
            clone.ID = null;
            return clone;
        }
        #endregion
    }
}
