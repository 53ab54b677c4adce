using System;
using System.Collections.ObjectModel;
using Evrefen.iDeviceManager.Data;

namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// The choices of the photo filter: the photos view model shows only the images that match all of them.
    /// </summary>
    public class PhotoFilterModel : App.NotifyPropertyChanged
    {
        public PhotoFilterModel()
        {
            Albums = new ObservableCollection<string>();
            ImportedBy = new ObservableCollection<string>();
            SelectedAlbums = new ObservableCollection<string>();
            SelectedImportedBy = new ObservableCollection<string>();
            SelectedDates = new ObservableCollection<DateTime>();
            SelectedMediaTypes = new ObservableCollection<MediaFormat>();
        }

        /// <summary>
        /// The albums found on the device.
        /// </summary>
        public ObservableCollection<string> Albums
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public string Album
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The apps that imported photos on the device.
        /// </summary>
        public ObservableCollection<string> ImportedBy
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public ObservableCollection<string> SelectedAlbums
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public ObservableCollection<string> SelectedImportedBy
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public ObservableCollection<DateTime> SelectedDates
        {
            get => GetValue<ObservableCollection<DateTime>>();
            set => SetValue(value);
        }

        public ObservableCollection<MediaFormat> SelectedMediaTypes
        {
            get => GetValue<ObservableCollection<MediaFormat>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Part of the name the images must contain.
        /// </summary>
        public string ImageName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The smallest file size shown.
        /// </summary>
        public double ImageSize
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        /// <summary>
        /// The largest file size found (the upper end of the size slider).
        /// </summary>
        public double MaxImageSize
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public bool ShowDeleted
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool ShowLivePhotos
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool Show4KVideos
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool ShowNotCopiedPhotosOnly
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
    }
}
