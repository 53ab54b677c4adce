/*
 * Represents Publisher of major version 11 or later as a component with add-ins, folders, security
 * settings, disabled items and two repair paths. Add-ins, folders, security and disabled items are
 * each read on first access and cached in a field. Change or remove events from those objects, and
 * Reload, set the fields back to null so the next access reads them again. The constructors set
 * the registry settings path before applying the supported properties, and Repair deletes keys
 * under that path.
 */
using System;
using System.Collections.Generic;
using Evrefen.Office.Data;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;
using Evrefen.Office.Abstract;
using System.Windows.Forms;
using Evrefen.Office.Helper;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.Office
{
    public class Publisher2003 : ComponentBase, IAddinSupport, IFolderSupport, ISecuritySupport, IRepairWithInstallerSupport,
        IRepairSupport, IDisabledElementsSupport
    {

        #region private Fields

        /// <summary>
        /// The four cache fields are null until their property is first read, and each is reset to
        /// null by its event handler or by Reload.
        /// </summary>
        private Folder[] _folders;
        private Addin[] _addins;
        private Security _security;
        private DisabledElements _disabledelements;

        #endregion

        #region public Properties

        /// <summary>
        /// Built by GetAddins on first read. Addin_Changed empties the cache when any listed add-in
        /// changes.
        /// </summary>
        public virtual Addin[] Addins
        {
            get
            {
                if (this._addins == null)
                {
                    this._addins = this.GetAddins();
                }
                return this._addins;
            }
        }

        public virtual Folder[] Folders
        {
            get
            {
                if (this._folders == null)
                {
                    this._folders = this.GetFolders();
                }
                return this._folders;
            }
        }

        /// <summary>
        /// If GetSecurity returns null, null is stored, so the next read tries to read the settings
        /// again.
        /// </summary>
        public virtual Security Security
        {
            get
            {
                if (this._security == null)
                {
                    this._security = this.GetSecurity();
                }
                return this._security;
            }
        }

        public virtual DisabledElements DisabledItems
        {
            get
            {
                if (this._disabledelements == null)
                {
                    // The Removed handler drops this instance, so the next read creates a new
                    // DisabledElements for this component.
                    this._disabledelements = new DisabledElements(this);
                    this._disabledelements.Removed += new EventHandler(this.Disabledelements_Removed);
                }
                return this._disabledelements;
            }
        }
        #endregion

        #region Constructors
        public Publisher2003() : base(OfficeProducts.Publisher, new RepairOptionsSupport(true, false, true))
        {
            // The check runs before OnComponentLoading, so a rejected install throws without
            // raising either loading event.
            if ((Version.Major < 11) || (VersionReader.Product != OfficeProducts.Publisher))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof (OfficeProducts), OfficeProducts.Publisher), 11));
            }
            this.OnComponentLoading(EventArgs.Empty);
            // The path must be set before SetSupportedProperties. That method reads Security,
            // which triggers the first load of the settings, and GetFolders builds its keys from
            // this path.
            this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + @"\Publisher";
            this.SetSupportedProperties();
            // Loaded is raised only after the path and the flags are in place.
            this.OnComponentLoaded(EventArgs.Empty);
        }

        public Publisher2003(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, false, true))
        {
            if ((Version.Major < 11) || (VersionReader.Product != OfficeProducts.Publisher))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof (OfficeProducts), OfficeProducts.Publisher), 11));
            }
            this.OnComponentLoading(EventArgs.Empty);
            this.RegistrySettingsPath = OFFICEREGPATH + this.VersionReader.Versionshort + @"\Publisher";
            this.SetSupportedProperties();
            this.OnComponentLoaded(EventArgs.Empty);
        }

        ~Publisher2003()
        {
            this.Dispose();
        }
        #endregion

        #region public Methods

        public override void Dispose()
        {
            // Reload runs first, so the cached arrays are cleared and the caches dropped before
            // base cleanup. Because Reload ends with SetSupportedProperties, Security is read once
            // more here.
            this.Reload();
            base.Dispose();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Builds three entries from values directly under the settings key. Default_Path and
        /// Doc_Path default to the Documents folder, and Picture_path defaults to My Pictures.
        /// Entries added before an exception are kept in the returned array.
        /// </summary>
        protected virtual Folder[] GetFolders()
        {
            List<Folder> lstfolders = new List<Folder>();
            Folder fol = null;
            object val = null;
            try
            {
                fol = new Folder();
                fol.Changed += this.Folder_Changed;
                fol.MainKey = Registry.CurrentUser;
                fol.SubKey = this.RegistrySettingsPath;
                fol.ValueName = "Default_Path";
                fol.Title = strings.T10029;
                val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                if (val == null)
                    val = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                fol.FolderPath = val.ToString();
                lstfolders.Add(fol);

                fol = new Folder();
                fol.Changed += this.Folder_Changed;
                fol.MainKey = Registry.CurrentUser;
                fol.SubKey = this.RegistrySettingsPath;
                fol.ValueName = "Doc_Path";
                fol.Title = strings.T10030;
                val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                if (val == null)
                    val = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                fol.FolderPath = val.ToString();
                lstfolders.Add(fol);

                fol = new Folder();
                fol.Changed += this.Folder_Changed;
                fol.MainKey = Registry.CurrentUser;
                fol.SubKey = this.RegistrySettingsPath;
                fol.ValueName = "Picture_path";
                fol.Title = strings.T10031;
                val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                if (val == null)
                    val = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                fol.FolderPath = val.ToString();
                lstfolders.Add(fol);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return lstfolders.ToArray();
        }

        protected virtual Addin[] GetAddins()
        {
            // The add-ins key contains no version number, so every version that uses this method
            // reads the same key.
            const string addinspath = @"Software\Microsoft\Office\Publisher\Addins";
            return this.GetCOMAddins(addinspath, this.Addin_Changed);
        }

        protected virtual Security GetSecurity()
        {
            try
            {
                // Stored in the field as well as returned, so the Saved handler is wired and the
                // flags are set on the same object the getter caches.
                this._security = Security.Read(this);
                this._security.Saved += this.Security_Changed;
                this._security.VeryHighSupport = true;
                this._security.HighSupport = true;
                this._security.MiddleSupport = true;
                this._security.LowSupport = true;
                this._security.AccessVBOMSupport = true;
                this._security.DontTrustInstalledFilesSupport = true;
            }
            catch (Exception ex)
            {
                // On failure the field is returned as it stands: null if Read threw, or an object
                // with only some flags set if a later step threw.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return this._security;
        }

        #endregion

        #region public Methods

        public override void Reload()
        {
            // The arrays are cleared before being dropped, so callers still holding them see null
            // entries.
            if (this._addins != null)
                Array.Clear(this._addins, 0, this._addins.Length);
            this._addins = null;
            if (this._folders != null)
                Array.Clear(this._folders, 0, this._folders.Length);
            this._folders = null;
            // Security and disabled items are dropped too. SetSupportedProperties then reads
            // Security, so the settings are reloaded at once rather than on next use.
            this._security = null;
            this._disabledelements = null;
            base.Reload();
            this.SetSupportedProperties();
        }

        #endregion

        #region Protected Methods

        protected internal override void SetSupportedProperties()
        {
            // This override does not call a base version, so at this level only these flags and
            // the very high security option are applied.
            this.SetProperties(new SupportedFeatures(true, false, true, true, true, true, true));
            if (this.Security != null)
                this.Security.VeryHighSupport = true;
        }
        #endregion

        #region IRepairSupport Members

        public virtual bool Repair(RepairOptions options)
        {
            return this.RepairSimple(options);
        }
        #endregion

        #region private Methods

        private bool RepairSimple(RepairOptions options)
        {
            var actresult = false;
            RegKeyList rkl = null;
            // A null options throws before the try block, so unlike the other failures it reaches
            // the caller instead of returning false.
            if (options == null)
            {
                throw new NullReferenceException(strings.T90003);
            }
            try
            {
                // Factory settings delete the whole settings key. Otherwise the Options flag
                // deletes only the Settings subkey.
                if (options.FactorySettings)
                {
                    rkl = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath, true, true);
                }
                else if (options.Options)
                {
                    rkl = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + @"\Settings", true, true);
                }
                actresult = RegFunctions.DelRegistrySubKeys(rkl, true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                // Any exception while collecting or deleting keys is logged and makes the repair
                // return false.
                actresult = false;
            }
            finally
            {
                // The key list is disposed on every path, including after an exception.
                rkl?.Dispose();
                rkl = null;
            }
            return actresult;
        }
        #endregion

        #region eventHandler

        protected internal void Disabledelements_Removed(object sender, EventArgs e)
        {
            // The next read of DisabledItems creates a fresh instance.
            this._disabledelements = null;
        }
        #endregion

        public bool RepairWithInstaller(bool delUserSettings)
        {
            // Major version 8 is rejected with a message naming the application. Any other version
            // is passed, with the flag, to the installer helper, whose result is returned.
            if (Version.Major == 8)
            {
                throw new NotSupportedException(string.Format(strings.T90002, VersionReader.AppName));
            }
            return Helper.RepairWithInstaller.Start(this, delUserSettings);
        }

        #region eventHandler

        protected internal void Addin_Changed(object sender, EventArgs e)
        {
            // The next read of Addins rebuilds the list from the registry.
            this._addins = null;
        }

        protected internal void Folder_Changed(object sender, EventArgs e)
        {
            // The next read of Folders rebuilds the list from the registry.
            this._folders = null;
        }

        protected internal void Security_Changed(object sender, EventArgs e)
        {
            this._security = null;
            // The settings are read again, and the later versions set their security options on them.
            this.SetSupportedProperties();
        }
        #endregion
    }
}
