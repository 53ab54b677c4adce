/*
 * Empties the recycle bin on the host's request. StartCleaning hands the host's owner window to
 * WindowsTools.ClearRecycleBin between two trace lines and returns null. The optional culture
 * constructor works only through the calling thread's culture settings. Apart from AdditionalInfo,
 * the object keeps no state of its own.
 */
using System;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Common.PluginBase;
using IPlugin = Evrefen.Common.PluginBase.IPlugin;


namespace Evrefen.FileSystem
{

    /// <summary>
    /// Cleaning plugin that empties the recycle bin, with the owner window passed in for any
    /// dialog.
    /// </summary>
    public class RecycleBinCleaner : IPlugin, ICleaning
    {
        #region Construction
        public RecycleBinCleaner()
            : base()
        { }

        /// <summary>
        /// A non-null culture replaces both the culture and the UI culture of the calling thread,
        /// and the change outlives this object.
        /// </summary>
        public RecycleBinCleaner(System.Globalization.CultureInfo cultureInfo)
            : this()
        {
            // A null culture leaves the thread untouched, so passing null behaves like the
            // parameterless constructor.
            if (cultureInfo != null)
            {
                this.CultureInfo = cultureInfo;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// There is no backing field. Reads and writes go straight to the current thread, so any
        /// other code on that thread sees a culture set here.
        /// </summary>
        private System.Globalization.CultureInfo CultureInfo
        {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture;
            }
            set
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = value;
                // The UI culture is set as well, so resource lookups follow the same culture as
                // formatting.
                System.Threading.Thread.CurrentThread.CurrentUICulture = value;
            }
        }
        #endregion

        #region ICleaning Members

        /// <summary>
        /// Always returns null; the amount freed is not reported.
        /// </summary>
        public object StartCleaning(IWin32Window owner, string dataPath, params object[] additionalParams)
        {
            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "StartCleaning ClearRecycleBin ->");

            // The owner window is passed through so that any dialog ClearRecycleBin shows has a
            // parent. Exceptions are not caught and skip the closing trace.
            Evrefen.Common.WindowsTools.ClearRecycleBin(owner);

            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "StartCleaning ClearRecycleBin <-");

            return null;
        }

        public void StopCleaning(IWin32Window owner, params object[] additionalParams)
        {

        }

        #endregion

        #region IPlugin Members

        public string Description
        {
            get { return Evrefen.FileSystem.Resources.Strings.RecycleBinCleanerDescription; }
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
            get { return Evrefen.FileSystem.Resources.Strings.RecycleBinCleaner; }
        }

        /// <summary>
        /// Environment.Version reports the CLR version, so this value does not follow the plugin's
        /// own assembly.
        /// </summary>
        public Version Version
        {
            get { return Environment.Version; }
        }


        /// <summary>
        /// As an auto-property, it keeps whatever value the host sets and returns it unchanged.
        /// </summary>
        public object AdditionalInfo { get; set; }

        public byte SortIndex
        {
            get { return 4; }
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
