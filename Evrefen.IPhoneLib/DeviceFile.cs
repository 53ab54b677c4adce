using System;
using System.IO;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// A file on the device opened over the AFC connection of a DeviceManager. Paths are resolved
    /// against the manager's CurrentDirectory.
    /// </summary>
    public unsafe class DeviceFile : Stream
    {
        /// <summary>
        /// AFC open modes: read only, read/write of an existing file, and write (create or
        /// truncate).
        /// </summary>
        private enum OpenMode
        {
            Read = 1,
            ReadWrite = 2,
            Write = 3
        }

        private readonly DeviceManager _device;
        private readonly string _path;
        private readonly OpenMode _mode;
        private long _handle;

        private DeviceFile(DeviceManager device, long handle, string path, OpenMode mode)
        {
            _device = device;
            _handle = handle;
            _path = path;
            _mode = mode;
        }

        public static DeviceFile Open(DeviceManager device, string path, FileAccess openmode)
        {
            if (device == null)
                throw new ArgumentNullException("device");
            if (!device.IsConnected)
                throw new IOException("Not connected to device");
            // FileAccess.ReadWrite maps to the mode that needs an existing file. Write creates or
            // truncates the file.
            var mode = openmode == FileAccess.Read ? OpenMode.Read
                     : openmode == FileAccess.Write ? OpenMode.Write : OpenMode.ReadWrite;
            var fullPath = device.FullPath(device.CurrentDirectory, path);
            long handle;
            var ret = MobileDevice.AFCFileRefOpen(device.AFCHandle, fullPath, (int) mode, 0, out handle);
            // A non-zero native result means failure. No DeviceFile is created, so there is
            // nothing to close.
            if (ret != 0)
                throw new IOException(string.Format("AFCFileRefOpen failed with error {0} on '{1}'", ret, fullPath));
            return new DeviceFile(device, handle, fullPath, mode);
        }

        public static DeviceFile OpenRead(DeviceManager device, string path)
        {
            return Open(device, path, FileAccess.Read);
        }

        public static DeviceFile OpenWrite(DeviceManager device, string path)
        {
            return Open(device, path, FileAccess.Write);
        }

        public override bool CanRead
        {
            get { return _handle != 0 && _mode != OpenMode.Write; }
        }

        public override bool CanSeek
        {
            get { return _handle != 0; }
        }

        public override bool CanWrite
        {
            get { return _handle != 0 && _mode != OpenMode.Read; }
        }

        public override long Length
        {
            get
            {
                // Flushes first so the size reported for the path includes pending writes.
                Flush();
                return (long) _device.GetFileSize(_path);
            }
        }

        public override long Position
        {
            get
            {
                uint position = 0;
                // The native position is a uint, so valid positions run from 0 to uint.MaxValue.
                Check(MobileDevice.AFCFileRefTell(_device.AFCHandle, _handle, ref position), "AFCFileRefTell");
                return position;
            }
            set { Seek(value, SeekOrigin.Begin); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // The native call writes from the start of the array. A non-zero offset reads into a
            // temporary buffer and copies only the bytes actually read.
            var target = offset == 0 ? buffer : new byte[count];
            var length = (uint) count;
            Check(MobileDevice.AFCFileRefRead(_device.AFCHandle, _handle, target, ref length), "AFCFileRefRead");
            if (target != buffer)
                Buffer.BlockCopy(target, 0, buffer, offset, (int) length);
            // The native call reports the byte count it read, which may be less than count.
            return (int) length;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            var source = buffer;
            // The native call reads from the start of the array, so a non-zero offset copies the
            // slice first.
            if (offset != 0)
            {
                source = new byte[count];
                Buffer.BlockCopy(buffer, offset, source, 0, count);
            }
            Check(MobileDevice.AFCFileRefWrite(_device.AFCHandle, _handle, source, (uint) count), "AFCFileRefWrite");
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            // The native offset counts from the start, so the target position is worked out here.
            var position = origin == SeekOrigin.Current ? Position + offset
                         : origin == SeekOrigin.End ? Length + offset : offset;
            // The (uint) cast wraps values outside 0..uint.MaxValue: 4294967296 becomes 0.
            Check(MobileDevice.AFCFileRefSeek(_device.AFCHandle, _handle, (uint) position, 0), "AFCFileRefSeek");
            return position;
        }

        public override void SetLength(long value)
        {
            Check(MobileDevice.AFCFileRefSetFileSize(_device.AFCHandle, _handle, (uint) value), "AFCFileRefSetFileSize");
        }

        public override void Flush()
        {
            // Read-only handles have nothing to flush. The native result is not checked.
            if (_mode != OpenMode.Read)
                MobileDevice.AFCFlushData(_device.AFCHandle, _handle);
        }

        protected override void Dispose(bool disposing)
        {
            if (_handle != 0)
            {
                MobileDevice.AFCFileRefClose(_device.AFCHandle, _handle);
                // Zeroing the handle makes a second Dispose do nothing and makes CanRead, CanSeek
                // and CanWrite report false.
                _handle = 0;
            }
            base.Dispose(disposing);
        }

        private void Check(uint result, string call)
        {
            if (result != 0)
                throw new IOException(string.Format("{0} failed with error {1} on '{2}'", call, result, _path));
        }
    }
}
