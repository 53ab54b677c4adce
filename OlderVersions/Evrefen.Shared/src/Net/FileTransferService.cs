using System;
using System.Text;
using Evrefen.Shared.Data;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// Header of a file transfer: "KEY:value" lines, sent as one block of HeaderBufferSize bytes
    /// ahead of the file's body blocks. The receiver upper-cases the keys.
    /// </summary>
    public abstract class FileTransferService : ServerBase
    {
        protected const string HeaderContentLengthKey = "CONTENT-LENGTH";
        protected const string HeaderFileNameKey = "FILE-NAME";
        protected const string HeaderIDMVersion = "IDM-VERSION";
        protected const string HeaderDeviceISOCulture = "DEVICE-ISO-CULTURE";
        protected const string HeaderOperation = "OPERATION";
        protected const string HeaderType = "TYPE";
        protected const string HeaderUniqueIManagerId = "UNIQUE-IMANAGER-ID";
        protected const string HeaderFileNumber = "FILE-NUMBER";
        protected const string HeaderTotalFileCount = "TOTAL-FILE-COUNT";

        public int HeaderBufferSize { get; } = 1024;

        /// <summary>
        /// The header is padded with zero bytes to HeaderBufferSize, so the receiver's header read
        /// never takes bytes of the body.
        /// </summary>
        protected byte[] CreateHeader(string fileName, long length, TransferFile transferFile)
        {
            var header = new StringBuilder()
                .Append($"{HeaderContentLengthKey}:{length}\r\n")
                .Append($"{HeaderFileNameKey}:{fileName}\r\n")
                .Append($"{HeaderIDMVersion}:{transferFile.IDMVersion}\r\n")
                .Append($"{HeaderDeviceISOCulture}:{transferFile.DeviceISOCulture}\r\n")
                .Append($"{HeaderOperation}:{transferFile.Operation}\r\n")
                .Append($"{HeaderType}:{transferFile.Type}\r\n")
                .Append($"{HeaderUniqueIManagerId}:{transferFile.UniqueIManagerId}\r\n")
                .Append($"{HeaderFileNumber}:{transferFile.FileNumber}\r\n")
                .Append($"{HeaderTotalFileCount}:{transferFile.TotalFileCount}\r\n\r\n");

            var headerBytes = TransferEncoding.GetBytes(header.ToString());
            var block = new byte[HeaderBufferSize];
            Buffer.BlockCopy(headerBytes, 0, block, 0, headerBytes.Length);
            return block;
        }

        /// <summary>
        /// The language part of a culture name, e.g. "de" of "de-DE" or "de_DE".
        /// </summary>
        protected static string LanguageFromCulture(string culture)
        {
            if (string.IsNullOrWhiteSpace(culture))
            {
                return string.Empty;
            }

            var separator = culture.IndexOfAny(new[] { '-', '_' });
            return (separator > 0 ? culture.Substring(0, separator) : culture).Trim().ToLowerInvariant();
        }
    }
}
