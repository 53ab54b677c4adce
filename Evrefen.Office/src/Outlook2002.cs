using System;
using System.IO;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;

using Evrefen.Office;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Uses the Outlook 2002 object.
    /// Just one instance of this object is allowed to exist in memory.
    /// </summary>
    public class Outlook2002 : Outlook2000, IOutlookExtendedSupport, IOutlookBaseSupport, IOutlookJournalSupport, IDisabledElementsSupport
    {
        #region Variables / Properties
        /// <summary>
        /// Contains the disabled items collection in the Outlook program.
        /// </summary>
        private DisabledElements _disabledelements;

        /// <summary>
        /// Contains the attachment security items collection in the Outlook program.
        /// </summary>
        private Attachment[] _attachments;

        /// <summary>
        /// Attachment security items collection in the Outlook program.
        /// Using When=ShiftKey value of object.
        /// </summary>
        public virtual Attachment[] AttachmentSecurity
        {
            get
            {
                // Reads the attachment list on first use. The Changed event is static, so a
                // handler is added again each time the cache is rebuilt.
                if (_attachments == null)
                {
                    _attachments = Attachment.Read(this);
                    Attachment.Changed += new EventHandler(Attachment_Changed);
                }
                return _attachments;
            }
            set
            {
                // An array assigned here stays cached until Attachment.Changed fires.
                _attachments = value;
            }
        }

        /// <summary>
        /// Gets object profile pick settings.
        /// </summary>
        public bool PickLogonProfile
        {
            get
            {
                byte tmpByte;

                bool found;
                object answer = RegFunctions.GetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Exchange\Client\Options", "PickLogonProfile", false, out found);
                // Returns true only when the value exists and parses as a byte equal to 1. Both
                // the string "1" and the number 1 count. A missing value, or one that does not
                // parse, reads as false.
                return (found && answer != null && byte.TryParse(answer.ToString(), out tmpByte) && tmpByte == 1);
            }
        }

        /// <summary>
        /// An array containing the disabled items setting by the object.
        /// The items in the array aren't loaded up automatically until some item in the department is changed or the array has become null.
        /// </summary>
        public DisabledElements DisabledItems
        {
            get
            {
                if (_disabledelements == null)
                {
                    _disabledelements = new DisabledElements(this);
                    _disabledelements.Removed += new EventHandler(DisabledElements_Removed);
                }
                return _disabledelements;
            }
        }

        /// <summary>
        /// Sets or terns on or off MinToTray setting of the Outlook. 
        /// Set the value on one or Terns on the setting. 
        /// Set to zero or just reads Tern off the setting. In case when the setting is not yet set then it is off.
        /// </summary>
        public virtual bool IsMinToTray
        {
            get
            {
                // Reads the registry on every call and keeps no cache.
                return this.GetMinToTray();
            }
            set
            {
                this.SetMinToTray(value);
            }
        }

        #endregion
        #region Constructor / Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Outlook2002"/> class.
        /// </summary>
        public Outlook2002()
        {
            // Throws if the major version is below 10 or if the reader is not for Outlook. The
            // 2002 settings are applied only after this passes.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Outlook)
                throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 10));

            SetSupportedProperties();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Outlook2002"/> class.
        /// </summary>
        /// <param name="versionReader">Can be provided when you need another set of information of the given component then the working component provides.
        /// (ie. Microsoft office information when using another Microsoft Office program).
        /// If this is null then the class will detect the current/needed information by it self.</param>
        public Outlook2002(OfficeVersionReader versionReader) : base(versionReader)
        {
            // Runs the same check when a reader is passed in.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Outlook)
                throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 10));

            this.SetSupportedProperties();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="Outlook2002"/> class.
        /// </summary>
        ~Outlook2002()
        {
            // Finalization calls Dispose, which also runs Reload.
            this.Dispose();
        }

        #endregion
        #region Overrides of Outlook.
        /// <summary>
        /// Releases all resources used by this <see cref="Outlook"/> object.
        /// </summary>
        public override void Dispose()
        {
            // Reload runs before the base dispose so that cached state is cleared first.
            this.Reload();
            base.Dispose();
        }
        /// <summary>
        /// Reloads settings the of <see cref="Outlook2002"/> object.
        /// Changing some setting with "qFixO2K2.Outlook2002" will call automatically this function.
        /// </summary>
        public override void Reload()
        {
            // The base reload runs first, then the 2002 features are applied again on top of it.
            base.Reload();
            this.SetSupportedProperties();
        }
        /// <summary>
        /// Set the settings for you qFix O2K2 for Outlook 2002.
        /// </summary>
        internal protected override void SetSupportedProperties()
        {
            base.SetSupportedProperties();
            // The 2002 feature flags replace those set by the base. The two RepairSupport flags
            // below are added on top of them.
            this.SetProperties(new SupportedFeatures(true,false, true,false, true,true,true));
            RepairSupport.OutlookAddressBar = true;
            RepairSupport.OutlookSendReceiveSettings = true;
        }

        /// <summary>
        /// Repair application with the selected options.
        /// </summary>
        /// <param name="options">Repair options.</param>
        /// <returns>Retruns true if it was a success.</returns>
        public override bool Repair(RepairOptions options)
        {
            bool retValue = true;
            RegKeyList list = null;

            try
            {
                //Outlook uses this support for factory settings.
                if (options.FactorySettings)
                {
                    // A factory reset collects the whole settings tree, subkeys included, and also
                    // deletes all four kinds of cache file.
                    list = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath, true, true);

                    // Each delete is combined into retValue together with the registry deletion
                    // below.
                    retValue &= this.DeleteFAVFile();
                    retValue &= this.DeleteOUTCMDFile();
                    retValue &= this.DeleteNK2File();
                    retValue &= DeleteSRSFile();
                }
                else
                {
                    if (options.Options)
                    {
                        // Only the Options subkey is collected here. Toolbar, address bar, Outlook
                        // bar and send/receive repairs delete files only.
                        list = RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + @"\Options", false, true);
                    }
                    if (options.Toolbars)
                    {
                        retValue &= this.DeleteOUTCMDFile();
                    }
                    if (options.OutlookAddressBar)
                    {
                        retValue &= this.DeleteNK2File();
                    }
                    if (options.OutlookBar)
                    {
                        retValue &= this.DeleteFAVFile();
                    }
                    if (options.OutlookSendReceiveSettings)
                    {
                        retValue &= this.DeleteSRSFile();
                    }
                }
                // Deletes whatever keys were collected above. When no registry option was chosen,
                // list is still null at this point.
                if (null != list)
                    retValue &= RegFunctions.DelRegistrySubKeys(list, true);
                return retValue;
            }
            catch(Exception ee)
            {
                // Any failure, including a missing Outlook folder hit while deleting files, is
                // logged and reported as false.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ee);
                retValue = false;
                return retValue;
            }
            finally
            {
                // The list is disposed whether the repair succeeds or fails.
                if (null!=list)
                    list.Dispose();
                list = null;
            }
        }

        /// <summary>
        /// Sets or terns on or off MinToTray setting of the Outlook. 
        /// </summary>
        /// <param name="value">Set the value on one or Terns on the setting. 
        /// Set to zero or just reads Tern off the setting. In case when the setting is not yet set then it is off.</param>
        internal protected void SetMinToTray(bool value)
        {
            if (value)
            {
                // Turning the setting on writes 1. Turning it off deletes the value instead of
                // writing 0, and GetMinToTray reads a missing value as off.
                RegFunctions.SetRegistryValue(Registry.CurrentUser, RegistrySettingsPath + @"\Preferences", "MinToTray", 1);
            }
            else
            {
                RegFunctions.DelRegistryValue(Registry.CurrentUser, RegistrySettingsPath + @"\Preferences", "MinToTray");
            }
        }
        /// <summary>
        /// Reads the MinToTray registry setting value from the Windows registry.
        /// </summary>
        internal protected bool GetMinToTray()
        {
            bool retValue = false;
            // A missing value reads as off.
            object answer = RegFunctions.GetRegistryValue(Registry.CurrentUser, RegistrySettingsPath + @"\Preferences", "MinToTray");
            if (answer != null)
            {
                try
                {
                    // A value of 0, or any value above 1, reads as off. A value that cannot be
                    // converted to an integer reads as off through the catch below.
                    if (Convert.ToInt32(answer) > 1 || Convert.ToInt32(answer) == 0)
                    {
                        retValue = false;
                    }
                    else
                    {
                        retValue = true;
                    }
                }
                catch
                {
                    retValue = false;
                }
            }
            return retValue;
        }
        #endregion
        #region Functions
        /// <summary>
        /// Sets the default W2K profile load up since is has no sense to even select the profile what tu load up 
        /// if WinNT has only one profile set and when this setting is anable then this dialog pop-up window is bypass and
        /// the default profile is load up.
        /// </summary>
        public void LoadAlwaysDefaultProfile(bool value)
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("LoadAlwaysDefaultProfile {0}", value));
            if (value)
            {
                // This writes the opposite of what is passed: "0" means load the default profile
                // without asking, and "1" means show the picker. The value is written as a string,
                // which the PickLogonProfile getter still parses.
                RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Exchange\Client\Options", "PickLogonProfile", "0");
            }
            else
            {
                RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Exchange\Client\Options", "PickLogonProfile", "1");
            }
        }
        /// <summary>
        /// Sets the default profile of the Outlook.
        /// </summary>
        /// <param name="email">E-mail account holding the profile name.</param>
        public void SetDefaultProfile(EMail email)
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("SetDefaultProfile {0}", email));
            // A null account is handled like an empty profile name, which removes the
            // DefaultProfile value.
            if (email == null)
            {
                this.SetDefaultProfile(String.Empty);
                return;
            }
            this.SetDefaultProfile(email.Profile);
        }
        /// <summary>
        /// Sets the default profile of the Outlook.
        /// </summary>
        /// <param name="profileName">Profile name.</param>
        public void SetDefaultProfile(string profileName)
        {
            string subKey;
            // The profiles key sits in a different place on NT-based Windows than on other Windows
            // versions.
            if (WinVer.IsNT)
            {
                subKey = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
            }
            else
            {
                subKey = @"Software\Microsoft\Windows Messaging Subsystem\Profiles";
            }
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("SetDefaultProfile {0}", profileName));
            // A null or empty name deletes DefaultProfile rather than writing an empty string.
            if (string.IsNullOrEmpty(profileName))
            {
                RegFunctions.DelRegistryValue(Registry.CurrentUser, subKey, "DefaultProfile");
                return;
            }
            RegFunctions.SetRegistryValue(Registry.CurrentUser, subKey, "DefaultProfile", profileName);
        }


        /// <summary>
        /// Startups the .pst repair tool.
        /// </summary>
        public override void StartPSTRepairTool()
        {
            // The tool's folder is the subfolder under MAPI in Common Program Files named after
            // the LCID of the installed UI language, e.g. 1033 for English.
            base.StartPSTOSTRepairTool(PSTREPAIRTOOL, System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + @"\System\MAPI\" + System.Globalization.CultureInfo.InstalledUICulture.LCID);
        }
        /// <summary>
        /// Startups the .ost repair tool.
        /// </summary>
        public override void StartOSTRepairTool()
        {
            // Uses the same language folder as the PST tool.
            base.StartPSTOSTRepairTool(OSTREPAIRTOOL, System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + @"\System\MAPI\" + System.Globalization.CultureInfo.InstalledUICulture.LCID);
        }
        #endregion
        #region Internal and Protected Functions
        /// <summary>
        /// Delete the srs file.
        /// </summary>
        /// <returns>Returns true if is was a success</returns>
        protected virtual bool DeleteSRSFile()
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "SRS files");
            // Directory.GetFiles throws if the Outlook folder under Application Data does not
            // exist. Repair catches that and returns false.
            string[] s = Directory.GetFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Outlook", "*.srs");
            return FileFunctions.Delete(s, true);
        }

        /// <summary>
        /// Deletes the NK2 file.
        /// </summary>
        /// <returns>Returns true if is was a success</returns>
        protected virtual bool DeleteNK2File()
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "NK2 files");
            // Deletes every .nk2 file in the folder, not just the one that belongs to the current
            // profile.
            string[] s = Directory.GetFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Outlook", "*.nk2");
            return FileFunctions.Delete(s, true);
        }
        /// <summary>
        /// Raise event when the attachment item is changed.
        /// Set the variable to null so the list is reloaded when retrieved again.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal void Attachment_Changed(object sender, System.EventArgs e)
        {
            // The array is cleared before the field is dropped, so anyone still holding it sees
            // only null entries.
            if (_attachments != null)
                Array.Clear(_attachments, 0, _attachments.Length);
            _attachments = null;
        }
        /// <summary>
        /// Raise event when one item is removed from the list.
        /// Set the variable to null so it is reloaded when retrieved again.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal void DisabledElements_Removed(object sender, System.EventArgs e)
        {
            // Dropping the collection makes the next read of DisabledItems build it again.
            _disabledelements = null;
        }
        #endregion
    }
}
