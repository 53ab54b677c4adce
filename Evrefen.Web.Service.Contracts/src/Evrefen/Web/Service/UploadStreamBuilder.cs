/*
 * Packs an UploadJob and a data blob into one byte array, and unpacks such an array into a
 * DownloadJob. BuildToUpload serializes the job with BinaryFormatter and writes a fixed 20-byte
 * header of four Int32 values, followed by the job bytes and then the blob. BuildFromUpload reads
 * the header back and checks that each region fits inside the array. It then deserializes the job
 * through a binder that resolves only a fixed list of types, maps the job to a DownloadJob and
 * attaches the copied blob.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Evrefen.Core;
using Evrefen.Web.Service.Contracts;

namespace Evrefen.Web.Service
{
    public class UploadStreamBuilder : IUploadStreamBuilder
    {
        private readonly IMapper _autoMapper;
        /// <summary>
        /// Four header fields of HeaderPartLength bytes each take only 16 of these 20 bytes; the
        /// job still starts at offset 20.
        /// </summary>
        private const int HeaderLength = 20;
        /// <summary>
        /// Each field is an Int32 written by BitConverter, so its byte order is the machine's own,
        /// and both ends must agree on it.
        /// </summary>
        private const int HeaderPartLength = 4;

        public UploadStreamBuilder(IMapper autoMapper)
        {
            _autoMapper = autoMapper;
        }

        /// <summary>
        /// Something like this
        /// 4 bytes with length of binary serialized job
        /// 4 bytes with start of binary serialized job in bytes
        /// 4 bytes with length of photo/data in bytes
        /// 4 bytes with start of data / photo in bytes
        /// binary serialized job
        /// photo bytes/data bytes
        /// </summary>
        byte[] IUploadStreamBuilder.BuildToUpload(UploadJob job, byte[] dataBlob)
        {
            var formatter = new BinaryFormatter();
            byte[] jobBytes;

            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, job);
                jobBytes = stream.ToArray();
            }

            // Example: 300 job bytes and a 1000-byte blob give jobStart 20, blobStart 320 and an
            // output array of 1320 bytes.
            var jobStart = HeaderLength;
            var blobStart = jobStart + jobBytes.Length;
            var outputBytes = new byte[HeaderLength + jobBytes.Length + dataBlob.Length];
            var size = BitConverter.GetBytes(jobBytes.Length);
            var start = BitConverter.GetBytes(jobStart);
            var blobLength = BitConverter.GetBytes(dataBlob.Length);
            var blobStartBytes = BitConverter.GetBytes(blobStart);

            Array.Copy(size, outputBytes, HeaderPartLength);
            Array.Copy(start, 0, outputBytes, HeaderPartLength, HeaderPartLength);
            Array.Copy(blobLength, 0, outputBytes, HeaderPartLength * 2, HeaderPartLength);
            Array.Copy(blobStartBytes, 0, outputBytes, HeaderPartLength * 3, HeaderPartLength);
            Array.Copy(jobBytes, 0, outputBytes, jobStart, jobBytes.Length);
            Array.Copy(dataBlob, 0, outputBytes, blobStart, dataBlob.Length);
            return outputBytes;
        }

        DownloadJob IUploadStreamBuilder.BuildFromUpload(byte[] bytesFromDownload)
        {
            if (bytesFromDownload == null)
            {
                throw new ArgumentNullException(nameof(bytesFromDownload));
            }

            // Without this check, reading the four header fields from a short array would throw
            // from Array.Copy instead of giving this message.
            if (bytesFromDownload.Length < HeaderLength)
            {
                throw new ArgumentException("Upload stream is shorter than its header.", nameof(bytesFromDownload));
            }

            var outputBytes = new byte[HeaderPartLength];
            Array.Copy(bytesFromDownload, outputBytes, HeaderPartLength);
            var jobLength = BitConverter.ToInt32(outputBytes, 0);
            Array.Copy(bytesFromDownload, HeaderPartLength, outputBytes, 0, HeaderPartLength);
            var jobStart = BitConverter.ToInt32(outputBytes, 0);
            Array.Copy(bytesFromDownload, HeaderPartLength * 2, outputBytes, 0, HeaderPartLength);
            var blobLength = BitConverter.ToInt32(outputBytes, 0);
            Array.Copy(bytesFromDownload, HeaderPartLength * 3, outputBytes, 0, HeaderPartLength);
            var blobStart = BitConverter.ToInt32(outputBytes, 0);
            // Both regions are checked before any allocation, so a header with a negative or
            // oversized length fails here with ArgumentException.
            CheckRange(jobStart, jobLength, bytesFromDownload.Length);
            CheckRange(blobStart, blobLength, bytesFromDownload.Length);
            var jobBytes = new byte[jobLength];
            Array.Copy(bytesFromDownload, jobStart, jobBytes, 0, jobBytes.Length);
            var formatter = new BinaryFormatter();
            // BindToType returns only types on the list and throws for anything else, and that
            // exception comes out of Deserialize.
            formatter.Binder = new UploadJobBinder();
            UploadJob job;

            using (var stream = new MemoryStream(jobBytes))
            {
                // The cast gives null when the root of the graph is one of the other allowed
                // types, such as a DateTime, which is why the null check below is needed.
                job = formatter.Deserialize(stream) as UploadJob;
            }

            if (job == null)
            {
                throw new InvalidCastException("Could not bytes to UploadJob.");
            }

            var blobBytes = new byte[blobLength];
            Array.Copy(bytesFromDownload, blobStart, blobBytes, 0, blobBytes.Length);
            // The mapper builds the DownloadJob from the job's fields. Blob is set afterwards, so
            // the mapping does not have to supply it.
            var output = _autoMapper.Map<UploadJob, DownloadJob>(job);
            output.Blob = blobBytes;
            return output;
        }

        /// <summary>
        /// Checks start &gt; total - length rather than start + length &gt; total, so large header
        /// values cannot overflow. Example: total 1320, start 320 and length 1000 pass, because 320
        /// &gt; 320 is false.
        /// </summary>
        private static void CheckRange(int start, int length, int total)
        {
            if (start < 0 || length < 0 || start > total - length)
            {
                throw new ArgumentException("Upload stream header does not match its content.", "bytesFromDownload");
            }
        }

        private sealed class UploadJobBinder : SerializationBinder
        {
            private static readonly Type[] AllowedTypes =
            {
                typeof(UploadJob),
                typeof(UploadJobType),
                typeof(UploadJobOperation),
                typeof(DateTime)
            };

            /// <summary>
            /// Matches on full type name only and ignores assemblyName, so a type with a listed
            /// name resolves to the local type whatever assembly the stream names.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (var allowedType in AllowedTypes)
                {
                    if (allowedType.FullName == typeName)
                    {
                        return allowedType;
                    }
                }

                throw new SerializationException($"Type {typeName} is not allowed.");
            }
        }
    }
}
