namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Shares the Photo type with the download limit; uploads are capped at fifty per day.
    /// </summary>
    public sealed class PhotoUploadLimitation : LimitationBase
    {
        /// <summary>Gets the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.Photo;

        /// <summary>Gets the maximum items per day.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxPhotoUploadPerDay;
    }
}
