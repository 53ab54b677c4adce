/*
 * Shows a list of registry error entries in an embedded ErrorListControl and offers the actions
 * Back, Start cleaning, Discard and Restore beneath it. A host fills the list through
 * AddErrorList, which also decides which actions are enabled. Back, cleaning and discard are only
 * passed to the host as events. Restore runs here, through RegScan, and its outcome is written to
 * the status label. When an entry is moved to the exception list, it is stored in the frame's
 * ScanExceptionList and a save event follows. Texts follow the frame's culture changes and colors
 * follow ThemeManager scheme changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Registry;
using Evrefen.Registry.Data;
using Evrefen.SystemControl.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SystemControl.Controls {
  public class RescueErrorListControl : UserControl {
    #region member variables

    /// <summary>
    /// Supplies the culture notifications, the frame passed to the embedded list, and the
    /// ScanExceptionList that excluded entries are added to.
    /// </summary>
    private readonly Frame _frame;

    private IContainer components;
    private BorderPanel pnlAction;
    private GlassButton btnStartCleaning;
    private GlassButton btnBack;
    private Caption cptAction;
    private ErrorListControl errorListControl1;
    private GlassButton btnDiscardErrorList;
    private GlassButton btnRestore;
    private Label lblStatus;

    #endregion

    #region events

    [Category("Behavior")]
    [Description("Tritt ein, wenn die Back Schaltfläche geklickt wird.")]
    public event EventHandler Back;

    /// <summary>
    /// Handlers receive the entries selected when the button was clicked.
    /// </summary>
    [Category("Behavior")]
    [Description("Tritt ein, wenn die Cleaning Schaltfläche geklickt wird.")]
    public event EventHandler<RegKeyExListEventArgs> Cleaning;

    [Category("Behavior")]
    [Description("Tritt ein, wenn die Restore Schaltfläche geklickt wird.")]
    public event EventHandler Restored;

    [Category("Behavior")]
    [Description("Tritt ein, wenn die Discard Error list Schaltfläche geklickt wird.")]
    public event EventHandler DiscardErrors;

    [Category("Behavior")]
    [Description("Occurs when the scan exception list was changed and now will be saved.")]
    public event EventHandler SaveScanExceptionChanges;

    /// <summary>
    /// Each raiser checks for subscribers first, so a click with no handler attached does nothing.
    /// </summary>
    protected virtual void OnBack(EventArgs e) {
      if (Back != null)
        Back(this, e);
    }

    protected virtual void OnCleaning(RegKeyExListEventArgs e) {
      if (Cleaning != null)
        Cleaning(this, e);
    }

    protected virtual void OnRestored(EventArgs e) {
      if (Restored != null)
        Restored(this, e);
    }

    protected virtual void OnDiscardErrors(EventArgs e) {
      if (DiscardErrors != null)
        DiscardErrors(this, e);
    }

    protected virtual void OnSaveScanExceptionChanges(EventArgs e) {
      if (SaveScanExceptionChanges != null)
        SaveScanExceptionChanges(this, e);
    }

    #endregion

    #region methods

    /// <summary>
    /// The localized ErrorList header set by SetDefaultTexts replaces this text on the next culture
    /// change.
    /// </summary>
    public void SetHeaderText(string text) {
      errorListControl1.SetHeaderText(text);
    }

    #endregion

    #region constructors

    /// <summary>
    /// Hosts the error list with clean, restore, discard and back actions. Requires a non-null
    /// frame: a null one is only traced before its CultureChanged event is subscribed below.
    /// </summary>
    public RescueErrorListControl(Frame frame) {
      if (frame == null)
        Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", GetType().Name);
      _frame = frame;
      _frame.CultureChanged += SetDefaultTexts;

      // ThemeManager.SchemeChanged is a static event; its handler recolors this control, the
      // action panel and the list together.
      ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;

      InitializeComponent();
      // The list gets the frame before its exclusion event is wired, so the first exclusion
      // already finds it initialized.
      errorListControl1.Initialize(_frame);
      errorListControl1.ItemToExcetionList += ErrorListControl_ItemToExcetionList;

      // AddErrorList decides later whether restore is offered.
      btnRestore.Visible = false;
      // Clears the designer placeholder text, so no status shows until a restore or AddErrorList
      // sets it.
      lblStatus.Text = null;

      // Both handlers need the controls created by InitializeComponent; calling them here applies
      // the current texts and color scheme once.
      SetDefaultTexts(null, null);
      ThemeManager_SchemeChanged(null, null);
    }

    #endregion

    /// <summary>
    /// The panel and the list copy this control's new color instead of reading the theme again, so
    /// all three stay identical.
    /// </summary>
    private void ThemeManager_SchemeChanged(object sender, EventArgs e) {
      BackColor = ThemeManager.ColorSettings.ClientBackColor;
      pnlAction.BackColor = BackColor;
      errorListControl1.BackColor = BackColor;
    }

    private void SetDefaultTexts(object sender, EventArgs e) {
      cptAction.Text = strings.Actions;
      btnBack.Text = strings.Back;
      btnStartCleaning.Text = strings.StartCleaning;
      btnDiscardErrorList.Text = strings.DiscardButtonText;
      btnRestore.Text = strings.RescueRestoreButton;

      errorListControl1.SetHeaderText(strings.ErrorList);
    }

    private void btnStartCleaning_Click(object sender, EventArgs e) {
      // The control changes nothing itself; any cleaning and any later refresh of the list are up
      // to the Cleaning handlers.
      OnCleaning(new RegKeyExListEventArgs(errorListControl1.GetSelectedRegKeyExList()));
    }

    private void btnBack_Click(object sender, EventArgs e) {
      OnBack(e);
    }

    private void btnDiscardErrorList_Click(object sender, EventArgs e) {
      OnDiscardErrors(e);
    }

    /// <summary>
    /// allSelected is taken before the restore so it reflects the selection at click time. The
    /// clone keeps a separate copy of the selection for the partial-success branch.
    /// </summary>
    private void btnRestore_Click(object sender, EventArgs e) {
      RegKeyExList selectedRegKeyExList = errorListControl1.GetSelectedRegKeyExList();
      RegKeyExList selectedList = selectedRegKeyExList.Clone() as RegKeyExList;
      // Example: with 3 of 5 entries selected, allSelected is false; with 5 of 5 it is true.
      bool allSelected = selectedRegKeyExList.Count == errorListControl1.RegKeyExList.Count;

      bool success = RestoreErrorList(selectedRegKeyExList);

      // Only a fully successful restore of every entry empties the list and disables the button;
      // every other outcome re-adds the list returned by RemoveRange.
      if (success && allSelected) {
        errorListControl1.Clear();
        btnRestore.Enabled = false;
      } else {
        // The partial-success branch passes the untouched clone, while the two failure branches
        // pass the list that was handed to RestoreErrorList.
        if (success && !allSelected)
          selectedRegKeyExList = errorListControl1.RegKeyExList.RemoveRange(selectedList); else if (!success && !allSelected)
          selectedRegKeyExList = errorListControl1.RegKeyExList.RemoveRange(selectedRegKeyExList); else if (!success && allSelected)
          selectedRegKeyExList = errorListControl1.RegKeyExList.RemoveRange(selectedRegKeyExList);

        // add it again
        errorListControl1.Add(selectedRegKeyExList);
      }

      // The label reports only the RestoreErrors result, not the allSelected case.
      if (success) {
        lblStatus.Text = strings.RestoreSuccessfully;
        lblStatus.ForeColor = Color.Green;
      } else {
        lblStatus.Text = strings.RestoreError;
        lblStatus.ForeColor = Color.Red;
      }
    }

    /// <summary>
    /// The entry goes into the frame's exception list before the save event is raised, so handlers
    /// see it.
    /// </summary>
    private void ErrorListControl_ItemToExcetionList(object sender, EventArgs<RegKeyEx> e) {
      _frame.ScanExceptionList.Add(e.Value);
      OnSaveScanExceptionChanges(e);
    }

    /// <summary>
    /// Replaces the shown entries with regKeyExList and sets the restore button's visibility from
    /// showRestoreButton.
    /// </summary>
    public void AddErrorList(RegKeyExList regKeyExList, bool showRestoreButton) {
      // A null list disables the actions but leaves the shown entries and the restore visibility
      // as they were.
      if (regKeyExList == null) {
        btnRestore.Enabled = false;
        btnStartCleaning.Enabled = false;
        btnDiscardErrorList.Enabled = false;
        return;
      }

      try {
        // Visibility is set even for an empty list, while Enabled below still depends on the
        // count.
        btnRestore.Visible = showRestoreButton;
        // An empty list still clears the view below, with all three actions disabled.
        btnStartCleaning.Enabled = regKeyExList.Count > 0;
        btnDiscardErrorList.Enabled = regKeyExList.Count > 0;
        btnRestore.Enabled = regKeyExList.Count > 0;

        lblStatus.Text = null;
        lblStatus.ForeColor = SystemColors.ControlText;

        // Clear comes before Add, so a second call replaces the entries instead of appending to
        // them.
        errorListControl1.Clear();
        errorListControl1.Add(regKeyExList);
      } catch (Exception ex) {
        Trace.WriteLine(null, TraceLevel.Error, ex);
        Trace.WriteLine(this, TraceLevel.Error, strings.OpenErrorsError);
      }
    }

    public bool RestoreErrorList(RegKeyExList regKeyExList) {
      // Stays false if RegScan throws before returning a result.
      bool ret = false;
      Cursor = Cursors.WaitCursor;

      try {
        IList<RegKey> errorRegKeys;
        var scan = new RegScan();
        // The keys returned in errorRegKeys are listed below the RestoreError text in the traced
        // message.
        ret = scan.RestoreErrors(regKeyExList, out errorRegKeys);

        // Raised before the failed keys are checked, so listeners hear of every attempt, even a
        // partly failed one.
        OnRestored(EventArgs.Empty);

        // Example: one key with MainKey HKEY_CURRENT_USER, SubKey Software\App and KeyName Path
        // gives the line HKEY_CURRENT_USER\Software\App:Path.
        if (errorRegKeys.Count > 0) {
          var sb = new StringBuilder();
          sb.AppendLine(strings.RestoreError);
          sb.AppendLine();
          foreach (var k in errorRegKeys) {
            // One line per key in the form MainKey\SubKey:KeyName.
            sb.AppendLine(string.Format("{0}\\{1}:{2}", k.MainKey, k.SubKey, k.KeyName));
          }
          // Thrown only to reach the trace in the catch below; the return value stays as
          // RestoreErrors set it.
          throw new SecurityException(sb.ToString());
        }
      } catch (Exception ex) {
        Trace.WriteLine(this, TraceLevel.Error, ex);
      }
      // Placed after the catch so the wait cursor is reset on both paths.
      Cursor = Cursors.Default;

      return ret;
    }

    #region designer

    /// <summary>
    /// Standard designer cleanup; components is disposed only when it was created.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout; texts set here are replaced by SetDefaultTexts when construction
    /// finishes. btnRestore and btnBack share position 10,21 with btnRestore spanning the panel,
    /// and the constructor hides btnRestore. btnStartCleaning starts disabled until AddErrorList
    /// receives a non-empty list.
    /// </summary>
    private void InitializeComponent() {
      pnlAction = new BorderPanel();
      btnRestore = new GlassButton();
      btnDiscardErrorList = new GlassButton();
      btnStartCleaning = new GlassButton();
      btnBack = new GlassButton();
      lblStatus = new Label();
      cptAction = new Caption();
      errorListControl1 = new ErrorListControl();
      pnlAction.SuspendLayout();
      SuspendLayout();
      //
      // pnlAction
      //
      pnlAction.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlAction.BackColor = Color.WhiteSmoke;
      pnlAction.BottomBorderSize = 1;
      pnlAction.Controls.Add(btnRestore);
      pnlAction.Controls.Add(btnDiscardErrorList);
      pnlAction.Controls.Add(btnStartCleaning);
      pnlAction.Controls.Add(btnBack);
      pnlAction.Controls.Add(lblStatus);
      pnlAction.LeftBorderSize = 1;
      pnlAction.Location = new Point(4, 360);
      pnlAction.Name = "pnlAction";
      pnlAction.RightBorderSize = 1;
      pnlAction.Size = new Size(676, 88);
      pnlAction.TabIndex = 58;
      pnlAction.TopBorderSize = 1;
      //
      // btnRestore
      //
      btnRestore.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      btnRestore.AnimateGlow = true;
      btnRestore.Cursor = Cursors.Hand;
      btnRestore.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      btnRestore.Location = new Point(10, 21);
      btnRestore.Name = "btnRestore";
      btnRestore.Size = new Size(654, 55);
      btnRestore.TabIndex = 60;
      btnRestore.Text = "» Restore selected list entries »";
      btnRestore.Click += btnRestore_Click;
      //
      // btnDiscardErrorList
      //
      btnDiscardErrorList.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnDiscardErrorList.AnimateGlow = true;
      btnDiscardErrorList.BackColor = Color.Red;
      btnDiscardErrorList.Cursor = Cursors.Hand;
      btnDiscardErrorList.GlowColor = Color.Gray;
      btnDiscardErrorList.Location = new Point(590, 21);
      btnDiscardErrorList.Name = "btnDiscardErrorList";
      btnDiscardErrorList.Size = new Size(74, 55);
      btnDiscardErrorList.TabIndex = 59;
      btnDiscardErrorList.Text = "Discard error list";
      btnDiscardErrorList.Click += btnDiscardErrorList_Click;
      //
      // btnStartCleaning
      //
      btnStartCleaning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      btnStartCleaning.AnimateGlow = true;
      btnStartCleaning.Cursor = Cursors.Hand;
      btnStartCleaning.Enabled = false;
      btnStartCleaning.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      btnStartCleaning.Location = new Point(90, 21);
      btnStartCleaning.Name = "btnStartCleaning";
      btnStartCleaning.Size = new Size(494, 55);
      btnStartCleaning.TabIndex = 55;
      btnStartCleaning.Text = "» Start cleaning errors »";
      btnStartCleaning.UseCompatibleTextRendering = true;
      btnStartCleaning.Click += btnStartCleaning_Click;
      //
      // btnBack
      //
      btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      btnBack.AnimateGlow = true;
      btnBack.Cursor = Cursors.Hand;
      btnBack.Location = new Point(10, 21);
      btnBack.Name = "btnBack";
      btnBack.Size = new Size(74, 55);
      btnBack.TabIndex = 58;
      btnBack.Text = "« Back";
      btnBack.Click += btnBack_Click;
      //
      // lblStatus
      //
      lblStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      lblStatus.AutoSize = true;
      lblStatus.Location = new Point(7, 5);
      lblStatus.Name = "lblStatus";
      lblStatus.Size = new Size(35, 13);
      lblStatus.TabIndex = 61;
      lblStatus.Text = "label1";
      //
      // cptAction
      //
      cptAction.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      cptAction.Font = new Font("Tahoma", 9F, FontStyle.Bold);
      cptAction.HeaderStyle = CaptionHeaderStyle.Small;
      cptAction.Location = new Point(4, 337);
      cptAction.Name = "cptAction";
      cptAction.Size = new Size(676, 22);
      cptAction.TabIndex = 57;
      cptAction.Text = "Actions";
      //
      // errorListControl1
      //
      errorListControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      errorListControl1.BackColor = Color.Transparent;
      errorListControl1.Location = new Point(4, 3);
      errorListControl1.Name = "errorListControl1";
      errorListControl1.Size = new Size(677, 331);
      errorListControl1.TabIndex = 59;
      //
      // RescueErrorListControl
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = Color.Transparent;
      Controls.Add(errorListControl1);
      Controls.Add(pnlAction);
      Controls.Add(cptAction);
      Name = "RescueErrorListControl";
      Size = new Size(686, 453);
      pnlAction.ResumeLayout(false);
      pnlAction.PerformLayout();
      ResumeLayout(false);
    }

    #endregion
  }
}
