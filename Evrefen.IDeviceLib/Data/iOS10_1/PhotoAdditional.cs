/*
 * Maps the ZADDITIONALASSETATTRIBUTES table, which holds the original dimensions, file size, file
 * name, orientation and creating bundle for an asset. It is read and written through the caller's
 * IDataAccess serializer in the same way as Photo. Photo uses an instance of it for FileSize and
 * destroys it before its own row.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS10_1
{
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint?               Id                      { get; private set; }

        [MappingField(FieldName = "Z_ENT")]
        public uint                AlbumAssetId            { get; set; }

        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public int                  OriginalHeight          { get; set; }

        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public int                  OriginalWidth           { get; set; }

        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public ulong                FileSize                { get; set; }

        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public string               FileName                { get; set; }

        /// <summary>
        /// Unlike the other data properties, this carries no MappingField, so its value comes only
        /// from code that assigns it.
        /// </summary>
        public string              Directory               { get; set; }

        /// <summary>
        /// Builds the path with the same rule as Photo's FullPath: the DCIM folder when
        /// IsNullOrTrimmedEmpty holds for Directory, otherwise Directory with the media prefix on
        /// jailbroken devices only.
        /// </summary>
        public FilePathInfo         FilePathInfo            => new FilePathInfo(Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory, FileName, FileSize, FileType.File);

        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string               CreatorBundleID         { get; set; }

        /// <summary>
        /// Holds the Z_PK of the ZGENERICASSET row this attribute row belongs to.
        /// </summary>
        [MappingField(FieldName = "ZASSET")]
        public uint                 PhotoId                 { get; set; }

        [MappingField(FieldName = "Z26_ASSET")]
        public uint                 AlbumNr                 { get; set; }

        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation             { get; set; }

        #region CTOR

        internal PhotoAdditional(IDataAccess dataAccess) : base(dataAccess) { }

        #endregion

        #region Methods

        public static PhotoAdditional Deserialize(IDataAccess dataAccess, uint id)
        {
            if (dataAccess == null) throw new ArgumentNullException(nameof(dataAccess));

            // Returns the single row whose z_pk equals id.
            return dataAccess.Serializer.Deserialize<PhotoAdditional>(new Filter("z_pk", id));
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
