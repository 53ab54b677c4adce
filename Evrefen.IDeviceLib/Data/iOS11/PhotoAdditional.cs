using System;
using Evrefen.Serialization;
using System.IO;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS11
{
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        /// <summary>
        /// Gets the id number of this instance.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        /// <summary>
        /// Gets the album-asset number of this instance.
        /// </summary>
        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumAssetId { get; set; }

        /// <summary>
        /// Gets the height of this instance.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public int OriginalHeight { get; set; }

        /// <summary>
        /// Gets the width of this instance.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public int OriginalWidth { get; set; }

        /// <summary>
        /// Gets the file size of the file.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public ulong FileSize { get; set; }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets the current directory.
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// Gets the <see cref="FilePathInfo"/>.
        /// </summary>
        public FilePathInfo FilePathInfo
        {
            get
            {
                // This follows the same rule as Photo.FullPath. An empty Directory gives the DCIM
                // folder, and a set Directory gets the media root in front of it on jailbroken
                // devices. Directory is not a mapped field, so it comes only from whatever sets it
                // in code.
                return new FilePathInfo(
                    Directory.IsNullOrTrimmedEmpty() ?
                    DeviceDirectories.GetDCIMDir(Device) :
                    (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory,
                    FileName,
                    FileSize,
                    FileType.File
                );
            }
        }

        /// <summary>
        /// Gets the asset creator bundle id.
        /// </summary>
        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }

        /// <summary>
        /// Gets the linked photo id.
        /// </summary>
        [MappingField(FieldName = "ZASSET")]
        public uint PhotoId { get; set; }

        /// <summary>
        /// Gets the linked album number.
        /// </summary>
        [MappingField(FieldName = "Z27_ASSET")]
        public uint AlbumNr { get; set; }

        /// <summary>
        /// Gets the photo orientation from the metadata.
        /// </summary>
        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }




        internal PhotoAdditional(IDataAccess dataAccess) : base(dataAccess)
        {
        }

        /// <summary>
        /// Deserializes a single <see cref="PhotoAdditional"/>.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static PhotoAdditional Deserialize(IDataAccess dataAccess, uint id)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            // Matches by primary key, which is not the same as PhotoId. For example, id 5 finds
            // the row whose Z_PK is 5, whichever asset that row links to.
            return dataAccess.Serializer.Deserialize<PhotoAdditional>(new Filter("z_pk", id));
        }

        /// <summary>
        /// Deserializes all <see cref="PhotoAdditional"/> instances.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        public static PhotoAdditional[] Deserialize(IDataAccess dataAccess)
        {
            if (dataAccess == null)
                throw new ArgumentNullException(nameof(dataAccess));

            return dataAccess.Serializer.DeserializeArray<PhotoAdditional>();
        }

        /// <summary>
        /// Writes through the Manager serializer without a forced mode. Whether this inserts or
        /// updates is left to the serializer, not chosen here.
        /// </summary>
        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        /// <summary>
        /// Removes only this row. The photo it links to through ZASSET is left untouched here.
        /// </summary>
        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
    }
}
