/*
 * Maps the ZADDITIONALASSETATTRIBUTES table through data annotations. The mapper copies only Id
 * and Length from each row, so EntId stays on the table class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables
{
    [Table("ZADDITIONALASSETATTRIBUTES")]
    public class PhotoAdditionalTable
    {
        [Key]
        [Column("Z_PK")]
        public int Id { get; set; }

        [Column("Z_ENT")]
        public int EntId { get; set; }

        [Column("ZORIGINALFILESIZE")]
        public Int64 Length { get; set; }

        /// <summary>
        /// Gives the key and size separated by a semicolon; for example Id 12 and Length 2048 give
        /// "12; 2048".
        /// </summary>
        public override string ToString()
        {
            return $"{Id}; {Length}";
        }
    }
}
