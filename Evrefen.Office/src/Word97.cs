/*
 * Models Word with major version 8 or later as a component that reads its template and standard
 * folders from the registry, finds startup .dot add-ins on disk, and repairs user settings. Both
 * constructors refuse a reader whose product is not Word or whose major version is below 8. They
 * then set RegistrySettingsPath, which GetFolders and RepairSimple use to build their keys.
 * Folders and Addins are read lazily and cached, and a Changed event on any returned item, or a
 * call to Reload, drops the cache. Repair resets registry data through RepairSimple and deletes
 * the normal template and leftover owner files through RepairNormalDOT.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;
using Evrefen.Common.RegistryLib;
using Trace = Evrefen.Common.Trace;
// ReSharper disable ObjectCreationAsStatement
// ReSharper disable DoNotCallOverridableMethodsInConstructor
namespace Evrefen.Office
{
  /// <summary>
  /// Represent the Microsoft Word 97 application
  /// </summary>
  public class Word97 : ComponentBase, IAddinSupport, IFolderSupport, IRepairSupport
  {
    /// <summary>
    /// Caches for Folders and Addins; null means not yet read, or dropped by a Changed event or
    /// Reload.
    /// </summary>
    private Folder[] _folders;
    private Addin[] _addins;

    #region *** public properties ***
    /// <summary>
    /// Represent the Addins for the current application
    /// </summary>
    public virtual Addin[] Addins
    {
      get
      {
        if (_addins == null)
        {
          // GetAddins never returns null, so even an empty result is cached until a Changed event
          // or Reload drops it.
          _addins = GetAddins();
        }
        return _addins;
      }
    }
    /// <summary>
    /// Represent the standard folders for the current application
    /// </summary>
    public virtual Folder[] Folders
    {
      get
      {
        if (_folders == null)
        {
          // Same lazy pattern; a read that failed part-way leaves a shorter array, and that array
          // stays cached.
          _folders = GetFolders();
        }
        return _folders;
      }
    }
    #endregion

    #region *** constructors ***
    /// <exception cref="NotSupportedException">Thrown when the version of the component is lower than <c>8.0</c>.</exception>
    public Word97() : base((OfficeProducts)(short)OfficeProducts.Word, new RepairOptionsSupport(true, true, true))
    {
      // Example: a Word reader with major version 9 passes; a reader with version 7, or for
      // another product, throws before any event is raised.
      if (Version.Major < 8
        || VersionReader.Product != OfficeProducts.Word)
      {
        throw new NotSupportedException(string.Format(strings.T90018, GetType().Name, Enum.GetName(typeof (OfficeProducts), OfficeProducts.Word), 8));
      }
      // Loading is raised only after the check, and Loaded only after RegistrySettingsPath and the
      // supported properties are set.
      OnComponentLoading(EventArgs.Empty);
      // Example: if Versionshort were "9.0", this gives OFFICEREGPATH + "9.0\Word". The Options
      // and Data subkeys used below are built from this path.
      RegistrySettingsPath = OFFICEREGPATH + VersionReader.Versionshort + @"\Word";

      SetSupportedProperties();
      OnComponentLoaded(EventArgs.Empty);
    }
    /// <exception cref="NotSupportedException">Thrown when the version of the component is lower than <c>8.0</c>.</exception>
    public Word97(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, true, true))
    {
      // Same check as the parameterless constructor, applied to the supplied reader.
      if (Version.Major < 8
        || VersionReader.Product != OfficeProducts.Word)
      {
        throw new NotSupportedException(string.Format(strings.T90018, GetType().Name, Enum.GetName(typeof (OfficeProducts), OfficeProducts.Word), 8));
      }
      OnComponentLoading(EventArgs.Empty);
      RegistrySettingsPath = OFFICEREGPATH + VersionReader.Versionshort + @"\Word";

      SetSupportedProperties();
      OnComponentLoaded(EventArgs.Empty);
    }
    #endregion

    #region *** destructors ***
    ~Word97()
    {
      // Dispose also calls Reload, which drops the caches before the base class is disposed.
      Dispose();
    }
    #endregion

    #region *** functions ***
    /// <summary>
    /// Release the handles for this component
    /// </summary>
    public override void Dispose()
    {
      // Reload clears the cached arrays before the base class releases its resources.
      Reload();
      base.Dispose();
    }
    /// <summary>
    /// Gets a list of the standard directories saved in the registry for this application
    /// </summary>
    /// <returns>A list of directories or an empty list if none was found.</returns>
    protected virtual Folder[] GetFolders()
    {
      // Builds seven folders in a fixed order: local templates, shared templates, documents,
      // startup, tools, autosave and pictures.
      var _list = new List<Folder>();
      Folder _folder = null;
      object _value = null;

      // A single try covers all seven folders. An exception part-way is logged and the folders
      // added so far are returned, so the array can hold fewer than seven.
      try
      {
        // workgroup templates
        _folder = new Folder();
        // Every folder reports edits through Folder_Changed, which drops the cache so that the
        // next Folders read goes back to the registry.
        _folder.Changed += Folder_Changed;
        _folder.MainKey = Registry.CurrentUser;
        // Local templates live under the versioned path, while the shared templates below use the
        // common path without a version.
        _folder.SubKey = OFFICEREGPATH + VersionReader.Versionshort + @"\Common\FileNew\LocalTemplates";
        _folder.ValueName = null;
        _folder.Title = strings.T10000;

        _value = RegFunctions.GetRegistryValue(_folder.MainKey, _folder.SubKey, _folder.ValueName);
        if (_value == null)
        {
          // When the registry has no value, NT falls back to the Templates folder under
          // application data, or to Vorlagen if Templates does not exist; other systems fall back
          // to a folder below the install path.
          if (WinVer.IsNT)
          {
            _value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Templates");
            if (_value == null || !Directory.Exists(_value.ToString()))
            {
              _value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Vorlagen");
            }
          }
          else
          {
            _value = Path.Combine(VersionReader.Installpath, @"Office\Vorlagen");
          }
        }
        _folder.FolderPath = (_value != null) ? _value.ToString() : null;
        _list.Add(_folder);

        // shared templates
        _folder = new Folder();
        _folder.Changed += Folder_Changed;
        _folder.MainKey = Registry.CurrentUser;
        _folder.SubKey = OFFICEREGPATH + @"Common\FileNew\SharedTemplates";
        _folder.ValueName = null;
        _folder.Title = strings.T10001;

        _value = RegFunctions.GetRegistryValue(_folder.MainKey, _folder.SubKey, _folder.ValueName);
        if (_value == null)
        {
          if (WinVer.IsNT)
          {
            _value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Templates");
            if (_value == null || !Directory.Exists(_value.ToString()))
            {
              _value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Vorlagen");
            }
          }
          else
          {
            // Non-NT systems get an empty path here, not null.
            _value = string.Empty;
          }
        }
        _folder.FolderPath = _value.ToString();
        _list.Add(_folder);

        // document directory
        _folder = new Folder();
        _folder.Changed += Folder_Changed;
        _folder.MainKey = Registry.CurrentUser;
        _folder.SubKey = RegistrySettingsPath + @"\Options";
        _folder.ValueName = "DOC-PATH";
        _folder.Title = strings.T10002;

        _value = RegFunctions.GetRegistryValue(_folder.MainKey, _folder.SubKey, _folder.ValueName);
        if (_value == null)
        {
          // Documents fall back to the personal folder on every system.
          _value = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
        _folder.FolderPath = _value.ToString();
        _list.Add(_folder);

        // startup directory
        _folder = new Folder();
        _folder.Changed += Folder_Changed;
        _folder.MainKey = Registry.CurrentUser;
        _folder.SubKey = RegistrySettingsPath + @"\Options";
        _folder.ValueName = "STARTUP-PATH";
        _folder.Title = strings.T10003;

        _value = RegFunctions.GetRegistryValue(_folder.MainKey, _folder.SubKey, _folder.ValueName);
        if (_value == null)
        {
          if (WinVer.IsNT)
          {
            // This fallback is the same user startup folder that GetAddins scans.
            _value = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Word\Startup";
          }
          else
          {
            _value = string.Empty;
          }
        }
        _folder.FolderPath = _value.ToString();
        _list.Add(_folder);

        // tools directory
        _folder = new Folder();
        _folder.Changed += Folder_Changed;
        _folder.MainKey = Registry.CurrentUser;
        _folder.SubKey = RegistrySettingsPath + @"\Options";
        _folder.ValueName = "TOOLS-PATH";
        _folder.Title = strings.T10004;

        _value = RegFunctions.GetRegistryValue(_folder.MainKey, _folder.SubKey, _folder.ValueName);
        if (_value == null)
        {
          // Tools and picture paths have no fallback and stay empty when unset.
          _value = string.Empty;
        }
        _folder.FolderPath = _value.ToString();
        _list.Add(_folder);

        // autosave directory
        _folder = new Folder();
        _folder.Changed += Folder_Changed;
        _folder.MainKey = Registry.CurrentUser;
        _folder.SubKey = RegistrySettingsPath + @"\Options";
        _folder.ValueName = "AUTOSAVE-PATH";
        _folder.Title = strings.T10005;

        _value = RegFunctions.GetRegistryValue(_folder.MainKey, _folder.SubKey, _folder.ValueName);
        if (_value == null)
        {
          if (WinVer.IsNT)
          {
            _value = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Word";
          }
          else
          {
            _value = string.Empty;
          }
        }
        _folder.FolderPath = _value.ToString();
        _list.Add(_folder);

        // picture path
        _folder = new Folder();
        _folder.Changed += Folder_Changed;
        _folder.MainKey = Registry.CurrentUser;
        _folder.SubKey = RegistrySettingsPath + @"\Options";
        _folder.ValueName = "PICTURE-PATH";
        _folder.Title = strings.T10006;

        _value = RegFunctions.GetRegistryValue(_folder.MainKey, _folder.SubKey, _folder.ValueName);
        if (_value == null)
        {
          _value = string.Empty;
        }
        _folder.FolderPath = _value.ToString();
        _list.Add(_folder);
      } 
      catch (Exception _ex)
      {
        // Logged with no owner window; the caller still receives the partial list.
        Trace.WriteLine(null, TraceLevel.Error, _ex);
      }
      return _list.ToArray();
    }
    /// <summary>
    /// Gets a list of addins which was saved as standard startup files.
    /// </summary>
    /// <returns>A list of addins.</returns>
    protected virtual Addin[] GetAddins()
    {
      var _list = new List<Addin>();
      try
      {
        //application startup folder
        string _folder = VersionReader.Installpath + "Startup";
        _list.AddRange(GetAddins(_folder));

        //user startup folder
        _folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Word\Startup";
        _list.AddRange(GetAddins(_folder));
      }
      catch (Exception _ex)
      {
        Trace.WriteLine(null, TraceLevel.Error, _ex);
      }
      return _list.ToArray();
    }
    /// <summary>
    /// Gets a list of addins which was saved as standard startup files.
    /// </summary>
    /// <param name="folder">The directory to look in.</param>
    /// <returns>A list of addins.</returns>
    protected virtual Addin[] GetAddins(string folder)
    {
      var _addinList = new List<Addin>();
      Addin _addin = null;
      string _description = null;

      #region validate method properties
      // A null, empty or missing folder yields an empty array instead of an exception.
      if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
      {
        return new Addin[0];
      }
      #endregion

      #region Find startup directory items

      var _dir = new DirectoryInfo(folder);
      foreach (var _file in _dir.GetFiles())
      {
        // IndexOf with start 0 and count 1 tests only the first character, so "~$Normal.dot" is
        // skipped. The extension must be exactly .dot, ignoring case: "Macros.DOT" is taken, but
        // "Macros.dotm" is not.
        if (_file.Name.IndexOf('~', 0, 1) == -1
          && string.Compare(_file.Extension, ".dot", StringComparison.OrdinalIgnoreCase) == 0)
        {
          // A failure on one file is swallowed, so that file is left out and the scan goes on.
          try
          {
            _addin = new Addin();
            _addin.Changed += Addin_Changed;
            _addin.FileName = _file.FullName;
            _addin.Addintype = AddinTypes.Addin;

            _description = FileFunctions.ReadFileDescription(_file.FullName);
            // Without a description, a default text and the file name are used; otherwise both the
            // description and the product name are read from the file.
            if (string.IsNullOrEmpty(_description))
            {
              _addin.Description = strings.T10007;
              _addin.FriendlyName = _file.Name;
            }
            else
            {
              _addin.Description = _description;
              _addin.FriendlyName = FileFunctions.ReadProductName(_file.FullName);
            }
            // Every file found here is marked Connected.
            _addin.LoadBehavior = AddinLoadType.Connected;
            _addinList.Add(_addin);
          }
          catch
          {
          }
        }
      }

      #endregion
      folder = null;

      return _addinList.ToArray();
    }

    public override void Reload()
    {
      // Array.Clear nulls the elements for any caller still holding the old array, and then the
      // cache reference is dropped.
      if (_addins != null)
      {
        Array.Clear(_addins, 0, _addins.Length);
      }
      _addins = null;

      if (_folders != null)
      {
        Array.Clear(_folders, 0, _folders.Length);
      }
      _folders = null;

      // The supported properties are reapplied after the base reload.
      base.Reload();
      SetSupportedProperties();
    }

    public virtual bool Repair(RepairOptions options)
    {
      var _ret = false;
      // RepairSimple runs first and throws on null options. Its result is replaced by
      // RepairNormalDOT's when WordNormalDOT or FactorySettings is set. For example, Options plus
      // FactorySettings returns only whether the normal template was deleted.
      _ret = RepairSimple(options);

      if (options.WordNormalDOT || options.FactorySettings)
      {
        _ret = RepairNormalDOT(null);
      }
      return _ret;
    }
    protected internal override void SetSupportedProperties()
    {
      // Turns on add-ins, default paths and quick repair; COM add-ins, security, installer repair
      // and correcting disabled items stay off.
      SetProperties(supports: new SupportedFeatures(supportCOMAddins: false, supportAddins: true,
        supportSecurity: false, supportDefaultPathConfig: true, repairWithInstaller: false,
        quickRepair: true, correctingDisabledItems: false));

      // Set on top of the repair options passed to the base constructor.
      RepairSupport.WordNormalDOT = true;
    }
    internal virtual bool RepairSimple(RepairOptions options)
    {
      var _ret = false;
      RegKeyList _list = null;

      if (options == null)
      {
        // Thrown outside the try, so it reaches the caller instead of being logged.
        throw new ArgumentNullException("options", strings.T90003);
      }

      try
      {
        #region ***   Reset options to factory defaults   ***
        // FactorySettings collects the whole settings key. Otherwise Options collects only the
        // Data subkey, and Toolbars deletes just the Toolbars value there at once. With
        // FactorySettings set, the Toolbars flag is not read.
        if (options.FactorySettings)
        {
          _list = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath, true, true);
        }
        else
        {
          if (options.Options)
          {
            _list = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath + @"\Data", true, true);
          }
          //***   Reset Toolbars and Toolbar Positions    ***
          if (options.Toolbars)
          {
            //***   Toolbar Positions     ***
            var _value = RegFunctions.GetRegistryValue(Registry.CurrentUser, RegistrySettingsPath + @"\Data", "Toolbars");
            if (_value != null)
            {
              var _key = new RegKey();
              _key.MainKey = Registry.CurrentUser;
              _key.SubKey = RegistrySettingsPath + @"\Data";
              _key.KeyName = "Toolbars";
              _key.KeyType = _value.GetType();
              _key.KeyValue = _value;
              RegFunctions.DelRegistryValue(_key);
            }
          }
        }


        // Only the collected list is deleted here, so with Toolbars alone the method returns false
        // even when the Toolbars value was removed.
        if (options.FactorySettings || options.Options)
        {
          _ret = RegFunctions.DelRegistrySubKeys(_list, true);
        }
        #endregion
      }
      catch (Exception _ex)
      {
        Trace.WriteLine(null, TraceLevel.Error, _ex);
        _ret = false;
      }
      finally
      {
        // The list is disposed whether deletion succeeded or threw.
        if (_list != null)
        {
          _list.Dispose();
        }
        _list = null;
      }
      return _ret;
    }

    internal virtual bool RepairNormalDOT(IWin32Window owner)
    {
      string _tempPath = null;
      string _path;

      Trace.WriteLine(owner, TraceLevel.Verbose, string.Format("Repair Normal.dot -> Word Version: {0}", Version.Major));

      // Major version 8 reads the shared LocalTemplates key; later versions read the versioned
      // UserTemplates value.
      if (Version.Major == 8) // isWord97
      {
        _path = RegFunctions.GetRegistryValue(Registry.CurrentUser,
          OFFICEREGPATH + @"Common\FileNew\LocalTemplates", null) as string;

        if (_path == null)
        {
          if (WinVer.IsNT)
          {
            _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft\\Vorlagen");
          }
          else
          {
            _path = Path.Combine(VersionReader.Installpath, "Office\\Vorlagen");
          }
        }
      }
      else
      {
        _path = RegFunctions.GetRegistryValue(Registry.CurrentUser,
          OFFICEREGPATH + VersionReader.Versionshort + @"\Common\General", "UserTemplates") as string;

        if (_path == null)
        {
          _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Templates");
        }
        // This check also replaces a registry path that names a missing folder, not only the
        // Templates fallback.
        if (_path == null || !Directory.Exists(_path))
        {
          _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Vorlagen");
        }
      }

      _tempPath = _path;
      var _ret = false;
      try
      {
        Trace.WriteLine(owner, TraceLevel.Verbose, string.Format("Normal.dot path: {0}", _path));

        // From major version 12, normalemail.dotm and normal.dotm are both deleted, and the result
        // is that of the second delete; earlier versions delete normal.dot.
        if (Version.Major >= 12)
        {
          _ret = FileFunctions.Delete(_path, @"\normalemail.dotm", true, owner);
          _ret = FileFunctions.Delete(_path, @"\normal.dotm", true, owner);
        }
        else
        {
          _ret = FileFunctions.Delete(_path, @"\normal.dot", true, owner);
        }

        Trace.WriteLine(owner, TraceLevel.Verbose, string.Format("Result: {0}", _ret));
      }
      catch (Exception _ex)
      {
        Trace.WriteLine(owner, TraceLevel.Error, _ex);
      }

      // Runs outside the try, so owner files are cleaned even if the template delete threw. It
      // searches the template folder, the install Startup folder, the user's Word folder and the
      // temp folder.
      DeleteTempFiles(owner, _tempPath, Path.Combine(VersionReader.Installpath, "Startup"),
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Word"), Computerinfo.TempPath);

      return _ret;
    }

    private void DeleteTempFiles(IWin32Window owner, params string[] pathList)
    {
      var _searchList = new List<string>();

      foreach (var _path in pathList)
      {
        // Folders that do not exist are skipped.
        if (Directory.Exists(_path))
        {
          // "~$" is the owner-file prefix. The "*.do*" pattern matches .doc, .dot, .docx, .dotm
          // and so on. Subfolders are searched as well, except in the temp folder, where only
          // its top level is searched.
          var _option = _path == Computerinfo.TempPath ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;
          try
          {
            // Only access denial is caught for each folder; other IO errors propagate out of this
            // method and out of RepairNormalDOT.
            _searchList.AddRange(Directory.GetFiles(_path, @"~$*.do*", _option));
            _searchList.AddRange(Directory.GetFiles(_path, @"~$*.tmp", _option));
          }
          catch (UnauthorizedAccessException _ex)
          {
            Trace.WriteLine(owner, TraceLevel.Error, _ex);
          }
        }
      }
      Trace.WriteLine(owner, TraceLevel.Verbose, string.Format("temp file for deleting: {0}", _searchList.Count));

      // Matches from every folder are deleted in one call, even when the list is empty.
      FileFunctions.Delete(_searchList.ToArray(), true, owner);
    }

    private void Addin_Changed(object sender, EventArgs e)
    {
      // Editing any add-in drops the whole cache, so the next Addins read rescans both startup
      // folders.
      _addins = null;
    }
    private void Folder_Changed(object sender, EventArgs e)
    {
      // Editing any folder drops the whole folder cache in the same way.
      _folders = null;
    }
    #endregion


  }
}
