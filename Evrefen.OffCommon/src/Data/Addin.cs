/*
 * Holds one add-in entry as plain data: its display name, file, description, kind (one of the
 * AddinTypes strings), LoadType and the registry key and subkey path that locate it. Every
 * property only reads or writes its field with no checks, so null strings and any LoadType value
 * pass through unchanged.
 */
using Microsoft.Win32;
namespace Evrefen.OffCommon.Data
{
	/// <summary>
	/// Zusammenfassende Beschreibung für Addin.
	/// </summary>
	public class Addin
	{

		/// <summary>
		/// Several names share one number, so Enum.ToString and the debugger may show any of them
		/// for a value, e.g. 3 can print as Connected_BootLoad or Startup; compare values, never
		/// names.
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
			/// 999 lies outside the LoadBehavior numbers and is reused below by LoadNA,
			/// NotSupported, notDefined and error.
			/// </summary>
			Unknown = 999,
			// The names the application back ends use for the same LoadBehavior numbers
			// (0, 1, 2, 3, 8, 9, 16); each application names them in its own words.
			// Excel
			Manual = 0, Automatical = 1, StartupUnloaded = 2, Startup = 3, OnDemand = 8, FirstTime = 16,
			// Publisher
			NotLoaded = 0, LoadAtDocumentOpen = 1, LoadFirstOnceThenLoadAtDocumentOpen = 2, ConnectAtStartup = 3,
			LoadOnDemand = 8, ConnectFirstOnceThenConnectAtStartup = 16, LoadNA = Unknown,
			// Visio
			Off = 0, OnOnly = 1, OffOnceLoaded = 2, OnStart = 3, TempUnLoaded = 16, NotSupported = Unknown,
			// Word
			Disabled = 0, OnStartLoad = 3, Loaded = 8, FirstStart = 16, notDefined = Unknown,
			// Outlook
			NotAvailable = 0, IsLoaded = 1, LoadedEachTime = 2, IsNoConnected = 3, LoadedEachTime2 = 8,
			/// <summary>
			/// 9 has only this name; no generic member above carries it.
			/// </summary>
			LoadedEachTime3 = 9, InternalError = 16, error = Unknown,
			Requeststart = 1, NoLoad = 2, FirstUse = 16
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
		public const string ADDIN = "Addin";
		public const string COMADDIN = "COMAddin";
	}
}
