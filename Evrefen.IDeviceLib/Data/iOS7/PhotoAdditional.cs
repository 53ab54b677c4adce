/*
 * Maps one row of the ZADDITIONALASSETATTRIBUTES table, which holds an asset's original size, file
 * name, path, duration and orientation. Instances are created with a data access object.
 * Deserialize loads a row by primary key, Serialize writes it through the Manager serializer of
 * the base class, and Destroy removes it. Photo reads its FileSize and Duration from this object
 * and destroys it before removing its own row. FilePathInfo builds a path from the original
 * directory and name on its first read and keeps it.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
{
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        private ushort _optimized;
        private FilePathInfo _filePathInfo;
        private ushort _dynamicRangeType;

        [MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumAssetId { get; set; }

        [MappingField(FieldName = "Z_OPT")]
        private UInt16 Optimized
        {
            // A stored 0 reads back as 1, so new rows are written with 1.
            get { return this._optimized == 0 ? (UInt16)1 : this._optimized; }
            set { this._optimized = value; }
        }

        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public Int32 OriginalHeight { get; set; }

        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public Int32 OriginalWidth { get; set; }


        /// <summary>
        /// Photo treats this value as Unix time, converting it with FromUnixDateTime on read and
        /// ToUnixDateTime on write.
        /// </summary>
        [MappingField(FieldName = "ZDURATION")]
        public Double Duration { get; set; }

        /// <summary>
        /// Photo.FileSize reads this value. A FilePathInfo that was already built keeps the size it
        /// had when it was first made.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public UInt64 FileSize { get; set; }

        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public String FileName { get; set; }

        [MappingField(FieldName = "ZORIGINALPATH")]
        public String Directory { get; set; }

        /// <summary>
        /// Same rule as Photo.FilePathInfo, with the original path and name; cached until the
        /// object is replaced, since these setters do not clear it.
        /// </summary>
        public FilePathInfo FilePathInfo
        {
            get
            {
                if (this._filePathInfo == null)
                {
                    // A null or blank directory gives the DCIM folder of Device. Otherwise a
                    // jailbroken device gets the absolute media root in front, while on other
                    // devices the null prefix adds nothing and the relative directory is used as
                    // it stands.
                    var path = this.Directory.IsNullOrTrimmedEmpty() ?
                        DeviceDirectories.GetDCIMDir(this.Device) :
                        (this.Device.IsJailbreak ? "/var/mobile/Media/" : null) + this.Directory;
                    this._filePathInfo = new FilePathInfo(path, this.FileName, this.FileSize, FileType.Multimedia);
                }
                return this._filePathInfo;
            }
        }

        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }

        [MappingField(FieldName = "ZASSET")]
        public uint PhotoId { get; set; }

        [MappingField(FieldName = "Z17_ASSET")]
        public uint AlbumNr { get; set; }

        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        [MappingField(FieldName = "ZHIGHDYNAMICRANGETYPE")]
        private UInt16 HighDynamicRangeType
        {
            // A stored 0 reads back as 1, so new rows are written with 1.
            get { return this._dynamicRangeType == 0 ? (UInt16)1 : this._dynamicRangeType; }
            set { this._dynamicRangeType = value; }
        }

        internal PhotoAdditional(IDataAccess dataAccess)
            : base(dataAccess)
        {}

        /// <summary>
        /// A null data access throws ArgumentNullException before any query runs. The id is matched
        /// against the z_pk column.
        /// </summary>
        public static PhotoAdditional Deserialize(IDataAccess dataAccess, UInt32 id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");
            return dataAccess.Serializer.Deserialize<PhotoAdditional>(new Filter("z_pk", id));
        }

        public void Serialize()
        {
            this.Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Only this row is removed; the Photo row that refers to it is not touched here.
        /// </summary>
        public void Destroy()
        {
            this.Manager.Serializer.Destroy(this);
        }
    }
}
