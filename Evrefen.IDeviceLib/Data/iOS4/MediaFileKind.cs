// Ported from the iOS 4 row of Evrefen.IPhoneLib.
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// Maps location_kind_map rows, which pair a MediaFileFormat id with its kind text.
    /// </summary>
    [Serializable]
    [Table( TableName = "location_kind_map" )]
    internal class MediaFileKind : DataBase, ICloneable
    {
        [MappingField( IsPrimaryKey = true )]
        public MediaFileFormat? ID { get; private set; }
        [MappingField]
        public string Kind { get; set; }

        internal MediaFileKind( IDataAccess manager )
            : base( manager )
        {
        }

        #region Static methods

        internal static MediaFileKind[] Deserialize( IDataAccess manager )
        {
            return manager.Serializer.DeserializeArray<MediaFileKind>();
        }

        internal static MediaFileKind Deserialize( IDataAccess manager, MediaFileFormat mediaFileType )
        {
            return manager.Serializer.Deserialize<MediaFileKind>( new Filter( "ID", mediaFileType ) );
        }

        /// <summary>
        /// Each part adds an includes filter joined with OR, so a row whose Kind contains any part
        /// matches; no parts gives no filters.
        /// </summary>
        internal static MediaFileKind[] DeserializeByPartOfPath( IDataAccess manager, params string[] partOfPath )
        {
            var filters = new Filter[partOfPath.Length];
            for( int index = 0; index < partOfPath.Length; index++)
	        {
                filters[index] = new Filter( "Kind", partOfPath[index], FilterType.PartOf, OperatorType.OR );
            }

            return manager.Serializer.DeserializeArray<MediaFileKind>( filters );
        }

        #endregion

        #region Methods & properties

        /// <summary>
        /// This type is read only; calling Serialize always throws.
        /// </summary>
        public override void Serialize()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region ICloneable

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// The copy shares Kind with the source and has a null ID.
        /// </summary>
        internal MediaFileKind CreateNewFromClone()
        {
            var newMediaFileKind = (MediaFileKind)Clone();
            newMediaFileKind.ID = null;

            return newMediaFileKind;
        }

        #endregion
    }
}
