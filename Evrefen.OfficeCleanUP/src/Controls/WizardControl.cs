/*
 * Lets the user pick installed Office products and repair them, either by a quick repair or
 * through the product's installer. Detection is deferred to the first tick of a timer, which
 * enables the checkbox of each product found. The "all installed" checkbox copies its state onto
 * every installed product's checkbox and locks them. Clicking start runs the repairs one after
 * another on the UI thread, pumping messages with DoEvents and moving a progress bar forward.
 * While a repair runs, _isRepairing keeps the start button disabled, even though checkbox handlers
 * fire as boxes are unchecked.
 */
using System;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Office;
using Evrefen.OfficeCleanUP.Forms;
using Evrefen.OfficeCleanUP.Resources;
using Evrefen.Lima;
using Application = System.Windows.Forms.Application;

namespace Evrefen.OfficeCleanUP.Controls
{
  public partial class WizardControl : UserControl
  {
    /// <summary>
    /// Host frame that supplies the application settings, user settings, culture-change
    /// notifications and the AutoFinder used to load product components.
    /// </summary>
    private readonly IFrame _frame;
    /// <summary>
    /// Filled once by ReadInstalledApplications; IsApplicationInstalled answers from this list, so
    /// every enable and mirror decision depends on it.
    /// </summary>
    private System.Collections.Generic.List<OfficeProducts> _componentAvailabilityList;
    /// <summary>
    /// Set only for the duration of btnStartWizard_Click.
    /// </summary>
    private bool _isRepairing;
    /// <summary>
    /// Cached success dialog; the RepairSuccess setter disposes the old instance when it is
    /// replaced.
    /// </summary>
    private FormRepairSuccess _formRepairSuccess;

    public event EventHandler StartWizard;

    protected virtual void OnStartWizard(EventArgs e)
    {
      if (StartWizard != null)
        StartWizard(this, e);
    }

    public event EventHandler EndWizard;

    protected virtual void OnEndWizard(EventArgs e)
    {
      if (EndWizard != null)
        EndWizard(this, e);
    }

    /// <summary>
    /// Returns false during a repair, so CheckedChanged events raised by the repair's own
    /// unchecking cannot re-enable the start button.
    /// </summary>
    private bool IsAnyCheckboxChecked
    {
      get
      {
        if (_isRepairing)
        {
          return false;
        }

        return ckbAllInstalledOfficeApplications.Checked || ckbAccess.Checked || ckbExcel.Checked
               || ckbFrontpage.Checked || ckbInfopath.Checked || ckbOfficeCommon.Checked || ckbOneNote.Checked
               || ckbOutlook.Checked || ckbPowerpoint.Checked || ckbProject.Checked || ckbPublisher.Checked
               || ckbVisio.Checked || ckbWord.Checked;
      }
    }

    private System.Collections.Generic.List<OfficeProducts> ComponentAvailabilityList
    {
      get { return _componentAvailabilityList ?? (_componentAvailabilityList = new System.Collections.Generic.List<OfficeProducts>()); }
    }

    /// <summary>
    /// Counts the individual product boxes only, not the "all" box; with Excel and Word checked
    /// this is 2.
    /// </summary>
    private int RepairComponentCount
    {
      get
      {
        return (ckbAccess.Checked ? 1 : 0) + (ckbExcel.Checked ? 1 : 0) + (ckbFrontpage.Checked ? 1 : 0)
               + (ckbInfopath.Checked ? 1 : 0) + (ckbOfficeCommon.Checked ? 1 : 0) + (ckbOneNote.Checked ? 1 : 0)
               + (ckbOutlook.Checked ? 1 : 0) + (ckbPowerpoint.Checked ? 1 : 0) + (ckbProject.Checked ? 1 : 0)
               + (ckbPublisher.Checked ? 1 : 0) + (ckbVisio.Checked ? 1 : 0) + (ckbWord.Checked ? 1 : 0);
      }
    }

    private FormRepairSuccess RepairSuccess
    {
      get { return _formRepairSuccess ?? (_formRepairSuccess = new FormRepairSuccess()); }
      // Assigning null disposes the shown dialog, so the getter builds a fresh one for the next
      // repair.
      set
      {
        if (_formRepairSuccess != null)
          _formRepairSuccess.Dispose();
        _formRepairSuccess = value;
      }
    }

