using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace Evrefen.Registry.Data
{
    /// <summary>
    /// A scan category: a name shown in the lists, its icon index and the registry paths (with the
    /// check that reads each) that make it up. Two categories are equal when their Icon_ID is.
    /// </summary>
    [Serializable]
    public class Category
    {
        /// <summary>
        /// Created on first read, so ScanPaths is never null, also for instances the XML serializer
        /// builds.
        /// </summary>
        private List<ScanPath> _scanPaths;

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Icon_ID")]
        public int Icon_ID { get; set; }

        [XmlIgnore]
        public object Tag { get; set; }

        /// <summary>
        /// Not serialized. A category read back from XML has only Name and Icon_ID, and its
        /// ScanPaths list is empty.
        /// </summary>
        [XmlIgnore]
        public List<ScanPath> ScanPaths
        {
            get { return _scanPaths ?? (_scanPaths = new List<ScanPath>()); }
        }

        /// <summary>
        /// Needed by XmlSerializer, which requires a parameterless constructor.
        /// </summary>
        public Category()
        {
        }

        public Category(string name, int iconId, params ScanPath[] scanPaths)
        {
            // Name must be set before the paths are added, because Add gives unnamed paths this
            // name.
            Name = name;
            Icon_ID = iconId;
            foreach (ScanPath scanPath in scanPaths)
                Add(scanPath);
        }

        public void Add(ScanPath scanPath)
        {
            // Null paths are skipped, so a params list may contain them.
            if (scanPath == null)
                return;
            // Sets the back reference. A path added to a second category ends up pointing to that
            // category.
            scanPath.Category = this;
            if (string.IsNullOrEmpty(scanPath.Name))
                scanPath.Name = Name;
            ScanPaths.Add(scanPath);
        }

        /// <summary>
        /// Equality ignores Name, so two categories with the same Icon_ID count as one in lists,
        /// dictionaries and Contains.
        /// </summary>
        public override bool Equals(object obj)
        {
            Category other = obj as Category;
            return other != null && other.Icon_ID == Icon_ID;
        }

        /// <summary>
        /// Hash on the same field as Equals, which keeps both consistent in hashed collections.
        /// </summary>
        public override int GetHashCode()
        {
            return Icon_ID.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The categories of a full registry scan, in the order they are scanned.
        /// </summary>
        public static List<Category> GetCategories()
        {
            // Each call builds new instances, but by Icon_ID they equal those of an earlier call.
            RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser;
            RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
            const string currentVersion = @"Software\Microsoft\Windows\CurrentVersion";

            // Each first argument must match a name in RegScan.CreateCheck, or the path is skipped
            // without an error. Icon IDs 0 to 11 are unique here, so equality tells every category
            // apart. The last argument is the name shown for the path. Wow6432Node holds the
            // uninstall entries of 32-bit programs on 64-bit Windows.
            return new List<Category>
            {
                new Category("ActiveX/COM", 0,
                    new ScanPath("CheckActiveXCOM", hkcu, @"Software\Classes\CLSID", false, "HKCU/CLSID"),
                    new ScanPath("CheckActiveXCOM", hklm, @"Software\Classes\CLSID", false, "HKLM/CLSID"),
                    new ScanPath("CheckActiveXCOM", hklm, @"Software\Classes\Interface", false, "HKLM/Interface")),
                new Category("Software", 1,
                    new ScanPath("CheckSoftware", hkcu, currentVersion + @"\Uninstall", true, "HKCU/Uninstall"),
                    new ScanPath("CheckSoftware", hklm, currentVersion + @"\Uninstall", true, "HKLM/Uninstall"),
                    new ScanPath("CheckSoftware", hklm, @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", true, "HKLM/Wow6432Node/Uninstall"),
                    new ScanPath("CheckSoftware", hklm, currentVersion + @"\Installer\Folders", false, "Installer/Folders")),
                new Category("Application settings", 2,
                    new ScanPath("CheckAppSettings", hkcu, "Software", false, "HKCU/Software"),
                    new ScanPath("CheckAppSettings", hklm, "Software", false, "HKLM/Software"),
                    new ScanPath("CheckAppSettings", hklm, @"Software\Microsoft\Windows NT\CurrentVersion\Fonts", false, "Fonts"),
                    new ScanPath("CheckAppSettings", hklm, @"Services\SharedAccess\Parameters\FirewallPolicy\StandardProfile\AuthorizedApplications\List", false, "Firewall"),
                    new ScanPath("CheckAppSettings", hkcu, @"AppEvents\Schemes\Apps", true, "Sounds")),
                new Category("Autostart", 3,
                    new ScanPath("CheckAutorun", hkcu, currentVersion + @"\Run", false, "HKCU/Run"),
                    new ScanPath("CheckAutorun", hkcu, currentVersion + @"\RunOnce", false, "HKCU/RunOnce"),
                    new ScanPath("CheckAutorun", hklm, currentVersion + @"\Run", false, "HKLM/Run"),
                    new ScanPath("CheckAutorun", hklm, currentVersion + @"\RunOnce", false, "HKLM/RunOnce")),
                new Category("File types", 4,
                    new ScanPath("CheckFileTypes", hklm, @"software\classes", false, "HKLM/Classes"),
                    new ScanPath("CheckFileTypes", hklm, @"software\classes\applications", false, "HKLM/Applications"),
                    new ScanPath("CheckFileTypes", hkcu, @"software\microsoft\windows\currentversion\explorer\fileexts", false, "HKCU/FileExts")),
                new Category("Hardware and system", 5,
                    new ScanPath("CheckHardware", hklm, @"System\CurrentControlSet\Services\Eventlog", true, "Eventlog")),
                new Category("History and program paths", 6,
                    new ScanPath("CheckProgressEntries", hkcu, currentVersion + @"\Explorer\FileExts", false, "FileExts"),
                    new ScanPath("CheckProgressEntries", hkcu, currentVersion + @"\Explorer\ComDlg32\OpenSaveMRU", false, "OpenSaveMRU"),
                    new ScanPath("CheckProgressEntries", hklm, currentVersion + @"\App Paths", false, "App Paths")),
                new Category("Shared files", 7,
                    new ScanPath("CheckSharedFiles", hklm, currentVersion + @"\SharedDLLs", false, "SharedDLLs")),
                new Category("Start menu", 8,
                    new ScanPath("CheckStartmenu", hkcu, currentVersion + @"\Explorer\Shell Folders", false, "Shell Folders")),
                new Category("Help files", 9,
                    new ScanPath("CheckHelpFiles", hklm, @"Software\Microsoft\Windows\Help", false, "Help"),
                    new ScanPath("CheckHelpFiles", hklm, @"Software\Microsoft\Windows\HTML Help", false, "HTML Help")),
                new Category("Network connections", 10,
                    new ScanPath("CheckNetworkConnections", hkcu, currentVersion + @"\Explorer\Map Network Drive MRU", false, "Network MRU")),
                new Category("Shortcuts", 11,
                    new ScanPath("CheckShortCuts", hkcu, currentVersion + @"\Explorer\RecentDocs", false, "RecentDocs"))
            };
        }
    }
}
