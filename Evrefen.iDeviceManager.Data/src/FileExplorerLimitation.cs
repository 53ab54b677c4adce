using System;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// File explorer downloads are capped at fifty per day.
    /// </summary>
    public sealed class FileExplorerLimitation : LimitationBase
    {
        /// <summary>When implemented on concrete class the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.FileExplorer;

        /// <summary>When implemented on concrete class gets maximum items limit it can handle.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxFileExplorerDownloadPerDay;
    }
}
