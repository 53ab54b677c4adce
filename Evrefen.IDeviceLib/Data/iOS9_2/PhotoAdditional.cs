/*
 * Maps one row of the ZADDITIONALASSETATTRIBUTES table to an object holding an asset's original
 * height, width, file size, file name, directory, creator bundle id and orientation. The static
 * Deserialize methods load one row by primary key, or every row, through the supplied data
 * access's serializer. Serialize and Destroy write or delete this instance through the base
 * class's Manager. FilePathInfo combines the stored fields with device information to locate the
 * media file.
 */
using ExtensionMethods=System.ExtensionMethods;

namespace Evrefen.IDeviceLib.Data.iOS9_2
{
    #region Usings
    using System;
    using Serialization;
    using Serialization.Attributes;
    using Serialization.Helper;
    #endregion

    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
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

        [MappingField(FieldName = "ZORIGINALPATH")]
        public string Directory { get; set; }

        /// <summary>
        /// Builds a new path object on every read. A blank Directory falls back to the device's
        /// DCIM directory. Otherwise the jailbreak prefix is prepended, and on a non-jailbroken
        /// device the null prefix concatenates to nothing. For example, a Directory of "A/B"
        /// becomes "/var/mobile/Media/A/B" only when IsJailbreak is true, and stays "A/B"
        /// otherwise.
        /// </summary>
        public FilePathInfo FilePathInfo { get { return new FilePathInfo((this.Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(this.Device) : (this.Device.IsJailbreak ? "/var/mobile/Media/" : null) + this.Directory), this.FileName, this.FileSize, FileType.Media); } }



        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }



        [MappingField(FieldName = "ZASSET")]
        public uint PhotoId { get; set; }

        [MappingField(FieldName = "Z22_ASSET")]
        public uint AlbumNr { get; set; }



        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }



        internal PhotoAdditional(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        public static PhotoAdditional Deserialize(IDataAccess dataAccess, uint id)
        {
            // Checked first, so a missing data access fails with an argument error instead of
            // failing on the Serializer access.
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // Selects the row whose z_pk column equals id. What comes back when no row matches is
            // up to the serializer.
            return dataAccess.Serializer.Deserialize<PhotoAdditional>(new Filter("z_pk", id));
        }

        public static PhotoAdditional[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // Applies no filter, so every row of the table is loaded.
            return dataAccess.Serializer.DeserializeArray<PhotoAdditional>();
        }

        public void Serialize()
        {
            this.Manager.Serializer.Serialize(this);
        }

        public void Destroy()
        {
            this.Manager.Serializer.Destroy(this);
        }
    }
}
