namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Shares the Tone type with ToneDownloadLimitation, so the type alone does not tell upload
    /// from download; the cap is one per day.
    /// </summary>
    public sealed class ToneUploadLimitation : LimitationBase
    {
        /// <summary>When implemented on concrete class the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.Tone;

        /// <summary>When implemented on concrete class gets maximum items limit it can handle.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxToneUploadPerDay;
    }
}
