using System;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Shares the Photo type with PhotoUploadLimitation; downloads are capped at one hundred per
    /// day.
    /// </summary>
    public sealed class PhotoDownloadLimitation : LimitationBase
    {
        /// <summary>Gets the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.Photo;

        /// <summary>Gets the maximum items per day.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxPhotoDownloadPerDay;
    }
}
