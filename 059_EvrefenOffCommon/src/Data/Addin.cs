using Microsoft.Win32;
namespace Evrefen.OffCommon.Data
{
	/// <summary>
	/// Zusammenfassende Beschreibung für Addin.
	/// </summary>
	public class Addin
	{

		/// <summary>
		/// The values are flags: Connected_BootLoad is Connected plus BootLoad, 1 | 2 = 3.
		/// </summary>
		public enum LoadType
		{
			Disconnected = 0,
			Connected = 1,
			BootLoad = 2,
			Connected_BootLoad = 3,
			DemandLoad = 8,
			ConnectFirstTime = 16,
			/// <summary>
			/// Unknown lies outside the flag values and cannot be made by combining them.
			/// </summary>
			Unknown = 999
		}

		private string _friendlyname;
		private LoadType _loadbehavior;

		private string _addintype;
		private string _filename;
		private string _description;

		private RegistryKey _mainkey;
		private string _subkey;


		public string FriendlyName
		{
			get
			{
				return _friendlyname;
			}
			set
			{
				_friendlyname = value;
			}
		}

		public string FileName
		{
			get
			{
				return _filename;
			}
			set
			{
				_filename = value;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		/// <summary>
		/// The shown type names are the constants in AddinTypes.
		/// </summary>
		public string Addintype
		{
			get
			{
				return _addintype;
			}
			set
			{
				_addintype = value;
			}
		}

		public LoadType LoadBehavior
		{
			get
			{
				return _loadbehavior;
			}
			set
			{
				_loadbehavior = value;
			}
		}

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
	}

	public class AddinTypes
	{
		/// <summary>
		/// These strings tell COM add-ins apart from other add-ins in Addintype.
		/// </summary>
		public const string ADDIN = "Addin";
		public const string COMADDIN = "COMAddin";
	}
}
