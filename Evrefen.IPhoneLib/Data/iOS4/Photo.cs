/*
 * Maps rows of the Photo table to objects through mapping attributes. Stored doubles are exposed
 * as DateTime values, and Width and Height are combined into a Size. Static Deserialize methods
 * check their arguments and then read either one row by primary key or the whole table. Serialize
 * writes the object back through the manager's serializer.
 */
using System;
using System.Drawing;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Evrefen.Util;

namespace Evrefen.IPhoneLib.Data.iOS4
{
    /// <summary>
    /// Database access class to the photo table
    /// </summary>
    [Serializable]
    [Evrefen.Serialization.Attributes.TableAttribute(TableName = "Photo")]
    internal class Photo : DataBase, IPhoto, ISerialize
    {
        /// <summary>
        /// PrimaryKey
        /// </summary>
        [MappingFieldAttribute(FieldName = "PrimaryKey", IsIdentity = true, IsPrimaryKey = true)]
        public long? Id { get; private set; }

        [MappingFieldAttribute]
        public PhotoMediaType Type { get; set; }

        [MappingFieldAttribute]
        public string Title { get; set; }

        /// <summary>
        /// Raw mapped column. The public CaptureTime converts it with the FromUnixDateTime and
        /// ToUnixDateTime helpers.
        /// </summary>
        [MappingFieldAttribute(FieldName = "CaptureTime")]
        private double CaptureTimeInternal { get; set; }

        public DateTime CaptureTime
        {
            get
            {
                return CaptureTimeInternal.FromUnixDateTime();
            }
            set
            {
                CaptureTimeInternal = value.ToUnixDateTime();
            }
        }

        [MappingFieldAttribute]
        public int Width { get; set; }

        [MappingFieldAttribute]
        public int Height { get; set; }

        /// <summary>
        /// Not mapped; built from Width and Height on each read. Setting it writes both mapped
        /// columns.
        /// </summary>
        public Size Size
        {
            get
            {
                return new Size(Width, Height);
            }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        [MappingFieldAttribute]
        public int UserRating { get; set; }

        [MappingFieldAttribute]
        public int Flagged { get; set; }

        [MappingFieldAttribute]
        public int ThumbnailIndex { get; set; }

        [MappingFieldAttribute]
        public PhotoMediaOrientation Orientation { get; set; }

        [MappingFieldAttribute]
        public string Directory { get; set; }

        [MappingFieldAttribute]
        public string FileName { get; set; }

        /// <summary>
        /// Raw mapped column behind Duration, converted to and from DateTime by the same helpers as
        /// CaptureTime.
        /// </summary>
        [MappingFieldAttribute(FieldName="Duration")]
        private double DurationInternal { get; set; }

        public DateTime Duration
        {
            get
            {
                return DurationInternal.FromUnixDateTime();
            }
            set
            {
                DurationInternal = value.ToUnixDateTime();
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        internal Photo(IDataAccess manager)
            : base(manager)
        {

        }

        /// <summary>
        /// Ids below 1 throw before any query runs; for example, id 0 raises
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static Photo Deserialize(IDataAccess manager, int id)
        {
            if (manager == null) throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

            if (id < 1) throw new ArgumentOutOfRangeException("id", "The argument 'id' must be between 1 and int.Max");

            // Looks the row up through the PrimaryKey column, the field that Id maps to.
            return manager.Serializer.Deserialize<Photo>(new Filter("PrimaryKey", id));
        }

        internal static Photo[] Deserialize(IDataAccess manager)
        {
            if (manager == null) throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

            // Reads the whole table with no filter and no exclude tag.
            return manager.Serializer.DeserializeArray<Photo>();
        }

        #region DbAction

        public override void Serialize()
        {
            // Passes no exclude tag or serialization mode, only the object itself.
            Manager.Serializer.Serialize<Photo>(this);
        }
        #endregion
    }
}
