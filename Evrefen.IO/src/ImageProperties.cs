/*
 * Holds image metadata values and the EXIF-style orientation codes they use.
 */
using System;
using System.Collections.Generic;

namespace Evrefen.IO
{
    public sealed class ImageProperties
	{
		public string CameraManufacturer {
			get;
			set;
		}

		public string CameraModel {
			get;
			set;
		}

		public DateTimeOffset DateTaken {
			get;
			set;
		}

		/// <summary>
		/// Height, Width, Latitude, Longitude and Orientation have internal setters, so only code
		/// in this assembly can fill them.
		/// </summary>
		public uint Height {
			get;
			internal set;
		}

		/// <summary>
		/// Set only in the constructor, so callers add to this list rather than assign a new one.
		/// </summary>
		public IList<string> Keywords {
			get;
		}

		public double? Latitude {
			get;
			internal set;
		}

		public double? Longitude {
			get;
			internal set;
		}

		public Orientation Orientation {
			get;
			internal set;
		}

		public IReadOnlyList<string> PeopleNames {
			get;
		}

		public uint Rating {
			get;
			set;
		}

		public string Title {
			get;
			set;
		}

		public uint Width {
			get;
			internal set;
		}

        public ImageProperties()
        {
            Keywords = new List<string>();
            PeopleNames = new List<string>();
        }
    }

	/// <summary>
	/// Values 1 to 8 follow the EXIF orientation tag numbering, with 0 meaning no value is known.
	/// </summary>
	public enum Orientation {
	    Unspecified = 0,

	    Normal = 1,

	    FlipHorizontal = 2,

	    Rotate180 = 3,

	    FlipVertical = 4,

	    Transpose = 5,

	    Rotate270 = 6,

	    Transverse = 7,

	    Rotate90 = 8
	}
}
