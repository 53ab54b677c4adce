namespace Evrefen.iDeviceManager.Data.Sqlite.Tables
{
    /// <summary>
    ///     Contains names of tables
    /// </summary>
    public static class TableNames
    {
        /// <summary>
        /// The table name used by the photo table configuration; renaming it points the model at a
        /// different table.
        /// </summary>
        public const string Photos = "Photos";
        public const string EFMigrationsHistoryTable = "MigrationHistory";
    }
}
