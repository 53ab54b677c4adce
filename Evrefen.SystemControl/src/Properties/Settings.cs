namespace Evrefen.SystemControl.Properties
{
    using System.Configuration;

    /// <summary>
    /// Application settings (Evrefen.SystemControl.exe.config overrides the defaults).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Address of the update and registration web service (OverviewV1). It points at this machine, where
        /// stubs/EvrefenUpdateServer answers.
        /// </summary>
        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://127.0.0.1:8731/OverviewV1.asmx")]
        public string Evrefen_SystemControl_Webservice_OverviewV1
        {
            get { return (string)this["Evrefen_SystemControl_Webservice_OverviewV1"]; }
        }
    }
}
