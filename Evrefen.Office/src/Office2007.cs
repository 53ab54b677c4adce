/*
 * Represents the shared Office settings for major version 12 or later and lists the user and
 * shared template folders. Folders builds that list on first read from the current user's General
 * key under the settings path, then caches it. A Changed event from any listed Folder, or a
 * Reload, drops the cache so the next read rebuilds the list from the registry.
 */
using System;
using System.Collections.Generic;
using Evrefen.Office.Data;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.Office
{
    public class Office2007 : Office2003
    {
        /// <summary>
        /// Null until Folders is first read, and set back to null by fol_Changed and by Reload.
        /// </summary>
        private Folder[] _folders;

        public override Folder[] Folders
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

        #region Constructors

        public Office2007()
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Office))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts),
                    OfficeProducts.Office), 12));
            }
        }

        public Office2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Office))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts),
                    OfficeProducts.Office), 12));
            }
        }

        ~Office2007()
        {
            this.Dispose();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Entries added before an exception are kept. If reading SharedTemplates throws, the
        /// returned array holds only the user templates entry.
        /// </summary>
        protected override Folder[] GetFolders()
        {
            List<Folder> lstfolders = new List<Folder>();
            Folder fol = null;
            object val = null;
            try
            {
                #region Users templates

                fol = new Folder();
                // Each folder's Changed event clears the cache, so a change made through one
                // folder shows on the next read of Folders.
                fol.Changed += this.fol_Changed;
                fol.MainKey = Registry.CurrentUser;
                fol.SubKey = this.RegistrySettingsPath + @"\General";
                fol.ValueName = "UserTemplates";
                fol.Title = strings.T10024;
                val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                // With no registry value, user templates default to Microsoft\Templates under the
                // roaming application data folder.
                if (val == null)
                    val = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Templates";
                fol.FolderPath = val.ToString();
                lstfolders.Add(fol);

                #endregion

                #region Shared templates

                fol = new Folder();
                fol.Changed += this.fol_Changed;
                fol.MainKey = Registry.CurrentUser;
                fol.SubKey = this.RegistrySettingsPath + @"\General";
                fol.ValueName = "SharedTemplates";
                fol.Title = strings.T10025;
                val = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
                if (val == null)
                    val = string.Empty;
                fol.FolderPath = val.ToString();
                lstfolders.Add(fol);

                #endregion
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return lstfolders.ToArray();
        }
        #endregion

        #region Protected Methods

        private void fol_Changed(object sender, EventArgs e)
        {
            this._folders = null;
        }
        #endregion

        #region public Methods

        public override void Reload()
        {
            // The elements are cleared before the field is dropped, so a caller still holding the
            // old array sees null entries rather than stale folders.
            if (this._folders != null)
                Array.Clear(this._folders, 0, this._folders.Length);
            this._folders = null;
            // The cache is cleared before base.Reload runs.
            base.Reload();
        }
        #endregion
    }
}
