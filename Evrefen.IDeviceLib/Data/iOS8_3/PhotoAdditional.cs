/*
 * Maps a row of ZADDITIONALASSETATTRIBUTES, which holds an asset's original file size, name,
 * directory, dimensions, orientation and creating bundle id. The FilePathInfo is built and cached
 * from directory, name and size with the same path rule the asset uses. Rows are loaded by primary
 * key, saved with Serialize and removed with Destroy.
 */
namespace Evrefen.IDeviceLib.Data.iOS8_3
{
    using System;
    using Serialization;
    using Serialization.Attributes;
    using Serialization.Helper;

    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        private ushort _optimized;

        private FilePathInfo _filePathInfo;

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumAssetId { get; set; }

        [MappingField(FieldName = "Z_OPT")]
        private ushort Optimized
        {
            // The getter reads a stored 0 as 1, so an object whose field was never set still
            // yields a Z_OPT of 1, while any nonzero value passes through unchanged.
            get
            {
                return _optimized == 0 ? (ushort)1 : _optimized;
            }

            set
            {
                _optimized = value;
            }
        }

        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public int OriginalHeight { get; set; }

        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public int OriginalWidth { get; set; }

        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public ulong FileSize { get; set; }

        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public string FileName { get; set; }

        [MappingField(FieldName = "ZORIGINALPATH")]
        public string Directory { get; set; }

        public FilePathInfo FilePathInfo
        {
            get
            {
                // No setter clears this cache, so once it is built, later changes to Directory,
                // FileName or FileSize are not reflected in it.
                if (this._filePathInfo == null)
                {
                      // An empty or whitespace directory falls back to the DCIM directory.
                      // Otherwise the stored original path is used, prefixed with the media root
                      // only on a jailbroken device.
                      var path = Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory;
                      this._filePathInfo = new FilePathInfo(path, this.FileName, FileSize, FileType.iOSMedia);                      
                }

                return this._filePathInfo;
            }
        }

        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }

        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        [MappingField(FieldName = "ZASSET")]
        public uint PhotoId { get; set; }

        [MappingField(FieldName = "Z24_ASSET")]
        public uint AlbumNr { get; set; }

        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        internal PhotoAdditional(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        #region Deserialize
        public static PhotoAdditional Deserialize(IDataAccess dataAccess, uint id)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException(nameof(dataAccess));
            }

            return dataAccess.Serializer.Deserialize<PhotoAdditional>(new Filter("z_pk", id));
        }
        #endregion

        #region ISerialize
        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }
        #endregion

        #region IDestroy
        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
        #endregion
    }
}
