/*
 * Maps the Photo table to objects whose MappingField properties are read and written by the
 * manager's serializer. CaptureTime and Duration are persisted as doubles and exposed as DateTime,
 * and Size pairs Width and Height. Static Deserialize loads one photo by key or an array, and
 * Serialize writes back through the manager given to the constructor.
 */
using System;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;
namespace Evrefen.IPhoneLib.Data
{
	[Table(TableName = "Photo")]
	[Serializable()]
	public class Photo : DataBase
	{

		#region properties
		/// <summary>
		/// The data store assigns this value as identity under the column name PrimaryKey, and the
		/// private setter keeps callers from changing it.
		/// </summary>
		[MappingField(FieldName = "PrimaryKey", IsIdentity = true, IsPrimaryKey = true)]
		public Nullable<long> Id { get; private set; }

        [MappingField]
        public PhotoMediaType Type { get; set; }

        [MappingField]
		public string Title { get; set; }

		/// <summary>
		/// Raw double persisted under the column name CaptureTime; CaptureTime converts to and from
		/// it on every access.
		/// </summary>
		[MappingField(FieldName="CaptureTime")]
        double CaptureTimeInternal { get; set; }
        public DateTime CaptureTime
        {
            get { return CaptureTimeInternal.FromUnixDateTime(); }
            set { CaptureTimeInternal = value.ToUnixDateTime(); }
        }

		[MappingField]
		public int Width { get; set; }

		[MappingField]
		public int Height { get; set; }

        /// <summary>
        /// Not mapped; a computed view whose setter writes Width and Height.
        /// </summary>
        public System.Drawing.Size Size
        {
            get { return new System.Drawing.Size(Width, Height); }
            set { Width = value.Width; Height = value.Height; }
        }

		[MappingField]
		public int UserRating { get; set; }

		[MappingField]
		public int Flagged { get; set; }

		[MappingField]
		public int ThumbnailIndex { get; set; }

        [MappingField]
        public PhotoMediaOrientation Orientation { get; set; }

		[MappingField]
		public string Directory { get; set; }

		[MappingField]
		public string FileName { get; set; }

		/// <summary>
		/// Stored the same way as CaptureTime, under the column name Duration.
		/// </summary>
		[MappingField(FieldName="Duration")]
        double DurationInternal { get; set; }
        public DateTime Duration
        {
            get { return DurationInternal.FromUnixDateTime(); }
            set { DurationInternal = value.ToUnixDateTime(); }
        }
		#endregion

        #region constructors
        public Photo(IDataAccess manager)
            : base(manager)
        {
                    
        }
        #endregion
        
        #region interface-implementation
        public static Photo Deserialize(IDataAccess manager, int id)
        {
            if (manager == null)
                throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

            // Zero and negative ids throw before the serializer is queried.
            if ((id <= 0))
                throw new ArgumentOutOfRangeException("id", "The argument 'id' must be between 1 and int.Max");

            return manager.Serializer.Deserialize<Photo>(
				new Filter("PrimaryKey", id)
			);
        }

        /// <summary>
        /// Unlike the id overload, passes no filter to the serializer.
        /// </summary>
        public static Photo[] Deserialize(IDataAccess manager)
        {
            if (manager == null)
                throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");

            return manager.Serializer.DeserializeArray<Photo>();
        }

        public override void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }
        #endregion
    }
}
