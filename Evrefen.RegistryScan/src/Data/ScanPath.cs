using Microsoft.Win32;

namespace Evrefen.RegistryScan.Data {
	/// <summary>
	/// ScanPath defines the scope of the Scan which will be run with an instance of a registry scanner.
	/// A ScanPatch defines the root of the Scan and an optionally a start key (subkey of the main
	/// key). A scan path always encloses all elements beyond the subkey.
	/// </summary>
	internal class ScanPath {

		#region
		private RegistryKey _mainkey;
		private string _subkey;
		private bool _searchsubfolders;
		private string _name;
		private string _shortname;
		private string _guitext;
		#endregion

		#region Properties
		/// <summary>
		/// RegistryMainKey defines the root-key of the scan, besed on the windows registry key structure e.g. 
		/// HK_CURRENT_USER, HK_LOCAL_MACHINE. 
		/// </summary>
		internal RegistryKey RegistryMainKey {
			get { return _mainkey; }
			// A null value throws at GetType before anything is stored.
			set {
				if (value.GetType() != typeof(RegistryKey)) {
					// Matching compares the key's name string with each predefined root. If none
					// matches, the previously stored key is kept unchanged.
					if (value.ToString() == Registry.ClassesRoot.ToString()) {
						_mainkey = Registry.ClassesRoot;
					} else if (value.ToString() == Registry.CurrentConfig.ToString()) {
						_mainkey = Registry.CurrentConfig;
					} else if (value.ToString() == Registry.CurrentUser.ToString()) {
						_mainkey = Registry.CurrentUser;
					} else if (value.ToString() == Registry.DynData.ToString()) {
						_mainkey = Registry.DynData;
					} else if (value.ToString() == Registry.LocalMachine.ToString()) {
						_mainkey = Registry.LocalMachine;
					} else if (value.ToString() == Registry.PerformanceData.ToString()) {
						_mainkey = Registry.PerformanceData;
					} else if (value.ToString() == Registry.Users.ToString()) {
						_mainkey = Registry.Users;
					}
				} else {
					// A RegistryKey is stored exactly as given, not replaced by the predefined
					// root of the same name.
					_mainkey = value;
				}
			}
		}

		/// <summary>
		/// Path relative to RegistryMainKey. It stays null until set, and nothing here checks that
		/// the key exists.
		/// </summary>
		internal string StartSubKey {
			get { return _subkey; }
			set { _subkey = value; }
		}

		internal bool SearchSubFoldes {
			get { return _searchsubfolders; }
			set { _searchsubfolders = value; }
		}

		internal string Name {
			get { return _name; }
			set { _name = value; }
		}

		///<summary>
		/// Shortname of the ScanPath which is shown in the GUI (FileBrowser)
		/// </summary>
		internal string ShortName {
			get { return _shortname; }
			set { _shortname = value; }
		}

		/// <summary>
		/// Text which will be shown at the end of the scan process.
		/// </summary>
		internal string GUIText {
			get { return _guitext; }
			set { _guitext = value; }
		}
		#endregion

		#region Constructor

		internal ScanPath() {
		}

		#endregion
	}
}
