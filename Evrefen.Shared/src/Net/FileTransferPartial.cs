/*
 * State of one file handed to IFileTransferServer processors. It holds header metadata as strings,
 * the inherited ReadBytes buffer, the file's position within the batch, and an attempt counter.
 */
using System;

namespace Evrefen.Shared.Net
{
    public class FileTransferPartial: TcpResponse
    {
        public string FileName { get; set; }

        public long FileSize { get; set; }

        public string LanguageISOa2 { get; set; }

        public string FolderName { get; set; }

        public string UniqueIManagerId { get; set; }

        public string IDMVersion { get; set; }

        public string Type { get; set; }

        public string Operation { get; set; }

        public string DeviceISOCulture { get; set; }

        public bool AllBytesRead
        {   
            get { return _allBytesRead; }
            // Any assignment, true or false, replaces ReadBytes with an empty array. Consume the
            // buffered bytes before setting this flag.
            set
            {
                ReadBytes = new byte[0];
                _allBytesRead = value;
            }
        }
        private bool _allBytesRead = false;

        public int FileNumber { get; set; }
        public int TotalFileCount { get; set; }

        public int TryToAddCounter { get; set; }

        public FileTransferPartial()
        {
            // Replaces the null left by TcpResponse, so a new instance starts with an empty
            // buffer.
            ReadBytes = new byte[0];
        }

        public override string ToString()
        {
            return $"File:{FileName};Size:{FileSize};Lang:{LanguageISOa2};Culture:{DeviceISOCulture};Type:{Type};Operation:{Operation};All:{AllBytesRead}";
        }
    }
   
}
