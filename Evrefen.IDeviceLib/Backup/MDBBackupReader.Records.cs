using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evrefen.IDeviceLib.Backup
{
    /// <summary>
    /// The file index of backups before iOS 10 (Manifest.mbdb): the header "mbdb" 5 0, then one record
    /// per file: domain, path, link target, data hash and key as strings (big-endian 16-bit length,
    /// 0xFFFF for none), mode, inode, uid, gid, three times, length, flag and named properties.
    /// A file is stored in the backup folder under the SHA-1 of "domain-path".
    /// </summary>
    internal partial class MDBBackupReader
    {
        private class Record : IBackupFileRecord
        {
            public string Key { get; set; }
            public string Domain { get; set; }
            public string PathOnDevice { get; set; }
            public long FileLength { get; set; }
            public string LocalPath { get; set; }
        }

        internal static IEnumerable<IBackupFileRecord> Read(Stream stream, string backupFolder)
        {
            var reader = new BinaryReader(stream);
            var header = reader.ReadBytes(6);
            if (header.Length < 6 || Encoding.ASCII.GetString(header, 0, 4) != "mbdb")
                throw new InvalidDataException("Not a Manifest.mbdb file.");
            using (var sha1 = SHA1.Create())
            {
                while (stream.Position < stream.Length)
                {
                    var domain = ReadString(reader);
                    var path = ReadString(reader);
                    ReadString(reader); // link target
                    ReadString(reader); // data hash
                    ReadString(reader); // encryption key
                    reader.ReadBytes(2 + 8 + 4 + 4 + 4 + 4 + 4); // mode, inode, uid, gid, mtime, atime, ctime
                    var length = ReadUInt64(reader);
                    reader.ReadByte(); // protection class
                    var properties = reader.ReadByte();
                    for (var i = 0; i < properties; i++)
                    {
                        ReadString(reader);
                        ReadString(reader);
                    }
                    var key = BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(domain + "-" + path))).Replace("-", string.Empty).ToLowerInvariant();
                    yield return new Record
                    {
                        Key = key,
                        Domain = domain,
                        PathOnDevice = path,
                        FileLength = (long)length,
                        LocalPath = Path.Combine(backupFolder, key)
                    };
                }
            }
        }

        private static string ReadString(BinaryReader reader)
        {
            var high = reader.ReadByte();
            var low = reader.ReadByte();
            if (high == 0xFF && low == 0xFF)
                return null;
            return Encoding.UTF8.GetString(reader.ReadBytes(high << 8 | low));
        }

        private static ulong ReadUInt64(BinaryReader reader)
        {
            ulong value = 0;
            foreach (var b in reader.ReadBytes(8))
                value = value << 8 | b;
            return value;
        }
    }
}
