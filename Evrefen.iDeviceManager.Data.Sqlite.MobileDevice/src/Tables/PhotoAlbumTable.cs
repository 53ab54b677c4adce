/*
 * Maps rows of the ZGENERICALBUM table to album objects with key, title and trashed state, and
 * gives each album a short text form.
 */
namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Tables
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("ZGENERICALBUM")]
    public sealed class PhotoAlbumTable
    {
        [Key]
        [Column("Z_PK")]
        public int Id { get; set; }

        [Column("ZTitle")]
        public string Title { get; set; }

        /// <summary>
        /// Keeps the raw integer from ZTrashedState; nothing here turns it into a boolean.
        /// </summary>
        [Column("ZTrashedState")]
        public int IsDeleted { get; set; }

        public override string ToString()
        {
            // Gives text such as "7; Holiday"; a null Title leaves nothing after the separator.
            return $"{Id}; {Title}";
        }
    }
}
