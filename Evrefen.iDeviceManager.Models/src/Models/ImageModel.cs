using System;

namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// A photo or video of the device as the photo gallery shows it (mapped from a PhotoFileInfo).
    /// </summary>
    public class ImageModel : App.NotifyPropertyChanged
    {
        public ImageModel()
        {
            Properties = new ImagePropertiesModel();
        }

        public Guid Id
        {
            get => GetValue<Guid>();
            set => SetValue(value);
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The local file shown for the item (its thumbnail once loaded).
        /// </summary>
        public string FilePath
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The full path of the photo on the device.
        /// </summary>
        public string SourcePath
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Extension => System.IO.Path.GetExtension(Name);

        public ulong Length
        {
            get => GetValue<ulong>();
            set => SetValue(value);
        }

        /// <summary>
        /// The size for display ("1 MB").
        /// </summary>
        public string FileSize
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public DateTime CreateDateTime
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        public string CreateDateOnly
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool HasCopied
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IsLocalAvailable
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public double DisplayWidth
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public double DisplayHeight
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public ImagePropertiesModel Properties
        {
            get => GetValue<ImagePropertiesModel>();
            set => SetValue(value);
        }

        public override string ToString()
        {
            return $"Id:{Id}; Name:{Name}; Length:{Length}; Created:{CreateDateTime}; FilePath:{FilePath}";
        }
    }
}
