namespace Evrefen.IDeviceLib.Data.iOS13
{
    using Evrefen.IDeviceLib.Data;
    using Evrefen.Serialization;
    using Evrefen.Serialization.Attributes;
    using System;

    /// <summary>
    /// A voice memo of the cloud recordings database (CloudRecordings.db, iOS 12 and later). The
    /// file lies in the recordings directory like the recordings of Recordings.db.
    /// </summary>
    [Table(TableName = "ZCLOUDRECORDING")]
    internal class CloudRecording : DataBase, IRecording
    {
        private FilePathInfo _filePathInfo;

        public CloudRecording(IDataAccess manager) : base(manager)
        {
        }

        public static CloudRecording[] DeserializeAll(IDataAccess dataAccess)
        {
            // Fails early rather than with a null dereference on the Serializer.
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }
            return dataAccess.Serializer.DeserializeArray<CloudRecording>();
        }

        /// <summary>
        /// Seconds since 2001.
        /// </summary>
        [MappingField(FieldName = "ZDATE")]
        public double Date { get; set; }

        /// <summary>
        /// Date counts from 2001, so it goes through the Fix helper before the Unix conversion.
        /// </summary>
        public DateTime GetCreateDate()
        {
            return Helpers.FixFromUnixDateTime(this.Date).FromUnixDateTime();
        }

        [MappingField(FieldName = "ZDURATION")]
        public double Duration { get; set; }

        public FilePathInfo FilePathInfo
        {
            get
            {
                // Computed once. The file size is read from the device on first access only and is
                // not refreshed afterwards.
                if (this._filePathInfo == null)
                {
                    string directory = DeviceDirectories.GetRecordingsDir(base.Device);
                    // Only the part after the last '/' is kept, because the file is looked up in
                    // the recordings directory. Example: "a/b/x.m4a" becomes "x.m4a". A path
                    // without '/' is kept whole, since LastIndexOf gives -1 and the substring
                    // starts at 0.
                    string name = this.FilePath == null ? string.Empty : this.FilePath.Substring(this.FilePath.LastIndexOf('/') + 1);
                    this._filePathInfo = new FilePathInfo(directory, name, base.Device.FileSystem.GetFileSize($"{directory}/{name}"), FileType.File);
                }
                return this._filePathInfo;
            }
        }

        [MappingField(FieldName = "ZPATH")]
        public string FilePath { get; set; }

        [MappingField(FieldName = "ZCUSTOMLABEL")]
        public string Title { get; set; }
    }
}
