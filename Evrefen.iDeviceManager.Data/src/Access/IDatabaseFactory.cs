namespace Evrefen.iDeviceManager.Data.Access
{
    /// <summary>
    /// Expose all file location for database files. 
    /// </summary>
    public interface IDatabaseFactory
    {
        /// <summary>
        /// The root database path for all database related.
        /// </summary>
        string DatabasePath();

        /// <summary>
        /// The database file path.
        /// </summary>
        string DatabaseFilePath();
    }
}
