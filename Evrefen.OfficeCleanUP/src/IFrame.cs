using Evrefen.Common;
using Evrefen.Lima;
using Evrefen.Office;
using System.Collections.Generic;

namespace Evrefen.OfficeCleanUP
{
    /// <summary>
    /// IFrame
    /// </summary>
    public interface IFrame : Evrefen.Common.IFrameBase
    {
        /// <summary>
        /// Gets the form slider.
        /// </summary>
        /// <value>
        /// The form slider.
        /// </value>
        FormSlider FormSlider { get; }

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <value>
        /// The user settings.
        /// </value>
        UserSettings UserSettings { get; }

        /// <summary>
        /// Gets the application settings.
        /// </summary>
        /// <value>
        /// The application settings.
        /// </value>
        AppSettings AppSettings { get; }

        /// <summary>
        /// Gets the license checker.
        /// </summary>
        /// <value>
        /// The license checker.
        /// </value>
        LicenseChecker LicenseChecker { get; }

        /// <summary>
        /// Gets the automatic finder.
        /// </summary>
        /// <value>
        /// The automatic finder.
        /// </value>
        AutoFinder AutoFinder { get; }

        /// <summary>
        /// Gets the load behavior list.
        /// </summary>
        /// <value>
        /// The load behavior list.
        /// </value>
        List<LoadBehavior> LoadBehaviorList { get; }

        /// <summary>
        /// Creates the registry backup file.
        /// </summary>
        /// <param name="destinationPath">The destination path.</param>
        /// <param name="backupType">Type of the backup.</param>
        /// <returns></returns>
        string CreateRegistryBackupFile(string destinationPath, BackupTypes backupType);
    }
}
