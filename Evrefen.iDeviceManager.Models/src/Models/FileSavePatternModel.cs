namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// How photos and videos are saved on the PC: the name pattern of <see cref="SaveFilePatternBaseModel"/> and the
    /// conversion/copy options of the photos page.
    /// </summary>
    public class FileSavePatternModel : SaveFilePatternBaseModel
    {
        public bool AutoHeifToJpg
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Converts 4K videos so that Windows plays them.
        /// </summary>
        public bool WindowsCompatibility
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool CopyLivePhotoFiles
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool CopyRawPhotoFiles
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Saves each photo into a folder named after its album.
        /// </summary>
        public bool PhotoInAlbum
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool OverwriteSameFile
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IgnoreIfFileExists
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Marks the uploaded photos as processed in the online storage.
        /// </summary>
        public AppleFileSystemProcessedTag MarkProcessedFilesAs
        {
            get => GetValue<AppleFileSystemProcessedTag>();
            set => SetValue(value);
        }

        public override string ToString()
        {
            return string.Format("{0}; AutoHeifToJpg:{1}; WindowsCompatibility:{2}; CopyLivePhotoFiles:{3}; CopyRawPhotoFiles:{4}; PhotoInAlbum:{5}; OverwriteSameFile:{6}; IgnoreIfFileExists:{7}",
                base.ToString(), AutoHeifToJpg, WindowsCompatibility, CopyLivePhotoFiles, CopyRawPhotoFiles, PhotoInAlbum, OverwriteSameFile, IgnoreIfFileExists);
        }
    }
}
