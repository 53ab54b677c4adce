using System;
using System.IO;

namespace Evrefen.IDeviceLib.Data.iOS5
{
    /// <summary>
    /// A ringtone file described from a local path; Serialize does nothing, so nothing here is
    /// persisted.
    /// </summary>
    internal class SystemRingtoneFile :IMediaFile
    {
        #region Fields
        private ulong? _size;
        string _extension;
        #endregion

        public long? ID { get; set; }

        public string Name { get; set; }

        public string Extension
        {
            get
            {
                if (!_extension.IsNullOrTrimmedEmpty())
                    return _extension;
                
                // Falls back to the extension of the source path, including the leading dot;
                // without a path it returns null.
                return FullFilePath.IsNullOrTrimmedEmpty() ? null : Path.GetExtension(FullFilePath);
            }
            set { _extension = value; }
        }

        public int? SubID { get; set; }

        public long BaseLocationID { get; set; }

        public int LocationType { get; set; }

        public string Location { get; set; }

        public MediaFileFormat MediaFileFormat
        {
            get { return MediaFileFormat.Ringtone; }
            set { /* Well, we simply don't want to store this */}
        }

        public FileExtensionType ExtensionType
        {
            get
            {
                // Any extension other than .caf, including a null one, is treated as M4R.
                return String.Equals(Extension, ".caf", StringComparison.InvariantCultureIgnoreCase) ? FileExtensionType.CAF : FileExtensionType.M4R;
            }
            set { /* Well, we simply don't want to store this */}
        }

        public ulong Size
        {
            get
            {
                if (_size != null)
                    return (ulong)_size;

                // Without a path the result is 0, and it is not cached, so a path set later is
                // still measured.
                if (FullFilePath.IsNullOrTrimmedEmpty())
                    return 0;

                // This is not null here
                _size = FileSystem.GetInstance().GetFileSize(FullFilePath);
                return (ulong)_size;
            }
            set { _size = value; }
        }

        public int CreatorNr { get; set; }

        /// <summary>
        /// This is the full path of the source file. It is not serialized and not part of the file properties
        /// </summary>
        public string FullFilePath { get; set; }

        public void Serialize(bool newFile)
        {
        }

        public Object Tag { get; set; }

        public FileType Type { get { return FileType.File; } }
    }
}
