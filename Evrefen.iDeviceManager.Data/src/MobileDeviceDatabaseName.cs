namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// An enumerator that represents mobile database names.
    /// Those names are a name that the mobile framework maps to real database file or virtual path.
    /// </summary>
    public enum MobileDeviceDatabaseName
    {
        /// <summary>
        /// Photo database name.
        /// </summary>
        Photos,
        /// <summary>
        /// Recordings database name.
        /// </summary>
        Recordings,
        /// <summary>
        /// Cloud recordings database name.
        /// </summary>
        CloudRecordings,
        /// <summary>
        /// Ringtones database name.
        /// </summary>
        Ringtones,
        // Further device databases the database factory (Evrefen.iDeviceManager.Core) names.
        ImageMetadata,
        Voicemail,
        Hfv
    }
}
