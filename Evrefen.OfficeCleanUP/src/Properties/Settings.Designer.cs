namespace Evrefen.OfficeCleanUP.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Address of the update and registration web service (OverviewV1). It points at this machine, where
        /// stubs/EvrefenUpdateServer answers.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731/OverviewV1.asmx")]
        public string Evrefen_OfficeCleanUP_Webservice_OverviewV1 {
            get {
                return ((string)(this["Evrefen_OfficeCleanUP_Webservice_OverviewV1"]));
            }
        }
    }
}
