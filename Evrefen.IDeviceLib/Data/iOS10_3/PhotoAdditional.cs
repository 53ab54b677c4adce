using System;

using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Helper = Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10_3
{
    /// <summary>
    /// Photo additional data
    /// </summary>
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        /// <summary>
        /// Gets the photo additional table id.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public UInt32? Id { get; private set; }

        /// <summary>
        /// Gets the additional photo id.
        /// </summary>
        [MappingField(FieldName = "Z_ENT")]
        public UInt32 AlbumAssetId { get; set; }

        /// <summary>
        /// Gets the original pixel height.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public Int32 OriginalHeight { get; set; }

        /// <summary>
        /// Gets the original pixel width.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public Int32 OriginalWidth { get; set; }

        /// <summary>
        /// Gets the original file-size.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public UInt64 FileSize { get; set; }

        /// <summary>
        /// Gets the original file-name.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public String FileName { get; set; }

        /// <summary>
        /// Gets the directory.
        /// </summary>
        public String Directory { get; set; }

        /// <summary>
        /// Gets the file path information.
        /// </summary>
        public FilePathInfo FilePathInfo
        {
            get
            {
                // The path follows the same rules as Photo.FullPath: with no directory it falls
                // back to DCIM, and on a jailbroken device the absolute media root is prefixed.
                // Directory is not a mapped column, so it stays null unless the caller sets it.
                return new FilePathInfo(
                    this.Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (this.Device.IsJailbreak ? "/var/mobile/Media/" : null) + this.Directory,
                    FileName,
                    this.FileSize,
                    FileType.Media);
            }
        }

        /// <summary>
        /// Gets the creator bundle id.
        /// </summary>
        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }

        /// <summary>
        /// Gets the photo id.
        /// </summary>
        [MappingField(FieldName = "ZASSET")]
        public UInt32 PhotoId { get; set; }

        /// <summary>
        /// Gets the album number.
        /// </summary>
        [MappingField(FieldName = "Z27_ASSET")]
        public UInt32 AlbumNr { get; set; }

        /// <summary>
        /// Gets the original orientation.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }

        internal PhotoAdditional(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        /// <summary>
        /// Deserialize as instance of the current photo additional instance.
        /// </summary>
        /// <param name="dataAccess">Media Manager.</param>
        /// <param name="id">Photo additional table identifier.</param>
        /// <returns>Matching <see cref="PhotoAdditional"/>.</returns>
        public static PhotoAdditional Deserialize(IDataAccess dataAccess, UInt32 id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // Looks up the row by its own key, not by the photo id in ZASSET.
            return dataAccess.Serializer.Deserialize<PhotoAdditional>(
                new Helper.Filter("z_pk", id));
        }

        /// <summary>
        /// Deserialize all the photo table rows.
        /// </summary>
        /// <param name="dataAccess">Media manager instance.</param>
        /// <returns>Media album rows.</returns>
        public static PhotoAdditional[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));
            // Returns every row unfiltered; the caller matches rows to photos through PhotoId.
            return dataAccess.Serializer.DeserializeArray<PhotoAdditional>();
        }

        /// <summary>
        /// Serialize.
        /// </summary>
        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Destroys the instance.
        /// </summary>
        public void Destroy()
        {
            // Deletes only this row; the owning photo row is left in place.
            Manager.Serializer.Destroy(this);
        }
    }
}
