using System.Threading.Tasks;
using Evrefen.IO;

namespace Evrefen.Configuration
{
    /// <summary>
    /// Settings of the photos page (view, sorting, copy options and file name pattern), stored under the
    /// "PhotosPage" container. Thumbnails are cached per device in &lt;local folder&gt;/Thumbnails/&lt;device id&gt;.
    /// </summary>
    public class PhotosPageSettings : BaseSettings
    {
        private const string ThumbnailFolderName = "Thumbnails";

        protected override string ContainerName => "PhotosPage";

        public double ImageSize
        {
            get => GetValue(150d);
            set => SetValue(value);
        }

        public bool IsFilterExpanded
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public string SortingValue
        {
            get => GetValue<string>(null);
            set => SetValue(value, null);
        }

        public bool IsDescendingSorting
        {
            get => GetValue(true);
            set => SetValue(value);
        }

        public int MaxDegreeOfDeviceAccessParallelism
        {
            get => GetValue(4);
            set => SetValue(value);
        }

        public bool AutoHeifToJpg
        {
            get => GetValue(true);
            set => SetValue(value);
        }

        public bool WindowsCompatibility
        {
            get => GetValue(true);
            set => SetValue(value);
        }

        public bool CopyLivePhotoFiles
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public bool CopyRawPhotoFiles
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public bool PhotoInAlbum
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public bool OverwriteSameFile
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public bool IgnoreIfFileExists
        {
            get => GetValue(true);
            set => SetValue(value);
        }

        public string SelectedPath
        {
            get => GetValue<string>(null);
            set => SetValue(value, null);
        }

        /// <summary>
        /// A FileSaveType value.
        /// </summary>
        public int SaveType
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string Pattern
        {
            get => GetValue<string>(null);
            set => SetValue(value, null);
        }

        public Task<StorageFolder> GetOrCreateThumbnailMainFolderAsync()
        {
            return SystemConfiguration.LocalFolder.CreateFolderAsync(ThumbnailFolderName, true);
        }

        public async Task<StorageFolder> GetOrCreateThumbnailFolderAsync(string deviceId)
        {
            var mainFolder = await GetOrCreateThumbnailMainFolderAsync();
            return await mainFolder.CreateFolderAsync(deviceId, true);
        }

        /// <summary>
        /// Deletes the thumbnail folders of all devices.
        /// </summary>
        public async Task ClearThumbnailAllFoldersAsync()
        {
            var mainFolder = await GetOrCreateThumbnailMainFolderAsync();
            foreach (var folder in await mainFolder.GetFoldersAsync())
            {
                await folder.DeleteAsync(true);
            }
        }

        public async Task ResetSettingsAsync()
        {
            await ResetAsync();
        }
    }
}
