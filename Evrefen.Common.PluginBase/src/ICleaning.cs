using System;
using System.Windows.Forms;

namespace Evrefen.Common.PluginBase {
    /// <summary>
    /// cleaning plugin
    /// </summary>
    public interface ICleaning : IPlugin {
        /// <summary>
        /// cleaning
        /// </summary>
        /// <param name="owner">owner for showing custom dialog</param>
        /// <param name="dataPath">where are the data?</param>
        /// <param name="additionalParams">additional params</param>
        object StartCleaning(IWin32Window owner, String dataPath, params Object[] additionalParams);

        /// <summary>
        /// stop cleaning
        /// </summary>
        /// <param name="owner">owner for showing custom dialog</param>
        /// <param name="additionalParams">additional params</param>
        void StopCleaning(IWin32Window owner, params Object[] additionalParams);
    }
}
