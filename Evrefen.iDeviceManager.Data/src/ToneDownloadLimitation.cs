namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Shares the Tone type with ToneUploadLimitation; only the class and its cap of five per day
    /// tell them apart.
    /// </summary>
    public sealed class ToneDownloadLimitation : LimitationBase
    {
        /// <summary>When implemented on concrete class the limitation type.</summary>
        /// <value>The type.</value>
        public override LimitationType Type => LimitationType.Tone;

        /// <summary>When implemented on concrete class gets maximum items limit it can handle.</summary>
        /// <value>The maximum items per day.</value>
        public override uint MaxItemsPerDay => LimitationConstants.MaxToneDownloadPerDay;
    }
}
