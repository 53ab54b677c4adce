using System.Collections.ObjectModel;
using Evrefen.iDeviceManager.Data;

namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// The metadata of an <see cref="ImageModel"/> that the photo filter and the details pane use.
    /// </summary>
    public class ImagePropertiesModel : App.NotifyPropertyChanged
    {
        public ImagePropertiesModel()
        {
            // InAlbums starts empty, so it is not null unless a caller sets null.
            InAlbums = new ObservableCollection<string>();
        }

        public MediaFormat MediaFormat
        {
            get => GetValue<MediaFormat>();
            set => SetValue(value);
        }

        public Orientation Orientation
        {
            get => GetValue<Orientation>();
            set => SetValue(value);
        }

        public uint Width
        {
            get => GetValue<uint>();
            set => SetValue(value);
        }

        public uint Height
        {
            get => GetValue<uint>();
            set => SetValue(value);
        }

        /// <summary>
        /// The duration of a video in seconds.
        /// </summary>
        public double Duration
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        /// <summary>
        /// This is set apart from Duration and not derived from it: changing Duration leaves this
        /// text as it was.
        /// </summary>
        public string DurationFormatted
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public double Latitude
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public double Longitude
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public string ImportedBy
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ObservableCollection<string> InAlbums
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public bool IsLivePhoto
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool Is4KVideo
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool MarkedAsDeleted
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
    }
}
