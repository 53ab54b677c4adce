using System;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Caps voice recording downloads at five per day under the Recording limitation type.
    /// </summary>
    public sealed class RecordingDownloadLimitation : LimitationBase
    {
        /// <summary>When implemented on concrete class the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.Recording;

        /// <summary>When implemented on concrete class gets maximum items limit it can handle.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxRecordingDownloadPerDay;
    }
}
