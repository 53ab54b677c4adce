using System.Threading.Tasks;
using System.Windows;

namespace Evrefen.Configuration
{
    /// <summary>
    /// Settings of the main window, stored under the "MainPage" container.
    /// </summary>
    public class MainPageSettings : BaseSettings
    {
        protected override string ContainerName => "MainPage";

        /// <summary>
        /// Null until the side menu was opened or closed once.
        /// </summary>
        public bool? IsPaneOpen
        {
            get => GetValue<bool?>(null);
            set => SetValue(value, null);
        }

        public Size WindowSize
        {
            get => GetValue(new Size(1280, 800));
            set => SetValue(value);
        }

        public WindowStartupLocation WindowLocation
        {
            get => GetValue(WindowStartupLocation.CenterScreen);
            set => SetValue(value);
        }

        /// <summary>
        /// Hides the Wi-Fi hint shown when a device is selected over Wi-Fi.
        /// </summary>
        public bool HideWifiConnectivityInformation
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public async Task ResetSettingsAsync()
        {
            await ResetAsync();
        }
    }
}
