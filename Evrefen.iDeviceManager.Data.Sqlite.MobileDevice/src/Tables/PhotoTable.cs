/*
 * Maps one row of the ZGENERICASSET SQLite table to properties through data-annotation attributes,
 * with Z_PK as the key. The nullable properties accept columns that may hold NULL, and
 * PhotoTableMapper converts them into non-nullable Photo values. Dates are stored as doubles and
 * passed on unchanged.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables
{
    [Table("ZGENERICASSET")]
    public class PhotoTable
    {
        [Key]
        [Column("Z_PK")]
        public int Id { get; set; }

        [Column("ZDirectory")]
        public string Directory { get; set; }

        [Column("ZFileName")]
        public string FileName { get; set; }

        [Column("ZLatitude")]
        public double Latitude { get; set; }

        [Column("ZLongitude")]
        public double Longitude { get; set; }

        [Column("ZDuration")]
        public double? Duration { get; set; }

        [Column("ZHeight")]
        public int Height { get; set; }

        [Column("ZWidth")]
        public int Width { get; set; }

        [Column("ZOrientation")]
        public int Orientation { get; set; }

        [Column("ZUniformTypeIdentifier")]
        public string MediaFormatType { get; set; }

        /// <summary>
        /// An integer state rather than a flag; the mapper treats only 1 as deleted.
        /// </summary>
        [Column("ZTrashedState")]
        public int? MarkedAsDeleted { get; set; }

        [Column("ZDateCreated")]
        public double? CreateDate { get; set; }

        [Column("ZModificationDate")]
        public double? ModifiedDate { get; set; }

        [Column("ZADDITIONALATTRIBUTES")]
        public int AdditionalId { get; set; }
        /// <summary>
        /// Read as a long; the mapper treats only 2 and 32 as available on the device.
        /// </summary>
        [Column("ZLOCALRESOURCESSTATE")]
        public long LocalResourceState { get; set; }

        /// <summary>
        /// Builds a semicolon-separated summary in which height comes before width, the reverse of
        /// the order used in the mapper.
        /// </summary>
        public override string ToString()
        {
            return $"{Id}; {FileName}; {MediaFormatType}; {Directory}; {Height}; {Width}";
        }
    }
}
