/*
 * Extends IFrameBase with read-only access to settings, licensing, a form fader and a scan
 * exception list, plus two settable flags and a method that takes a backup type and returns a
 * string.
 */
using Evrefen.Common;

namespace Evrefen.RegistryCleanUP
{
    public interface IFrame : IFrameBase
    {
        FormFader FormFader { get; }

        UserSettings UserSettings { get; }

        AppSettings AppSettings { get; }

        bool IsUpdateServerEnabled { get; set; }

        Evrefen.Registry.Data.ScanExceptionList ScanExceptionList { get; }

        /// <summary>
        /// The new modifier hides an inherited member of the same name, so a caller holding an
        /// IFrameBase reference reaches the base declaration instead.
        /// </summary>
        new string AutostartBackupPath { get; }

        Evrefen.Lima.LicenseChecker LicenseChecker { get; }

        bool IsRestorePointCreated { get; set; }

        string CreateRegistryBackupFile(BackupTypes backupType);

        bool IsFreeware { get; }

        LicensingFacade LicensingFacade { get; }
    }
}
