using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Evrefen.Controls;
using Evrefen.Controls.Common;
using Evrefen.Controls.Dialogs;
using Evrefen.Controls.Forms.Themes;

using Settings = Evrefen.SystemControl.Properties.Settings;
using Evrefen.Common;
using Evrefen.Common.Data;
using Evrefen.Registry.Data;
using Evrefen.Controls.Manager;
using Evrefen.Controls.Forms;
using Evrefen.TaskScheduler.Data;
using Evrefen.Registry;
using Evrefen.SysBackup;
using Microsoft.Win32;
using Evrefen.Controls.Comparers;
using Evrefen.FileSystem;
using Evrefen.FileSystem.Data;
using Evrefen.Tweak.Data;
using Evrefen.Lima;
using Evrefen.SysBackup.File;
using Evrefen.Office.Outlook.Data;
using Evrefen.Tweak;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Wizard steps; stored as a byte, Startup is 0 and the rest follow in declaration order, so
    /// reordering changes stored or compared values.
    /// </summary>
    [Serializable()]public enum BackupControlStep : byte
    {
        Startup = 0,
        Backup,
        Restore,
        Profile,
        RestoreAction,
        ProfileManagement,
        Scheduler
    }

    /// <summary>
    /// Ordered from nothing removed to everything removed; values are implicit, so inserting a
    /// member shifts the later ones.
    /// </summary>
    [Serializable()]public enum RegistryClearStatus : byte
    {
        NoKeyRemoved = 0,
        PartitionRemoved,
        CompleteRemoved
    }
}