    public WizardControl(IFrame frame)
    {
      if (frame == null)
      {
        throw new ArgumentNullException("frame", "Parameter frame can not be null");
      }

      _frame = frame;
      // The handler is attached before the controls exist, but it is only called after
      // InitializeComponent below.
      _frame.CultureChanged += SetDefaultTexts;

      InitializeComponent();

      // Overwrites the designer's fixed texts with localized ones; the product checkbox labels
      // keep their designer text.
      SetDefaultTexts(null, null);
    }

    private void SetDefaultTexts(object sender, EventArgs e)
    {
      cptRepairWizard.Text = string.Format(strings.WizardHeader, _frame.AppSettings.AppDisplayName);
      lblStatus.Text = string.Format(strings.WizardNotStarted, _frame.AppSettings.AppDisplayName);
      btnStartWizard.Text = strings.WizardStartWizard;
      cptAction.Text = strings.Actions;

      lblWizardDescription.Text = strings.WizardRepairHeaderDescription;
      ckbAllInstalledOfficeApplications.Text = strings.AllInstalledOfficeApplications;
      rdoQuickRepair.Text = strings.QuickRepair;
      rdoUseInstaller.Text = strings.RepairWithInstaller;
      ckbRepairWithInstallerInclUser.Text = strings.ckbRepairWithInstallerInclUser;
    }

    private void btnStartWizard_Click(object sender, EventArgs e)
    {
      if (!IsAnyCheckboxChecked)
        return;

      _isRepairing = true;
      btnStartWizard.Enabled = false;

      StartRepairAssistant();

      // _isRepairing is still true here, so this evaluates to false and the button stays disabled
      // until a checkbox changes.
      btnStartWizard.Enabled = IsAnyCheckboxChecked;

      if (_frame.UserSettings.ShowRepairSuccess)
      {
        // The dialog's returned value is stored as the setting, so it decides whether the dialog
        // appears after the next repair.
        _frame.UserSettings.ShowRepairSuccess = RepairSuccess.ShowDialog(this, _frame, strings.RepairSuccess);
        RepairSuccess = null;
      }

      _isRepairing = false;
    }

