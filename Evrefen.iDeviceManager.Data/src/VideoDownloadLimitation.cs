using System;

namespace Evrefen.iDeviceManager.Data
{
    public sealed class VideoDownloadLimitation : LimitationBase
    {
        /// <summary>When implemented on concrete class the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.Video;

        /// <summary>When implemented on concrete class gets maximum items limit it can handle.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxVideoDownloadPerDay;
    }
}
