/*
 * Maps rows of the ZCLOUDMASTER table to objects holding the key, original file name and an
 * optional creation date.
 */
namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("ZCLOUDMASTER")]
    public sealed class PhotoCloudTable
    {
        [Key]
        [Column("Z_Pk")]
        public int Id { get; set; }

        [Column("ZOriginalFileName")]
        public string FileName { get; set; }

        /// <summary>
        /// Kept as a raw double with no date conversion here; null when the column is empty.
        /// </summary>
        [Column("ZCreationDate")]
        public double? CreateDate { get; set; }
    }
}
