/*
 * Presents a panel of Windows system tools: buttons that hand off to Frame.Windows.Tools to start
 * defragmentation, disk cleanup and the restore application, plus a drive picker and options for a
 * partition analysis. On Load the control enables or disables the restore and analysis parts by OS
 * version, then fills the texts and drive list, applies the theme colour and applies the freeware
 * restriction. Texts and the drive list are rebuilt again on every culture change of the owning
 * Frame. The analysis button runs a BackgroundWorker: the click handler locks the inputs and
 * PartitionCheckCompleted unlocks them, so those two handlers must stay paired.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.RegistryCleanUP.Resources;
using Trace = Evrefen.Common.Trace;

#endregion

namespace Evrefen.RegistryCleanUP.Controls
{
    /// <summary>
    /// Contains some unsupported, Microsoft provided system tools. 
    /// </summary>
    public partial class WindowsToolsControl : BaseUserControl
    {
        #region Instance data
        /// <summary>
        /// All available drives
        /// </summary>
        private List<NamedDrive> _driveList;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public WindowsToolsControl(Frame frame)
        {
            if (frame == null)
            {
                Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", GetType().Name);
            }
            Frame = frame;
            // Hooking SetDefaultTexts here makes each culture change of the frame reload every
            // caption and description and rebuild the drive list, so the prompt entry also
            // switches language.
            Frame.CultureChanged += SetDefaultTexts;
            // InitializeComponent, run next, sets BackColor to Transparent, so this theme colour
            // is replaced until Load calls ThemeManager_SchemeChanged.
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            InitializeComponent();
        }
        #endregion

        #region Private methodes
        #region SetDefaultTexts
        /// <summary>
        /// Set all control texts1
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptWindowsTools.Text = strings.cptWindowsTools;
            btnDiskPartitionAnalysis.Text = strings.btnDiskPartitionAnalysis;
            btnDiskPartitionAnalysis.DescriptionText = strings.btnDiskPartitionAnalysisDesc;
            ckbIntensivDiskPartitionCheck.Text = strings.ckbIntensivDiskPartitionCheck;
            ckbStartOnNewBoot.Text = strings.ckbStartOnNewBoot;
            btnDiskDefrag.Text = strings.btnDiskDefrag;
            btnDiskDefrag.DescriptionText = strings.btnDiskDefragDesc;
            btnWindowsCleanTool.Text = strings.btnWindowsCleanTool;
            btnWindowsCleanTool.DescriptionText = strings.btnWindowsCleanToolDesc;
            btnWindowsRestoreTool.Text = strings.btnWindowsRestoreTool;
            btnWindowsRestoreTool.DescriptionText = strings.btnWindowsRestoreToolDesc;
            // Dropping the cached list makes the DriveList getter rebuild it, so entry 0 is
            // recreated with the current culture's select-drive text and DriveInfo.GetDrives is
            // queried anew.
            if (_driveList != null)
            {
                _driveList.Clear();
            }
            _driveList = null; // will be newly initialized
            // Binding the freshly built list replaces the combo's items; entry 0 is the prompt,
            // and cboAvailableDrives_SelectedIndexChanged keeps the analysis button off while it
            // is selected.
            cboAvailableDrives.DataSource = DriveList;
            // Each entry is shown by its Name, which is either the prompt text or a drive root
            // such as "C:\".
            cboAvailableDrives.DisplayMember = "Name";
        }
        #endregion

        #region Form-Based Event Handlers ...
        #region WindowsToolsControl_Load
        /// <summary>
        /// Whidown load
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void WindowsToolsControl_Load(object sender, EventArgs e)
        {
            Trace.WriteLine(null, TraceLevel.Info, "WindowsToolsControl_Load ->");
            // On XP or later the restore button and every partition analysis input are enabled and
            // both warning labels hidden; otherwise those inputs are disabled and the labels
            // shown.
            if (Windows.IsXPOrLater)
            {
                Trace.WriteLine(null, TraceLevel.Info, "is not XP or later");
                btnWindowsRestoreTool.Enabled = true;
                lblWindowsRestoreAppNotAvail.Visible = false;
                btnDiskPartitionAnalysis.Enabled = true;
                ckbIntensivDiskPartitionCheck.Enabled = true;
                ckbStartOnNewBoot.Enabled = true;
                cboAvailableDrives.Enabled = true;
                lblDiskPartitionCheckNotAvail.Visible = false;
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Info, Windows.WindowsVersion.ToString());
                btnWindowsRestoreTool.Enabled = false;
                lblWindowsRestoreAppNotAvail.Visible = true;
                btnDiskPartitionAnalysis.Enabled = false;
                ckbIntensivDiskPartitionCheck.Enabled = false;
                ckbStartOnNewBoot.Enabled = false;
                cboAvailableDrives.Enabled = false;
                lblDiskPartitionCheckNotAvail.Visible = true;
            }
            Trace.WriteLine(null, TraceLevel.Info, "WindowsToolsControl_Load <-");

            // Texts and theme colour follow the OS-based states, and SetControlsVisibility comes
            // last so the freeware restriction overrides every per-control state set above.
            SetDefaultTexts(sender, e);
            ThemeManager_SchemeChanged(sender, e);
            SetControlsVisibility();
        }
        #endregion
        #endregion

        #region ThemeManager_SchemeChanged
        /// <summary>
        /// Changing the Color scheme
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            // The border panel copies the control's colour so both surfaces match after a scheme
            // change.
            borderPanel1.BackColor = BackColor;
        }
        #endregion
        #endregion

        #region DiskPartitionAnalysis_Click
        /// <summary>
        /// Start disk partition analysis
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void btnDiskPartitionAnalysis_Click(object sender, EventArgs e)
        {
            // Inputs are locked so no second analysis or option change can start while the worker
            // runs; PartitionCheckCompleted undoes each of these steps.
            PartitionAnalysisProgress.Visible = true;
            Frame.Form.Cursor = Cursors.WaitCursor;
            btnDiskPartitionAnalysis.Enabled = false;
            cboAvailableDrives.Enabled = false;
            ckbIntensivDiskPartitionCheck.Enabled = false;
            ckbStartOnNewBoot.Enabled = false;
            // DoWork runs on a thread-pool thread, which is why StartPartitionCheck goes through
            // Invoke; RunWorkerCompleted is raised back on the UI thread because the worker is
            // started from a UI event handler, so PartitionCheckCompleted may touch controls
            // directly.
            var bw = new BackgroundWorker();
            bw.DoWork += StartPartitionCheck;
            bw.RunWorkerCompleted += PartitionCheckCompleted;
            bw.RunWorkerAsync();
        }
        #endregion

        #region DriveList
        /// <summary>
        /// The fixed drives of this computer, after a first entry that asks for a choice.
        /// </summary>
        private List<NamedDrive> DriveList
        {
            get
            {
                // The list is built once and then cached until SetDefaultTexts clears it.
                if (_driveList == null)
                {
                    // Entry 0 carries a null LogicalDisk and stands for no drive chosen, so real
                    // drives start at index 1.
                    _driveList = new List<NamedDrive> { new NamedDrive(strings.PartCheckSelectDrive, null) };
                    foreach (var drive in DriveInfo.GetDrives())
                    {
                        // Only fixed drives are listed; for example C:\ fixed, D:\ CD-ROM and E:\
                        // fixed give [prompt, C:\, E:\].
                        if (drive.DriveType == DriveType.Fixed)
                        {
                            _driveList.Add(new NamedDrive(drive.Name, new LogicalDisk(drive)));
                        }
                    }
                }
                return _driveList;
            }
        }
        #endregion

        #region StartPartitionCheck
        /// <summary>
        /// Start the partition check
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void StartPartitionCheck(object sender, DoWorkEventArgs e)
        {
            // The check is Windows' chkdsk over WMI, a host this computer does not offer: it is
            // reported as not available.
            Invoke((MethodInvoker)(() => MessageBox.Show(this, strings.PartCheckNotAvailable, strings.Warning,
                                                         MessageBoxButtons.OK, MessageBoxIcon.Warning)));
        }
        #endregion

        #region StartPartitionCheck
        /// <summary>
        /// Partition Check completed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void PartitionCheckCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised whether DoWork returned or threw, so the cursor and
            // inputs are restored in both cases.
            Frame.Form.Cursor = Cursors.Default;
            PartitionAnalysisProgress.Visible = false;
            btnDiskPartitionAnalysis.Enabled = true;
            cboAvailableDrives.Enabled = true;
            ckbIntensivDiskPartitionCheck.Enabled = true;
            ckbStartOnNewBoot.Enabled = true;
        }
        #endregion
        
        #region DiskDefrag_Click
        /// <summary>
        /// Defragment the disk
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void DiskDefrag_Click(object sender, EventArgs e)
        {
            // The wait cursor covers only the call that launches the tool; finally restores it
            // whether the call returns or throws.
            try
            {
                Frame.Form.Cursor = Cursors.WaitCursor;
                Frame.Windows.Tools.StandardFileDefragmentationApplication(this);
            }
            catch (FileNotFoundException ex)
            {
                // A FileNotFoundException is logged as a warning and swallowed; any other
                // exception leaves the handler after the cursor reset.
                Trace.WriteLine(this, TraceLevel.Warning, ex);
            }
            finally
            {
                Frame.Form.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region WindowsCleanTool_Click
        /// <summary>
        /// Start the windows cleanup tool
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void WindowsCleanTool_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as DiskDefrag_Click: wait cursor during the launch,
                // FileNotFoundException traced, cursor reset in finally.
                Frame.Form.Cursor = Cursors.WaitCursor;
                Frame.Windows.Tools.WindowsFileClearingApplication(this);
            }
            catch (FileNotFoundException ex)
            {
                Trace.WriteLine(this, TraceLevel.Warning, ex);
            }
            finally
            {
                Frame.Form.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region WindowsRestoreTool_Click
        /// <summary>
        /// Start the windows restore tool
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void WindowsRestoreTool_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as DiskDefrag_Click, here for the restore application, which Load
                // disables before XP.
                Frame.Form.Cursor = Cursors.WaitCursor;
                Frame.Windows.Tools.StartWindowsRestoreApplication(this);
            }
            catch (FileNotFoundException ex)
            {
                Trace.WriteLine(this, TraceLevel.Warning, ex);
            }
            finally
            {
                Frame.Form.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region cboAvailableDrives_SelectedIndexChanged
        /// <summary>
        /// Selection is changed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void cboAvailableDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 with no selection and 0 for the prompt, so only a real drive
            // enables the analysis; choosing C:\ at index 1 enables it, going back to the prompt
            // disables it.
            btnDiskPartitionAnalysis.Enabled = (cboAvailableDrives.SelectedIndex > 0);
        }
        #endregion

        #region OutputChkDskResult
        /// <summary>
        /// checkdisk result
        /// </summary>
        /// <param name="result">result</param>
        /// <param name="namedDrive">named drive</param>
        /// <returns>dialog result</returns>
        private DialogResult OutputChkDskResult(uint result, NamedDrive namedDrive)
        {
            // Every code except 1 returns No; code 1 is the only case that asks and returns the
            // user's Yes or No, and values with no case show nothing.
            var dr = DialogResult.No;
            switch (result)
            {
                // Each message case reads namedDrive.LogicalDisk.DriveLetter, so the prompt entry,
                // whose LogicalDisk is null, must not be passed with a non-zero code.
                case 1:
                    dr = MessageBox.Show(string.Format(strings.PartCheckDriveNotReady, namedDrive.LogicalDisk.DriveLetter), strings.Question,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    break;
                case 2:
                    MessageBox.Show(string.Format(strings.PartCheckNotSupportedFileSystem, namedDrive.LogicalDisk.DriveLetter),
                                    strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 4:
                    MessageBox.Show(string.Format(strings.PartCheckNoMedium, namedDrive.LogicalDisk.DriveLetter), strings.Warning,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                // Codes 3 and 5 share the unknown-file-system warning.
                case 3:
                case 5:
                    MessageBox.Show(string.Format(strings.PartCheckUnknownFileSystem, namedDrive.LogicalDisk.DriveLetter), strings.Warning,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 0:
                    // do nothing, everything ok
                    break;
            }
            return dr;
        }
        #endregion

        #region SetControlsVisibility
        public override void SetControlsVisibility()
        {
            // In freeware mode the whole control is disabled, which leaves every child unusable
            // whatever its own Enabled value; the base class then applies its own visibility
            // handling.
            Enabled = !Frame.IsFreeware;
            base.SetControlsVisibility();
        }
        #endregion

    }
}
