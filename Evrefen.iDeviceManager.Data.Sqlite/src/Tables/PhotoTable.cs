/*
 * Maps the Photos table, one row per media item. Each row holds its name, its local and
 * mobile-device paths, size, dimensions, location, duration and status flags. Name, CreateDate and
 * ModifiedDate are marked required, and the Guid key comes from EntityBaseTable.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evrefen.iDeviceManager.Data.Sqlite.Tables
{
    [Table("Photos")]
    public sealed class PhotoTable : EntityBaseTable
    {
        [Required]
        public string Name { get; set; }
        
        public string LocalPath { get; set; }
        public string MobileDevicePath { get; set; }

        [DefaultValue(0)]
        public long Length { get; set; }

        /// <summary>
        /// Declares the flag column with SQL type bit, as MarkedAsDeleted and InCloud do, instead
        /// of the provider's default mapping for bool.
        /// </summary>
        [Column(TypeName = "bit")]
        [DefaultValue(false)]
        public bool IsLocalAvailable { get; set; }

        [Required]
        public DateTime CreateDate { get; set; }

        [Required]
        public DateTime ModifiedDate { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Duration { get; set; }

        [DefaultValue(0)]
        public long Height { get; set; }

        [DefaultValue(0)]
        public long Width { get; set; }

        public long MediaFormat { get; set; }
        public long Orientation { get; set; }

        [Column(TypeName = "bit")]
        [DefaultValue(false)]
        public bool MarkedAsDeleted { get; set; }

        [Column(TypeName = "bit")]
        [DefaultValue(false)]
        public bool InCloud { get; set; }

        public string InAlbums { get; set; }

        /// <summary>
        /// Null means no copy date has been recorded for this item.
        /// </summary>
        public DateTime? CopiedDate { get; set; }

        /// <summary>
        /// Unlike the other flags, IsLivePhoto and HasRawImage carry no bit column type, so they
        /// use the provider's default bool mapping.
        /// </summary>
        public bool IsLivePhoto { get; set; }
        public string ImportedBy { get; set; }

        public string RawFilePath { get; set; }
        public bool HasRawImage { get; set; }

        public string ThumbnailFilePath { get; set; }

        /// <summary>
        /// Only CreateDate is set here. ModifiedDate stays at DateTime.MinValue unless the caller
        /// assigns it.
        /// </summary>
        public PhotoTable()
        {
            // Uses UTC, so a value compared against local times must be converted first.
            CreateDate = DateTime.UtcNow;
        }
    }
}
