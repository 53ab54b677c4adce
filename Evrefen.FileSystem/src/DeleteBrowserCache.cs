/*
 * Cleaning plugin that adds up the byte size of every file under the user's Internet cache folder,
 * then calls WindowsTools to delete the Internet Explorer cache and history, and returns the
 * measured size as its result. StopCleaning and Dispose do nothing, and the other members return
 * fixed plugin metadata taken from the resource classes.
 */
using System;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.PluginBase;
using static Evrefen.Common.WindowsAPI;
using Evrefen.FileSystem.Resources;
using System.IO;
using System.Drawing;
using Microsoft.Win32;
using System.Data.OleDb;

namespace Evrefen.FileSystem
{
    public class DeleteBrowserCache : ICleaning
    {
        #region ICleaning Members

        public object StartCleaning(IWin32Window owner, string dataPath, params object[] additionalParams)
        {
            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "StartCleaning DeleteBrowserCache ->");

            // The folder comes from the special-folder lookup for the Internet cache; if it does
            // not exist, fileInfos stays null and the total stays 0.
            DirectoryInfo dirInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache));
            FileInfo[] fileInfos = null;
            if (dirInfo.Exists)
            {
                // AllDirectories makes the scan include files in every nested subfolder, not only
                // the top level.
                fileInfos = dirInfo.GetFiles("*", SearchOption.AllDirectories);
            }
            // The total is taken before the delete calls run, so it counts what existed at that
            // moment; for example, files of 1,000 and 2,500 bytes give 3,500.
            long returnValue = 0;
            if (fileInfos != null)
            {
                foreach (FileInfo info in fileInfos)
                {
                    returnValue += info.Length;
                }
            }

            Evrefen.Common.WindowsTools.DeleteIEBrowserCache();
            Evrefen.Common.WindowsTools.DeleteIEBrowserHistory();

            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "StartCleaning DeleteBrowserCache ->");

            // The long is boxed into the untyped object result of StartCleaning.
            return returnValue;
        }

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
            set
            {

            }
        }

        public string Description
        {
            get { return Strings.DeleteBrowserCacheDescription; }
        }

        public Image Icon
        {
            get { return Images.Internet_Explorer32; }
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
            get { return Strings.DeleteBrowserCache; }
        }

        public Common.PluginBase.PluginCategory PluginCategory
        {
            get { return PluginCategory.HardDisk; }
        }

        public byte SortIndex
        {
            get { return 2; }
        }

        public Version Version
        {
            // Environment.Version is the version of the running .NET runtime, not of this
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
