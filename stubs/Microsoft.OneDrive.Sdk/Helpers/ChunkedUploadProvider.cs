// Stand-in for Microsoft.OneDrive.Sdk.Helpers.ChunkedUploadProvider. The upload session comes from the OneDrive host,
// which is not here, so no chunk is ever sent: every chunk request is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.OneDrive.Sdk.Helpers
{
    public class ChunkedUploadProvider
    {
        private readonly Stream _uploadStream;
        private readonly int _maxChunkSize;

        /// <summary>
        /// Session and client are ignored in this stub; the library sends each chunk through the
        /// client to the session's upload URL.
        /// </summary>
        public ChunkedUploadProvider(UploadSession session, OneDriveClient client, Stream uploadStream, int maxChunkSize)
        {
            _uploadStream = uploadStream;
            _maxChunkSize = maxChunkSize;
        }

        public IEnumerable<UploadChunkRequest> GetUploadChunkRequests()
        {
            var length = _uploadStream.Length;
            for (long start = 0; start < length; start += _maxChunkSize)
            {
                yield return new UploadChunkRequest(start, Math.Min(start + _maxChunkSize, length) - 1, length);
            }
        }

        public Task<UploadChunkResult> GetChunkRequestResponseAsync(UploadChunkRequest request, byte[] readBuffer, ICollection<Exception> exceptionTrackingList)
        {
            return OneDriveClient.Refuse<UploadChunkResult>();
        }
    }

    public class UploadChunkRequest
    {
        public UploadChunkRequest(long rangeBegin, long rangeEnd, long totalSessionLength)
        {
            RangeBegin = rangeBegin;
            RangeEnd = rangeEnd;
            TotalSessionLength = totalSessionLength;
        }

        public long RangeBegin { get; }
        public long RangeEnd { get; }
        public long TotalSessionLength { get; }
    }

    public class UploadChunkResult
    {
        public bool UploadSucceeded => ItemResponse != null;
        public Item ItemResponse { get; set; }
    }
}