    /// <summary>
    /// Only installed products are touched, so boxes for missing products stay unchecked and
    /// disabled. The Office common box is mirrored only under quick repair, because installer mode
    /// keeps it unchecked and disabled.
    /// </summary>
    private void ckbAllInstalledOfficeApplications_CheckedChanged(object sender, EventArgs e)
    {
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

    private void CheckboxChecked_Changed(object sender, EventArgs e)
    {
      btnStartWizard.Enabled = IsAnyCheckboxChecked;
    }

    /// <summary>
    /// Runs whenever the radio selection moves in either direction. When quick repair is selected
    /// and Office is installed, the Office common box comes back under the "all" mirroring.
    /// Otherwise it is cleared and locked.
    /// </summary>
    private void rdoUseInstaller_CheckedChanged(object sender, EventArgs e)
    {
      ckbRepairWithInstallerInclUser.Enabled = rdoUseInstaller.Checked;
      if (!rdoUseInstaller.Checked && IsApplicationInstalled(OfficeProducts.Office))
      {
        ckbOfficeCommon.Enabled = true;
        ckbRepairWithInstallerInclUser.Checked = rdoUseInstaller.Checked;
        ckbOfficeCommon.Checked = ckbAllInstalledOfficeApplications.Checked;
        ckbOfficeCommon.Enabled = !ckbAllInstalledOfficeApplications.Checked;
      }
      else
      {
        ckbOfficeCommon.Checked = false;
        ckbOfficeCommon.Enabled = false;
      }
    }

    private void WizardControl_Load(object sender, EventArgs e)
    {
      // Detection runs in the first tick instead of directly inside Load.
      tmrLoading.Start();
    }

    private void tmrLoading_Tick(object sender, EventArgs e)
    {
      // Stopping first makes the tick run only once; a second run would append duplicate entries
      // to the availability list.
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

      // These three options depend on the Office entry alone, not on any individual product being
      // found.
      ckbAllInstalledOfficeApplications.Enabled = IsApplicationInstalled(OfficeProducts.Office);
      rdoQuickRepair.Enabled = IsApplicationInstalled(OfficeProducts.Office);
      rdoUseInstaller.Enabled = IsApplicationInstalled(OfficeProducts.Office);

      WindowsAPI.ReduceAppMemory();
    }

    private void ReadInstalledApplications()
    {
      // Tests every value of the enum; a product is added only when OfficeVersionReader.Exists
      // reports it.
      foreach (OfficeProducts comp in Enum.GetValues(typeof(OfficeProducts)))
      {
        if (OfficeVersionReader.Exists(comp))
        {
          ComponentAvailabilityList.Add(comp);
        }
      }
    }

    private bool IsApplicationInstalled(OfficeProducts officeProduct)
    {
      return ComponentAvailabilityList.Exists(product => product == officeProduct);
    }

    /// <summary>
    /// A null options argument falls back to factory settings. If the user cancels or the running
    /// process cannot be closed, the product is skipped. Quick repair needs IRepairSupport, and
    /// installer repair needs IRepairWithInstallerSupport; a component with neither does nothing.
    /// </summary>
    private void RepairApplication(OfficeProducts officeProduct, bool simpleRepair, bool repairWithInstallerInclUser, RepairOptions repairOptions)
    {
      if (repairOptions == null)
      {
        repairOptions = new RepairOptions {FactorySettings = true};
      }

      IOfficeComponent component;
      if (!IsCloseRunningApp(officeProduct, out component))
        return;

      // The repair runs on the UI thread, so pending messages are pumped before and after it.
      Application.DoEvents();

      if (simpleRepair && component is IRepairSupport)
        (component as IRepairSupport).Repair(repairOptions);
      else if (!simpleRepair && component is IRepairWithInstallerSupport)
      {
        (component as IRepairWithInstallerSupport).RepairWithInstaller(repairWithInstallerInclUser);
        System.Threading.Thread.Sleep(500);
      }

      Application.DoEvents();
    }

    /// <summary>
    /// Picks the options by product: the Office entry resets common settings, and every other
    /// product resets to factory settings.
    /// </summary>
    private void RepairApplication(OfficeProducts officeProduct, bool simpleRepair, bool repairWithInstallerInclUser)
    {
      var repairOptions = new RepairOptions();
      if (officeProduct == OfficeProducts.Office)
      {
        repairOptions.OfficeCommonSettings = true;
      }
      else
      {
        repairOptions.FactorySettings = true;
      }
      RepairApplication(officeProduct, simpleRepair, repairWithInstallerInclUser, repairOptions);
    }

    /// <summary>
    /// Returns true when no component could be loaded; RepairApplication then does nothing, because
    /// null matches neither repair interface. For a running app, Yes closes it and fails only if
    /// the close fails. No repairs it while it stays open, and Cancel skips it.
    /// </summary>
    private bool IsCloseRunningApp(OfficeProducts product, out IOfficeComponent component)
    {
      bool result = true;
      component = _frame.AutoFinder.LoadObject(product);
      if (component == null)
        return true;
      if (component.IsRunning)
      {
        DialogResult dialogResult = MessageBox.Show(this, string.Format(strings.RepairAndIsRunning, component.VersionReader.FullAppName),
                                          strings.Question, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if (dialogResult == DialogResult.Yes)
        {
          if (!component.CloseRunningProcess())
          {
            result = false;
          }
        }
        else if (dialogResult == DialogResult.Cancel)
        {
          result = false;
        }
      }
      return result;
    }

    private void StartRepairAssistant()
    {
      // Quick repair with "all" checked becomes a single Office repair with all settings, without
      // the progress bar and without repairing each product.
      if (rdoQuickRepair.Checked && ckbAllInstalledOfficeApplications.Checked)
      {
        var repairOptions = new RepairOptions {OfficeAllSettings = true};
        RepairApplication(OfficeProducts.Office, rdoQuickRepair.Checked, ckbRepairWithInstallerInclUser.Checked, repairOptions);
      }
      else
      {
        pgbRepairProgress.Visible = true;
        // The bar starts one step in: with 3 boxes checked, Maximum is 4 and Value moves from 1 to
        // 4 as each repair ends.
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
      // Unchecking "all" fires its handler, which also unchecks and re-enables every installed
      // product box.
      ckbAllInstalledOfficeApplications.Checked = false;
    }

    /// <summary>
    /// Repairs and advances the bar only for a checked box. It always leaves the box unchecked,
    /// even when the repair was skipped.
    /// </summary>
    private void RepairApplicationHelper(CheckBox checkBox, OfficeProducts officeProduct)
    {
      if (checkBox.Checked)
      {
        RepairApplication(officeProduct, rdoQuickRepair.Checked, ckbRepairWithInstallerInclUser.Checked);
        pgbRepairProgress.Value++;
      }
      checkBox.Checked = false;
    }
  }
}
