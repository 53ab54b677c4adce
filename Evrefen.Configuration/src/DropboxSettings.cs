using System.Threading.Tasks;

namespace Evrefen.Configuration
{
    /// <summary>
    /// The kept Dropbox sign-in, stored under the "Dropbox" container.
    /// </summary>
    public class DropboxSettings : BaseSettings
    {
        protected override string ContainerName => "Dropbox";

        public string AccessToken
        {
            get => GetValue<string>(null);
            set => SetValue(value, null);
        }

        public async Task ResetSettingsAsync()
        {
            await ResetAsync();
        }
    }
}
