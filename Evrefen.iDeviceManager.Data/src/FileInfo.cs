using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Evrefen.MobileDevice.Annotations;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// A file on the device as the application keeps it (photo, thumbnail, ringtone): <see cref="Path"/> is its folder
    /// on the device, <see cref="Name"/> its file name. Changes are announced through <see cref="PropertyChanged"/>.
    /// </summary>
    public class FileInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return _name; }
            set { SetValue(ref _name, value, nameof(Name)); }
        }

        public string Path
        {
            get { return _path; }
            set { SetValue(ref _path, value, nameof(Path)); }
        }

        /// <summary>
        /// The size in bytes.
        /// </summary>
        public ulong Length
        {
            get { return _length; }
            set { SetValue(ref _length, value, nameof(Length)); }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { SetValue(ref _createDate, value, nameof(CreateDate)); }
        }

        public DateTime ModifiedDate
        {
            get { return _modifiedDate; }
            set { SetValue(ref _modifiedDate, value, nameof(ModifiedDate)); }
        }

        public string Extension => System.IO.Path.GetExtension(Name);

        public string NameWithoutExtension => System.IO.Path.GetFileNameWithoutExtension(Name);

        /// <summary>
        /// The full path of the file on the device ("/DCIM/100APPLE/IMG_0001.JPG").
        /// </summary>
        public string GetAbsoluteFilePath()
        {
            var path = string.IsNullOrEmpty(Path) ? "/" : Path;
            return path.EndsWith("/") ? path + Name : path + "/" + Name;
        }

        public object Clone() => MemberwiseClone();

        public override string ToString()
        {
            return $"Name:{Name}; Path:{Path}; Length:{Length}; Created:{CreateDate}; Modified:{ModifiedDate}";
        }

        /// <summary>
        /// Sets the backing field and raises <see cref="PropertyChanged"/> when the value changes.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _name;
        private string _path;
        private ulong _length;
        private DateTime _createDate;
        private DateTime _modifiedDate;
    }
}
