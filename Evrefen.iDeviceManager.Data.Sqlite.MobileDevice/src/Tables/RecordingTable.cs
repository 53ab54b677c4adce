/*
 * Maps rows of the ZRecording table to objects with key, path, custom label and optional duration,
 * the same shape as CloudRecordingTable.
 */
namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("ZRecording")]
    public sealed class RecordingTable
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
