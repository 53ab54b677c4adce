namespace Evrefen.Configuration
{
    /// <summary>
    /// Settings of the settings page, stored under the "SettingsPage" container.
    /// </summary>
    public class SettingsPageSettings : BaseSettings
    {
        protected override string ContainerName => "SettingsPage";

        public void ResetSettings()
        {
            ResetAsync().GetAwaiter().GetResult();
        }
    }
}
