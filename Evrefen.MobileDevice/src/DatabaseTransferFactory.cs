/*
 * Maps a DatabaseName to a transfer service built over the file system given at construction. Each
 * Create call returns a new service instance, and all of them share that one file system. Photos,
 * Recordings, CloudRecordings and Ringtones are the only names with a service.
 */
namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Creates the transfer service of a database over the device file system; a database without one gives null.
    /// </summary>
    public sealed class DatabaseTransferFactory : IDatabaseTransferFactory
    {
        private readonly IFileSystem _fileSystem;

        public DatabaseTransferFactory(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public IDatabaseTransfer Create(DatabaseName name)
        {
            switch (name)
            {
                case DatabaseName.Photos:
                    return new PhotosDatabaseTransferService(_fileSystem);
                case DatabaseName.Recordings:
                    return new RecordingsDatabaseTransferService(_fileSystem);
                case DatabaseName.CloudRecordings:
                    return new CloudRecordingsDatabaseTransferService(_fileSystem);
                case DatabaseName.Ringtones:
                    return new RingtonesDatabaseTransferService(_fileSystem);
                // ImageMetadata, Voicemail and Hfv end here, so callers must check the result
                // before use.
                default:
                    return null;
            }
        }
    }
}
