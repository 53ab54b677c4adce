namespace Evrefen.Configuration
{
    using System.Threading.Tasks;

    /// <summary>
    /// All connectivity settings are stored here.
    /// </summary>
    public sealed class ConnectivitySettings : BaseSettings
    {
        /// <summary>
        /// Container key for the stored values; changing it loses existing wireless preferences.
        /// </summary>
        protected override string ContainerName => "Connectivity";

        /// <summary>
        /// Wireless connections are allowed unless the user has turned them off.
        /// </summary>
        public bool AllowWireless
        {
            get => this.GetValue(nameof(this.AllowWireless), true);
            set => this.SetValue(value, nameof(this.AllowWireless), true);
        }

        /// <summary>
        /// This method is required to reset all settings.
        /// </summary>
        public async Task ResetSettingsAsync()
        {
            await this.ResetAsync();
        }
    }
}
