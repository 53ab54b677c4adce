/*
 * Represents Excel of major version 12 or later on top of the Excel 2003 component, and adds its
 * own repair. Repair collects registry keys under the current user's Excel settings path and
 * deletes the toolbar files in the user's Excel folder, then deletes the collected keys. Any
 * exception is logged and reported as false. Security flags are adjusted after construction and
 * after each Reload.
 */
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;
using Evrefen.Office.Abstract;
using System;
using System.Windows.Forms;
using System.IO;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.Office
{
    public class Excel2007 : Excel2003
    {

        #region Constructors
        public Excel2007()
        {
            // Checked after the Excel 2003 constructor has run. A major version below 12, or
            // another product, throws NotSupportedException with the class name, product name and
            // 12 as the minimum.
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Excel))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 12));
            }
            this.SetSupportedProperties();
        }

        public Excel2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Excel))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Excel), 12));
            }
            this.SetSupportedProperties();
        }

        ~Excel2007()
        {
            this.Dispose();
        }
        #endregion

        #region IRepairSupport Members

        public override bool Repair(RepairOptions options, IWin32Window owner)
        {
            // Both overloads end in RepairSimple. The owner window is handed only to the first
            // toolbar file delete.
            return this.RepairSimple(options, owner);
        }

        public override bool Repair(RepairOptions options)
        {
            // A null owner is passed, so that file delete runs without a parent window.
            return this.Repair(options, null);
        }

        /// <summary>
        /// Factory settings delete the whole Excel key. Otherwise the Options flag deletes only the
        /// Options subkey. The toolbar files are deleted before the registry keys. The result is
        /// true only when every file delete and the registry delete succeeded.
        /// </summary>
        private bool RepairSimple(RepairOptions options, IWin32Window owner)
        {
            // Stays false unless the final assignment is reached. Any exception, including one
            // from a null options, therefore yields false.
            var actresult = false;
            // Starts true so that a toolbar file that does not exist counts as success. Each
            // delete that does run is ANDed into it.
            var filesDeleted = true;
            RegKeyList rkl = null;
            string path = null;
            string filename = null;
            try
            {
                if (options.FactorySettings)
                {
                    // Factory settings take the whole settings key, so the Options flag is not
                    // looked at in this case.
                    rkl = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath, true, true);
                }
                else
                {
                    if (options.Options)
                    {
                        if (rkl == null)
                        {
                            // Only the Options subkey of the settings path is collected for
                            // deletion.
                            rkl = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + @"\Options", true, true);
                        }
                        else
                        {
                            rkl.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser,
                                this.RegistrySettingsPath + @"\Options", true, true));
                        }
                    }
                }
                if (options.Toolbars)
                {
                    if (WinVer.IsNT)
                    {
                        // On NT the toolbar files live in Microsoft\Excel under the roaming
                        // application data folder.
                        path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Excel\";
                    }
                    else
                    {
                        // Otherwise they are looked for in a fixed Vorlagen folder under the
                        // Windows path.
                        path = Computerinfo.WindowsPath + @"\Vorlagen\";
                    }
                    // The name is built from the major version. For version 12 it is Excel12.xlb,
                    // and Excel12.xls is tried only when that file is absent, so at most one of
                    // the two is deleted.
                    filename = "Excel" + Version.Major + ".xlb";
                    if (!File.Exists(path + filename))
                    {
                        filename = "Excel" + Version.Major + ".xls";
                    }
                    if (File.Exists(path + filename))
                    {
                        filesDeleted = FileFunctions.Delete(path, filename, true, owner);
                    }
                    // The .qat file is checked and deleted on its own, without the owner window.
                    // Its result is ANDed into filesDeleted.
                    filename = "Excel" + Version.Major + ".qat";
                    if (File.Exists(path + filename))
                    {
                        filesDeleted &= FileFunctions.Delete(path, filename, true);
                    }
                }
                // Without a registry option no keys were collected.
                actresult = (rkl == null || RegFunctions.DelRegistrySubKeys(rkl, true)) && filesDeleted;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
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

        #region public Methods

        public override void Reload()
        {
            base.Reload();
            this.SetSupportedProperties();
        }
        #endregion

        #region Protected Methods

        protected internal override void SetSupportedProperties()
        {
            base.SetSupportedProperties();
            if (this.Security != null)
            {
                // Extended security is turned on and the option to not trust installed files is
                // turned off, after the Excel 2003 base has applied its flags.
                this.Security.ExtendedSecuritySupport = true;
                this.Security.DontTrustInstalledFilesSupport = false;
            }
        }
        #endregion
    }
}
