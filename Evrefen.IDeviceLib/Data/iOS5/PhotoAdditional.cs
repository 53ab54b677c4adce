/*
 * Maps one row of the ZADDITIONALASSETATTRIBUTES table in the device photo database onto an object
 * through field mapping attributes. From the stored directory and file name it builds the photo's
 * path on the device. Deserialize loads one row by its Z_PK key, and Serialize and Destroy write
 * or delete that row through Manager.Serializer. Two mapped private properties report 1 whenever
 * their backing field is 0.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS5
{
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        /// <summary>
        /// A value of 0 means unset; the Optimized property reports it as 1.
        /// </summary>
        private ushort _optimized;
        private FilePathInfo _filePathInfo;
        private ushort _dynamicRangeType;


        [MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumAssetId { get; set; }

        /// <summary>
        /// If a photo was optimized and a full version is available. Defaults to '1'.
        /// </summary>
        [MappingField(FieldName = "Z_OPT")]
        private ushort Optimized 
        {
            get
            {
                // Because a stored 0 is read back as 1, a record that was never given a value is
                // written with 1.
                if (_optimized == 0)
                {
                    return 1;
                }

                return _optimized;
            }
            set { _optimized = value; }
        }

        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public int OriginalHeight { get; set; }

        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public int OriginalWidth { get; set; }

        [MappingField(FieldName = "ZDURATION")]
        public double Duration { get; set; }

        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public ulong FileSize { get; set; }

        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public string FileName { get; set; }

        [MappingField(FieldName = "ZORIGINALPATH")]
        public string Directory { get; set; }
        
        /// <summary>
        /// The on device FilePath info object
        /// </summary>
        public FilePathInfo FilePathInfo
        {
            get
            {
                // The path info is built on first read and cached. Later changes to Directory,
                // FileName or FileSize do not rebuild it.
                if (_filePathInfo == null)
                {
                    // An empty Directory falls back to the device DCIM folder. Otherwise, on a
                    // jailbroken device the stored Directory gets the "/var/mobile/Media/" prefix,
                    // so "DCIM/100APPLE" becomes "/var/mobile/Media/DCIM/100APPLE"; on other
                    // devices it is used as stored.
                    var dir = Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : string.Empty) + Directory;
                        
                        _filePathInfo = new FilePathInfo(dir, FileName, FileSize, FileType.Photo);
                }

                return _filePathInfo;
            }
        }

        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }

        [MappingField(FieldName = "ZASSET")]
        public uint PhotoId { get; set; }

        [MappingField(FieldName = "Z11_ASSET")]
        public uint AlbumNr { get; set; }

        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        /// <summary>
        /// HDR type, defaults to '1'
        /// </summary>
        [MappingField(FieldName = "ZHIGHDYNAMICRANGETYPE")]
        private ushort HighDynamicRangeType
        {
            get
            {
                // As with Optimized, an unset 0 is reported and saved as 1.
                if (_dynamicRangeType == 0)
                {
                    return 1;
                }

                return _dynamicRangeType;
            }
            set { _dynamicRangeType = value; }
        }

        /// <summary>
        /// Internal Ctor
        /// </summary>
        /// <param name="dataAccess"></param>
        internal PhotoAdditional(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        public static PhotoAdditional Deserialize(IDataAccess dataAccess, uint id)
        {
            if (dataAccess == null)
            {
                throw new System.ArgumentNullException("dataAccess");
            }

            // The filter matches the primary key column z_pk, and the result is a single object
            // rather than an array.
            return dataAccess.Serializer.Deserialize<PhotoAdditional>
                (new Helper.Filter("z_pk", id));
        }

        public void Serialize()
        {
            Manager.Serializer.Serialize<PhotoAdditional>(this);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy<PhotoAdditional>(this);
        }
    }
}
