/*
 * Lets the user choose installed Office products and a repair mode, then repairs them one after
 * another on the UI thread. After Load, a one-shot timer scans which products exist and enables
 * only the matching checkboxes; the "all installed" checkbox copies its state onto the installed
 * product boxes and locks them. The start button runs StartRepairAssistant, which either does one
 * combined Office repair or walks each checked box through RepairApplicationHelper,
 * RepairApplication and IsCloseRunningApp while advancing a progress bar. The _isRepairing flag
 * forces IsAnyCheckboxChecked to false, so checkbox events raised while boxes are cleared during a
 * repair cannot re-enable the start button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Evrefen.Controls;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Office;
using Evrefen.SystemControl.Resources;
using Evrefen.SystemControl.Forms;
using System.Threading;

namespace Evrefen.SystemControl.Controls
{
    public partial class OfficeWizardControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Raised through OnStartWizard and OnEndWizard, which check for subscribers first so
        /// raising with no handlers attached does nothing.
        /// </summary>
        public event EventHandler StartWizard;
        public event EventHandler EndWizard;

        /// <summary>
        /// Decides whether the start button may be enabled; the "all installed" box counts as a
        /// selection on its own.
        /// </summary>
        private bool IsAnyCheckboxChecked
        {
            get
            {
                // While a repair runs, this reports false so CheckboxChecked_Changed, triggered
                // when RepairApplicationHelper unchecks boxes, keeps the button disabled.
                if (_isRepairing)
                    return false;

                return (ckbAllInstalledOfficeApplications.Checked ||
                    ckbAccess.Checked ||
                    ckbExcel.Checked ||
                    ckbFrontpage.Checked ||
                    ckbInfopath.Checked ||
                    ckbOfficeCommon.Checked ||
                    ckbOneNote.Checked ||
                    ckbOutlook.Checked ||
                    ckbPowerpoint.Checked ||
                    ckbProject.Checked ||
                    ckbPublisher.Checked ||
                    ckbVisio.Checked ||
                    ckbWord.Checked);
            }
        }

        /// <summary>
        /// Created on first access, so IsApplicationInstalled can be called before the scan and
        /// simply reports false for every product.
        /// </summary>
        private List<OfficeProducts> ComponentAvailabilityList
        {
            get
            {
                if (_componentAvailabilityList == null)
                    _componentAvailabilityList = new List<OfficeProducts>();

                return _componentAvailabilityList;
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Host supplied to the constructor; provides app settings, user settings, culture change
        /// notifications and the AutoFinder used to load product components.
        /// </summary>
        private IFrame _frame;

        private List<OfficeProducts> _componentAvailabilityList;

        /// <summary>
        /// Byte-backed; after Office = 2 the members count up, so Access is 3, Powerpoint is 10 and
        /// Visio is 13. Project comes before Powerpoint here, unlike the checkbox order.
        /// </summary>
        private enum WizardProgress : byte
        {
            NotSet = 0,
            OfficeComplete = 1,
            Office = 2,
            Access,
            Excel,
            Frontpage,
            Infopath,
            OneNote,
            Outlook,
            Project,
            Powerpoint,
            Publisher,
            Word,
            Visio 
        };

        /// <summary>
        /// Counts the twelve product checkboxes but not the "all installed" box;
        /// StartRepairAssistant uses it to size the progress bar.
        /// </summary>
        private int RepairComponentCount
        {
            get
            {
                int productCount = 0;
                productCount += ckbAccess.Checked ? 1 : 0;
                productCount += ckbExcel.Checked ? 1 : 0;
                productCount += ckbFrontpage.Checked ? 1 : 0;
                productCount += ckbInfopath.Checked ? 1 : 0;
                productCount += ckbOfficeCommon.Checked ? 1 : 0;
                productCount += ckbOneNote.Checked ? 1 : 0;
                productCount += ckbOutlook.Checked ? 1 : 0;
                productCount += ckbPowerpoint.Checked ? 1 : 0;
                productCount += ckbProject.Checked ? 1 : 0;
                productCount += ckbPublisher.Checked ? 1 : 0;
                productCount += ckbVisio.Checked ? 1 : 0;
                productCount += ckbWord.Checked ? 1 : 0;

                return productCount;
            }
        }

        /// <summary>
        /// True only for the duration of btnStartWizard_Click's repair run.
        /// </summary>
        private bool _isRepairing = false;
        private FormRepairSuccess _formRepairSuccess;

        /// <summary>
        /// The getter creates the dialog on demand; the setter disposes the previous instance
        /// before replacing it, so assigning null releases the dialog and the next read builds a
        /// new one.
        /// </summary>
        private FormRepairSuccess RepairSuccess
        {
            get 
            {
                if (_formRepairSuccess == null)
                    _formRepairSuccess = new FormRepairSuccess();

                return _formRepairSuccess; 
            }

            set 
            {
                if (_formRepairSuccess != null)
                    _formRepairSuccess.Dispose();

                _formRepairSuccess = value; 
            }
        }

        #endregion

        /// <summary>
        /// Throws ArgumentNullException for a null frame because every later step reads settings
        /// and services from it.
        /// </summary>
        public OfficeWizardControl(IFrame frame)
        {
            if (frame == null)
                throw new ArgumentNullException("frame", "Parameter frame can not be null");

            _frame = frame;
            // The same SetDefaultTexts method serves as the culture-change handler, so all
            // localized captions are reloaded whenever the host culture changes.
            _frame.CultureChanged += new EventHandler(SetDefaultTexts);
            ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);

            InitializeComponent();

            // Must follow InitializeComponent, because the labels and buttons it writes to are
            // created there.
            SetDefaultTexts(null, null);
        }

        #region Private Functions

        /// <summary>
        /// Header and status texts insert the application display name into localized format
        /// strings; the other captions are copied directly from the resources.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptRepairWizard.Text = string.Format(strings.OfficeWizardHeader, _frame.AppSettings.AppDisplayName);
            lblStatus.Text = string.Format(strings.WizardNotStarted, _frame.AppSettings.AppDisplayName);
            btnStartWizard.Text = strings.WizardStartWizard;

            cptAction.Text = strings.Actions;
            lblWizardDescription.Text = strings.OfficeWizardRepairHeaderDescription;
            ckbAllInstalledOfficeApplications.Text = strings.AllInstalledOfficeApplications;
            rdoQuickRepair.Text = strings.QuickRepair;
            rdoUseInstaller.Text = strings.RepairWithInstaller;
            ckbRepairWithInstallerInclUser.Text = strings.ckbRepairWithInstallerInclUser;
        }

        #endregion

        #region Protected Functions

        protected virtual void OnStartWizard(EventArgs e)
        {
            if (StartWizard != null)
                StartWizard(this, e);
        }

        protected virtual void OnEndWizard(EventArgs e)
        {
            if (EndWizard != null)
                EndWizard(this, e);
        }

        #endregion

        #region Event Functions

        /// <summary>
        /// Does nothing unless a selection exists. The repair runs synchronously inside this
        /// handler, so the click returns only after every selected product has been processed.
        /// </summary>
        private void btnStartWizard_Click(object sender, EventArgs e)
        {
            // Check any Checkbox is checked
            if (!IsAnyCheckboxChecked)
                return;
            // Setting the flag before repairing makes every CheckedChanged event fired during the
            // run leave the button disabled.
            _isRepairing = true;
            btnStartWizard.Enabled = false;
            StartRepairAssistant();
            // _isRepairing is still true here, so this evaluates to false and the button stays
            // disabled until a later checkbox change re-evaluates it.
            btnStartWizard.Enabled = IsAnyCheckboxChecked;
            if (_frame.UserSettings.ShowRepairSuccess) 
            {
                // The dialog's return value is stored as the user's choice, so it decides whether
                // the success dialog appears after the next repair.
                _frame.UserSettings.ShowRepairSuccess = RepairSuccess.ShowDialog(this, _frame, strings.RepairSuccess);
                // Disposes the dialog through the property setter so a fresh one is built next
                // time.
                RepairSuccess = null;
            }
            _isRepairing = false;
        }

        /// <summary>
        /// For each installed product, the box takes the state of the "all installed" box and is
        /// disabled while that box is checked. Products that are not installed are left untouched.
        /// Each assignment to Checked raises CheckboxChecked_Changed, which refreshes the start
        /// button.
        /// </summary>
        private void ckbAllInstalledOfficeApplications_CheckedChanged(object sender, EventArgs e)
        {
            // Check all checkboxes
            if (IsApplicationInstalled(OfficeProducts.Access))
            {
                ckbAccess.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbAccess.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.Excel))
            {
                ckbExcel.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbExcel.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.Frontpage))
            {
                ckbFrontpage.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbFrontpage.Enabled = !ckbAllInstalledOfficeApplications.Checked;

            }
            if (IsApplicationInstalled(OfficeProducts.Infopath))
            {
                ckbInfopath.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbInfopath.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            // The shared Office settings box is only included in quick repair mode; in installer
            // mode rdoUseInstaller_CheckedChanged keeps it cleared and disabled.
            if (IsApplicationInstalled(OfficeProducts.Office) && rdoQuickRepair.Checked)
            {
                ckbOfficeCommon.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbOfficeCommon.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.OneNote))
            {
                ckbOneNote.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbOneNote.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.Outlook))
            {
                ckbOutlook.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbOutlook.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.Powerpoint))
            {
                ckbPowerpoint.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbPowerpoint.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.Project))
            {
                ckbProject.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbProject.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.Publisher))
            {
                ckbPublisher.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbPublisher.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.Visio))
            {
                ckbVisio.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbVisio.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }

            if (IsApplicationInstalled(OfficeProducts.Word))
            {
                ckbWord.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbWord.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }
        }

        /// <summary>
        /// Shared CheckedChanged handler for all product boxes.
        /// </summary>
        private void CheckboxChecked_Changed(object sender, EventArgs e)
        {
            btnStartWizard.Enabled = IsAnyCheckboxChecked;
        }

        /// <summary>
        /// Runs both when installer mode is selected and when it is deselected, since radio buttons
        /// in one group fire for both changes.
        /// </summary>
        private void rdoUseInstaller_CheckedChanged(object sender, EventArgs e)
        {
            // The "remove user settings" option only applies to installer repairs.
            ckbRepairWithInstallerInclUser.Enabled = rdoUseInstaller.Checked;

            // Returning to quick repair clears the user-settings option and restores the Office
            // settings box to match the "all installed" box. For example, if "all installed" is
            // checked, the box becomes checked and disabled.
            if (!rdoUseInstaller.Checked && IsApplicationInstalled(OfficeProducts.Office))
            {
                ckbOfficeCommon.Enabled = true;
                ckbRepairWithInstallerInclUser.Checked = rdoUseInstaller.Checked;
                ckbOfficeCommon.Checked = ckbAllInstalledOfficeApplications.Checked;
                ckbOfficeCommon.Enabled = !ckbAllInstalledOfficeApplications.Checked;
            }
            else
            {
                // Reached in installer mode, and also when Office itself is not installed; either
                // way the shared Office settings cannot be selected.
                ckbOfficeCommon.Checked = false;
                ckbOfficeCommon.Enabled = false;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// tmrLoading is already enabled by the designer; the scan waits for its first tick instead
        /// of running in the constructor or in Load.
        /// </summary>
        private void WizardControl_Load(object sender, EventArgs e)
        {
            tmrLoading.Start();
            ThemeManager_SchemeChanged(sender, e);
        }

        /// <summary>
        /// Also called from Load so the current scheme is applied once before any change
        /// notification arrives.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            borderPanel1.BackColor = BackColor;
            pnlAction.BackColor = BackColor;
        }

        #endregion


        private void tmrLoading_Tick(object sender, EventArgs e)
        {
            // Stops the timer on its first tick so the product scan and list fill run only once; a
            // second scan would add duplicate entries.
            tmrLoading.Enabled = false;
            tmrLoading.Stop();

            ReadInstalledApplications();

            ckbAccess.Enabled = IsApplicationInstalled(OfficeProducts.Access);
            ckbExcel.Enabled = IsApplicationInstalled(OfficeProducts.Excel);
            ckbFrontpage.Enabled = IsApplicationInstalled(OfficeProducts.Frontpage);
            ckbInfopath.Enabled = IsApplicationInstalled(OfficeProducts.Infopath);
            ckbOfficeCommon.Enabled = IsApplicationInstalled(OfficeProducts.Office);
            ckbOneNote.Enabled = IsApplicationInstalled(OfficeProducts.OneNote);
            ckbOutlook.Enabled = IsApplicationInstalled(OfficeProducts.Outlook);
            ckbPowerpoint.Enabled = IsApplicationInstalled(OfficeProducts.Powerpoint);
            ckbProject.Enabled = IsApplicationInstalled(OfficeProducts.Project);
            ckbPublisher.Enabled = IsApplicationInstalled(OfficeProducts.Publisher);
            ckbVisio.Enabled = IsApplicationInstalled(OfficeProducts.Visio);
            ckbWord.Enabled = IsApplicationInstalled(OfficeProducts.Word);
            // The "all installed" box and both repair mode buttons depend on the Office entry
            // alone, so without it no repair mode can be chosen.
            ckbAllInstalledOfficeApplications.Enabled = IsApplicationInstalled(OfficeProducts.Office);
            rdoQuickRepair.Enabled = IsApplicationInstalled(OfficeProducts.Office);
            rdoUseInstaller.Enabled = IsApplicationInstalled(OfficeProducts.Office);

            WindowsAPI.ReduceAppMemory();
        }

        /// <summary>
        /// Checks every OfficeProducts value with OfficeVersionReader.Exists and records the ones
        /// found.
        /// </summary>
        private void ReadInstalledApplications()
        {
            foreach (OfficeProducts officeProduct in Enum.GetValues(typeof(OfficeProducts)))
            {
                if (OfficeVersionReader.Exists(officeProduct))
                    ComponentAvailabilityList.Add(officeProduct);
            }
        }

        /// <summary>
        /// Linear search of the scanned list; returns false for any product that was not found, or
        /// before the scan has run.
        /// </summary>
        private bool IsApplicationInstalled(OfficeProducts officeProduct)
        {
            return ComponentAvailabilityList.Exists(delegate(OfficeProducts product)
                {
                    return (product == officeProduct);
                }
            );
        }

        /// <summary>
        /// List.Find returns the matching value, or the enum's default value when the product is
        /// absent, so a miss cannot be told apart from a hit on that default member.
        /// </summary>
        private OfficeProducts GetComponentAvailabilityFromList(OfficeProducts officeProduct)
        {
            return ComponentAvailabilityList.Find(delegate(OfficeProducts product)
                {
                    return (product == officeProduct);
                }
            );
        }

        /// <summary>
        /// A null repairOptions falls back to factory settings. If the user cancels or a running
        /// app cannot be closed, the product is skipped without a repair.
        /// </summary>
        private void RepairApplication(OfficeProducts officeProduct, bool simpleRepair, bool repairWithInstallerInclUser, RepairOptions repairOptions)
        {
            GetComponentAvailabilityFromList(officeProduct);
            if (repairOptions == null)
            {
                repairOptions = new RepairOptions();
                repairOptions.FactorySettings = true;
            }

            IOfficeComponent officeComponent;
            if (!IsCloseRunningApp(officeProduct, out officeComponent)) 
                return;

            // Processes pending window messages so the UI can repaint between steps of this long
            // synchronous work.
            Application.DoEvents();

            // The mode picks the interface; a component that does not implement the matching
            // interface, or a null component, is skipped without error.
            if (simpleRepair && officeComponent is IRepairSupport)
                (officeComponent as IRepairSupport).Repair(repairOptions);
            else if (!simpleRepair && officeComponent is IRepairWithInstallerSupport)
            {
                (officeComponent as IRepairWithInstallerSupport).RepairWithInstaller(repairWithInstallerInclUser);
                Thread.Sleep(500);
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Picks options by product: the Office entry resets common settings, every other product
        /// gets factory settings.
        /// </summary>
        private void RepairApplication(OfficeProducts officeProduct, bool simpleRepair, bool repairWithInstallerInclUser)
        {
            RepairOptions repairOptions = new RepairOptions();
            if (officeProduct == OfficeProducts.Office)
                repairOptions.OfficeCommonSettings = true;
            else
                repairOptions.FactorySettings = true;

            RepairApplication(officeProduct, simpleRepair, repairWithInstallerInclUser, repairOptions);
        }

        /// <summary>
        /// Returns true to go ahead and false to skip this product. The component comes from the
        /// frame's AutoFinder; a null component returns true, and RepairApplication then finds
        /// nothing to repair.
        /// </summary>
        private bool IsCloseRunningApp(OfficeProducts product, out IOfficeComponent component)
        {
            bool result = true;
            component = _frame.AutoFinder.LoadObject(product);

            if (component == null) return result;
            if (component.IsRunning)
            {
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(this,
                    string.Format(strings.RepairAndIsRunning, component.VersionReader.FullAppName),
                    strings.Question, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // Yes tries to close the process and skips the product if that fails; No goes
                // ahead with the app still running; Cancel skips the product.
                if (dlgResult == DialogResult.Yes)
                {
                    // close
                    if (!component.CloseRunningProcess())
                        result = false;
                }
                else if (dlgResult == DialogResult.Cancel)
                    result = false;
            }

            return result;
        }

        private void StartRepairAssistant()
        {
            // Quick repair with "all installed" makes one Office repair with OfficeAllSettings and
            // skips the per-product loop, so individual boxes are neither repaired nor cleared in
            // this branch.
            if (rdoQuickRepair.Checked && ckbAllInstalledOfficeApplications.Checked)
            {
                RepairOptions repairOptions = new RepairOptions();
                repairOptions.OfficeAllSettings = true;

                RepairApplication(OfficeProducts.Office,
                                    rdoQuickRepair.Checked,
                                    ckbRepairWithInstallerInclUser.Checked, repairOptions);
            }
            else
            {
                pgbRepairProgress.Visible = true;
                // One extra step so the bar starts partly filled. For example, three checked
                // products give Maximum 4 and Value 1, and three increments reach 4.
                pgbRepairProgress.Maximum = RepairComponentCount + 1;
                pgbRepairProgress.Minimum = 0;
                pgbRepairProgress.Value = 1;

                RepairApplicationHelper(ckbAccess, OfficeProducts.Access);
                RepairApplicationHelper(ckbExcel, OfficeProducts.Excel);
                RepairApplicationHelper(ckbFrontpage, OfficeProducts.Frontpage);
                RepairApplicationHelper(ckbInfopath, OfficeProducts.Infopath);
                RepairApplicationHelper(ckbOfficeCommon, OfficeProducts.Office);
                RepairApplicationHelper(ckbOneNote, OfficeProducts.OneNote);
                RepairApplicationHelper(ckbOutlook, OfficeProducts.Outlook);
                RepairApplicationHelper(ckbPowerpoint, OfficeProducts.Powerpoint);
                RepairApplicationHelper(ckbProject, OfficeProducts.Project);
                RepairApplicationHelper(ckbPublisher, OfficeProducts.Publisher);
                RepairApplicationHelper(ckbVisio, OfficeProducts.Visio);
                RepairApplicationHelper(ckbWord, OfficeProducts.Word);

                pgbRepairProgress.Visible = false;
            }

            // Unchecking raises ckbAllInstalledOfficeApplications_CheckedChanged, which clears and
            // re-enables the installed product boxes, including those left checked by the combined
            // branch.
            ckbAllInstalledOfficeApplications.Checked = false;
        }

        /// <summary>
        /// Repairs the product only if its box is checked and then advances the progress bar by
        /// one.
        /// </summary>
        private void RepairApplicationHelper(CheckBox checkBox, OfficeProducts officeProduct)
        {
            if (checkBox.Checked)
            {
                RepairApplication(officeProduct, rdoQuickRepair.Checked, ckbRepairWithInstallerInclUser.Checked);
                pgbRepairProgress.Value++;
            }

            // Always clears the box, so after a per-product run no product stays selected.
            checkBox.Checked = false;
        }
    }
}
