using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS8
{
    /// <summary>
    /// Maps one row of ZADDITIONALASSETATTRIBUTES, which holds a photo's original dimensions, size
    /// and file location.
    /// </summary>
    [Table(TableName = "ZADDITIONALASSETATTRIBUTES")]
    internal class PhotoAdditional : DataBase, ISerialize, IDestroy
    {
        #region Properties

        /// <summary>
        ///   Z_PK
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        /// <summary>
        /// z_ent
        /// </summary>
        [MappingField(FieldName = "Z_ENT")]
        public uint AlbumAssetId { get; set; }

        /// <summary>
        /// Z_OPT
        /// </summary>
        [MappingField(FieldName = "Z_OPT")]
        private ushort Optimized
        {
            get
            {
                // A stored 0 counts as unset and reads as 1, so Z_OPT is never written as 0 for
                // this table.
                return _optimized == 0 ? (ushort)1 : _optimized;
            }
            set { _optimized = value; }
        }
        private ushort _optimized;

        /// <summary>
        ///   ZORIGINALHEIGHT
        /// </summary>
        [MappingField(FieldName = "ZORIGINALHEIGHT")]
        public int OriginalHeight { get; set; }


        /// <summary>
        /// ZORIGINALWIDTH
        /// </summary>
        [MappingField(FieldName = "ZORIGINALWIDTH")]
        public int OriginalWidth { get; set; }

        /// <summary>
        /// ZORIGINALFILESIZE
        /// </summary>
        [MappingField(FieldName = "ZORIGINALFILESIZE")]
        public ulong FileSize { get; set; }


        /// <summary>
        /// ZORIGINALFILENAME
        /// </summary>
        [MappingField(FieldName = "ZORIGINALFILENAME")]
        public string FileName { get; set; }


        /// <summary>
        /// ZORIGINALPATH
        /// </summary>
        [MappingField(FieldName = "ZORIGINALPATH")]
        public string Directory { get; set; }

        public FilePathInfo FilePathInfo
        {
            get
            {
                if (_filePathInfo == null)
                {
                    // Same rule as the photo path: an empty directory resolves to DCIM, and the
                    // media root is prefixed only on a jailbroken device.
                    var path = Directory.IsNullOrTrimmedEmpty() ? DeviceDirectories.GetDCIMDir(Device) : (Device.IsJailbreak ? "/var/mobile/Media/" : null) + Directory;
                    // Cached after the first read. No setter clears it, so a later change to
                    // Directory, FileName or FileSize is not reflected.
                    _filePathInfo = new FilePathInfo(path, FileName, FileSize, FileType.Photo);
                }
                return _filePathInfo;
            }
        }
        private FilePathInfo _filePathInfo;

        /// <summary>
        /// ZCREATORBUNDLEID
        /// </summary>
        [MappingField(FieldName = "ZCREATORBUNDLEID")]
        public string CreatorBundleID { get; set; }


        /// <summary>
        ///   ZASSET
        /// </summary>
        [MappingField(FieldName = "ZASSET")]
        public uint PhotoId { get; set; }

        /// <summary>
        /// Z23_ASSET
        /// </summary>
        [MappingField(FieldName = "Z23_ASSET")]
        public uint AlbumNr { get; set; }


        /// <summary>
        /// ZORIGINALORIENTATION
        /// </summary>
        [MappingField(FieldName = "ZORIGINALORIENTATION")]
        public PhotoMediaOrientation Orientation { get; set; }


        #endregion Properties


        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoAdditional" /> class.
        /// </summary>
        /// <param name="dataAccess">Der Manager.</param>
        /// <exception cref="System.ArgumentNullException">Parameter <paramref name="dataAccess"/>, der Wert ist <see langword="null" /></exception>
        internal PhotoAdditional(IDataAccess dataAccess)
            : base(dataAccess)
        { ;}


        /// <summary>
        /// Lädt die Zusatzinformationen zum Foto.
        /// </summary>
        /// <param name="dataAccess">Datenbankzugriff.</param>
        /// <param name="id">Die Additional Id.</param>
        /// <returns>Foto mit Zusatzinformation.</returns>
        public static PhotoAdditional Deserialize(IDataAccess dataAccess, uint id)
        {
            if (dataAccess == null) throw new System.ArgumentNullException("dataAccess");
            // The id is this table's own Z_PK, not the photo's.
            return dataAccess.Serializer.Deserialize<PhotoAdditional>(new Filter("z_pk", id));
        }


        /// <summary>
        /// Serializiert die Instanz
        /// </summary>
        public void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }


        /// <summary>
        /// Löscht den Datensatz.
        /// </summary>
        public void Destroy()
        {
            // Deletes only this row, and the owning photo is left untouched.
            Manager.Serializer.Destroy(this);
        }
        #endregion
    }
}
