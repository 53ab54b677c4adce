/*
 * A Windows Forms user control that hosts one Office component, picked by product, and shows that
 * application's name and running state in a caption. It also gives subclasses shared helpers for
 * repairs, disabled items, standard folders, folder browsing and security levels. The component is
 * loaded lazily through the frame's AutoFinder the first time OfficeComponent is read. Loading
 * also subscribes Officecomponent_RunningChanged, so the caption follows the application's state
 * from then on. The count and security-support properties report what the loaded component offers,
 * and each returns zero or false when the component lacks the matching interface.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.ColumnSorter;
using Evrefen.Common.ShellLib;
using Evrefen.Core;
using Evrefen.Office;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;
using Evrefen.OfficeCleanUP.Forms;
using Evrefen.OfficeCleanUP.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.OfficeCleanUP.Controls
{
    public class BaseControl : UserControl
    {
        #region Members

        /// <summary>
        /// Created on first use by ListViewSorter and shared by every list view that sends its
        /// column clicks to GeneralListView_ColumnClick, so the sort direction toggles per control,
        /// not per list view.
        /// </summary>
        private ListViewColumnSorter _listSorter;
        /// <summary>
        /// Holds the success dialog only while one repair reports success; the repair methods set
        /// it back to null after each showing, so the next repair builds a new form.
        /// </summary>
        private FormRepairSuccess _formRepairSuccess;
        private readonly IFrame _frame;
        /// <summary>
        /// Stays null until a load succeeds, and again after null is assigned through
        /// OfficeComponent.
        /// </summary>
        private IOfficeComponent _officecomponent;
        private readonly OfficeProducts _officeProducts;

        #endregion

        #region Events

        public event EventHandler<EnabledMenusEventArgs> EnabledMenus;
        protected virtual void OnEnabledMenus(EnabledMenusEventArgs e)
        {
            // Raising the event with no subscribers would invoke a null delegate, so the call is
            // skipped in that case.
            if (EnabledMenus != null)
            {
                EnabledMenus(this, e);
            }
        }

        #endregion

        #region Properties

        public IFrame Frame
        {
            get { return _frame; }
        }
        protected virtual ListViewColumnSorter ListViewSorter
        {
            get
            {
                if (_listSorter == null)
                {
                    _listSorter = new ListViewColumnSorter();
                }
                return _listSorter;
            }
        }
        /// <summary>
        /// If loading throws OfficeNotFoundException, the error is traced at Verbose level and null
        /// is returned. Because the field stays null, the next read tries the load again.
        /// </summary>
        protected virtual IOfficeComponent OfficeComponent
        {
            get
            {
                if (_officecomponent == null)
                {
                    try
                    {
                        // The as cast keeps the loaded object only when it derives from
                        // ComponentBase. The subscription on the next line makes the caption
                        // refresh whenever the running state changes.
                        _officecomponent = Frame.AutoFinder.LoadObject(_officeProducts) as ComponentBase;
                        _officecomponent.RunningChanged += Officecomponent_RunningChanged;
                    }
                    catch (OfficeNotFoundException ex)
                    {
                        Trace.WriteLine(this, TraceLevel.Verbose, ex);
                    }
                }
                return _officecomponent;
            }
            set
            {
                // Assigning null disposes the current component, so the next read loads a new one.
                // Assigning a non-null value replaces the old component without disposing it.
                if (value == null && _officecomponent != null)
                {
                    _officecomponent.Dispose();
                }
                _officecomponent = value;
            }
        }
        public FormRepairSuccess RepairSuccess
        {
            get { return _formRepairSuccess ?? (_formRepairSuccess = new FormRepairSuccess()); }
            set
            {
                // Any assignment, null included, disposes the previous form first; the getter then
                // creates a new form on its next read.
                if (_formRepairSuccess != null)
                {
                    _formRepairSuccess.Dispose();
                }
                _formRepairSuccess = value;
            }
        }
        /// <summary>
        /// Length of the disabled-items array. A component that failed to load is null, and null
        /// does not match the interface check, so the result is 0 in that case too.
        /// </summary>
        protected virtual int CountOfDisabledItems
        {
            get
            {
                if (OfficeComponent is IDisabledElementsSupport)
                {
                    return ((OfficeComponent as IDisabledElementsSupport).DisabledItems.DisabledItemsDatas).Length;
                }
                return 0;
            }
        }
        protected virtual int CountOfDocumentRecoveryItems
        {
            get
            {
                if (OfficeComponent is IDisabledElementsSupport)
                {
                    return ((OfficeComponent as IDisabledElementsSupport).DisabledItems.DocumentRecoveryDatas).Length;
                }
                return 0;
            }
        }
        protected virtual int CountOfStartupItemsItems
        {
            get
            {
                if (OfficeComponent is IDisabledElementsSupport)
                {
                    return ((OfficeComponent as IDisabledElementsSupport).DisabledItems.StartupItemsDatas).Length;
                }
                return 0;
            }
        }
        /// <summary>
        /// Sum of the three categories, for example 2 disabled items + 1 recovery item + 0 startup
        /// items = 3.
        /// </summary>
        protected virtual int SumOfDisabledItems
        {
            get { return CountOfDisabledItems + CountOfDocumentRecoveryItems + CountOfStartupItemsItems; }
        }
        #endregion

        #region Security
        /// <summary>
        /// True only when the component implements ISecuritySupport, its Supports.Security flag is
        /// set, and its Security object reports very-high support. The five properties below use
        /// the same three checks for other levels and options.
        /// </summary>
        protected virtual bool SecuritySupportVeryHigh
        {
            get
            {
                var isSupportedToGetOfflineCache = OfficeComponent is ISecuritySupport;
                if (isSupportedToGetOfflineCache)
                {
                    var isSecurityVeryHighSupported = OfficeComponent.Supports.Security;
                    if (!isSecurityVeryHighSupported || (!(OfficeComponent as ISecuritySupport).Security.VeryHighSupport))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        protected virtual bool SecuritySupportHigh
        {
            get
            {
                var isSupportedToGetOfflineCache = OfficeComponent is ISecuritySupport;
                if (isSupportedToGetOfflineCache)
                {
                    var isSecurityHighSupported = OfficeComponent.Supports.Security;
                    if (!isSecurityHighSupported || (!(OfficeComponent as ISecuritySupport).Security.HighSupport))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        protected virtual bool SecuritySupportMiddle
        {
            get
            {
                var isSupportedToGetOfflineCache = OfficeComponent is ISecuritySupport;
                if (isSupportedToGetOfflineCache)
                {
                    var isSecurityMiddleSupported = OfficeComponent.Supports.Security;
                    if (!isSecurityMiddleSupported || (!(OfficeComponent as ISecuritySupport).Security.MiddleSupport))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        protected virtual bool SecuritySupportLow
        {
            get
            {
                var isSupportedToGetOfflineCache = OfficeComponent is ISecuritySupport;
                if (isSupportedToGetOfflineCache)
                {
                    var isSecurityLowSupported = OfficeComponent.Supports.Security;
                    if (!isSecurityLowSupported || (!(OfficeComponent as ISecuritySupport).Security.LowSupport))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        protected virtual bool SecuritySupportDontTrustInstalledFiles
        {
            get
            {
                var isSupportedToGetOfflineCache = OfficeComponent is ISecuritySupport;
                if (isSupportedToGetOfflineCache)
                {
                    var isSecurityDontTrustInstalledFilesSupported = OfficeComponent.Supports.Security;
                    if (!isSecurityDontTrustInstalledFilesSupported || (!(OfficeComponent as ISecuritySupport).Security.DontTrustInstalledFilesSupport))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        protected virtual bool SecuritySupportAccessVBOMSupport
        {
            get
            {
                var isSupportedToGetOfflineCache = OfficeComponent is ISecuritySupport;
                if (isSupportedToGetOfflineCache)
                {
                    var isSecurityAccessVBOMSupported = OfficeComponent.Supports.Security;
                    if (!isSecurityAccessVBOMSupported || (!(OfficeComponent as ISecuritySupport).Security.AccessVBOMSupport))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }
        #endregion
        #region Constructors

        private BaseControl()
        {
        }

        private BaseControl(IFrame frame)
        {
        }

        /// <summary>
        /// Only stores the frame and the product here; the component itself is not loaded until
        /// OfficeComponent is first read.
        /// </summary>
        public BaseControl(IFrame frame, OfficeProducts officeProducts)
        {
            if (frame == null)
            {
                new ArgumentNullException("frame", "Parameter frame can not be null");
            }
            _frame = frame;
            _officeProducts = officeProducts;

            // Builds the caption, the folder dialog and the tooltip.
            InitializeComponent();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Every click flips the order: Ascending becomes Descending, and anything else, including
        /// the initial None, becomes Ascending. A click on a different column flips the order
        /// instead of resetting it. Example: column 2 clicked twice gives ascending, then
        /// descending; a following click on column 0 gives ascending.
        /// </summary>
        public virtual void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (sender is ListView == false)
            {
                return;
            }
            var listView = (ListView)sender;
            switch (ListViewSorter.Order)
            {
                case SortOrder.Ascending:
                    ListViewSorter.Order = SortOrder.Descending;
                    break;
                default:
                    ListViewSorter.Order = SortOrder.Ascending;
                    break;
            }
            ListViewSorter.SortColumn = e.Column;
            // Sort uses the list view's own ListViewItemSorter, so the order and column set above
            // apply only when that sorter is this ListViewSorter.
            listView.Sort();
        }

        /// <summary>
        /// Picks one of three caption texts. Running shows the name plus the started text. Not
        /// running but installed shows the name alone. Not installed shows the name plus the
        /// not-installed text.
        /// </summary>
        public void Officecomponent_RunningChanged(object sender, EventArgs e)
        {
            if (OfficeComponent.IsRunning == true)
            {
                cptApplication.Text = string.Format("{0} {1}", OfficeComponent.VersionReader.FullAppName, strings.AppIsStarted);
            }
            else
            {
                if (OfficeComponent.VersionReader.Installed == true)
                {
                    cptApplication.Text = OfficeComponent.VersionReader.FullAppName;
                }
                else
                {
                    cptApplication.Text = string.Format("{0} {1}", OfficeComponent.VersionReader.FullAppName, strings.NotInstalled);
                }
            }
        }

        /// <summary>
        /// Returns the existing group whose header matches, or adds and returns a new one. For a
        /// null list view, a new group is returned that is not attached to any list view.
        /// </summary>
        public virtual ListViewGroup GetListviewGroup(ListView listView, string groupName)
        {
            var isFound = false;
            var groupDemanded = new ListViewGroup(groupName);

            if (listView == null)
            {
                return groupDemanded;
            }

            foreach (ListViewGroup group in listView.Groups)
            {
                // The comparison ignores case, so a header "WORD" matches "Word". Null entries are
                // skipped.
                if (group == null || string.Compare(group.Header, groupName, true) != 0)
                {
                    continue;
                }
                groupDemanded = group;
                isFound = true;
                break;
            }

            if (isFound == false)
            {
                listView.Groups.Add(groupDemanded);
            }

            return groupDemanded;
        }

        /// <summary>
        /// Asks yes or no, with No as the default button, and repairs only on Yes. Errors never
        /// reach the caller: a missing Office install is traced as a warning, and any other
        /// exception is traced as an error with the repair message.
        /// </summary>
        public void QuickRepair(RepairOptions repairOptions)
        {
            try
            {
                if (MessageBox.Show(this, strings.SureToRepair, strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    ((IRepairSupport)OfficeComponent).Repair(repairOptions);

                    if (Frame.UserSettings.ShowRepairSuccess == true)
                    {
                        // The dialog's return value becomes the new setting, so the user can
                        // switch off later success notices from the dialog itself.
                        Frame.UserSettings.ShowRepairSuccess = RepairSuccess.ShowDialog(this, Frame, strings.RepairSuccess);
                        // Goes through the setter, which disposes the form that was just shown.
                        RepairSuccess = null;
                    }
                }
            }
            catch (OfficeNotFoundException ex)
            {
                Trace.WriteLine(this, TraceLevel.Warning, ex);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, strings.ErrorAtRepairing);
            }
        }

        public void RepairWithInstaller(bool delUserSettings)
        {

            try
            {
                // The && short-circuits, so the installer repair runs only after Yes, and the
                // success dialog appears only when that repair returns true.
                if (MessageBox.Show(this, strings.SureToReInstall, strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes &&
                    (OfficeComponent as IRepairWithInstallerSupport).RepairWithInstaller(delUserSettings) == true)
                {
                    if (Frame.UserSettings.ShowRepairSuccess == true)
                    {
                        Frame.UserSettings.ShowRepairSuccess = RepairSuccess.ShowDialog(this, Frame, strings.RepairSuccess);
                        RepairSuccess = null;
                    }
                }
            }
            catch (OfficeNotFoundException ex)
            {
                Trace.WriteLine(this, TraceLevel.Warning, ex);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, strings.ErrorAtRepairing);
            }
        }

        /// <summary>
        /// Removes the items, then reloads the component so its cached data reflect the removal. A
        /// null argument does nothing.
        /// </summary>
        public void CorrectionDisabledItems(DisabledElements disabledItems)
        {
            if (disabledItems == null)
            {
                return;
            }
            disabledItems.Remove();
            OfficeComponent.Reload();
        }

        /// <summary>
        /// Copies the text box path into the folder and saves it; no check of the path is made
        /// here. Either argument being null makes this a no-op.
        /// </summary>
        public void ChangeStandardFolder(Folder folder, TextBox folderTextBox)
        {
            if (folder == null || folderTextBox == null)
            {
                return;
            }
            folder.FolderPath = folderTextBox.Text;
            folder.Save();
        }

        public bool RemoveStandardFolder(Folder folder)
        {
            if (folder == null)
            {
                return false;
            }
            // Passes on Remove's result; returns false for a null folder.
            return folder.Remove();
        }

        /// <summary>
        /// A null or empty start path falls back to the user's Personal folder. If the user
        /// cancels, the start path is returned unchanged.
        /// </summary>
        public string FolderBrowse(string destinationPath)
        {
            if (string.IsNullOrEmpty(destinationPath) == true)
            {
                destinationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            var folderPath = destinationPath;

            // The user setting chooses between the shell API dialog, rooted at My Documents, and
            // the standard FolderBrowserDialog.
            if (Frame.UserSettings.UseAPIFolderDialog == true)
            {
                var myOpenFolder = new ShellBrowseForFolderDialog();
                myOpenFolder.SetSelection(IntPtr.Zero, strings.SelectFolderDestination); myOpenFolder.SetExpanded(IntPtr.Zero, destinationPath); myOpenFolder.SetStatusText(IntPtr.Zero, strings.SelectFolderDestination);
                myOpenFolder.RootSpecialFolder = ShellApi.CSIDL.CSIDL_MYDOCUMENTS;
                var result = myOpenFolder.ShowDialog();
                if (result == DialogResult.OK)
                {
                    folderPath = myOpenFolder.FullName;
                }
            }
            else
            {
                // Exceptions from the standard dialog are discarded, and the start path is
                // returned.
                try
                {
                    folderBrowserDialog1.Description = strings.SelectFolderDestination;
                    folderBrowserDialog1.SelectedPath = destinationPath;
                    if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                    {
                        folderPath = folderBrowserDialog1.SelectedPath;
                    }
                }
                catch
                {
                }
            }
            return folderPath;
        }

        /// <summary>
        /// The chosen level comes from the radio button's Tag. A button whose Tag is not a
        /// SecurityLevel leaves the level unchanged, as do a missing ISecuritySupport and a null
        /// Security object.
        /// </summary>
        public void SetSecurity(RadioButton securityRadioButton)
        {
            if (securityRadioButton == null || !(OfficeComponent is ISecuritySupport))
            {
                return;
            }
            Security security = (OfficeComponent as ISecuritySupport).Security;
            if (security == null)
            {
                return;
            }
            if (securityRadioButton.Tag is SecurityLevel)
            {
                security.Level = (SecurityLevel)securityRadioButton.Tag;
            }
        }
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components;
        private Evrefen.Controls.Caption cptApplication;
        private FolderBrowserDialog folderBrowserDialog1;
        private ToolTip toolTip1;

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The caption is anchored top, left and right so it stretches with the
        /// control's width. Its initial text is replaced by Officecomponent_RunningChanged once the
        /// component reports a running-state change.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            cptApplication = new Evrefen.Controls.Caption();
            folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            SuspendLayout();
            // 
            // cptApplication
            // 
            cptApplication.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            cptApplication.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            cptApplication.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.WindowsXPStyle;
            cptApplication.Location = new System.Drawing.Point(4, 5);
            cptApplication.Name = "cptApplication";
            cptApplication.Size = new Size(710, 22);
            cptApplication.TabIndex = 7;
            cptApplication.Text = "Microsoft Office Applikation";
            // 
            // toolTip1
            // 
            toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            toolTip1.IsBalloon = true;
            // 
            // BaseControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cptApplication);
            Name = "BaseControl";
            Size = new Size(718, 437);
            ResumeLayout(false);

        }
        #endregion
    }
}
