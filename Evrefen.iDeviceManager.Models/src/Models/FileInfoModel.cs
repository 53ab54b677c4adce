using System;
using System.Windows.Media.Imaging;
using Evrefen.App.Extensions;

namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// A file of a device folder, as the file explorer lists it.
    /// </summary>
    public class FileInfoModel : App.NotifyPropertyChanged
    {
        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The folder on the device.
        /// </summary>
        public string Path
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// "IMG_1.JPG" gives ".JPG", with the dot and the case kept. A name without an extension,
        /// or a null name, gives "".
        /// </summary>
        public string Extension => System.IO.Path.GetExtension(Name) ?? string.Empty;

        public ulong Length
        {
            get => GetValue<ulong>();
            set => SetValue(value);
        }

        /// <summary>
        /// This is computed on each read, not stored.
        /// </summary>
        public string LengthFormatted => Length.ToFileSizeFormat();

        public DateTime CreateDate
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        /// <summary>
        /// "g" is the current culture's short date and short time.
        /// </summary>
        public string CreateDateFormatted => CreateDate.ToString("g");

        public DateTime ModifiedDate
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        public BitmapSource Icon
        {
            get => GetValue<BitmapSource>();
            set => SetValue(value);
        }

        public override string ToString()
        {
            // The dates and the icon are left out of this text.
            return $"Name:{Name}; Path:{Path}; Length:{Length}";
        }
    }
}
