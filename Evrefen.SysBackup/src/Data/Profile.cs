/*
 * Holds one backup configuration and reads and writes it as an XML file through XMLSerializer. The
 * configuration covers a name, flags, a backup path and an encrypted password. It also holds a
 * list of files to back up, a list of files to exclude, and mappings from source folders to
 * numbered temporary folders. Most setters mark the profile as changed, and the loading and
 * listing methods clear that flag once they have filled in values the XML does not store, such as
 * the profile folder, type and description. GetAllProfiles combines a blank profile, the user
 * profiles found as .xml files in the data folder, and three built-in folder profiles.
 * CreateAndAddTemporaryPath has to register a folder before GetTemporaryPathFromBackupFile can
 * resolve files in it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;

using Evrefen.Common;
using Evrefen.SysBackup.Resources;

namespace Evrefen.SysBackup.Data
{
    /// <summary>
    /// Aufzählung der verschiedenen Profiltypen.
    /// </summary>
    public enum ProfileType
    : byte
    {
        /// <summary>
        /// Benutzerprofil
        /// </summary>
        User = 0,
        /// <summary>
        /// Programmprofil
        /// </summary>
        Application = 1
    }

    /// <summary>
    /// Aufzählung der verschiedenen Backup-Datei-Typen.
    /// </summary>
    public enum BackupElementType : byte
    { 
        /// <summary>
        /// Datei
        /// </summary>
        File = 0,
        /// <summary>
        /// Ordner
        /// </summary>
        Folder = 1
    }

    /// <summary>
    /// Beschreibung eines Konfigurationsprofils
    /// </summary>
    [XmlRoot("profile", Namespace = "http://www.evrefen.de", IsNullable = false), Serializable()]
    [DebuggerDisplay("Name={Name}; IsChanged={IsChanged}; Type={Type};Compress={Compress};OnlyNewOrChangedFiles={OnlyNewOrChangedFiles}")]
    public class Profile
    {
        #region Fields

        /// <summary>
        /// Counts up to form temporary folder names in CreateAndAddTemporaryPath; being private, it
        /// is not serialized, so each new or loaded instance starts again at 0.
        /// </summary>
        private int _pathAdminCounter;
        private string _name;
        private string _description;
        private ProfileType _type;
        private BackupFileList _backupFileList;
        /// <summary>
        /// DateTime.MinValue here means "not set"; the CreateDate getter replaces it with the
        /// current time on first read.
        /// </summary>
        private DateTime _createdate;
        private bool _compress;
        private string _backuppath;
        private string _profilefilename;
        private string _encyptedpassword;
        private object _tag;
        private bool _onlynewfiles;
        /// <summary>
        /// Set by most property setters and cleared by Save and the loading and listing methods; it
        /// is never written to the XML.
        /// </summary>
        private bool _ischanged;
        private string _profilepath;
        /// <summary>
        /// Created from ProfileFullFilePath on the first read of LastChanged or ProfileFileSize and
        /// then reused, so later changes to the profile path or file name do not redirect it.
        /// </summary>
        private FileInfo _fileInfo;
        /// <summary>
        /// Pairs of temporary folder name and original folder path, filled by
        /// CreateAndAddTemporaryPath.
        /// </summary>
        private List<PathAdmin> _pathAdminList;
        private BackupFileList _exceptionList;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initialisiert eine neue Instanz der Profile Klasse.
        /// </summary>
        public Profile()
        {
            // Defaults for a new profile: application type, compression on and only new or changed
            // files; XmlSerializer also runs this constructor before applying the stored values.
            _type = ProfileType.Application;
            _createdate = DateTime.MinValue;
            _compress = true;
            _onlynewfiles = true;
        }

        #endregion Constructor

        #region Public Propertys

        /// <summary>
        /// Ruft den Profilnamen ab oder legt diesen fest.
        /// </summary>
        [XmlElement("name")]
        public string Name
        {
            get
            {
                // An unset name falls back to the localized new-profile name, and the trimmed
                // value is written back to the field, so "  Docs " is stored as "Docs"; reading
                // never sets IsChanged.
                if (String.IsNullOrEmpty(_name))
                {
                    _name = strings.NewProfile;
                }

                _name = _name.Trim();
                return _name;
            }
            set
            {
                _name = value;
                // Any assignment, even of the same value, marks the profile as changed; BackupPath
                // is the only property here that compares first.
                IsChanged = true;
            }
        }

        /// <summary>
        /// Ruft den Profilbeschreibung ab oder legt diesen fest.
        /// </summary>
        [XmlIgnore()]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Ruft den Profiltyp ab oder legt diesen fest.
        /// </summary>
        [XmlIgnore()]
        public ProfileType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Ruft das Profilerstellungsdatum ab oder legt es fest.
        /// </summary>
        [XmlAttribute("createdate", DataType = "date")]
        public DateTime CreateDate
        {
            get
            {
                // A profile never given a date takes the time of its first read without being
                // marked changed, and because the attribute uses DataType "date", only the date
                // part survives a save and reload.
                if (_createdate == DateTime.MinValue)
                {
                    _createdate = DateTime.Now;
                }
                return _createdate;
            }
            set
            {
                _createdate = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Ruft bzw. legt fest, ob die Backupdaten komprimiert werden sollen.
        /// </summary>
        [XmlElement("compress")]
        public bool Compress
        {
            get
            {
                return _compress;
            }
            set
            {
                _compress = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Ruft bzw. legt fest, ob nur neue und geänderte Dateien backupt
        /// werden sollen.
        /// </summary>
        [XmlElement("only_new_and_changed_files")]
        public bool OnlyNewOrChangedFiles
        {
            get
            {
                return _onlynewfiles;
            }
            set
            {
                _onlynewfiles = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Ruft den BackupPath ab oder legt diesen fest.
        /// </summary>
        [XmlElement("backuppath")]
        public string BackupPath
        {
            get
            {
                return _backuppath;
            }
            set
            {
                // Only a different value marks the profile changed, so assigning the current path
                // again leaves IsChanged as it is.
                if (_backuppath != value)
                {
                    IsChanged = true;
                }

                _backuppath = value;
            }
        }

        /// <summary>
        /// Ruft das Laufwerk des Backuppfades ab.
        /// </summary>
        [XmlIgnore]
        public string BackupDrive
        {
            get
            {
                if (!string.IsNullOrEmpty(_backuppath))
                {
                    // Gives the root of the path, for example "D:\" for "D:\Backup\Jobs"; a
                    // relative path such as "Backup" has an empty root.
                    return Path.GetPathRoot(_backuppath);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Ruft den Profilpfad ab oder legt diesen fest.
        /// </summary>
        [XmlIgnore()]
        public string ProfilePath
        {
            get
            {
                if (_profilepath != null)
                {
                    // A missing trailing backslash is appended and stored, so "C:\Data" reads back
                    // as "C:\Data\" and can be joined directly with a file name; this does not set
                    // IsChanged, and the value is not serialized but set by the loaders.
                    if (!_profilepath.EndsWith(@"\"))
                    {
                        _profilepath += @"\";
                    }
                }

                return _profilepath;
            }
            set
            {
                _profilepath = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Ruft den Profildateiname ab oder legt diesen fest.
        /// </summary>
        [XmlElement("profile_filename")]
        public string ProfileFileName
        {
            get
            {
                // A missing file name is derived from Name, and ".xml" is appended when the name
                // does not contain it anywhere, so "Docs" becomes "Docs.xml"; derived values are
                // stored without setting IsChanged.
                if (String.IsNullOrEmpty(_profilefilename))
                {
                    _profilefilename = Name + ".xml";
                }

                if (!_profilefilename.Contains(".xml"))
                {
                    _profilefilename = _profilefilename + ".xml";
                }
                
                return _profilefilename;
            }
            set
            {
                _profilefilename = value;
                IsChanged = true;
            }
        }
        /// <summary>
        /// Ruft den Profilpfad inklusive Dateiname ab.
        /// </summary>
        [XmlIgnore()]
        public string ProfileFullFilePath
        {
            get
            {
                // For ProfilePath "C:\Data\" and file name "Docs.xml" this gives
                // "C:\Data\Docs.xml"; a null ProfilePath leaves just the file name.
                return ProfilePath + ProfileFileName;
            }
        }

        [XmlIgnore()]
        public string ProfileFullPath
        {
            get
            {
                // Folder named after the profile file inside the profile folder, for example
                // "C:\Data\Docs\" for "Docs.xml".
                return ProfilePath + Path.GetFileNameWithoutExtension(ProfileFileName) + @"\";
            }
        }

        [XmlIgnore()]
        public DateTime LastChanged
        {
            get
            {
                // FileInfo caches the file state from its first query, so the date reported here
                // can stay the same after the file is rewritten later; a missing file yields
                // DateTime.MinValue.
                if (_fileInfo == null)
                {
                    _fileInfo = new FileInfo(ProfileFullFilePath);
                }

                if (_fileInfo.Exists)
                {
                    return _fileInfo.LastWriteTime;
                }

                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Ruft die Profildatei-Größe ab.
        /// </summary>
        [XmlIgnore()]
        public long ProfileFileSize
        {
            get
            {
                // Shares the cached FileInfo with LastChanged, with the same caching; a missing
                // file yields 0.
                if (_fileInfo == null)
                {
                    _fileInfo = new FileInfo(ProfileFullFilePath);
                }

                if (_fileInfo.Exists)
                {
                    return _fileInfo.Length;
                }

                return 0;
            }
        }

        /// <summary>
        /// Ruft das verschlüsselte Passwort ab oder legt dieses fest.
        /// </summary>
        [XmlElement("password")]
        public string EncryptedPassword
        {
            get
            {
                return _encyptedpassword;
            }
            set
            {
                _encyptedpassword = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Ruft das im Klartext vorliegende Passwort ab.
        /// </summary>
        [XmlIgnore()]
        public string DecryptedPassword
        {
            get
            {
                string decryptedpassword = null;

                try
                {
                    // Returns null when no encrypted password is stored or when decryption throws,
                    // since the catch block discards any exception.
                    if (! String.IsNullOrEmpty(EncryptedPassword))
                    {
                        decryptedpassword = PasswordGenerator.Decrypt(EncryptedPassword);
                    }
                }
                catch
                {
                }

                return decryptedpassword;
            }
        }

        [XmlElement("tag", typeof(object))]
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
                IsChanged = true;
            }
        }

        [XmlIgnore()]
        public bool IsChanged
        {
            // Plain flag with no side effects; setting it to false is how callers mark the current
            // state as saved.
            get
            {
                return _ischanged;
            }
            set
            {
                _ischanged = value;
            }
        }

        #endregion Public Propertys

        #region Serialized Propertys

        /// <summary>
        /// Liste aller in dieser Konfiguration zu sichernden Elemente
        /// </summary>
        [XmlArrayItem("item", typeof(BackupFile)), XmlArray("backupfiles")]
        public BackupFileList BackupFileList
        {
            get
            {
                // Created empty on first read, so callers never get null; a null passed to the
                // setter is replaced by a new empty list on the next read. Unlike most properties,
                // replacing a list does not mark the profile as changed.
                if (_backupFileList == null)
                {
                    _backupFileList = new BackupFileList();
                }
                return _backupFileList;
            }
            set
            {
                _backupFileList = value;
            }
        }

        /// <summary>
        /// Liste aller in dieser Konfiguration von der Sicherung ausgenommenen Elemente
        /// </summary>
        [XmlArray("exceptions"), XmlArrayItem("item", typeof(BackupFile))]
        public BackupFileList ExceptionList
        {
            get
            {
                // Same lazy creation as BackupFileList: never null on read, and assignment does
                // not set IsChanged.
                if (_exceptionList == null)
                {
                    _exceptionList = new BackupFileList();
                }
                return _exceptionList;
            }
            set
            {
                _exceptionList = value;
            }
        }

        /// <summary>
        /// Liste aller Temporary-Path
        /// </summary>
        [XmlArrayItem("item", typeof(PathAdmin)), XmlArray("path")]
        public List<PathAdmin> PathAdminList
        {
            get
            {
                // Same lazy creation as the two file lists; the entries are written to the XML, so
                // mappings survive a save and reload.
                if (_pathAdminList == null)
                {
                    _pathAdminList = new List<PathAdmin>();
                }
                return _pathAdminList;
            }
            set
            {
                _pathAdminList = value;
            }
        }

        #endregion Serialized Propertys

        #region Public Methods

        /// <summary>
        /// Eine neue gecheckte Datei/Ordner zur Backupliste hinzufügen.
        /// </summary>
        /// <param name="fileOrFolder">Datei/Ordner</param>
        /// <param name="type">FileOrFolder-Type</param>
        public void AddCheckedElement(string fileOrFolder, BackupElementType type)
        {
            // An existing file gets its size and last write time recorded; folders, missing files
            // and an empty path are added with neither.
            BackupFile backupFile = new BackupFile(fileOrFolder, type);

            if ((!string.IsNullOrEmpty(fileOrFolder)) && (type == BackupElementType.File))
            {
                FileInfo fileInfo = new FileInfo(fileOrFolder);

                if (fileInfo.Exists)
                {
                    backupFile.Size = fileInfo.Length;
                    backupFile.LastWriteDate = fileInfo.LastWriteTime;
                }

                fileInfo = null;
            }

            BackupFileList.Add(backupFile);
            IsChanged = true;
        }

        /// <summary>
        /// Sucht alle vorhanden Profile, sowohl im übergebenen Profilpfad als auch die standardmässig enthaltenen Profile.
        /// </summary>
        /// <param name="frame">Die Basisklasse der Programmframes.</param>
        /// <returns>Gibt eine Liste aller gefundenen Profile zurück.</returns>
        public static List<Profile> GetAllProfiles(IFrameBase frame)
        {
            List<Profile> col = null;
            // The null check sits outside the try block, so this exception reaches the caller
            // instead of being swallowed below.
            if (null == frame)
            {
                throw new ArgumentNullException("frame");
            }

            try
            {
                col = new List<Profile>();

                // The list is built in a fixed order: a blank new profile first, then the stored
                // user profiles, then the My Documents, Desktop and Favorites profiles, each
                // pointing at the data folder.
                Profile profile = new Profile();
                profile.Name = strings.NewProfile;
                profile.Description = strings.NewProfileDesc;
                profile.Type = ProfileType.Application;
                profile.ProfilePath = frame.DataPath;
                // Reset last because every setter above marked the profile as changed; the
                // built-in profiles start out unmodified.
                profile.IsChanged = false;
                col.Add(profile);
            
                col.AddRange(Profile.GetUserProfiles(frame));

                profile = new Profile();
                profile.Name = strings.MyDocumentsProfile;
                profile.Description = strings.MyDocumentsProfileDesc;
                profile.Type = ProfileType.Application;
                profile.ProfilePath = frame.DataPath;
                // Each built-in profile backs up one whole special folder, added as a Folder
                // entry, so no size or date is read.
                profile.AddCheckedElement(Environment.GetFolderPath(Environment.SpecialFolder.Personal), BackupElementType.Folder);
                profile.IsChanged = false;
                col.Add(profile);

                profile = new Profile();
                profile.Name = strings.DesktopFolderProfile;
                profile.Description = strings.DesktopFolderProfileDesc;
                profile.Type = ProfileType.Application;
                profile.ProfilePath = frame.DataPath;
                profile.AddCheckedElement(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), BackupElementType.Folder);
                profile.IsChanged = false;
                col.Add(profile);

                profile = new Profile();
                profile.Name = strings.FavoritesProfile;
                profile.Description = strings.FavoritesProfileDesc;
                profile.Type = ProfileType.Application;
                profile.ProfilePath = frame.DataPath;
                profile.AddCheckedElement(Environment.GetFolderPath(Environment.SpecialFolder.Favorites), BackupElementType.Folder);
                profile.IsChanged = false;
                col.Add(profile);
            }
            catch
            {
            }
            // Any exception in the try block is discarded and the profiles collected up to that
            // point are returned, so the list can be partial.
            return col;
        }

        /// <summary>
        /// Liefert alle Benutzerdefinierten gespeicherten Profile.
        /// </summary>
        /// <param name="frame">Basisklasse</param>
        /// <returns>Liste mit Profilen</returns>
        public static List<Profile> GetUserProfiles(IFrameBase frame)
        {
            if (null == frame)
            {
                throw new ArgumentNullException("frame");
            }

            // A null name turns the search pattern into "*.xml", because string.Format writes null
            // arguments as empty text, so every profile file in the data folder is loaded.
            return GetUserProfiles(frame.DataPath, null);
        }

        /// <summary>
        /// Liefert alle Benutzerdefinierten gespeicherten Profile.
        /// </summary>
        /// <param name="dataPath">Pfadangabe</param>
        /// <param name="profileName">Profilname</param>
        public static List<Profile> GetUserProfiles(string dataPath, string profileName)
        {
            return Profile.GetUserProfiles(dataPath, profileName, false);
        }

        /// <summary>
        /// Liefert alle Benutzerdefinierten gespeicherten Profile.
        /// </summary>
        /// <param name="dataPath">Pfadangabe</param>
        /// <param name="addPathPlusProfileName">Legt fest ob der Profilbasispfad auf den Pfad + Profilnamen erweitert wird.</param>
        /// <param name="profileName">Der Profilname ohne Laufwerk und Profilendung.</param>
        public static List<Profile> GetUserProfiles(string dataPath, string profileName, bool addPathPlusProfileName)
        {
            Profile profile = null;
            List<Profile> col = new List<Profile>();
            // The trailing backslash is added before listing. For profileName "Docs" the pattern
            // "Docs*.xml" also matches "Docs2.xml", and files that fail to load come back as null
            // and are left out.
            if (! dataPath.EndsWith(@"\"))
            {
                dataPath += @"\";
            }

            foreach (string filePath in Directory.GetFiles(dataPath, string.Format("{0}*.xml", profileName)))
            {
                profile = Profile.GetUserProfile(filePath, addPathPlusProfileName);
                if (profile != null)
                {
                    col.Add(profile);
                }
            }

            return col;
        }

        /// <summary>
        /// Liefert ein Benutzerprofil
        /// </summary>
        /// <param name="filePath">Dateipfad</param>
        /// <returns>Profildaten</returns>
        public static Profile GetUserProfile(string filePath)
        {
            return Profile.GetUserProfile(filePath, false);
        }

        /// <summary>
        /// Liefert ein Benutzerprofil
        /// </summary>
        /// <param name="filePath">Dateipfad</param>
        /// <param name="addPathPlusProfileName">Legt fest ob der Profilbasispfad auf den Pfad + Profilnamen erweitert wird.</param>
        public static Profile GetUserProfile(string filePath, bool addPathPlusProfileName)
        {
            Profile profile = null;
            try
            {
                // The stored XML has no profile folder, type or description, so these are filled
                // in after loading.
                profile = XMLSerializer<Profile>.Deserialize(filePath);
                string pathName = Path.GetDirectoryName(filePath);
                if (! pathName.EndsWith(@"\"))
                {
                    pathName = pathName + @"\";
                }

                if (addPathPlusProfileName)
                {
                    // For "C:\Data\Docs.xml" the profile folder becomes "C:\Data\Docs", read back
                    // with a trailing backslash, instead of "C:\Data\".
                    profile.ProfilePath = pathName + Path.GetFileNameWithoutExtension(filePath);
                }
                else
                {
                    profile.ProfilePath = pathName;
                }

                // Every loaded profile counts as a user profile, and its description is built from
                // the stored creation date because Description is not serialized.
                profile.Type = ProfileType.User;
                profile.Description = string.Format(strings.ProfileCreated, profile.CreateDate.ToShortDateString());
                // Cleared last because the setters above marked the profile as changed.
                profile.IsChanged = false;
            }
            catch (Exception exc)
            {
                // Failures are traced at Info level; when deserialization throws, the method
                // returns null.
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, exc);
            }

            return profile;
        }

        /// <summary>
        /// Speichert ein einzelnes Profil ab.
        /// </summary>
        public void Save()
        {
            // Writes into the profile's own folder; with no ProfilePath set, the static overload
            // returns without writing anything.
            Save(this, ProfilePath);
        }

        /// <summary>
        /// Speichert ein einzelnes Profil im angegebenen Pfad ab.
        /// </summary>
        public static void Save(Profile profile, string dataPath)
        {
            try
            {
                // A null profile or an empty path is ignored without raising an error.
                if ((null == profile) || (string.IsNullOrEmpty(dataPath)))
                {
                    return;
                }

                if (!dataPath.EndsWith(@"\"))
                {
                    dataPath += @"\";
                }

                // For "C:\Data" and "Docs.xml" the target becomes "C:\Data\Docs.xml".
                dataPath += profile.ProfileFileName;

                XMLSerializer<Profile>.Serialize(profile, dataPath);
                // The flag is cleared only after serialization returns; when it throws, the error
                // is traced and the profile stays marked as changed.
                profile.IsChanged = false;
            }
            catch (Exception exc)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, exc);
            }
        }

        /// <summary>
        /// Speichert alle geänderten Profile im angegebenen Pfad ab.
        /// </summary>
        /// <param name="profiles">Profileliste</param>
        /// <param name="dataPath">Speicherpfad</param>
        public static void Save(List<Profile> profiles, string dataPath)
        {
            if ((profiles == null) ||
                (string.IsNullOrEmpty(dataPath)))
            {
                return;
            }

            // Every profile in the list is written, whether or not IsChanged is set; null entries
            // are skipped by the single-profile overload.
            foreach (Profile profile in profiles)
            {
                Save(profile, dataPath);
            }
        }

        /// <summary>
        /// Maps the folder of a file to a numbered temporary folder name, reusing the mapping when
        /// that folder already has one and adding a new PathAdmin otherwise. For "C:\Docs\a.txt" on
        /// an empty list the folder is "C:\Docs" and the result is "1000000\", and a second file
        /// from "C:\Docs" gets the same name. An empty path returns null.
        /// </summary>
        public string CreateAndAddTemporaryPath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            // A path with no extension and no trailing backslash is treated as a folder when
            // opening it as a file throws an IOException, or access is denied on an existing
            // directory; the added backslash makes
            // GetDirectoryName keep the whole folder path.
            if (string.IsNullOrEmpty(Path.GetExtension(filePath)) && (! filePath.EndsWith(@"\")))
            {
                try
                {
                    using (FileStream stream = File.OpenRead(filePath))
                    { }
                }
                catch (IOException)
                {
                    filePath += '\\';
                }
                catch (UnauthorizedAccessException)
                {
                    if (Directory.Exists(filePath))
                    {
                        filePath += '\\';
                    }
                }
            }

            // A folder path ending in a backslash keeps its full folder, so "C:\Docs\" gives
            // "C:\Docs", while "C:\Docs" without it would give "C:\".
            filePath = Path.GetDirectoryName(filePath);
            // The lookup uses exact, case-sensitive equality, so "C:\docs" and "C:\Docs" get
            // separate temporary folders here, although GetTemporaryPathFromBackupFile compares
            // without case.
            int index = PathAdminList.FindIndex(delegate(PathAdmin pathAdmin)
                                                { 
                                                    return filePath.Equals(pathAdmin.OriginalPath); 
                                                });
            string pathName = null;
            if (index <= -1)
            {
                // Temporary folder names count up from 1000000, so the first is "1000000\" and the
                // next "1000001\". The counter is not serialized and starts at 0 on each instance,
                // so names already present in the list are skipped.
                do
                {
                    pathName = string.Format(@"{0}\", 1000000 + _pathAdminCounter);
                    ++_pathAdminCounter;
                }
                while (PathAdminList.Exists(delegate(PathAdmin pathAdmin)
                                            {
                                                return pathName.Equals(pathAdmin.TmpPath);
                                            }));
                PathAdminList.Add(new PathAdmin(pathName, filePath));
            }
            else
            {   
                // A folder seen before reuses its earlier temporary name, and the counter is left
                // untouched.
                pathName = PathAdminList[index].TmpPath;
            }
            return pathName;
        }

        /// <summary>
        /// Finds the mapping whose original folder equals the folder of the given file, ignoring
        /// case, and returns its temporary folder name; CreateAndAddTemporaryPath must have
        /// registered that folder first.
        /// </summary>
        public string GetTemporaryPathFromBackupFile(string backupFile)
        {
            string filePath = Path.GetDirectoryName(backupFile);
            PathAdmin pathAdmin = PathAdminList.Find(delegate(PathAdmin pathAdminInt) 
                                                     { 
                                                         return string.Equals(pathAdminInt.OriginalPath, 
                                                                               filePath,
                                                                               StringComparison.InvariantCultureIgnoreCase); 
                                                     });
            return pathAdmin.TmpPath;
        }
        #endregion Public Methods
        
    }
}
