namespace Elsalix.Updater.Properties {
    
    
    /// <summary>
    /// The application settings of the updater: the address of the update service that the
    /// proxy (ElsalixServer.GForgeAPI) calls, set in Elsalix.Updater.exe.config.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://updates.example/soap/")]
        public string Elsalix_Updater_projekti_elsalix_si_GForgeAPI {
            get {
                return ((string)(this["Elsalix_Updater_projekti_elsalix_si_GForgeAPI"]));
            }
        }
    }
}
