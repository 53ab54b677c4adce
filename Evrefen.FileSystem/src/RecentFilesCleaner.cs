/*
 * A stateless plugin that the host drives through ICleaning and IPlugin. StartCleaning writes a
 * trace line, calls WindowsTools.ClearRecentDocs, writes a second trace line and returns null. The
 * other members return fixed values: sort index 1 and the ShortcutsRecent category. Since the
 * class has no fields, its members can be called in any order and more than once.
 */
using System;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.PluginBase;
using static Evrefen.Common.WindowsAPI;
using Evrefen.FileSystem.Resources;
using System.Drawing;
using Microsoft.Win32;
using System.Data.OleDb;

namespace Evrefen.FileSystem
{
    /// <summary>
    /// Special plugin that clears the Windows recent-documents list.
    /// </summary>
    public class RecentFilesCleaner : ICleaning
    {
        #region ICleaning Members

        /// <summary>
        /// Always returns null; no byte count is reported.
        /// </summary>
        public object StartCleaning(IWin32Window owner, string dataPath, params object[] additionalParams)
        {
            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "StartCleaning RecentFilesCleaner ->");

            // Exceptions from ClearRecentDocs are not caught here, so they reach the caller and
            // the closing trace line is skipped.
            Evrefen.Common.WindowsTools.ClearRecentDocs();

            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "StartCleaning RecentFilesCleaner ->");

            return null;
        }

        /// <summary>
        /// Empty because StartCleaning runs to completion before returning, and IsStoppable reports
        /// false to match.
        /// </summary>
        public void StopCleaning(IWin32Window ownere, params object[] additionalParams)
        {

        }

        #endregion

        #region IPlugin Members

        public object AdditionalInfo
        {
            get
            {
                return null;
            }
            // Assigned values are discarded, so the getter keeps returning null.
            set
            {

            }
        }

        public string Description
        {
            get { return Strings.RecentFilesCleanerDescription; }
        }

        public Image Icon
        {
            get { return Images.drive_speed_32; }
        }

        public bool IsDisposed
        {
            get { return false; }
        }

        public bool IsStoppable
        {
            get { return false; }
        }

        public string Name
        {
            get { return Strings.RecentFilesCleaner; }
        }

        public Common.PluginBase.PluginCategory PluginCategory
        {
            get { return PluginCategory.ShortcutsRecent; }
        }

        public byte SortIndex
        {
            get { return 1; }
        }

        public Version Version
        {
            // Environment.Version is the version of the running CLR, not of this plugin's
            // assembly.
            get { return Environment.Version; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion
    }
}
