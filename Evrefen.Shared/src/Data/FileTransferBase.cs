/*
 * Two-level base for transfer data. FileTransferHost holds the device id, version and culture;
 * FileTransferBase adds job type and operation for CommonData and TransferFile.
 */
using System;

namespace Evrefen.Shared.Data
{
    public class FileTransferBase: FileTransferHost
    {
        public JobType Type { get; set; }
        public JobOperation Operation { get; set; }
    }

    public class FileTransferHost
    {
        public string UniqueIManagerId { get; set; }
        public Version IDMVersion { get; set; }

        public string DeviceISOCulture { get; set; }
    }
}
