/*
 * Maps one row of the additional asset attributes table: the original size, dimensions, file name,
 * orientation and creator bundle of an asset, linked to the asset by the ZASSET column. Rows are
 * loaded through a data access's serializer and are saved or deleted through the base class's
 * Manager. Photo reads FileSize from this object and destroys it before destroying itself.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10
{
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        #region Properties

        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumAssetId { get; set; }

        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public int OriginalHeight { get; set; }

        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public int OriginalWidth { get; set; }

        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public ulong FileSize { get; set; }

        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public string FileName { get; set; }

        /// <summary>
        /// Has no mapping attribute, so it is not one of the stored columns, yet FilePathInfo
        /// depends on it being set.
        /// </summary>
        public string Directory { get; set; }

        public FilePathInfo FilePathInfo
        {
            // Uses the same rule as Photo.FullPath: a non-blank Directory gets the media prefix
            // only on jailbroken devices, and a blank one falls back to the DCIM directory.
            get { return new FilePathInfo(!Directory.IsNullOrTrimmedEmpty() ? (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory : DeviceDirectories.GetDCIMDir(Device), FileName, FileSize, FileType.Photo); }
        }

        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }

        [MappingField(FieldName = "ZASSET")]
        public uint PhotoId { get; set; }

        [MappingField(FieldName = "Z25_ASSET")]
        public uint AlbumNr { get; set; }

        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }
        #endregion

        internal PhotoAdditional(IDataAccess dataAccess)
         : base(dataAccess)
        {
        }

        #region Serialization

        /// <summary>
        /// Loads the single row whose z_pk equals id.
        /// </summary>
        public static PhotoAdditional Deserialize(IDataAccess dataAccess, uint id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.Deserialize<PhotoAdditional>(new Helper.Filter("z_pk", id));
        }

        public static PhotoAdditional[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<PhotoAdditional>();
        }

        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
        #endregion
    }
}
