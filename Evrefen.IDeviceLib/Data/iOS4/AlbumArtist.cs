/*
 * Maps one row of the album_artist table and fills it from an ID3 artist tag or loads it with the
 * serializer. As in Album, Deserialize and Serialize choose between two exclude tags by whether
 * the device's product major version is below 4. The Name setter keeps SortName equal to Name.
 * Several members are virtual or protected internal so that Artist can reuse them for its own
 * table.
 */
using System;
using ID3Lib;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    using Device = Evrefen.IDeviceLib.Device;

    [Table(TableName = "album_artist")]
    internal class AlbumArtist : DataBase, ICloneable, IAlbumArtist, ISerialize
    {
        private string _name;

        /// <summary>
        /// The setter is protected internal so that the Artist subclass can clear it on its cloned
        /// copies.
        /// </summary>
        [MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "pid")]
        public long? ID { get; protected internal set; }

        [MappingField(FieldName = "kind")]
        public int? KindID { get; set; }

        [MappingField(FieldName = "artwork_status")]
        public int? ArtworkStatus { get; set; }

        [MappingField(FieldName = "artwork_album_pid")]
        public long? ArtworkAlbumID { get; set; }

        /// <summary>
        /// A null value becomes an empty string, and every set overwrites SortName with the same
        /// text.
        /// </summary>
        [MappingField]
        public string Name
        {
            get => _name;
            set
            {
                if (value is null)
                {
                    value = string.Empty;
                }
                _name = value;
                SortName = value;
            }
        }

        [MappingField(FieldName = "name_order")]
        public int? NameOrder { get; set; }

        [MappingField(FieldName = "sort_name")]
        public string SortName { get; set; }

        [MappingField(FieldName = "name_blank")]
        public bool NameBlank { get; set; }

        /// <summary>
        /// SortNameSection is the only column in this class with an ExcludeTag; the other columns
        /// are mapped under either tag.
        /// </summary>
        [MappingField(FieldName = "sort_name_section", ExcludeTag = "Firmware4")]
        public int SortNameSection { get; set; }

        internal AlbumArtist(IDataAccess manager) : base(manager) { }

        internal AlbumArtist(IDataAccess manager, IID3 id3Object) : this(manager)
        {
            SetArtist(id3Object);
        }

        internal static AlbumArtist[] Deserialize(IDataAccess manager)
        {
            return Device.GetInstance(null).ProductVersion.Major < 4
                       ? manager.Serializer.DeserializeArray<AlbumArtist>(FIRMWARE_3_EXCLUDE_TAG)
                       : manager.Serializer.DeserializeArray<AlbumArtist>(FIRMWARE_4_EXCLUDE_TAG);
        }

        /// <summary>
        /// Partial match on the name column, with the tag chosen by the same below-4 version test.
        /// </summary>
        internal static AlbumArtist[] Deserialize(IDataAccess manager, string artistName)
        {
            return Device.GetInstance(null).ProductVersion.Major < 4
                       ? manager.Serializer.DeserializeArray<AlbumArtist>(FIRMWARE_3_EXCLUDE_TAG, new Filter("name", artistName, FilterType.PartOf))
                       : manager.Serializer.DeserializeArray<AlbumArtist>(FIRMWARE_4_EXCLUDE_TAG, new Filter("name", artistName, FilterType.PartOf));
        }

        public virtual void Serialize()
        {
            if (Device.GetInstance(null).ProductVersion.Major < 4)
            {
                Manager.Serializer.Serialize(this, FIRMWARE_3_EXCLUDE_TAG);
            }
            else
            {
                Manager.Serializer.Serialize(this, FIRMWARE_4_EXCLUDE_TAG);
            }
        }

        /// <summary>
        /// Virtual and called from the two-argument constructor, so for an Artist this runs before
        /// Artist's own constructor body does.
        /// </summary>
        public virtual void SetArtist(IID3 id3Object)
        {
            if (id3Object is null)
            {
                throw new ArgumentNullException(nameof(id3Object), $"The parameter '{nameof(id3Object)}' cannot be null.");
            }

            Name = id3Object.Artist ?? string.Empty;
        }
        /// <summary>
        /// Virtual shallow copy, so an Artist can override it and still be copied as its own type.
        /// </summary>
        public virtual object Clone() => MemberwiseClone();

        /// <summary>
        /// Returns the copy typed as AlbumArtist with its ID cleared, while the original keeps its
        /// key.
        /// </summary>
        public virtual AlbumArtist CreateNewFromClone()
        {
            var newObj = (AlbumArtist)Clone();
            newObj.ID = null;
            return newObj;
        }
    }
}
