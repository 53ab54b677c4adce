/*
 * Declares the contract a main application frame offers to the rest of the program: shared
 * settings, slider form, license and scan-exception state, backup-file creation and a
 * restore-point flag. Also defines SubMenu, a one-byte flag set for combining menu options.
 */
using System;
using System.Timers;
using System.IO.Compression;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;


using Evrefen.Common;

using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.Forms;

using Settings = Evrefen.SystemControl.Properties.Settings;
using Evrefen.Office;
using Evrefen.Lima;
using Evrefen.Registry.Data;
using Evrefen.RAMDefrag;

namespace Evrefen.SystemControl
{
    public interface IFrame : IFrameBase
    {
        FormSlider FormSlider { get; }

        UserSettings UserSettings { get; }

        AppSettings AppSettings { get; }

        /// <summary>
        /// use carefully as other Software may use this property also
        /// </summary>
        bool IsUpdateServerEnabled { get; set; }

        ScanExceptionList ScanExceptionList { get; }

        string CreateRegistryBackupFile(BackupTypes backupType);

        string CreateOutlookBackupFile(string destinationPath, BackupTypes backupType);

        string AutostartBackupPath { get; }

        LicenseChecker LicenseChecker { get; }

        AutoFinder AutoFinder { get; }

        List<LoadBehavior> LoadBehaviorList { get; }

        bool IsRestorePointCreated { get; set; }
    }

    [Serializable()]
    [Flags]public enum SubMenu : byte
    {
        Import = 1 << 0,
        Export = 1 << 1,
        Remove = 1 << 2,
        MinToTray = 1 << 3,
        StartRepairPSTTool = 1 << 4,
        StartRepairOSTTool = 1 << 5,
        DisableSearchDownloadPrompt = 1 << 6,
        /// <summary>
        /// The top bit disables the submenu control rather than naming a menu entry.
        /// </summary>
        DisableSubMenuControl = 1 << 7
    }
}
