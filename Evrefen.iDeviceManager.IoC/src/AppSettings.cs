/*
 * Mutable holder for the application name, version and the Microsoft Graph and Google client
 * credentials.
 */
namespace Evrefen.iDeviceManager.IoC
{
    public sealed class AppSettings
    {
        public string AppName { get; set; }

        public System.Version AppVersion { get; set; }

        public string MsGraphAppClientId { get; set; }

        public string GoogleAppClientId { get; set; }

        public string GoogleAppSecret { get; set; }
    }
}
