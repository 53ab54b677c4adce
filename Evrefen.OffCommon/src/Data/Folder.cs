/*
 * Two plain data holders. Folder pairs a folder path and title with the registry location of that
 * path: a root key, a subkey path and a value name. SecurityDatas carries Office security settings
 * as bool values, each with a matching Exist flag, plus three byte values for disabled elements
 * and a short version string, and it checks a license when built. Both classes only store what
 * callers set and open no registry key themselves.
 */
using System.ComponentModel;

using Evrefen.Common.GetLicense;

using Microsoft.Win32;

namespace Evrefen.OffCommon.Data
{
	/// <summary>
	/// Zusammenfassende Beschreibung für die Folder-Datenklasse.
	/// </summary>
	public class Folder
	{
		// Private Felder mit denen auch die Eigenschaften verbunden sind
		private string _folder;
		/// <summary>
		/// The key object is stored but neither opened nor closed here; whoever sets MainKey keeps
		/// ownership and must keep it open while it is used.
		/// </summary>
		private RegistryKey _mainkey;
		private string _subkey;
		private string _valuename;
		private string _title;

		public Folder()
		{
		}

		/// <summary>
		/// Holt oder setzt den FolderPath-Wert.
		/// </summary>
		public string FolderPath
		{
			get
			{
				return  _folder;
			}
			set
			{
				_folder = value;
			}
		}

		/// <summary>
		/// Holt oder setzt den MainKey-Wert.
		/// </summary>
		public RegistryKey MainKey
		{
			get
			{
				return  _mainkey;
			}
			set
			{
				_mainkey = value;
			}
		}

		/// <summary>
		/// Holt oder setzt den SubKey-Wert.
		/// </summary>
		public string SubKey
		{
			get
			{
				return  _subkey;
			}
			set
			{
				_subkey = value;
			}
		}

		/// <summary>
		/// Holt oder setzt den ValueName-Wert.
		/// </summary>
		public string ValueName
		{
			get
			{
				return  _valuename;
			}
			set
			{
				_valuename = value;
			}
		}

		/// <summary>
		/// Holt oder setzt den Title-Wert.
		/// </summary>
		public string Title
		{
			get
			{
				return  _title;
			}
			set
			{
				_title = value;
			}
		}
	}

	/// <summary>
	/// LicenseManager reads this attribute to pick the provider, but only the parameterless
	/// constructor asks it for a license.
	/// </summary>
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class SecurityDatas
	{
		private EvrefenLicense _license = null;
		private string _versionshort;
		private bool _veryhigh;
		/// <summary>
		/// Each setting and its Exist companion are set independently; the class never ties one to
		/// the other.
		/// </summary>
		private bool _veryhighexist;
		private bool _high;
		private bool _highexist;
		private bool _middle;
		private bool _middleexist;
		private bool _low;
		private bool _lowexist;
		private bool _donttrustinstalledfiles;
		private bool _donttrustinstalledfilesexist;
		private bool _accessvbom;
		private bool _accessvbomexist;
		// Disabled Elements
		private byte _disableditems;
		private byte _documentrecovery;
		private byte _startupitems;



		/// <summary>
		/// Initialisiert eine neue Instanz und prüft die Lizenz.
		/// </summary>
		public SecurityDatas()
		{
			// Validate throws LicenseException when the provider grants no license, so no instance
			// is built without one; a license of another type fails the cast with
			// InvalidCastException.
			this._license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
		}

		/// <summary>
		/// Takes an already obtained license and skips the check; null is accepted and stored as
		/// is.
		/// </summary>
		public SecurityDatas(EvrefenLicense license)
		{
			this._license = license;
		}

		public string VersionShort
		{
			get
			{
				return this._versionshort;
			}
			set
			{
				this._versionshort = value;
			}
		}

		public bool VeryHigh
		{
			get
			{
				return this._veryhigh;
			}
			set
			{
				this._veryhigh = value;
			}
		}

		public bool VeryHighExist
		{
			get
			{
				return this._veryhighexist;
			}
			set
			{
				this._veryhighexist = value;
			}
		}

		public bool High
		{
			get
			{
				return this._high;
			}
			set
			{
				this._high = value;
			}
		}

		public bool HighExist
		{
			get
			{
				return this._highexist;
			}
			set
			{
				this._highexist = value;
			}
		}

		public bool Middle
		{
			get
			{
				return this._middle;
			}
			set
			{
				this._middle = value;
			}
		}

		public bool MiddleExist
		{
			get
			{
				return this._middleexist;
			}
			set
			{
				this._middleexist = value;
			}
		}

		public bool Low
		{
			get
			{
				return this._low;
			}
			set
			{
				this._low = value;
			}
		}

		public bool LowExist
		{
			get
			{
				return this._lowexist;
			}
			set
			{
				this._lowexist = value;
			}
		}

		public bool DontTrustInstalledFiles
		{
			get
			{
				return this._donttrustinstalledfiles;
			}
			set
			{
				this._donttrustinstalledfiles = value;
			}
		}

		public bool DontTrustInstalledFilesExist
		{
			get
			{
				return this._donttrustinstalledfilesexist;
			}
			set
			{
				this._donttrustinstalledfilesexist = value;
			}
		}

		public bool AccessVBOM
		{
			get
			{
				return this._accessvbom;
			}
			set
			{
				this._accessvbom = value;
			}
		}

		public bool AccessVBOMExist
		{
			get
			{
				return this._accessvbomexist;
			}
			set
			{
				this._accessvbomexist = value;
			}
		}

		public byte DisabledItems
		{
			get
			{
				return this._disableditems;
			}
			set
			{
				this._disableditems = value;
			}
		}

		public byte DocumentRecovery
		{
			get
			{
				return this._documentrecovery;
			}
			set
			{
				this._documentrecovery = value;
			}
		}

		public byte StartupItems
		{
			get
			{
				return this._startupitems;
			}
			set
			{
				this._startupitems = value;
			}
		}
	}
}
