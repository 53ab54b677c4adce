using System;
using System.Windows.Forms;

namespace Evrefen.Common.PluginBase {
    /// <summary>
    /// analysing plugin
    /// </summary>
    public interface IAnalysing : IPlugin {
        /// <summary>
        /// analysing
        /// </summary>
        /// <param name="owner">owner for showing custom dialog</param>
        /// <param name="dataPath">where are the data?</param>
        /// <param name="additionalParams">additional params</param>
        object StartAnalysing(IWin32Window owner, String dataPath, params Object[] additionalParams);
    }
}
