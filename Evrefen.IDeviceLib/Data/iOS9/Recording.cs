/*
 * Maps rows of the recordings table to Recording objects, which are read through the Serializer
 * and written back or deleted through it. The stored path is turned into a cached FilePathInfo in
 * the device's recordings directory, with its size read from the device file system. The creation
 * time is parsed from that file name.
 */
namespace Evrefen.IDeviceLib.Data.iOS9
{
    using Evrefen.IDeviceLib.Data;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using Evrefen.Serialization.Helper;
    using System;
    using System.Globalization;
    using System.IO;

    [Table(TableName="ZRECORDING")]
    internal class Recording : DataBase, IRecording, ISerialize, IDestroy
    {
        private FilePathInfo _filePathInfo;

        public Recording(IDataAccess manager) : base(manager)
        {
        }

        public static Recording Deserialize(IDataAccess dataAccess, int id)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }
            return dataAccess.Serializer.Deserialize<Recording>(new Filter[] { new Filter("ZRECORDINGID", id) });
        }

        public static Recording[] DeserializeAll(IDataAccess dataAccess)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }
            return dataAccess.Serializer.DeserializeArray<Recording>(new Filter[0]);
        }

        /// <summary>
        /// Parses the file name without its extension in the exact "yyyyMMdd HHmmss" form under the
        /// invariant culture. If parsing fails, TryParseExact leaves the result at
        /// default(DateTime), which is DateTime.MinValue, and no exception is raised.
        /// </summary>
        public DateTime GetCreateDate()
        {
            DateTime now;
            DateTime.TryParseExact(Path.GetFileNameWithoutExtension(this.FilePathInfo.Name), "yyyyMMdd HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out now);
            return now;
        }

        public void Serialize()
        {
            base.Manager.Serializer.Serialize<Recording>(this);
        }

        public void Destroy()
        {
            base.Manager.Serializer.Destroy<Recording>(this);
        }

        [MappingField(FieldName="ZDURATION")]
        public double Duration { get; set; }

        public FilePathInfo FilePathInfo
        {
            get
            {
                // Built on first access and cached, so later changes to FilePath are not
                // reflected; the size lookup on the device file system happens only once.
                if (this._filePathInfo == null)
                {
                    string fileName;
                    string directory;
                    // With no stored path, the file name is empty and the full path is just the
                    // directory followed by a slash.
                    if (this.FilePath == null)
                    {
                        directory = DeviceDirectories.GetRecordingsDir(base.Device);
                        fileName = string.Empty;
                    }
                    else
                    {
                        directory = DeviceDirectories.GetRecordingsDir(base.Device);
                        // Keeps the text after the last slash, so "a/b.m4a" gives index 1 and
                        // Substring(2, 5), which is "b.m4a". Without a slash, the index is -1 and
                        // the whole string is kept.
                        int index = this.FilePath.LastIndexOf('/');
                        fileName = this.FilePath.Substring(index + 1, this.FilePath.Length - index - 1);
                    }
                    string fullPath = $"{directory}/{fileName}";
                    this._filePathInfo = new FilePathInfo(directory, fileName, base.Device.FileSystem.GetFileSize(fullPath), FileType.File);
                }
                return this._filePathInfo;
            }
        }

        [MappingField(FieldName="ZPATH")]
        public string FilePath { get; set; }

        [MappingField(FieldName="ZCUSTOMLABEL")]
        public string Title { get; set; }
    }
}
