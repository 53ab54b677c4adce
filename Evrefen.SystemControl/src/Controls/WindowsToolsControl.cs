/*
 * Hosts a panel of Windows maintenance launchers (defragmentation, disk cleanup, system restore)
 * and a partition-check section that is enabled only on Windows XP or later. The constructor
 * subscribes to the frame's culture change. Load then sets what is available, applies the
 * localized texts and applies the theme colours. SetDefaultTexts discards the cached drive list so
 * that DriveList rebuilds it, with a prompt entry first and the fixed drives after it, and binds
 * it to the combo box. Each launcher click shows a wait cursor while the frame's tool method runs,
 * and logs a missing program as a warning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.SystemControl.Controls
{
    public partial class WindowsToolsControl : UserControl
    {
        /// <summary>
        /// Host frame: supplies the form whose cursor is switched, the Windows tool launchers and
        /// the CultureChanged event.
        /// </summary>
        private IFrame _frame;
        /// <summary>
        /// Cache behind DriveList; null means the next read rebuilds it.
        /// </summary>
        private List<NamedDrive> _driveList;

        public WindowsToolsControl(IFrame frame)
        {
            if (frame == null)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "frame variable is null", this.GetType().Name);
            }
            _frame = frame;
            _frame.CultureChanged += new EventHandler(SetDefaultTexts);
            // InitializeComponent runs afterwards and sets BackColor to Transparent, so the theme
            // colour takes hold only when Load calls ThemeManager_SchemeChanged.
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            InitializeComponent();
        }

        /// <summary>
        /// Runs on load and on every culture change, so every visible text is re-read from the
        /// resources of the current culture.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptWindowsTools.Text = Resources.strings.cptWindowsTools;
            btnDiskPartitionAnalysis.Text = Resources.strings.btnDiskPartitionAnalysis;
            btnDiskPartitionAnalysis.DescriptionText = Resources.strings.btnDiskPartitionAnalysisDesc;
            ckbIntensivDiskPartitionCheck.Text = Resources.strings.ckbIntensivDiskPartitionCheck;
            ckbStartOnNewBoot.Text = Resources.strings.ckbStartOnNewBoot;
            btnDiskDefrag.Text = Resources.strings.btnDiskDefrag;
            btnDiskDefrag.DescriptionText = Resources.strings.btnDiskDefragDesc;
            btnWindowsCleanTool.Text = Resources.strings.btnWindowsCleanTool;
            btnWindowsCleanTool.DescriptionText = Resources.strings.btnWindowsCleanToolDesc;
            btnWindowsRestoreTool.Text = Resources.strings.btnWindowsRestoreTool;
            btnWindowsRestoreTool.DescriptionText = Resources.strings.btnWindowsRestoreToolDesc;

            // The cache is dropped so that the prompt entry is rebuilt from PartCheckSelectDrive
            // in the new culture.
            if (_driveList != null)
            {
                _driveList.Clear();
            }
            _driveList = null;

            // Reading DriveList here triggers the rebuild; the combo box shows each entry's Name
            // property.
            cboAvailableDrives.DataSource = DriveList;
            cboAvailableDrives.DisplayMember = "Name";
        }

        private void WindowsToolsControl_Load(object sender, EventArgs e)
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "WindowsToolsControl_Load ->");
            // One branch decides both sections: on XP or later the restore button and all
            // partition-check controls are enabled and both red notice labels are hidden;
            // otherwise the reverse.
            if (Windows.IsXPOrLater)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "is not XP or later");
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
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, Windows.WindowsVersion.ToString());
                btnWindowsRestoreTool.Enabled = false;
                lblWindowsRestoreAppNotAvail.Visible = true;

                btnDiskPartitionAnalysis.Enabled = false;
                ckbIntensivDiskPartitionCheck.Enabled = false;
                ckbStartOnNewBoot.Enabled = false;
                cboAvailableDrives.Enabled = false;
                lblDiskPartitionCheckNotAvail.Visible = true;
            }
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "WindowsToolsControl_Load <-");
            // Texts and colours are applied after the enable states, so the drive list is bound
            // only once the combo box's state is set.
            SetDefaultTexts(sender, e);
            ThemeManager_SchemeChanged(sender, e);
        }

        /// <summary>
        /// Copies the theme's client back colour to the control and to the bordered panel, so the
        /// panel does not keep the WhiteSmoke colour it gets from InitializeComponent.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            borderPanel1.BackColor = BackColor;
        }

        #region Disk defrag tool
        #region Event functions
        private void DiskDefrag_Click(object sender, System.EventArgs e)
        {
            // The wait cursor is set on the host form, and the finally block resets it to the
            // default even when the launch throws.
            try
            {
                _frame.Form.Cursor = Cursors.WaitCursor;
                _frame.Windows.Tools.StandardFileDefragmentationApplication(this);
            }
            catch (FileNotFoundException fileEx)
            {
                Trace.WriteLine(this, System.Diagnostics.TraceLevel.Warning, fileEx); 
            }
            finally
            {
                _frame.Form.Cursor = Cursors.Default;
            }
        }
        #endregion
        #endregion

        #region Windows file clearing tool
        #region Event functions
        /// <summary>
        /// Same pattern as the defragmentation click: wait cursor, launch through the frame, a
        /// FileNotFoundException logged as a warning, cursor reset.
        /// </summary>
        private void WindowsCleanTool_Click(object sender, System.EventArgs e)
        {
            try
            {
                _frame.Form.Cursor = Cursors.WaitCursor;
                _frame.Windows.Tools.WindowsFileClearingApplication(this);
            }
            catch (FileNotFoundException fileEx)
            {
                Trace.WriteLine(this, System.Diagnostics.TraceLevel.Warning, fileEx); 
            }
            finally
            {
                _frame.Form.Cursor = Cursors.Default;
            }
        }
        #endregion
        #endregion

        #region Restore tool
        #region Event functions
        /// <summary>
        /// Same pattern as the other launchers, calling the restore application through the frame.
        /// </summary>
        private void WindowsRestoreTool_Click(object sender, System.EventArgs e)
        {
            try
            {
                _frame.Form.Cursor = Cursors.WaitCursor;
                _frame.Windows.Tools.StartWindowsRestoreApplication(this);
            }
            catch (FileNotFoundException fileEx)
            {
                Trace.WriteLine(this, System.Diagnostics.TraceLevel.Warning, fileEx);
            }
            finally
            {
                _frame.Form.Cursor = Cursors.Default;
            }
        }

        #endregion

        #endregion

        #region Disk partition analysis
        private void cboAvailableDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the prompt entry, which carries no disk, so the analysis button is
            // enabled only when a real drive is chosen; -1 (no selection) also disables it.
            btnDiskPartitionAnalysis.Enabled = (cboAvailableDrives.SelectedIndex > 0);
        }

        /// <summary>
        /// The fixed drives of this computer, after a first entry that asks for a choice.
        /// </summary>
        private List<NamedDrive> DriveList
        {
            get
            {
                // Built lazily. For example, with fixed drive C: and a CD-ROM drive D:, the list
                // is [prompt, C:], so index 1 is C:.
                if (_driveList == null)
                {
                    _driveList = new List<NamedDrive> { new NamedDrive(Resources.strings.PartCheckSelectDrive, null) };
                    // The Computerinfo instance is disposed once enumeration ends; the list keeps
                    // references to its LogicalDisk objects.
                    using (var computerinfo = new Computerinfo())
                    {
                        foreach (LogicalDisk disk in computerinfo.AvailableLocalDrives)
                        {
                            // Only fixed drives are added; removable, network and optical drives
                            // are left out.
                            if (disk.Type == DriveType.Fixed)
                            {
                                _driveList.Add(new NamedDrive(disk.Name, disk));
                            }
                        }
                    }
                }
                return _driveList;
            }
        }

        /// <summary>
        /// Neither the selected drive nor the two check boxes are read here; every click ends in
        /// the same warning box.
        /// </summary>
        private void btnDiskPartitionAnalysis_Click(object sender, EventArgs e)
        {
            // The check is Windows' chkdsk over WMI, a host this computer does not offer: it is
            // reported as not available.
            MessageBox.Show(this, Resources.strings.PartCheckNotAvailable, Resources.strings.Warning,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Turns a check result code into a message box. Only DriveIsNotReady asks a question, and
        /// its Yes/No answer is returned; every other code, including unlisted ones, returns No.
        /// </summary>
        private DialogResult OutputChkDskResult(uint result, NamedDrive namedDrive)
        {
            DialogResult diagRes = DialogResult.No;
            switch (result)
            {
            case (uint)LogicalDisk.DiskFileCheckResult.DriveIsNotReady:
                diagRes = MessageBox.Show(string.Format(Resources.strings.PartCheckDriveNotReady, namedDrive.LogicalDisk.DriveLetter), Resources.strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                break;
            case (uint)LogicalDisk.DiskFileCheckResult.FileSystemNotSupported:
                MessageBox.Show(string.Format(Resources.strings.PartCheckNotSupportedFileSystem, namedDrive.LogicalDisk.DriveLetter), Resources.strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                break;
            case (uint)LogicalDisk.DiskFileCheckResult.DriveIsEmpty:
                MessageBox.Show(string.Format(Resources.strings.PartCheckNoMedium, namedDrive.LogicalDisk.DriveLetter), Resources.strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                break;
            // Both codes share the unknown-file-system message. For example, ErrorDuringCheck on
            // C: shows that warning and returns No.
            case (uint)LogicalDisk.DiskFileCheckResult.UnknownCheckResult:
            case (uint)LogicalDisk.DiskFileCheckResult.ErrorDuringCheck:
                MessageBox.Show(string.Format(Resources.strings.PartCheckUnknownFileSystem, namedDrive.LogicalDisk.DriveLetter), Resources.strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                break;
            // A clean result shows nothing and leaves the default No.
            case (uint)LogicalDisk.DiskFileCheckResult.DiskFilesAreFine:
                break;
            }
            return diagRes;
        }
        #endregion
    }
}
