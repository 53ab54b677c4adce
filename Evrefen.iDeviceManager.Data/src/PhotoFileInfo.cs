using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Evrefen.MobileDevice.Annotations;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// This represents an file located on a directory from iPhone or iPad.
    /// </summary>
    public sealed class PhotoFileInfo : FileInfo, IComparable<PhotoFileInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoFileInfo"/> class.
        /// </summary>
        public PhotoFileInfo()
        {
            // The album list is created once here and the property has no setter, so callers add
            // to it rather than replace it.
            InAlbums = new ObservableCollection<string>();
        }

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        public Guid Id
        {
            get { return _id; }
            // Each setter goes through SetValue with the property name so that change notification
            // reports the right property.
            set { SetValue(ref _id, value, nameof(Id)); }
        }

        /// <summary>
        /// Gets or sets the <see cref="Latitude" />.
        /// </summary>
        /// <value>The vertical angle.</value>
        public double Latitude
        {
            get { return _latitude; }
            set { SetValue(ref _latitude, value, nameof(Latitude)); }
        }

        /// <summary>
        /// Gets or sets the <see cref="Longitude" />.
        /// </summary>
        /// <value>The horizontal angle.</value>
        public double Longitude
        {
            get { return _longitude; }
            set { SetValue(ref _longitude, value, nameof(Longitude)); }
        }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public double Duration
        {
            get { return _duration; }
            set { SetValue(ref _duration, value, nameof(Duration)); }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public long Height
        {
            get { return _height; }
            set { SetValue(ref _height, value, nameof(Height)); }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public long Width
        {
            get { return _width; }
            set { SetValue(ref _width, value, nameof(Width)); }
        }

        /// <summary>
        /// Gets or sets the media format.
        /// </summary>
        /// <value>The media format.</value>
        public MediaFormat MediaFormat
        {
            get { return _mediaFormat; }
            set { SetValue(ref _mediaFormat, value, nameof(MediaFormat)); }
        }

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        /// <value>The orientation.</value>
        public Orientation Orientation
        {
            get { return _orientation; }
            set { SetValue(ref _orientation, value, nameof(Orientation)); }
        }

        /// <summary>
        /// Gets or sets if this file is marked as deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this file is marked as deleted; otherwise, <c>false</c>.
        /// </value>
        public bool MarkedAsDeleted
        {
            get { return _markedAsDeleted; }
            set { SetValue(ref _markedAsDeleted, value, nameof(MarkedAsDeleted)); }
        }

        /// <summary>
        /// Gets the albums that this file is in.
        /// </summary>
        /// <value>
        /// The albums.
        /// </value>
        public ObservableCollection<string> InAlbums { get; }

        /// <summary>
        /// Gets or sets the copied date.
        /// </summary>
        /// <value>
        /// The copied date.
        /// </value>
        public DateTime? CopiedDate
        {
            get
            {
                return _copiedDate;
            }
            set
            {
                SetValue(ref _copiedDate, value, nameof(CopiedDate));
            }
        }

        /// <summary>
        /// Gets whether this is a 4K video.
        /// </summary>
        /// <value>
        /// <c>true</c> if this is a 4K video; otherwise, <c>false</c>.
        /// </value>
        public bool Is4KVideo => Math.Max(Width, Height) >= 3840 && (MediaFormat == MediaFormat.Mp4 || MediaFormat == MediaFormat.QuickTime || MediaFormat == MediaFormat.Avi || MediaFormat == MediaFormat.Hevc);

        /// <summary>
        /// Gets or sets if this <see cref="PhotoFileInfo" /> uses live photo feature.
        /// </summary>
        /// <value>
        ///   <c>true</c> if use live photo; otherwise, <c>false</c>.
        /// </value>
        public bool IsLivePhoto
        {
            get { return _isLivePhoto; }
            set { SetValue(ref _isLivePhoto, value, nameof(IsLivePhoto)); }
        }

        /// <summary>
        /// Gets or sets the name of the app that imported this file, for instance: 'ProCam', 'VSCO', 'Darkroom' ...
        /// </summary>
        /// <value>The name of the app.</value>
        public string ImportedBy
        {
            get { return _importedBy; }
            set { SetValue(ref _importedBy, value, nameof(ImportedBy)); }
        }

        /// <summary>
        /// Gets or sets the path where the raw image is located.
        /// </summary>
        /// <value>The raw file path.</value>
        public string RawFilePath
        {
            get
            {
                return _rawFilePath;
            }
            set { SetValue(ref _rawFilePath, value, nameof(RawFilePath)); }
        }

        /// <summary>
        /// Gets or sets whether there is raw image for current photo.
        /// </summary>
        /// <value>Has raw image.</value>
        public bool HasRawImage
        {
            get { return _hasRawImage; }
            set { SetValue(ref _hasRawImage, value, nameof(HasRawImage)); }
        }

        /// <summary>
        /// Gets or sets the thumbnail file info reference.
        /// </summary>
        /// <value>
        /// The thumbnail.
        /// </value>
        public FileInfo Thumbnail
        {
            get { return _thumbnail; }
            set { SetValue(ref _thumbnail, value, nameof(Thumbnail)); }
        }

        /// <summary>
        /// Used to determine if this instance <see cref="PhotoFileInfo"/> comparing with another is the same file.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>Zero when both files are considered the same.</returns>
        public int CompareTo(PhotoFileInfo other)
        {
            // A null other sorts before this instance.
            if (other == null)
            {
                return -1;
            }

            // firstly compare the albums.
            int result = string.CompareOrdinal(string.Join(",", from p in other.InAlbums orderby p select p), string.Join(",", from p in InAlbums orderby p select p));

            if (result != 0)
            {
                return result;
            }

            // compare the fields
            result = Orientation.CompareTo(other.Orientation);

            if (result != 0)
            {
                return result;
            }

            // From here on the comparison walks fixed fields in order. Id, names, dates, format
            // and paths are not compared, so two distinct files with equal values compare as zero.
            result = Length.CompareTo(other.Length);

            if (result != 0)
            {
                return result;
            }

            result = Latitude.CompareTo(other.Latitude);

            if (result != 0)
            {
                return result;
            }

            result = Longitude.CompareTo(other.Longitude);

            if (result != 0)
            {
                return result;
            }

            result = Duration.CompareTo(other.Duration);

            if (result != 0)
            {
                return result;
            }

            result = Orientation.CompareTo(other.Orientation);

            if (result != 0)
            {
                return result;
            }

            result = Height.CompareTo(other.Height);

            if (result != 0)
            {
                return result;
            }

            result = Width.CompareTo(other.Width);

            if (result != 0)
            {
                return result;
            }

            result = IsLivePhoto.CompareTo(other.IsLivePhoto);

            return result;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return
                $"Id:{Id}; {base.ToString()}";
        }

        #region Backing Fields

        private Guid _id;
        private double _latitude;
        private double _longitude;
        private double _duration;
        private long _height;
        private long _width;
        private MediaFormat _mediaFormat;
        private Orientation _orientation;
        private bool _markedAsDeleted;
        private DateTime? _copiedDate;
        private bool _isLivePhoto;
        private string _importedBy;
        private string _rawFilePath;
        private bool _hasRawImage;
        private FileInfo _thumbnail;

        #endregion Backing Fields
    }
}
