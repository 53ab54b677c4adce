/*
 * Maps rows of the ZCloudRecording table to objects through data-annotation attributes, carrying
 * the key, path, custom label and an optional duration.
 */
namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("ZCloudRecording")]
    public sealed class CloudRecordingTable
    {
        [Key]
        [Column("Z_PK")]
        public int Id { get; set; }

        [Column("ZPath")]
        public string Path { get; set; }

        [Column("ZCustomLabel")]
        public string Label { get; set; }

        /// <summary>
        /// Nullable, so a row whose duration column holds no value maps to null.
        /// </summary>
        [Column("ZDuration")]
        public double? Duration { get; set; }
    }
}
