/*
 * A WinForms base control that lazily loads the Office component for one product through the
 * frame's AutoFinder and hands it to subclasses through the protected OfficeComponent property.
 * Count and security-capability properties check for the matching interface on that component and
 * fall back to 0 or false when it is absent or failed to load. The RunningChanged handler,
 * attached when a load succeeds, keeps the caption in step with the application's state. Public
 * actions confirm with the user or check their input, then repair, reinstall, remove disabled
 * items, edit standard folders or set a security level; repair errors are traced, not rethrown.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Office;
using Evrefen.Office.Data;
using Common = Evrefen.Common;
using Evrefen.SystemControl.Resources;
namespace Evrefen.SystemControl.Controls
{
    public partial class OfficeBaseControl : BaseControl
    {
        /// <summary>
        /// Subscribers are notified only when OnEnabledMenus is called, by this class or a
        /// subclass.
        /// </summary>
        public event EventHandler<EnabledMenusEventArgs> EnabledMenus;
        /// <summary>
        /// Cache for the loaded component; while it is null the OfficeComponent getter tries to
        /// load again.
        /// </summary>
        private IOfficeComponent _officecomponent = null;
        /// <summary>
        /// Set once in the public constructor and passed to AutoFinder on every load attempt.
        /// </summary>
        private OfficeProducts _officeProducts;

        /// <summary>
        /// Raises EnabledMenus with this control as sender; with no subscribers it does nothing.
        /// </summary>
        protected virtual void OnEnabledMenus(EnabledMenusEventArgs e)
        {
            if (EnabledMenus != null)
            {
                EnabledMenus(this, e);
            }
        }

        /// <summary>
        /// Control zur Steuerung der spezifischen Office Komponeneten
        /// </summary>
        protected virtual IOfficeComponent OfficeComponent
        {
            get
            {
                // A failed load leaves the field null, so each later access retries the load.
                if (_officecomponent == null)
                {
                    try
                    {
                        // The RunningChanged handler is attached once per successful load, because
                        // this block runs only while the cache is empty.
                        _officecomponent = Frame.AutoFinder.LoadObject(_officeProducts) as Office.Abstract.ComponentBase;
                        // Fired, when the applcation running state changed
                        _officecomponent.RunningChanged += Officecomponent_RunningChanged;
                    }
                    catch (OfficeNotFoundException nfex)
                    {
                        // A product that is not found is traced at Verbose level and the getter
                        // returns null, so members that dereference OfficeComponent directly need
                        // the load to have succeeded.
                        Evrefen.Common.Trace.WriteLine(this, System.Diagnostics.TraceLevel.Verbose, nfex);
                    }
                }
                return _officecomponent;
            }
            set
            {
                // Assigning null disposes the current component; assigning another non-null value
                // replaces it without disposing the old one.
                if (value == null && _officecomponent != null)
                {
                    _officecomponent.Dispose();
                }
                _officecomponent= value;
            }
        }

        /// <summary>
        /// Returnes the count of disabled items in the registry.
        /// </summary>
        /// <returns>Count of disabled items</returns>
        protected virtual int CountOfDisabledItems
        {
            get
            {
                // The is test is false for a null component, so an unloaded or missing product
                // counts as 0.
                if (OfficeComponent is IDisabledElementsSupport)
                {
                    return ((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas.Length);
                }
                return 0;
            }
        }

        protected virtual int CountOfDocumentRecoveryItems
        {
            get
            {
                // Same pattern as the disabled count, but over the document recovery entries.
                if (OfficeComponent is IDisabledElementsSupport)
                {
                    return ((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas.Length);
                }
                return 0;
            }
        }

        protected virtual int CountOfStartupItemsItems
        {
            get
            {
                // Same pattern again, over the startup item entries.
                if (OfficeComponent is IDisabledElementsSupport)
                {
                    return ((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas.Length);
                }
                return 0;
            }
        }


        protected virtual int SumOfDisabledItems
        {
            get
            {
                // Adds the three counts; for example 3 disabled, 1 recovery and 0 startup entries
                // give 4.
                return CountOfDisabledItems + CountOfDocumentRecoveryItems + CountOfStartupItemsItems;
            }
        }


        // These methods return true, when the securitiy object
        // supports the required security level
        ///// <summary>
        ///// Returnes true, when the securitiy object supports VeryHigh 
        ///// </summary>
        protected virtual bool SecuritySupportVeryHigh
        {
            get
            {
                if (OfficeComponent is ISecuritySupport)
                {
                    // Both the component-level Supports.Security flag and the security object's
                    // own VeryHighSupport flag must be true; either false gives false.
                    if (OfficeComponent.Supports.Security == true &&
                        (OfficeComponent as ISecuritySupport).Security.VeryHighSupport == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        ///// <summary>
        ///// Returnes true, when the securitiy object supports High 
        ///// </summary>
        protected virtual bool SecuritySupportHigh
        {
            get
            {
                if (OfficeComponent is ISecuritySupport)
                {
                    // Same two-flag check as above, applied to HighSupport.
                    if (OfficeComponent.Supports.Security == true &&
                        (OfficeComponent as ISecuritySupport).Security.HighSupport == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        ///// <summary>
        ///// Returnes true, when the securitiy object supports Middle 
        ///// </summary>
        protected virtual bool SecuritySupportMiddle
        {
            get
            {
                if (OfficeComponent is ISecuritySupport)
                {
                    // Same two-flag check, applied to MiddleSupport.
                    if (OfficeComponent.Supports.Security == true &&
                        (OfficeComponent as ISecuritySupport).Security.MiddleSupport == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        ///// <summary>
        ///// Returnes true, when the securitiy object supports Low 
        ///// </summary>
        protected virtual bool SecuritySupportLow
        {
            get
            {
                if (OfficeComponent is ISecuritySupport)
                {
                    // Same two-flag check, applied to LowSupport.
                    if (OfficeComponent.Supports.Security == true &&
                        (OfficeComponent as ISecuritySupport).Security.LowSupport == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        protected virtual bool SecuritySupportDontTrustInstalledFiles
        {
            get
            {
                if (OfficeComponent is ISecuritySupport)
                {
                    // Same two-flag check, applied to DontTrustInstalledFilesSupport.
                    if (OfficeComponent.Supports.Security == true &&
                        (OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFilesSupport == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        protected virtual bool SecuritySupportAccessVBOMSupport
        {
            get
            {
                if (OfficeComponent is ISecuritySupport)
                {
                    // Same two-flag check, applied to AccessVBOMSupport.
                    if (OfficeComponent.Supports.Security == true &&
                        (OfficeComponent as ISecuritySupport).Security.AccessVBOMSupport == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Private, so code outside this class can only create the control through the public
        /// constructor with a product.
        /// </summary>
        private OfficeBaseControl()
            : this(null)
        {
        }


        private OfficeBaseControl(IFrame frame)
            : base(frame)
        {
        }

        public OfficeBaseControl(IFrame frame, OfficeProducts officeProducts)
            : this(frame)
        {
            if (frame == null)
            {
                new ArgumentNullException("frame", "Parameter frame can not be null");
            }
            // The product must be stored before anything reads OfficeComponent, since the getter
            // passes it to AutoFinder.
            _officeProducts = officeProducts;
            InitializeComponent();
        }

        #region public (and internal) methods
        /// <summary>
        /// Chooses the caption in order: running gives name plus AppIsStarted, otherwise installed
        /// gives the bare name, otherwise name plus NotInstalled. Reading OfficeComponent here may
        /// trigger a load if the cache is empty.
        /// </summary>
        public void Officecomponent_RunningChanged(object sender, EventArgs e)
        {
            if (OfficeComponent.IsRunning == true)
            {
                cptApplication.Text = string.Format("{0} {1}",
                    OfficeComponent.VersionReader.FullAppName,
                    strings.AppIsStarted);
            }
            else if (OfficeComponent.VersionReader.Installed == true)
            {
                cptApplication.Text = OfficeComponent.VersionReader.FullAppName;
            }
            else
            {
                cptApplication.Text = string.Format("{0} {1}",
                    OfficeComponent.VersionReader.FullAppName,
                    strings.NotInstalled);
            }
        }



        /// <summary>
        /// Repairs the installation by recreating the entries
        /// in the registry, etc.
        /// </summary>
        public void QuickRepair(RepairOptions repairOptions)
        {
            try
            {
                // Button2 (No) is the default, so pressing Enter declines the repair.
                DialogResult result = MessageBox.Show(this, strings.SureToRepair, strings.Question,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    ((IRepairSupport)OfficeComponent).Repair(repairOptions);
                    // The success dialog appears only while the user setting allows it; its return
                    // value becomes the new setting, so the user can turn off later dialogs here.
                    if (Frame.UserSettings.ShowRepairSuccess == true)
                    {
                        Frame.UserSettings.ShowRepairSuccess = RepairSuccess.ShowDialog(this, Frame, strings.RepairSuccess);
                        RepairSuccess = null;
                    }
                }
            }
            catch (OfficeNotFoundException nfex)
            {
                // A missing product is traced as a warning; any other exception is traced as an
                // error with the ErrorAtRepairing text, and neither reaches the caller.
                Common.Trace.WriteLine(this, System.Diagnostics.TraceLevel.Warning, nfex);
            }
            catch (Exception ex)
            {
                Common.Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex, strings.ErrorAtRepairing);
            }
        }


        /// <summary>
        /// Repairs the installation by useing the installer 
        /// of the selected Office application and optional removes
        /// all user settings
        /// </summary>
        /// <param name="delUserSettings"></param>
        public void RepairWithInstaller(bool delUserSettings)
        {
            try
            {
                DialogResult result = MessageBox.Show(this, strings.SureToReInstall, strings.Question,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The success dialog is shown only when the installer repair reports true; a
                    // false result ends silently.
                    if (((IRepairWithInstallerSupport)OfficeComponent).RepairWithInstaller(delUserSettings) == true)
                    {
                        if (Frame.UserSettings.ShowRepairSuccess == true)
                        {
                            Frame.UserSettings.ShowRepairSuccess = RepairSuccess.ShowDialog(this, Frame, strings.RepairSuccess);
                            RepairSuccess = null;
                        }
                    }
                }
            }
            catch (OfficeNotFoundException nfex)
            {
                Common.Trace.WriteLine(this, System.Diagnostics.TraceLevel.Warning, nfex);
            }
            catch (Exception ex)
            {
                Common.Trace.WriteLine(this, System.Diagnostics.TraceLevel.Error, ex, strings.ErrorAtRepairing);
            }
        }

        /// <summary>
        /// Deletes the disabled items, i.e. removes them
        /// from the registry
        /// </summary>
        /// <param name="disabledItems"></param>
        public void CorrectionDisabledItems(DisabledElements disabledItems)
        {
            // A null argument is ignored without touching the component.
            if (disabledItems == null)
            {
                return;
            } 
            // Removal runs before Reload so the reload sees the entries already removed.
            disabledItems.Remove();
            OfficeComponent.Reload();
        }

        /// <summary>
        /// Changes the folder path for the selected folder
        /// </summary>
        /// <param name="folder">Object specifies a Folder</param>
        /// <param name="folderTextBox">TextBox with containes a folder path</param>
        public void ChangeStandardFolder(Folder folder, TextBox folderTextBox)
        {
            if (folder == null || folderTextBox == null)
            {
                return;
            }
            // The text box content is copied as is, empty text included, and then persisted by
            // Save.
            folder.FolderPath = folderTextBox.Text;
            folder.Save();
        }

        /// <summary>
        /// Deletes the selected standard folder entry
        /// </summary>
        /// <param name="folder">Standard folder</param>
        public bool RemoveStandardFolder(Folder folder)
        {
            // Null gives false; otherwise the result of Folder.Remove is returned unchanged.
            if (folder == null)
            {
                return false;
            }
            return folder.Remove();
        }

        /// <summary>
        /// Returns without change when the button is null, the component lacks ISecuritySupport, or
        /// its Security object is null.
        /// </summary>
        public void SetSecurity(RadioButton securityRadioButton)
        {
            if (securityRadioButton == null)
            {
                return;
            } 
            if (!(OfficeComponent is ISecuritySupport))
            {
                return;
            }
            Security security = ((OfficeComponent as ISecuritySupport).Security);
            if (security == null)
            {
                return;
            }
            // Only a Tag holding a SecurityLevel value is applied; for example a string Tag leaves
            // the level as it was.
            if (securityRadioButton.Tag is SecurityLevel)
            {
                security.Level = (SecurityLevel)securityRadioButton.Tag;
            } 
        }
        #endregion
    }
}
