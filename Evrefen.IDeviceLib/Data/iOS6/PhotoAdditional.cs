/*
 * Maps a row of ZADDITIONALASSETATTRIBUTES, the extra data that a Photo loads through its
 * ZADDITIONALATTRIBUTES key: original dimensions, file size, duration, original path and
 * orientation. Photo reads FileSize and Duration from it and removes it in Photo.Destroy. As in
 * Photo, an unset Optimized or HighDynamicRangeType reads as 1, so new rows are written with 1.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using System;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        private ushort _optimized;
        private FilePathInfo _filePathInfo;
        private ushort _dynamicRangeType;

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumAssetId { get; set; }

        [MappingField(FieldName = "Z_OPT")]
        private ushort Optimized
        {
            get
            {
                if (_optimized == 0)
                    return 1;
                else
                    return _optimized;
            }
            set { _optimized = value; }
        }

        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public int OriginalHeight { get; set; }

        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public int OriginalWidth { get; set; }

        /// <summary>
        /// Stored as a raw number; Photo.Duration converts it to and from Unix time.
        /// </summary>
        [MappingField(FieldName = "ZDURATION")]
        public double Duration { get; set; }

        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public UInt64 FileSize { get; set; }

        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public string FileName { get; set; }

        [MappingField(FieldName = "ZORIGINALPATH")]
        public string Directory { get; set; }

        public FilePathInfo FilePathInfo
        {
            get
            {
                // Follows the same path rule as Photo.FilePathInfo, using the original path and
                // file name. Directory and FileName are plain properties here, so once this value
                // is built it is never rebuilt, even if they change.
                if (_filePathInfo == null)
                {
                    string path = Directory.IsNullOrTrimmedEmpty() ?
                        DeviceDirectories.GetDCIMDir(Device) :
                        ((Device.IsJailbreak ? @"/var/mobile/Media/" : null) + Directory);

                    _filePathInfo = new FilePathInfo(path, FileName, FileSize, FileType.Photo);
                }
                return _filePathInfo;
            }
        }

        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }

        [MappingField(FieldName = "ZASSET")]
        public uint PhotoId { get; set; }

        [MappingField(FieldName = "Z14_ASSET")]
        public uint AlbumNr { get; set; }

        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        [MappingField(FieldName = "ZHIGHDYNAMICRANGETYPE")]
        private ushort HighDynamicRangeType
        {
            get
            {
                // An unset value reads as 1.
                if (_dynamicRangeType == 0)
                    return 1;
                else
                    return _dynamicRangeType;
            }
            set { _dynamicRangeType = value; }
        }

        internal PhotoAdditional(IDataAccess dataAccess)
            :base(dataAccess)
        { }


        /// <summary>
        /// Gets PhotoAdditional from database
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public new static PhotoAdditional Deserialize(IDataAccess dataAccess, uint id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException("dataAccess");

            // Matches the row whose z_pk equals id; Photo.PostDeserialization passes its
            // AdditionalAttributePhotoNumber here.
            return dataAccess.Serializer.Deserialize<PhotoAdditional>(new Helper.Filter("z_pk", id));
        }

        /// <summary>
        /// Saves PhotoAdditional
        /// </summary>
        public new void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Removes PhotoAdditional from database
        /// </summary>
        public new void Destroy()
        {
            // Only this row is removed; the Photo that refers to it is deleted separately by
            // Photo.Destroy.
            Manager.Serializer.Destroy(this);
        }
    }
}
