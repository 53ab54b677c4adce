/*
 * Holds the upload page's saved preferences: source path, subfolder recursion, image size,
 * content-type toggles and two parallelism limits. Each value is read through the base GetValue
 * with a default and written through SetValue under the "UploadPage" container.
 */
using System.Threading.Tasks;

namespace Evrefen.Configuration
{
    /// <summary>
    /// All upload page settings properties are stored here.
    /// There are no exceptions handled, as if exception occurs in any place
    /// it should bubble up in View Model.
    /// </summary>
    public sealed class UploadPageSettings : BaseSettings
    {
        /// <summary>
        /// Public so callers can share the 256 that ImageSize falls back to when nothing is stored.
        /// </summary>
        public const double DefaultImageHeightAndWidth = 256;

        protected override string ContainerName => "UploadPage";

        public string OpenFilePath
        {
            get => GetValue(nameof(OpenFilePath), default(string));
            set => SetValue(value, nameof(OpenFilePath));
        }

        public bool IncludeSubDirectories
        {
            get => GetValue(nameof(IncludeSubDirectories), true);
            set => SetValue(value, nameof(IncludeSubDirectories), true);
        }

        public double ImageSize
        {
            get => GetValue(nameof(ImageSize), DefaultImageHeightAndWidth);
            set => SetValue(value, nameof(ImageSize), 0d);
        }

        /// <summary>
        /// This property has only a getter, so this class never writes it. It returns a stored
        /// value if one exists, otherwise 4; the device-access limit below falls back to 1.
        /// </summary>
        public int MaxDegreeOfParallelism => GetValue(nameof(MaxDegreeOfParallelism), 4);

        public int MaxDegreeOfDeviceAccessParallelism => GetValue(nameof(MaxDegreeOfDeviceAccessParallelism), 1);

        /// <summary>
        /// The three content toggles all default to true, so with nothing stored every type is
        /// included.
        /// </summary>
        public bool Photos
        {
            get => GetValue(nameof(Photos), true);
            set => SetValue(value, nameof(Photos), true);
        }

        public bool Videos
        {
            get => GetValue(nameof(Videos), true);
            set => SetValue(value, nameof(Videos), true);
        }

        public bool Contacts
        {
            get => GetValue(nameof(Contacts), true);
            set => SetValue(value, nameof(Contacts), true);
        }

        public async Task ResetSettingsAsync()
        {
            await ResetAsync();
        }
    }
}
