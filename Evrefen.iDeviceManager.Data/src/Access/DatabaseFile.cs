namespace Evrefen.iDeviceManager.Data.Access
{
    public sealed class DatabaseFile
    {
        /// <summary>
        /// Gets or sets the database type.
        /// </summary>
        public MobileDeviceDatabaseName DbType { get; set; }

        /// <summary>
        /// Gets or sets the path where database was saved/
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath { get; set; }

        public override string ToString()
        {
            // Only the type and file path are shown; Path is not included.
            return $"{DbType}; {FilePath}";
        }
    }
}
