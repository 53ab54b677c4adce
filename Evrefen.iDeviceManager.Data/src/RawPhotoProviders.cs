/*
 * Holds eight app names as string constants and gathers them into one array for lookup by name.
 */
namespace Evrefen.iDeviceManager.Data
{
    public static class RawPhotoProviders
    {
        public const string ProCam = "ProCam";
        public const string AcdSeePro = "ACDSee Pro";
        public const string Lightroom = "Lightroom";
        public const string Darkroom = "Darkroom";
        public const string Halide = "Halide";
        public const string MomentProCamera = "Moment-ProCamera";
        public const string Vsco = "VSCO";
        public const string Snapseed = "Snapseed";

        /// <summary>
        /// Builds a new array on each read, so a caller that edits its entries changes only its own
        /// copy; Snapseed comes before Vsco here.
        /// </summary>
        public static string[] RawPhotoProviderList =>
            new[]
            {
                ProCam, AcdSeePro, Lightroom, Darkroom, Halide, MomentProCamera, Snapseed,
                Vsco
            };
    }
}
