/*
 * Cleaning plugin that calls WindowsTools.ClearTempFolders and returns the total it reports
 * through a ref parameter. The culture constructor changes the calling thread's culture and UI
 * culture rather than a setting kept by this object. The other members return fixed plugin
 * metadata; AdditionalInfo is the only stored state.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;

using Evrefen.Common;
using Evrefen.Common.PluginBase;

namespace Evrefen.FileSystem
{
    public class TempFileAutoCleaner : ICleaning
    {
        #region Construction
        public TempFileAutoCleaner()
            : base()
        {
        }

        public TempFileAutoCleaner(CultureInfo cultureInfo)
            : this()
        {
            // A null culture leaves the thread's current culture unchanged.
            if (cultureInfo != null)
            {
                this.CultureInfo = cultureInfo;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// No backing field: reading returns the current thread's culture, and setting changes both
        /// CurrentCulture and CurrentUICulture for that thread, which affects later formatting and
        /// resource lookups on it.
        /// </summary>
        private CultureInfo CultureInfo
        {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture;
            }
            set
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = value;
                System.Threading.Thread.CurrentThread.CurrentUICulture = value;
            }
        }
        #endregion

        #region ICleaning Members

        public object StartCleaning(IWin32Window owner, string dataPath, params object[] additionalParams)
        {
            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "StartCleaning ClearTempFolders ->");

            Evrefen.Common.WindowsTools win = new Evrefen.Common.WindowsTools();

            long result = 0;
            // result starts at 0 and is filled in through ref by ClearTempFolders; what it counts
            // is decided there.
            win.ClearTempFolders(true, owner, ref result);

            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "StartCleaning ClearTempFolders <-");

            // The long is returned boxed as object.
            return result;
        }

        public void StopCleaning(IWin32Window owner, params object[] additionalParams)
        {
            
        }

        #endregion

        #region IPlugin Members

        public string Description
        {
            get { return Evrefen.FileSystem.Resources.Strings.TempFileAutoCleanerDescription; }
        }

        public System.Drawing.Image Icon
        {
            get { return Evrefen.FileSystem.Resources.Images.drive_clean_32; }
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
            get { return Evrefen.FileSystem.Resources.Strings.TempFileAutoCleaner; }
        }

        public Version Version
        {
            get { return Environment.Version; }
        }

        /// <summary>
        /// Unlike the other plugins here, this keeps an assigned value and returns it.
        /// </summary>
        public object AdditionalInfo { get; set; }

        public byte SortIndex
        {
            get { return 3; }
        }

        public PluginCategory PluginCategory
        {
            get { return PluginCategory.HardDisk; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose() { }

        #endregion
    }
}
