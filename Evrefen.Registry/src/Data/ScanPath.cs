using System.Xml.Serialization;
using Microsoft.Win32;

namespace Evrefen.Registry.Data
{
    /// <summary>
    /// ScanPath defines the scope of the Scan which will be run with an instance of a registry scanner.
    /// A ScanPatch defines the root of the Scan and an optionally a start key (subkey of the main
    /// key). A scan path always encloses all elements beyond the subkey.
    /// (Taken over from Evrefen.RegistryScan.Data.ScanPath; both generations use this one class.)
    /// </summary>
    public class ScanPath
    {
        private RegistryKey _mainkey;
        private RegKeyEx _regKeyEx;

        /// <summary>
        /// RegistryMainKey defines the root-key of the scan, besed on the windows registry key structure e.g. 
        /// HK_CURRENT_USER, HK_LOCAL_MACHINE. 
        /// </summary>
        [XmlIgnore]
        public RegistryKey RegistryMainKey
        {
            get { return _mainkey; }
            // A null value throws at GetType before anything is stored.
            set
            {
                if (value.GetType() != typeof(RegistryKey))
                {
                    // Matching compares the key's name string with each predefined root. If none
                    // matches, the previously stored key is kept unchanged.
                    if (value.ToString() == Microsoft.Win32.Registry.ClassesRoot.ToString())
                        _mainkey = Microsoft.Win32.Registry.ClassesRoot;
                    else if (value.ToString() == Microsoft.Win32.Registry.CurrentConfig.ToString())
                        _mainkey = Microsoft.Win32.Registry.CurrentConfig;
                    else if (value.ToString() == Microsoft.Win32.Registry.CurrentUser.ToString())
                        _mainkey = Microsoft.Win32.Registry.CurrentUser;
                    else if (value.ToString() == Microsoft.Win32.Registry.LocalMachine.ToString())
                        _mainkey = Microsoft.Win32.Registry.LocalMachine;
                    else if (value.ToString() == Microsoft.Win32.Registry.PerformanceData.ToString())
                        _mainkey = Microsoft.Win32.Registry.PerformanceData;
                    else if (value.ToString() == Microsoft.Win32.Registry.Users.ToString())
                        _mainkey = Microsoft.Win32.Registry.Users;
                }
                else
                {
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
        public string StartSubKey { get; set; }

        public bool SearchSubFoldes { get; set; }

        public string Name { get; set; }

        ///<summary>
        /// Shortname of the ScanPath which is shown in the GUI (FileBrowser)
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// Text which will be shown at the end of the scan process.
        /// </summary>
        public string GUIText { get; set; }

        /// <summary>Category the entries found under this path are reported in.</summary>
        [XmlIgnore]
        public Category Category { get; set; }

        /// <summary>
        /// Name of the check class that scans this path (e.g. "CheckSoftware").
        /// </summary>
        public string CheckName { get; set; }

        /// <summary>
        /// The scan target as a key; unless set, built from RegistryMainKey and StartSubKey.
        /// </summary>
        [XmlIgnore]
        public RegKeyEx RegKeyEx
        {
            get
            {
                return _regKeyEx ?? new RegKeyEx { MainKey = RegistryMainKey, SubKey = StartSubKey, Category = Category };
            }
            set { _regKeyEx = value; }
        }

        public ScanPath()
        {
        }

        public ScanPath(string checkName, RegistryKey mainKey, string startSubKey, bool searchSubFolders, string shortName)
        {
            CheckName = checkName;
            RegistryMainKey = mainKey;
            StartSubKey = startSubKey;
            SearchSubFoldes = searchSubFolders;
            ShortName = shortName;
            Name = shortName;
        }
    }
}
