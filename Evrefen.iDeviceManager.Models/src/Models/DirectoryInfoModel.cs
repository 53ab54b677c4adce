namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// A folder on the device or in an online storage, as the folder trees and breadcrumbs show it.
    /// </summary>
    public class DirectoryInfoModel : App.NotifyPropertyChanged
    {
        public DirectoryInfoModel()
        {
            SubDirectories = new App.ObservableRangeCollection<DirectoryInfoModel>();
        }

        /// <summary>
        /// The id the storage gives the folder (empty for the root of an online storage).
        /// </summary>
        public string Id
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The parent folder's path on the device.
        /// </summary>
        public string Path
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The new name typed by the user while renaming.
        /// </summary>
        public string Rename
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string CreateDate
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string ModifiedDate
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public DirectoryInfoModel Parent
        {
            get => GetValue<DirectoryInfoModel>();
            set => SetValue(value);
        }

        public App.ObservableRangeCollection<DirectoryInfoModel> SubDirectories
        {
            get => GetValue<App.ObservableRangeCollection<DirectoryInfoModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Whether the subfolders were read already (the tree reads them once, when the folder opens).
        /// </summary>
        public bool HasSubdirectories
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// The folder's path from the root through its parents ("/Photos/2021").
        /// </summary>
        public string GetAbsolutePath() => Combine(Name);

        /// <summary>
        /// The path the folder gets with its new name <see cref="Rename"/>.
        /// </summary>
        public string GetAbsoluteRenamePath() => Combine(Rename);

        private string Combine(string name)
        {
            var parentPath = Parent?.GetAbsolutePath() ?? string.Empty;
            return parentPath.EndsWith("/") ? parentPath + name : parentPath + "/" + name;
        }

        public override string ToString()
        {
            return $"Id:{Id}; Name:{Name}; Path:{Path}";
        }
    }
}
