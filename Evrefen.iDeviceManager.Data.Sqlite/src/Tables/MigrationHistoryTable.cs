/*
 * Row type for the MigrationHistory table, which the SQLite.CodeFirst initializer uses through
 * IHistory to store a model hash and detect model changes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using SQLite.CodeFirst;

namespace Evrefen.iDeviceManager.Data.Sqlite.Tables
{
    [Table("MigrationHistory")]
    public sealed class MigrationHistoryTable : IHistory
    {
        [Key]
        public int Id { get; set; }

        public string Hash { get; set; }
        public string Context { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
