namespace Evrefen.iDeviceManager.Data.Sqlite.MobileDevice.Dtos
{
    /// <summary>
    /// A row of the device's photo library (ZGENERICASSET) as read; dates are Core Data seconds since 2001-01-01 UTC.
    /// </summary>
    public sealed class Photo
    {
        public int Id { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// The folder below the media root ("DCIM/100APPLE").
        /// </summary>
        public string Directory { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// The uniform type identifier ("public.jpeg", "public.heic", "com.apple.quicktime-movie").
        /// </summary>
        public string MediaFormatType { get; set; }

        public double Duration { get; set; }

        public bool MarkedAsDeleted { get; set; }

        public double Longitude { get; set; }

        public double Latitude { get; set; }

        public double? CreateDate { get; set; }

        public double? ModifiedDate { get; set; }

        /// <summary>
        /// The row of ZADDITIONALASSETATTRIBUTES (<see cref="PhotoAdditional"/>).
        /// </summary>
        public int AdditionalId { get; set; }

        public int Orientation { get; set; }

        public bool AvailableOnDevice { get; set; }

        public override string ToString() => $"{Id}; {Directory}/{FileName}; {MediaFormatType}";
    }
}
